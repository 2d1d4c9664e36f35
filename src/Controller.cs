/*
 * Gives the site's back-office one front for all its operations. Each public method builds a new
 * data-access object for its content area (Game, Songs, OnlineGame, Movies, Dramas, Cartoon,
 * UpComing, Slider, Default, Admin, Request), passes on the caller's connection string and
 * arguments unchanged, and returns whatever that object returns. Controller has no fields, so
 * nothing is shared or carried between calls, and no call depends on another having run first.
 * Records go in as the Data-namespace info objects and come back either as one filled info object
 * or as a DataSet for lists and searches. Exceptions from the data-access layer are not caught
 * here and reach the caller as thrown.
 */
using FreePlaySystem.DAL;
using FreePlaySystem.Data;
using System.Data;



namespace FreePlaySystem
{
    public class Controller
    {
        //Game Functions
        public int AddGame(string strDBConn, GameInfo ObjectToAdd)
        {
            // Every method follows this pattern: a new data-access object is created inside the
            // call and not kept, the connection string goes first, and the result is returned
            // untouched. AddGame's int comes straight from Game.AddGame.
            Game oDAL = new Game();
            return oDAL.AddGame(strDBConn, ObjectToAdd);
        }

        public DataSet GetGameList(string strDBConn)
        {
            Game oDAL = new Game();
            return oDAL.GetGameList(strDBConn);
        }

        public GameInfo GetGameData(string strDBConn, int intGameID)
        {
            Game oDAL = new Game();
            return oDAL.GetGameData(strDBConn, intGameID);
        }

        public void UpdateGame(string strDBConn, GameInfo ObjectToUpdate)
        {
            Game oDAL = new Game();

            // This returns nothing, so the caller learns of a failed update only if the data layer
            // throws.
            oDAL.UpdateGame(strDBConn, ObjectToUpdate);
        }

        /// <summary>
        /// The selected IDs arrive as one string and are passed on without splitting or checking;
        /// the data layer, not this method, sets their expected layout.
        /// </summary>
        public void DeleteSelectedGames(string strDBConn, string strGameIDs)
        {
            Game oDAL = new Game();
            oDAL.DeleteSelectedGames(strDBConn, strGameIDs);
        }

        public int UpdateGameDownloadCounter(string strDBConn, int intGameID)
        {
            Game oDAL = new Game();

            // Download and view counters are separate data-layer calls, and each returns the data
            // layer's int unchanged.
            return oDAL.UpdateGameDownloadCounter(strDBConn, intGameID);

        }

        public int UpdateGameViewCounter(string strDBConn, int intGameID)
        {
            Game oDAL = new Game();
            return oDAL.UpdateGameViewCounter(strDBConn, intGameID);
        }

        public DataSet GetGamePreviewList(string strDBConn, string strQuery)
        {
            Game oDAL = new Game();
            // strQuery is passed on exactly as received; this layer adds nothing to it and does
            // not inspect it.
            return oDAL.GetGamePreviewList(strDBConn, strQuery);
        }

        public DataSet GetGameSearchResult(string strDBConn, string strSearchCriteria, string strType)
        {
            Game oDAL = new Game();
            // Both the search text and strType are passed on as free strings, and nothing here
            // checks strType against allowed values.
            return oDAL.GetGameSearchResult(strDBConn, strSearchCriteria, strType);
        }


        //Songs Functions
        public DataSet GetSongsList(string conn)
        {
            // The Songs methods name the connection parameter conn, but it holds the connection
            // string and goes in the same first position as strDBConn in the other groups.
            Songs oDAL = new Songs();
            return oDAL.GetSongsList(conn);
        }

        public DataSet GetAlbumList(string conn)
        {
            Songs oDAL = new Songs();
            return oDAL.GetAlbumList(conn);
        }

        public int AddSongs(string conn, SongsInfo oInfo)
        {
            Songs oDAL = new Songs();
            // AddSongs and UpdateSongs both return the Songs object's int, while UpdateSongPost
            // below returns nothing.
            return oDAL.AddSongs(conn, oInfo);
        }
        public int UpdateSongs(string conn, SongsInfo oInfo)
        {
            Songs oDAL = new Songs();
            return oDAL.UpdateSongs(conn, oInfo);
        }

