/*
 * Checks the movie part of Controller against the database named by TestDb.strDBConn. Movies are
 * built by NewMovie, so one assertion over _objTextFields proves each text column round-trips, and
 * the release date is checked apart as a date. The tests cover add, list, read, update and delete,
 * deletion by a long ID string, category lists with TOP and search, the two counters, and an add
 * that fails on an empty date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class MovieTests
    {
        private readonly Controller _objController = new Controller();

        // Every text field of a movie except the release date, which goes in and comes back as a date.
        private static readonly PropertyInfo[] _objTextFields = TestDb.TextFields(typeof(MoviesInfo), "dteReleaseDate");

        // A movie whose every text field holds its own name and strTag.
        private static MoviesInfo NewMovie(string strTag)
        {
            MoviesInfo objMovie = new MoviesInfo();
            foreach (PropertyInfo objField in _objTextFields)
            {
                // MovieName, for example, gets "MovieName é first", so a column mapped to the
                // wrong field shows as a mismatch.
                objField.SetValue(objMovie, objField.Name + " é " + strTag);
            }
            // The loop leaves the date out, so it is set here; an empty date makes AddMovies
            // throw.
            objMovie.dteReleaseDate = "2024-05-06";
            return objMovie;
        }

        [Fact]
        public void Movies_AreAddedListedReadUpdatedAndDeleted()
        {
            MoviesInfo objMovie = NewMovie("first");
            int intMovieID = _objController.AddMovies(TestDb.strDBConn, objMovie);
            int intOtherID = _objController.AddMovies(TestDb.strDBConn, NewMovie("other"));
            Assert.True(intOtherID > intMovieID && intMovieID > 0);
            int[] intListed = TestDb.IDs(_objController.GetMoviesList(TestDb.strDBConn), "pkMovieID");
            Assert.Contains(intMovieID, intListed);
            Assert.Contains(intOtherID, intListed);

            MoviesInfo objStored = _objController.GetMoviesData(TestDb.strDBConn, intMovieID);
            Assert.Equal(intMovieID, objStored.MovieID);
            Assert.All(_objTextFields, p => Assert.Equal(p.GetValue(objMovie), p.GetValue(objStored)));
            Assert.Equal(new DateTime(2024, 5, 6), DateTime.Parse(objStored.dteReleaseDate));

            objMovie = NewMovie("updated");
            objMovie.MovieID = intMovieID;
            // A time of day is sent this time, and the read-back keeps 18:30, so the column holds
            // time as well as date.
            objMovie.dteReleaseDate = "2025-12-31 18:30";
            Assert.Equal(1, _objController.UpdateMovies(TestDb.strDBConn, objMovie));
            objStored = _objController.GetMoviesData(TestDb.strDBConn, intMovieID);
            Assert.All(_objTextFields, p => Assert.Equal(p.GetValue(objMovie), p.GetValue(objStored)));
            Assert.Equal(new DateTime(2025, 12, 31, 18, 30, 0), DateTime.Parse(objStored.dteReleaseDate));
            // The update touched only its own row: the other movie still has its first name.
            Assert.Equal("MovieName é other", _objController.GetMoviesData(TestDb.strDBConn, intOtherID).MovieName);

            _objController.DeleteSelectedMovies(TestDb.strDBConn, intMovieID + "," + intOtherID);
            Assert.Equal(0, _objController.GetMoviesData(TestDb.strDBConn, intMovieID).MovieID);
            Assert.Equal(0, _objController.GetMoviesData(TestDb.strDBConn, intOtherID).MovieID);
        }

        [Fact]
        public void DeleteSelectedMovies_DeletesEveryMovieOfAListOver500Characters()
        {
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddMovies(TestDb.strDBConn, NewMovie("many")),
                s => _objController.DeleteSelectedMovies(TestDb.strDBConn, s), () => _objController.GetMoviesList(TestDb.strDBConn), "pkMovieID"));
        }

        [Fact]
        public void GetAllMovies_KeepsOneCategoryNewestFirstAndTopGivesTheTenNewest()
        {
            // The tag makes both category names unique, so the lists hold only this test's movies.
            string strTag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string strCategory = "M" + strTag;
            List<int> lstIDs = new List<int>();
            for (int i = 0; i < 11; i++)
            {
                MoviesInfo objMovie = NewMovie(strTag);
                objMovie.MovieCategory = strCategory;
                // Only the first movie is called Quiet Harbour, which the search below must find
                // alone.
                objMovie.MovieName = (i == 0 ? "Quiet Harbour " : "Movie ") + strTag;
                lstIDs.Add(_objController.AddMovies(TestDb.strDBConn, objMovie));
            }
            MoviesInfo objOther = NewMovie(strTag);
            // Same tag, other category: it appears only when the search has no category.
            objOther.MovieCategory = "N" + strTag;
            objOther.MovieName = "Other " + strTag;
            int intOtherID = _objController.AddMovies(TestDb.strDBConn, objOther);
            // AsEnumerable makes Reverse LINQ's copying one; List.Reverse would reverse lstIDs in
            // place and return nothing.
            int[] intNewestFirst = lstIDs.AsEnumerable().Reverse().ToArray();

            Assert.Equal(intNewestFirst, TestDb.IDs(_objController.GetAllMovies(TestDb.strDBConn, strCategory, "ALL"), "pkMovieID"));
            Assert.Equal(intNewestFirst.Take(10), TestDb.IDs(_objController.GetAllMovies(TestDb.strDBConn, strCategory, "TOP"), "pkMovieID"));

            // Search keeps the category; with no category it searches them all.
            Assert.Equal(new[] { lstIDs[0] }, TestDb.IDs(_objController.GetSearchMovieList(TestDb.strDBConn, strCategory, "ALL", "et Harbour " + strTag), "pkMovieID"));
            // With a null category the search also finds the other movie, which, added last, comes
            // first.
            Assert.Equal(new[] { intOtherID }.Concat(intNewestFirst), TestDb.IDs(_objController.GetSearchMovieList(TestDb.strDBConn, null, "ALL", strTag), "pkMovieID"));

            _objController.DeleteSelectedMovies(TestDb.strDBConn, string.Join(",", lstIDs) + "," + intOtherID);
        }

        [Fact]
        public void MovieCounters_CountUpOneAtATimeAndShowInTheMoviesData()
        {
            int intMovieID = _objController.AddMovies(TestDb.strDBConn, NewMovie("counted"));
            // Each update returns the new count, 1 then 2, for views and downloads separately.
            Assert.Equal(1, _objController.UpdateMovieViews(TestDb.strDBConn, intMovieID));
            Assert.Equal(2, _objController.UpdateMovieViews(TestDb.strDBConn, intMovieID));
            Assert.Equal(1, _objController.UpdateMovieDownloadCounter(TestDb.strDBConn, intMovieID));
            Assert.Equal(2, _objController.UpdateMovieDownloadCounter(TestDb.strDBConn, intMovieID));

            MoviesInfo objStored = _objController.GetMoviesData(TestDb.strDBConn, intMovieID);
            Assert.Equal(2, objStored.ViewsCounter);
            Assert.Equal(2, objStored.DownladCounter);
            _objController.DeleteSelectedMovies(TestDb.strDBConn, intMovieID.ToString());
        }

        [Fact]
        public void AddMovies_WithAnEmptyReleaseDateThrowsAndStoresNothing()
        {
            MoviesInfo objMovie = NewMovie(Guid.NewGuid().ToString("N"));
            objMovie.dteReleaseDate = string.Empty;
            // The list query afterwards shows no row with this movie's name, so the failed add
            // stored nothing.
            Assert.Throws<FormatException>(() => _objController.AddMovies(TestDb.strDBConn, objMovie));

            // The Guid tag makes the movie name unique, so no other row in MoviesList can match.
            DataRowCollection objRows = _objController.GetMoviesList(TestDb.strDBConn).Tables["MoviesList"].Rows;
            Assert.DoesNotContain(objRows.Cast<DataRow>(), r => (string)r["varMovieName"] == objMovie.MovieName);
        }
    }
}
