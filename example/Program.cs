// The caller's part, as a site's page does it: adds a game and a movie through Controller, reads
// each back, lists the games, and prints what came back. Argument: the connection string.
using System;
using System.Data;
using FreePlaySystem;
using FreePlaySystem.Data;

namespace BackEndExample
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first command-line argument, if given, replaces the built-in connection string.
            // Every Controller call below receives this string; the Controller does not hold a
            // connection of its own.
            string strDBConn = args.Length > 0 ? args[0]
                : "Data Source=127.0.0.1,1433;Initial Catalog=backend;User ID=sa;Password=sa";
            Controller objController = new Controller();

            GameInfo objGame = new GameInfo();
            objGame.Title = "Star Courier";
            objGame.Overview = "Deliver parcels across the galaxy.";
            // Dates are kept as year-month-day strings on both GameInfo and MoviesInfo, not as
            // DateTime values.
            objGame.ReleaseDate = "2024-05-06";
            objGame.DownloadLink = "http://downloads.example.org/star-courier.zip";
            Console.WriteLine("Adding game: " + objGame.Title + ", released " + objGame.ReleaseDate);
            // The int that AddGame returns is used as the game's id when the game is read back
            // below.
            int intGameID = objController.AddGame(strDBConn, objGame);

            MoviesInfo objMovie = new MoviesInfo();
            objMovie.MovieCategory = "Drama";
            objMovie.MovieName = "The Long Road";
            objMovie.MovieDirector = "A. Director";
            // The movie's date field is named dteReleaseDate, unlike ReleaseDate on GameInfo.
            objMovie.dteReleaseDate = "2023-11-20";
            Console.WriteLine("Adding movie: " + objMovie.MovieName + " (" + objMovie.MovieCategory + "), released " + objMovie.dteReleaseDate);
            int intMovieID = objController.AddMovies(strDBConn, objMovie);

            // The read-back fields are printed next to the values printed on adding, so a run
            // shows whether each field survived the round trip through the database.
            GameInfo objGameRead = objController.GetGameData(strDBConn, intGameID);
            Console.WriteLine("Game " + objGameRead.GameID + " read back: " + objGameRead.Title + ", " + objGameRead.Overview
                + " released " + objGameRead.ReleaseDate + ", download " + objGameRead.DownloadLink);

            MoviesInfo objMovieRead = objController.GetMoviesData(strDBConn, intMovieID);
            Console.WriteLine("Movie " + objMovieRead.MovieID + " read back: " + objMovieRead.MovieName + " (" + objMovieRead.MovieCategory
                + "), directed by " + objMovieRead.MovieDirector + ", released " + objMovieRead.dteReleaseDate);

            DataSet dsGames = objController.GetGameList(strDBConn);
            // Only the first table of the returned DataSet is used. Its rows are read by the
            // column names pkGameID and varGameTitle, so renaming those columns breaks this
            // listing.
            Console.WriteLine("Games listed: " + dsGames.Tables[0].Rows.Count);
            foreach (DataRow drGame in dsGames.Tables[0].Rows)
            {
                Console.WriteLine("  " + drGame["pkGameID"] + "  " + drGame["varGameTitle"]);
            }
        }
    }
}