        public SongsInfo GetSongsData(string conn, int intSongsID)
        {
            Songs oDAL = new Songs();
            return oDAL.GetSongsData(conn, intSongsID);
        }

        public void DeleteSelectedSongs(string conn, string strSongIDs)
        {
            Songs oDAL = new Songs();
            oDAL.DeleteSelectedSongs(conn, strSongIDs);
        }

        public DataSet GetAllSongsType(string strDBConn, string strSongsCat, string strGetType)
        {
            Songs oDAL = new Songs();
            return oDAL.GetAllSongsType(strDBConn, strSongsCat, strGetType);
        }

        public DataSet GetAllSongsTypeSearch(string strDBConn, string strSongSearchCat, string strGetType, string strSearchCriteria)
        {
            Songs oDAL = new Songs();
            // The arguments keep their order (category, type, search text) when passed down, the
            // same order the movie search below uses.
            return oDAL.GetAllSongsTypeSearch(strDBConn, strSongSearchCat, strGetType, strSearchCriteria);
        }

        public int AddSongPost(string strDBConn, SongPostInfo oInfo)
        {
            // Song posts have their own record type, SongPostInfo, but use the same Songs data
            // object. GetSongsPostList also takes an int song id, where the other list calls take
            // only the connection.
            Songs oDAL = new Songs();
            return oDAL.AddSongPost(strDBConn, oInfo);
        }

        public void UpdateSongPost(string strDBConn, SongPostInfo oInfo)
        {
            Songs oDAL = new Songs();
            oDAL.UpdateSongPost(strDBConn, oInfo);
        }

        public SongPostInfo GetSongPostData(string strDBConn, int intSongID)
        {
            Songs oDAL = new Songs();
            return oDAL.GetSongPostData(strDBConn, intSongID);
        }

        public DataSet GetSongsPostList(string strDBConn, int intSongID)
        {
            Songs oDAL = new Songs();
            return oDAL.GetSongsPostList(strDBConn,intSongID);
        }
        //Online Game Function
        public DataSet GetOnlineGameList(string conn)
        {
            // The online-game methods mirror the Game methods above, except that there is no
            // download counter here, only a view counter.
            OnlineGame oDAL = new OnlineGame();
            return oDAL.GetOnlineGameList(conn);
        }
        public int AddOnlineGame(string conn, OnlineGameInfo oInfo)
        {
            OnlineGame oDAL = new OnlineGame();
            return oDAL.AddOnlineGame(conn, oInfo);
        }
        public int UpdateOnlineGame(string conn, OnlineGameInfo oInfo)
        {
            OnlineGame oDAL = new OnlineGame();
            // UpdateOnlineGame returns an int, unlike UpdateGame, which returns nothing.
            return oDAL.UpdateOnlineGame(conn, oInfo);
        }

        public OnlineGameInfo GetOnlineGameData(string conn, int intOnlineGameID)
        {
            OnlineGame oDAL = new OnlineGame();
            return oDAL.GetOnlineGameData(conn, intOnlineGameID);
        }

        public void DeleteSelectedOnlineGame(string conn, string strOnlineGameIDs)
        {
            OnlineGame oDAL = new OnlineGame();
            oDAL.DeleteSelectedOnlineGame(conn, strOnlineGameIDs);
        }



        public int UpdateOnlineGameViewCounter(string strDBConn, int intGameID)
        {
            OnlineGame oDAL = new OnlineGame();
            return oDAL.UpdateOnlineGameViewCounter(strDBConn, intGameID);
        }

        public DataSet GetOnlineGamePreviewList(string strDBConn, string strQuery)
        {
            OnlineGame oDAL = new OnlineGame();
            return oDAL.GetOnlineGamePreviewList(strDBConn, strQuery);
        }

       public DataSet GetOnlineGameSearchResult(string strDBConn, string strSearchCriteria, string strType)
        {
            OnlineGame oDAL = new OnlineGame();
            // This has the same shape as GetGameSearchResult but goes to OnlineGame, so a
            // different data object serves each of the two searches.
            return oDAL.GetOnlineGameSearchResult(strDBConn, strSearchCriteria, strType);
        }
        //Movies function
        public DataSet GetMoviesList(string conn)
        {
            // The movie methods use both conn and strDBConn as the name of the connection-string
            // parameter.
            Movies oDAL = new Movies();
            return oDAL.GetMoviesList(conn);
        }

