/*
 * Checks the game and online-game parts of Controller against the database named by
 * TestDb.strDBConn. Builders fill the fields they set with values made from a short tag, and
 * AssertSameFields compares objects property by property through reflection, so a round trip
 * through add, read and update is checked field by field. Other tests cover deletion by a
 * comma-separated ID string, the download and view counters, the TOP and ALL list modes and title
 * search. Most tests remove the rows they add by ID at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class GameTests
    {
        private readonly Controller _objController = new Controller();

        /// <summary>
        /// Compares every public property found by reflection except ReleaseDate, which callers
        /// check as a parsed date. IDs and counters are included, so the caller must set the sent
        /// object's ID first, and the stored counters must equal the sent object's values.
        /// </summary>
        private static void AssertSameFields(object objSent, object objStored)
        {
            foreach (PropertyInfo objProperty in objSent.GetType().GetProperties().Where(p => p.Name != "ReleaseDate"))
            {
                Assert.Equal(objProperty.GetValue(objSent), objProperty.GetValue(objStored));
            }
        }

        /// <summary>
        /// Each value carries strText so stored fields can be told apart; Overview holds a
        /// non-ASCII character and the release date is fixed.
        /// </summary>
        private static GameInfo NewGame(string strTitle, string strText)
        {
            GameInfo objGame = new GameInfo();
            objGame.Title = strTitle;
            objGame.MetaTitle = "Meta " + strText;
            objGame.MetaDescription = "About " + strText;
            objGame.MetaKeyword = "Key " + strText;
            objGame.ReleaseDate = "2024-05-06";
            objGame.SystemRequirements = "Needs " + strText;
            objGame.Overview = "Überblick " + strText;
            objGame.Features = "Features " + strText;
            objGame.Image1 = "1" + strText;
            objGame.Image2 = "2" + strText;
            objGame.Image3 = "3" + strText;
            objGame.Image4 = "4" + strText;
            objGame.DownloadLink = "http://x.org/" + strText;
            objGame.TrailerLink = "Trailer " + strText;
            return objGame;
        }

        [Fact]
        public void Games_AreAddedListedReadUpdatedAndDeleted()
        {
            GameInfo objGame = NewGame("Café game", "a");
            int intGameID = _objController.AddGame(TestDb.strDBConn, objGame);
            // A second game with only a release date shows the other fields may be left unset.
            int intOtherID = _objController.AddGame(TestDb.strDBConn, new GameInfo { ReleaseDate = "2024-01-01" });
            // IDs rise with each insert, so the later game has the larger ID.
            Assert.True(intOtherID > intGameID && intGameID > 0);
            Assert.Empty(new[] { intGameID, intOtherID }.Except(TestDb.IDs(_objController.GetGameList(TestDb.strDBConn), "pkGameID")));

            objGame.GameID = intGameID;
            GameInfo objStored = _objController.GetGameData(TestDb.strDBConn, intGameID);
            AssertSameFields(objGame, objStored);
            Assert.Equal(new DateTime(2024, 5, 6), DateTime.Parse(objStored.ReleaseDate));
            // A game added without a download link reads back with an empty string, not null.
            Assert.Equal(string.Empty, _objController.GetGameData(TestDb.strDBConn, intOtherID).DownloadLink);

            GameInfo objUpdate = NewGame("Renamed", "b");
            objUpdate.GameID = intGameID;
            objUpdate.ReleaseDate = "2025-12-31";
            // The update sends an empty DownloadLink, yet the first game's link stays stored, so
            // the expected object gets that link back before comparing. An empty link therefore
            // keeps the old one, while the non-empty link sent next replaces it.
            objUpdate.DownloadLink = string.Empty;
            _objController.UpdateGame(TestDb.strDBConn, objUpdate);
            objStored = _objController.GetGameData(TestDb.strDBConn, intGameID);
            objUpdate.DownloadLink = objGame.DownloadLink;
            AssertSameFields(objUpdate, objStored);
            Assert.Equal(new DateTime(2025, 12, 31), DateTime.Parse(objStored.ReleaseDate));
            objUpdate.DownloadLink = "http://x.org/new";
            _objController.UpdateGame(TestDb.strDBConn, objUpdate);
            Assert.Equal("http://x.org/new", _objController.GetGameData(TestDb.strDBConn, intGameID).DownloadLink);

            _objController.DeleteSelectedGames(TestDb.strDBConn, intGameID + "," + intOtherID);
            Assert.Equal(0, _objController.GetGameData(TestDb.strDBConn, intGameID).GameID);
            Assert.Equal(0, _objController.GetGameData(TestDb.strDBConn, intOtherID).GameID);
        }

        [Fact]
        public void DeleteSelectedGames_DeletesEveryGameOfAListOver500Characters()
        {
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddGame(TestDb.strDBConn, NewGame("Many", "m")),
                s => _objController.DeleteSelectedGames(TestDb.strDBConn, s), () => _objController.GetGameList(TestDb.strDBConn), "pkGameID"));
        }

        [Fact]
        public void GameCounters_CountUpAndShowInTheGamesData()
        {
            int intGameID = _objController.AddGame(TestDb.strDBConn, NewGame("Counted", "c"));
            // Each counter update returns the new count, 1 then 2, and downloads and views count
            // separately.
            Assert.Equal(1, _objController.UpdateGameDownloadCounter(TestDb.strDBConn, intGameID));
            Assert.Equal(2, _objController.UpdateGameDownloadCounter(TestDb.strDBConn, intGameID));
            Assert.Equal(1, _objController.UpdateGameViewCounter(TestDb.strDBConn, intGameID));
            Assert.Equal(2, _objController.UpdateGameViewCounter(TestDb.strDBConn, intGameID));
            GameInfo objStored = _objController.GetGameData(TestDb.strDBConn, intGameID);
            Assert.Equal(2, objStored.DownloadCounter);
            Assert.Equal(2, objStored.ViewCounter);
            _objController.DeleteSelectedGames(TestDb.strDBConn, intGameID.ToString());
        }

        [Fact]
        public void GameLists_FollowTheTopRuleAndSearchByTitle()
        {
            // A random token keeps the titles unique, so searches match only these games.
            string strToken = Guid.NewGuid().ToString("N");
            // Eleven games, one more than TOP's ten, titled #00 to #10 by the D2 format.
            int[] intIDs = Enumerable.Range(0, 11)
                .Select(i => _objController.AddGame(TestDb.strDBConn, NewGame("List " + strToken + " #" + i.ToString("D2"), "l"))).ToArray();
            int[] intNewestTen = intIDs.Reverse().Take(10).ToArray();

            // Both preview lists take the same TOP/ALL mode and are held to the same rules.
            Func<string, DataSet>[] objLists =
            {
                q => _objController.GetGamePreviewList(TestDb.strDBConn, q),
                q => _objController.GetDefaultPageGamePreview(TestDb.strDBConn, q)
            };
            foreach (Func<string, DataSet> objList in objLists)
            {
                // TOP is compared with this test's newest ten with no filter, so these eleven must
                // be the latest games in the table while the test runs.
                Assert.Equal(intNewestTen, TestDb.IDs(objList("TOP"), "pkGameID"));
                int[] intAll = TestDb.IDs(objList("ALL"), "pkGameID");
                // ALL must be ordered by descending ID and hold all eleven.
                Assert.Equal(intAll.OrderByDescending(i => i), intAll);
                Assert.Empty(intIDs.Except(intAll));
            }

            // intIDs[3] is the game titled #03.
            Assert.Equal(new[] { intIDs[3] }, TestDb.IDs(_objController.GetGameSearchResult(TestDb.strDBConn, strToken + " #03", "ALL"), "pkGameID"));
            Assert.Equal(intNewestTen, TestDb.IDs(_objController.GetGameSearchResult(TestDb.strDBConn, strToken, "TOP"), "pkGameID"));
            // An empty search text matches every game.
            Assert.Empty(intIDs.Except(TestDb.IDs(_objController.GetGameSearchResult(TestDb.strDBConn, string.Empty, "ALL"), "pkGameID")));
            _objController.DeleteSelectedGames(TestDb.strDBConn, string.Join(",", intIDs));
        }

        /// <summary>
        /// Builds an online game the same way; the code field holds a canvas tag and the
        /// description a non-ASCII character.
        /// </summary>
        private static OnlineGameInfo NewOnlineGame(string strTitle, string strText)
        {
            OnlineGameInfo objGame = new OnlineGameInfo();
            objGame.OnlineGameTitle = strTitle;
            objGame.OnlineGameMetaTitle = "Meta " + strText;
            objGame.OnlineGameMetaDescription = "About " + strText;
            objGame.OnlineGameDescription = "Über " + strText;
            objGame.OnlineGameCode = "<canvas id='" + strText + "'></canvas>";
            objGame.OnlineGameJsLibarary = strText + ".js";
            objGame.OnlineGamePosterImage = strText + ".png";
            return objGame;
        }

        [Fact]
        public void OnlineGames_AreAddedListedReadUpdatedAndDeleted()
        {
            OnlineGameInfo objGame = NewOnlineGame("Online game", "a");
            int intGameID = _objController.AddOnlineGame(TestDb.strDBConn, objGame);
            // An online game with no fields set is still accepted and gets an ID.
            int intOtherID = _objController.AddOnlineGame(TestDb.strDBConn, new OnlineGameInfo());
            Assert.True(intOtherID > intGameID && intGameID > 0);
            Assert.Empty(new[] { intGameID, intOtherID }.Except(TestDb.IDs(_objController.GetOnlineGameList(TestDb.strDBConn), "pkGameID")));

            objGame.OnlineGameID = intGameID;
            AssertSameFields(objGame, _objController.GetOnlineGameData(TestDb.strDBConn, intGameID));

            OnlineGameInfo objUpdate = NewOnlineGame("Renamed", "b");
            objUpdate.OnlineGameID = intGameID;
            Assert.Equal(1, _objController.UpdateOnlineGame(TestDb.strDBConn, objUpdate));
            AssertSameFields(objUpdate, _objController.GetOnlineGameData(TestDb.strDBConn, intGameID));

            _objController.DeleteSelectedOnlineGame(TestDb.strDBConn, intGameID + "," + intOtherID);
            Assert.Equal(0, _objController.GetOnlineGameData(TestDb.strDBConn, intGameID).OnlineGameID);
            Assert.Equal(0, _objController.GetOnlineGameData(TestDb.strDBConn, intOtherID).OnlineGameID);
        }

        [Fact]
        public void DeleteSelectedOnlineGame_DeletesEveryGameOfAListOver500Characters()
        {
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddOnlineGame(TestDb.strDBConn, NewOnlineGame("Many", "m")),
                s => _objController.DeleteSelectedOnlineGame(TestDb.strDBConn, s), () => _objController.GetOnlineGameList(TestDb.strDBConn), "pkGameID"));
        }

        [Fact]
        public void OnlineGameViewsAndLists_CountUpFollowTheTopRuleAndSearchByTitle()
        {
            string strToken = Guid.NewGuid().ToString("N");
            int[] intIDs = Enumerable.Range(0, 11)
                .Select(i => _objController.AddOnlineGame(TestDb.strDBConn, NewOnlineGame("Online " + strToken + " #" + i.ToString("D2"), "l"))).ToArray();

            // The view counter returns its new value, and the read then shows 2.
            Assert.Equal(1, _objController.UpdateOnlineGameViewCounter(TestDb.strDBConn, intIDs[0]));
            Assert.Equal(2, _objController.UpdateOnlineGameViewCounter(TestDb.strDBConn, intIDs[0]));
            Assert.Equal(2, _objController.GetOnlineGameData(TestDb.strDBConn, intIDs[0]).OnlineGameViewsCounter);

            Assert.Equal(intIDs.Reverse().Take(10), TestDb.IDs(_objController.GetOnlineGamePreviewList(TestDb.strDBConn, "TOP"), "pkGameID"));
            Assert.Empty(intIDs.Except(TestDb.IDs(_objController.GetOnlineGamePreviewList(TestDb.strDBConn, "ALL"), "pkGameID")));

            // intIDs[7] is the game titled #07.
            Assert.Equal(new[] { intIDs[7] }, TestDb.IDs(_objController.GetOnlineGameSearchResult(TestDb.strDBConn, strToken + " #07", "ALL"), "pkGameID"));
            _objController.DeleteSelectedOnlineGame(TestDb.strDBConn, string.Join(",", intIDs));
        }

        [Fact]
        public void UpdateOnlineGame_WithAMetaTitleLongerThanItsColumn_ThrowsMariaDbsError()
        {
            OnlineGameInfo objGame = NewOnlineGame("Long", "e");
            // A 250-character meta title: add keeps its first 200 characters, while update with
            // the same object throws a SqlException whose message names varMetaTitle.
            objGame.OnlineGameMetaTitle = new string('m', 250);
            objGame.OnlineGameID = _objController.AddOnlineGame(TestDb.strDBConn, objGame);
            Assert.Equal(new string('m', 200), _objController.GetOnlineGameData(TestDb.strDBConn, objGame.OnlineGameID).OnlineGameMetaTitle);

            SqlException objError = Assert.Throws<SqlException>(() => _objController.UpdateOnlineGame(TestDb.strDBConn, objGame));
            Assert.Contains("varMetaTitle", objError.Message);
            _objController.DeleteSelectedOnlineGame(TestDb.strDBConn, objGame.OnlineGameID.ToString());
        }
    }
}
