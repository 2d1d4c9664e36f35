/*
 * Exercises the cartoon and cartoon-episode calls of Controller against the database named by
 * TestDb.strDBConn. Each test adds its own cartoons or episodes and then looks only for their ids,
 * because the tables also hold rows from other tests and runs. The order checks rely on each add
 * returning a larger id than the one before it. NewCartoon and NewEpisode fill every field with
 * text derived from one name or number, including ä, Ü, ö and ß, so reading a record back also
 * checks that non-ASCII text survives.
 */
using System;
using System.Data;
using System.Linq;
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class CartoonTests
    {
        private readonly Controller _objController = new Controller();

        [Fact]
        public void Cartoons_AreAddedListedReadUpdatedAndCountViews()
        {
            // The apostrophe and the umlaut in the name check that quotes and non-ASCII text are
            // stored and read back unchanged.
            CartoonInfo objCartoon = NewCartoon("Käpt'n Cartoon");
            int intCartoonID = _objController.AddCartoon(TestDb.strDBConn, objCartoon);
            int intOtherID = _objController.AddCartoon(TestDb.strDBConn, NewCartoon("Another cartoon"));
            Assert.True(intOtherID > intCartoonID && intCartoonID > 0);

            // Rows are found by pkCartoonID in the table named List, not by position, because
            // other cartoons share the list.
            DataRow[] objRows = _objController.GetCartoonList(TestDb.strDBConn).Tables["List"].Rows.Cast<DataRow>().ToArray();
            Assert.Contains(objRows, r => (int)r["pkCartoonID"] == intCartoonID);
            Assert.Contains(objRows, r => (int)r["pkCartoonID"] == intOtherID);

            CartoonInfo objStored = _objController.GetCartoonData(TestDb.strDBConn, intCartoonID);
            Assert.Equal(intCartoonID, objStored.CartoonID);
            Assert.Equal("Käpt'n Cartoon", objStored.CartoonName);
            Assert.Equal("Meta Käpt'n Cartoon", objStored.MetaTitle);
            Assert.Equal("Seefahrt", objStored.MetaKeyWord);
            Assert.Equal("poster.png", objStored.PosterImage);
            Assert.Equal("Über einen Käpt'n", objStored.Description);

            objStored.CartoonName = "Renamed cartoon";
            objStored.MetaDescription = "New meta description";
            Assert.Equal(1, _objController.UpdateCartoon(TestDb.strDBConn, objStored));
            CartoonInfo objUpdated = _objController.GetCartoonData(TestDb.strDBConn, intCartoonID);
            Assert.Equal("Renamed cartoon", objUpdated.CartoonName);
            Assert.Equal("New meta description", objUpdated.MetaDescription);
            // PosterImage was not changed on objStored, so it must come back as first added: the
            // update must keep fields that were only carried over from the read.
            Assert.Equal("poster.png", objUpdated.PosterImage);

            _objController.UpdateCartoonViewsCounter(TestDb.strDBConn, intCartoonID);
            _objController.UpdateCartoonViewsCounter(TestDb.strDBConn, intCartoonID);
            objRows = _objController.GetCartoonList(TestDb.strDBConn).Tables["List"].Rows.Cast<DataRow>().ToArray();
            // Two view calls on a new cartoon give 2 while the other cartoon stays at 0, so
            // counters start at 0 and change only for the id given.
            Assert.Equal(2, (int)objRows.Single(r => (int)r["pkCartoonID"] == intCartoonID)["intViewsCounter"]);
            Assert.Equal(0, (int)objRows.Single(r => (int)r["pkCartoonID"] == intOtherID)["intViewsCounter"]);
        }

        [Fact]
        public void CartoonEpisodes_AreAddedReadUpdatedListedAndDeleted()
        {
            int intCartoonID = _objController.AddCartoon(TestDb.strDBConn, NewCartoon("Episode cartoon"));
            int intOtherCartoonID = _objController.AddCartoon(TestDb.strDBConn, NewCartoon("Other episode cartoon"));
            CartoonEpisodeInfo objEpisode = NewEpisode(intCartoonID, "1");
            int intEpisodeID = _objController.AddCartoonEpisode(TestDb.strDBConn, objEpisode);
            int intSecondID = _objController.AddCartoonEpisode(TestDb.strDBConn, NewEpisode(intCartoonID, "2"));
            // Two episodes of one cartoon and one of another are needed below. The list must show
            // each episode's own cartoon name, and the preview must keep only the first cartoon's
            // episodes.
            int intOtherID = _objController.AddCartoonEpisode(TestDb.strDBConn, NewEpisode(intOtherCartoonID, "1"));
            Assert.True(intSecondID > intEpisodeID && intEpisodeID > 0);

            CartoonEpisodeInfo objStored = _objController.GetCartoonEpisodeData(TestDb.strDBConn, intEpisodeID);
            Assert.Equal(intEpisodeID, objStored.EpisodeID);
            Assert.Equal(intCartoonID, objStored.fkCartoonID);
            Assert.Equal("Episode 1: Größer", objStored.EpisodeTitle);
            Assert.Equal("1", objStored.EpisodeNumber);
            Assert.Equal("Meta 1", objStored.MetaTitle);
            // The date is compared after DateTime.Parse, so any string form of the stored date
            // that DateTime.Parse accepts passes.
            Assert.Equal(new DateTime(2024, 5, 6), DateTime.Parse(objStored.dteEpisodeDate));
            Assert.Equal("http://example.org/1.mp4", objStored.EpisodeLink);
            Assert.Equal("Details 1", objStored.Details);
            // CartoonName is never set on the episode, so a match here means reading an episode
            // also brings back the parent cartoon's name.
            Assert.Equal("Episode cartoon", objStored.CartoonName);

            objStored.EpisodeTitle = "Renamed episode";
            objStored.dteEpisodeDate = "2024-07-08";
            Assert.Equal(1, _objController.UpdateCartoonEpisode(TestDb.strDBConn, objStored));
            // Repeating the same update must still report 1, so the count stands for the row
            // matched, not only for a row whose values changed.
            Assert.Equal(1, _objController.UpdateCartoonEpisode(TestDb.strDBConn, objStored));
            CartoonEpisodeInfo objUpdated = _objController.GetCartoonEpisodeData(TestDb.strDBConn, intEpisodeID);
            Assert.Equal("Renamed episode", objUpdated.EpisodeTitle);
            Assert.Equal(new DateTime(2024, 7, 8), DateTime.Parse(objUpdated.dteEpisodeDate));
            Assert.Equal("Details 1", objUpdated.Details);

            DataRow[] objRows = _objController.GetCartoonDataList(TestDb.strDBConn).Tables["List"].Rows.Cast<DataRow>().ToArray();
            Assert.Equal("Episode cartoon", (string)objRows.Single(r => (int)r["pkEpisodeID"] == intSecondID)["varCartoonName"]);
            Assert.Equal("Other episode cartoon", (string)objRows.Single(r => (int)r["pkEpisodeID"] == intOtherID)["varCartoonName"]);
            Assert.Contains(objRows, r => (int)r["pkEpisodeID"] == intEpisodeID);

            int[] intPreviewIDs = _objController.GetCartoonEpisodeDataPreview(TestDb.strDBConn, intCartoonID).Tables["List"]
                .Rows.Cast<DataRow>().Select(r => (int)r["pkEpisodeID"]).ToArray();
            // The preview holds just this cartoon's two episodes, newest id first. With ids 5 and
            // 6 for episodes 1 and 2, it must give 6, 5, and the other cartoon's episode is left
            // out.
            Assert.Equal(new[] { intSecondID, intEpisodeID }, intPreviewIDs);

            // The ids to delete are passed as one comma-separated string, for example 5,7, so an
            // episode of the other cartoon is deleted together with one of this cartoon's.
            _objController.DeleteSelectedCartoonEpisodes(TestDb.strDBConn, intEpisodeID + "," + intOtherID);
            // A deleted episode reads back as a record with EpisodeID 0, not as null or an error.
            Assert.Equal(0, _objController.GetCartoonEpisodeData(TestDb.strDBConn, intEpisodeID).EpisodeID);
            Assert.Equal(0, _objController.GetCartoonEpisodeData(TestDb.strDBConn, intOtherID).EpisodeID);
            Assert.Equal(intSecondID, _objController.GetCartoonEpisodeData(TestDb.strDBConn, intSecondID).EpisodeID);
        }

        [Fact]
        public void DeleteSelectedCartoonEpisodes_DeletesEveryEpisodeOfAListOver500Characters()
        {
            CartoonEpisodeInfo objEpisode = NewEpisode(_objController.AddCartoon(TestDb.strDBConn, NewCartoon("Many episodes")), "1");
            // The helper is given an add call, a delete call that takes the joined id string, a
            // list call and the id column; the test passes only when what it returns is empty.
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddCartoonEpisode(TestDb.strDBConn, objEpisode),
                s => _objController.DeleteSelectedCartoonEpisodes(TestDb.strDBConn, s), () => _objController.GetCartoonDataList(TestDb.strDBConn), "pkEpisodeID"));
        }

        [Fact]
        public void GetAllCartoons_TopGivesTheTenNewestAnyOtherTypeAllAndCategoryFiltersNothing()
        {
            int[] intIDs = Enumerable.Range(1, 11)
                .Select(i => _objController.AddCartoon(TestDb.strDBConn, NewCartoon("Top cartoon " + i))).ToArray();

            int[] intTopIDs = _objController.GetAllCartoons(TestDb.strDBConn, "Kids", "TOP").Tables["AllCartoon"]
                .Rows.Cast<DataRow>().Select(r => (int)r["pkCartoonID"]).ToArray();
            // TOP must give the ten newest cartoons by descending id, although none of them was
            // given the category Kids. With ids 101 to 111 it gives 111 down to 102 and leaves out
            // the oldest, 101.
            Assert.Equal(intIDs.Skip(1).Reverse(), intTopIDs);

            int[] intAllIDs = _objController.GetAllCartoons(TestDb.strDBConn, "Kids", "ALL").Tables["AllCartoon"]
                .Rows.Cast<DataRow>().Select(r => (int)r["pkCartoonID"]).ToArray();
            // ALL returns every cartoon sorted by descending id, so the eleven just added come
            // first, newest first.
            Assert.Equal(intAllIDs.OrderByDescending(i => i), intAllIDs);
            Assert.Equal(intIDs.Reverse(), intAllIDs.Take(11));
        }

        [Fact]
        public void GetAllCartoonsSearch_FindsByPartOfTheName()
        {
            // Twelve hex characters of a new Guid make a name no other cartoon shares. Searching
            // by the eight characters from index 2 checks a match inside the name, not just at its
            // start.
            string strToken = Guid.NewGuid().ToString("N").Substring(0, 12);
            int intCartoonID = _objController.AddCartoon(TestDb.strDBConn, NewCartoon("Search " + strToken + " cartoon"));

            DataRowCollection objRows = _objController.GetAllCartoonsSearch(TestDb.strDBConn, strToken.Substring(2, 8), "ALL")
                .Tables["AllCartoon"].Rows;
            Assert.Single(objRows);
            Assert.Equal(intCartoonID, (int)objRows[0]["pkCartoonID"]);
            Assert.Equal("Search " + strToken + " cartoon", (string)objRows[0]["varCartoonName"]);

            // The token followed by x appears in no name, so the search gives no rows, here under
            // TOP.
            Assert.Empty(_objController.GetAllCartoonsSearch(TestDb.strDBConn, strToken + "x", "TOP").Tables["AllCartoon"].Rows);
        }

        private static CartoonInfo NewCartoon(string strName)
        {
            CartoonInfo objCartoon = new CartoonInfo();
            objCartoon.CartoonName = strName;
            objCartoon.MetaTitle = "Meta " + strName;
            objCartoon.MetaDescription = "About " + strName;
            objCartoon.MetaKeyWord = "Seefahrt";
            objCartoon.PosterImage = "poster.png";
            objCartoon.Description = "Über einen Käpt'n";
            return objCartoon;
        }

        private static CartoonEpisodeInfo NewEpisode(int intCartoonID, string strNumber)
        {
            CartoonEpisodeInfo objEpisode = new CartoonEpisodeInfo();
            objEpisode.fkCartoonID = intCartoonID;
            objEpisode.EpisodeTitle = "Episode " + strNumber + ": Größer";
            objEpisode.EpisodeNumber = strNumber;
            objEpisode.MetaTitle = "Meta " + strNumber;
            objEpisode.MetaDescription = "About " + strNumber;
            objEpisode.MetaKeyWord = "episode";
            objEpisode.dteEpisodeDate = "2024-05-06";
            objEpisode.EpisodeLink = "http://example.org/" + strNumber + ".mp4";
            objEpisode.Details = "Details " + strNumber;
            return objEpisode;
        }
    }
}