        public int AddMovies(string conn, MoviesInfo oInfo)
        {
            Movies oDAL = new Movies();
            // The data-layer method is AddMovie, singular; the wrapper's name differs, but the
            // call passes straight through.
            return oDAL.AddMovie(conn, oInfo);
        }

        public int UpdateMovies(string conn, MoviesInfo oInfo)
        {
            Movies oDAL = new Movies();
            return oDAL.UpdateMovies(conn, oInfo);
        }

        public MoviesInfo GetMoviesData(string conn, int intMovieID)
        {
            Movies oDAL = new Movies();
            return oDAL.GetMoviesData(conn, intMovieID);
        }

        public void DeleteSelectedMovies(string strDBConn, string strMovieIDs)
        {
            Movies oDAL = new Movies();
            oDAL.DeleteSelectedMovies(strDBConn, strMovieIDs);
        }

        public DataSet GetSearchMovieList(string strDBConn, string strMovieCat, string strGetType, string strSearchCriteria)
        {
            Movies oDAL = new Movies();
            // Unlike GetAllMovies below, this call also takes search text.
            return oDAL.GetSearchMovieList(strDBConn, strMovieCat, strGetType, strSearchCriteria);
        }

        public int UpdateMovieViews(string strDBConn, int intMovieID)
        {
            Movies oDAL = new Movies();
            // Returns the Movies object's int without change, as UpdateMovieDownloadCounter does
            // next.
            return oDAL.UpdateMovieViews(strDBConn, intMovieID);
        }

        public int UpdateMovieDownloadCounter(string strDBConn, int intMovieID)
        {
            Movies oDAL = new Movies();
            return oDAL.UpdateMovieDownloadCounter(strDBConn, intMovieID);
        }

        public DataSet GetAllMovies(string strDBConn, string strMovieCat, string strGetType)
        {
            Movies oDAL = new Movies();
            return oDAL.GetAllMovies(strDBConn, strMovieCat, strGetType);
        }

        //Dramas functions

        public DataSet GetDramaDataList(string con)
        {
            // Dramas has four separate list calls (GetDramaDataList, GetChannelList, GetDramaList,
            // GetDramaChannelList), each mapping to a data-layer method of the same name. The
            // caller chooses between them.
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaDataList(con);
        }

        public int AddDramaChannel(string strDBConn, DramaChannelInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            return oDAL.AddDramaChannel(strDBConn, objToAdd);
        }

        public int UpdateDramaChannel(string strDBConn, DramaChannelInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            return oDAL.UpdateDramaChannel(strDBConn, objToAdd);
        }

        public DramaChannelInfo GetDramaChannelData(string strDBConn, int intDramaChannelID)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaChannelData(strDBConn, intDramaChannelID);
        }

        public DataSet GetChannelList(string strDBConn)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetChannelList(strDBConn);
        }

        /// <summary>
        /// DramaInfo is written with its full name because it lives in JaltaTec.Data, a namespace
        /// the usings above do not import. The call goes to AddDramas, plural.
        /// </summary>
        public int AddDrama(string strDBConn, JaltaTec.Data.DramaInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            return oDAL.AddDramas(strDBConn, objToAdd);
        }

        public int UpdateDrama(string strDBConn, JaltaTec.Data.DramaInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            // This goes to UpdateDramas, plural, and returns its int.
            return oDAL.UpdateDramas(strDBConn, objToAdd);
        }

        public object AddDramaEpisode(string strDBConn, DramaEpisodeInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            // Returns object rather than int, passing through whatever the data layer returns, so
            // callers must convert the result before using it as a number.
            return oDAL.AddDramaEpisode(strDBConn, objToAdd);
        }

        public int UpdateDramaEpisode(string strDBConn, DramaEpisodeInfo objToAdd)
        {
            Dramas oDAL = new Dramas();
            return oDAL.UpdateDramaEpisode(strDBConn, objToAdd);
        }

        public DataSet GetDramaList(string strDBConn)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaList(strDBConn);
        }

        public JaltaTec.Data.DramaInfo GetDramaData(string strDBConn, int DramaID)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaData(strDBConn, DramaID);
        }

        public DramaEpisodeInfo GetDramaEpisodeData(string strDBConn, int EpisodeID)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaEpisodeData(strDBConn, EpisodeID);
        }

        public void DeleteSelectedDramaEpisodes(string strDBConn, string strSelectedDramaIDs)
        {
            Dramas oDAL = new Dramas();
            // The ids string goes to DeleteSelectedDramaEpisodes; this class has no matching call
            // that deletes dramas or channels.
            oDAL.DeleteSelectedDramaEpisodes(strDBConn, strSelectedDramaIDs);
        }

        public DataSet GetDramaChannelList(string strDBConn)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetDramaChannelList(strDBConn);
        }

        public DataSet GetAllTopDramas(string strDBConn, string strGetType, string strSearchCriteria)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetAllTopDramas(strDBConn, strGetType, strSearchCriteria);
        }

        public DataSet GetDramaChannel(string strDBConn, string strGetType, int intChannelID)
        {
            Dramas oDAL = new Dramas();
            // intChannelID is passed on as given, and nothing here checks for 0 or for an id with
            // no rows.
            return oDAL.GetDramaChannel(strDBConn, strGetType, intChannelID);
        }

        public DataSet GetAllSearchDramas(string strDBConn, string strGetType, string strSearchCriteria, int intChannelID)
        {
            Dramas oDAL = new Dramas();
            return oDAL.GetAllSearchDramas(strDBConn, strGetType, strSearchCriteria, intChannelID);
        }

        //Cartoon Functions
        
        public DataSet GetCartoonDataList(string strDBConn)
        {
            // The Cartoon methods handle both cartoons (CartoonInfo) and their episodes
            // (CartoonEpisodeInfo) through the one Cartoon data object.
            Cartoon oDAL = new Cartoon();
            return oDAL.GetCartoonDataList(strDBConn);
        }

        public int AddCartoon(string strDBConn, CartoonInfo oInfo)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.AddCartoon(strDBConn,oInfo);
        }

        public int UpdateCartoon(string strDBConn, CartoonInfo oInfo)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.UpdateCartoon(strDBConn, oInfo);
        }

        public int AddCartoonEpisode(string strDBConn, CartoonEpisodeInfo oInfo)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.AddCartoonEpisode(strDBConn, oInfo);
        }

        public int UpdateCartoonEpisode(string strDBConn, CartoonEpisodeInfo oInfo)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.UpdateCartoonEpisode(strDBConn, oInfo);
        }

        public DataSet GetCartoonList(string strDBConn)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.GetCartoonList(strDBConn);
        }

        public CartoonInfo GetCartoonData(string strDBConn, int intCartoonID)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.GetCartoonData(strDBConn, intCartoonID);
        }

        public CartoonEpisodeInfo GetCartoonEpisodeData(string strDBConn, int intEpisodeID)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.GetCartoonEpisodeData(strDBConn, intEpisodeID);
        }

        public void DeleteSelectedCartoonEpisodes(string strDBConn, string strSelectedIDs)
        {
            Cartoon oDAL = new Cartoon();
            oDAL.DeleteSelectedCartoonEpisodes(strDBConn, strSelectedIDs);
        }

        public DataSet GetAllCartoons(string strDBConn, string strCartoonCat, string strGetType)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.GetAllCartoons(strDBConn, strCartoonCat,strGetType);
        }

        public DataSet GetAllCartoonsSearch(string strDBConn, string strSearchCriteria,string strGetType)
        {
            Cartoon oDAL = new Cartoon();
            // The argument order differs from GetAllCartoons: here the search text comes before
            // strType, and the data-layer call uses that same order.
            return oDAL.GetAllCartoonsSearch(strDBConn, strSearchCriteria, strGetType);
        }
        
        public void UpdateCartoonViewsCounter(string strDBConn, int intCartoonID)
        {
            Cartoon oDAL = new Cartoon();
            // This returns nothing, unlike the game and movie counters, so no count comes back to
            // the caller.
            oDAL.UpdateCartoonViewsCounter(strDBConn, intCartoonID);
        }

        public DataSet GetCartoonEpisodeDataPreview(string strDBConn, int intCartoonID)
        {
            Cartoon oDAL = new Cartoon();
            return oDAL.GetCartoonEpisodeDataPreview(strDBConn, intCartoonID);
        }

        //Up coming release list
        public DataSet GetUpCominglist(string strDBConn)
        {
            UpComing oDAL = new UpComing();
            // Maps to GetUpComingList, whose name differs from this method's only in letter case.
            return oDAL.GetUpComingList(strDBConn);
        }

        public int AddUpComing(string strDBConn, UpcomingInfo oInfo)
        {
            UpComing oDAL = new UpComing();
            return oDAL.AddUpComing(strDBConn,oInfo);
        }

        public void UpdateUpComing(string strDBConn, UpcomingInfo oInfo)
        {
            UpComing oDAL = new UpComing();
            // UpdateUpComing returns nothing, while AddUpComing returns the data layer's int.
            oDAL.UpdateUpComing(strDBConn, oInfo);
        }

        public UpcomingInfo GetUpComingData(string strDBConn, int UpComingID)
        {
            UpComing oDAL = new UpComing();
            return oDAL.GetUpComingData(strDBConn, UpComingID);
        }

        public void  DeleteSelectedUpComings(string strDBConn, string strSelectedIDs)
        {
            UpComing oDAL = new UpComing();
            oDAL.DeleteSelectedUpComings(strDBConn, strSelectedIDs);
        }
        public string GetUpComingImages(string strDBConn, string strType)
        {
            UpComing oDAL = new UpComing();
            // Returns a single string rather than a DataSet, and strType is passed on unchecked.
            return oDAL.GetUpComingImages(strDBConn, strType);
        }

        //Slider 
        public DataSet GetSliderPreview(string strDBConn, string strQuery)
        {
            Slider oDAL = new Slider();
            // The slider preview takes a query string and passes it on as received, like the game
            // preview calls.
            return oDAL.GetSliderPreview(strDBConn, strQuery);
        }
        public DataSet GetDefaultPageGamePreview(string strDBConn, string strQuery)
        {
            Default oDAL = new Default();
            // This goes to the Default data object's GetGameSliderPreview, not to Game, even
            // though it sits with the slider calls.
            return oDAL.GetGameSliderPreview(strDBConn, strQuery);
        }

        //Aspnet_Admin table
        public int ValidateLogin(string strDBConn, AdminInfo ObjectToValidate)
        {
            Admin oAdmin = new Admin();
            // The int from Admin.ValidateLogin is returned unchanged. Admin decides what each
            // value means, so callers must follow its convention.
            return oAdmin.ValidateLogin(strDBConn, ObjectToValidate);
        }

        //Request Function
        
        public int AddRequest(string strDBConn, RequestInfo oInfo)
        {
            Request oDAL = new Request();
            // Only adding a request is offered; this class has no list, read or delete calls for
            // requests.
            return oDAL.AddRequest(strDBConn,oInfo);
        }

        //Slider
        public void UpdateSliderMain(string strDBConn, UpcomingInfo oInfo)
        {
            Slider oDAL = new Slider();
            // Main-slider entries use UpcomingInfo as their record type, the same class the
            // upcoming-release calls use, so a change to UpcomingInfo affects both.
            oDAL.UpdateSliderMain(strDBConn, oInfo);
        }

        public DataSet GetSliderMainList(string strDBConn)
        {
            Slider oDAL = new Slider();
            return oDAL.GetSliderMainList(strDBConn);
        }

        public UpcomingInfo GetSliderMainData(string strDBConn, int pkID)
        {
            Slider oDAL = new Slider();
            return oDAL.GetSliderMainData(strDBConn, pkID);
        }

        public void DeleteSelectedSlider(string strDBConn, string strSelectedIDs)
        {
            Slider oDAL = new Slider();
            oDAL.DeleteSelectedSlider(strDBConn,strSelectedIDs);
        }
        public DataSet GetSliderMainImages(string strDBConn)
        {
            Slider oDAL = new Slider();
            return oDAL.GetSliderMainImages(strDBConn);
        }

        public int AddSliderMain(string strDBConn,UpcomingInfo oInfo)
        {
            Slider oDAL = new Slider();
            // AddSliderMain returns the Slider object's int, while UpdateSliderMain above returns
            // nothing.
            return  oDAL.AddSliderMain(strDBConn,oInfo);
        }

    }
}
