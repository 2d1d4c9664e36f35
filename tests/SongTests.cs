/*
 * Tests the Controller's album ("Songs") and song-post operations against the database reached
 * through TestDb.strDBConn. Albums are filled by reflection: each string property except the
 * release date and play links gets its own name plus a random tag. A read-back can then be
 * compared field by field, and swapped columns show as mismatches. The tag also keeps category and
 * search values unique, so those filters match only the rows a test added. Each test deletes the
 * albums it created through DeleteSelectedSongs.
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
    public class SongTests
    {
        /// <summary>
        /// xUnit creates the class afresh for each test, so each test has its own Controller.
        /// </summary>
        private readonly Controller _objController = new Controller();

        // The text fields an album's caller sets: the release date goes as a date, and the play
        // links are fixed by the data layer.
        private static readonly PropertyInfo[] _objTextFields = TestDb.TextFields(typeof(SongsInfo), "dteReleaseDate", "SongsOnlinePlayLink");

        // An album whose every text field holds its own name and strTag (at most 8 characters).
        private static SongsInfo NewSong(string strTag)
        {
            // Each value is the property name, an "é" and the tag, for example "SongsTittle é
            // 1a2b3c4d". The accented letter makes the comparison fail if non-ASCII text is not
            // kept intact.
            SongsInfo objSong = new SongsInfo();
            foreach (PropertyInfo objField in _objTextFields)
            {
                objField.SetValue(objSong, objField.Name + " é " + strTag);
            }
            // The date is left out of the text fields, and read-backs compare it only after
            // DateTime.Parse.
            objSong.dteReleaseDate = "2023-01-02";
            return objSong;
        }

        private static string NewTag()
        {
            // Takes the first eight hex digits of a new Guid. This keeps the tag within the length
            // noted for NewSong and different on each run.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// intAlbumID is the album the post is expected to belong to. The post names its album only
        /// through AblumName, so fkID shows which album that name was matched to.
        /// </summary>
        private void AssertStoredPost(SongPostInfo objPost, int intPostID, int intAlbumID)
        {
            SongPostInfo objStored = _objController.GetSongPostData(TestDb.strDBConn, intPostID);
            Assert.Equal(intPostID, objStored.SongID);
            Assert.Equal(intAlbumID, objStored.fkID);
            Assert.Equal(objPost.AblumName, objStored.AblumName);
            Assert.Equal(objPost.SongName, objStored.SongName);
            Assert.Equal(objPost.SongsOnlinePlayLink320, objStored.SongsOnlinePlayLink320);
            Assert.Equal(objPost.SongsOnlinePlayLink120, objStored.SongsOnlinePlayLink120);
        }

        [Fact]
        public void Songs_AreAddedListedReadUpdatedAndDeleted()
        {
            SongsInfo objSong = NewSong(NewTag());
            SongsInfo objOther = NewSong(NewTag());
            int intSongID = _objController.AddSongs(TestDb.strDBConn, objSong);
            int intOtherID = _objController.AddSongs(TestDb.strDBConn, objOther);
            // Ids must be positive and must increase in insert order.
            Assert.True(intOtherID > intSongID && intSongID > 0);
            int[] intListed = TestDb.IDs(_objController.GetSongsList(TestDb.strDBConn), "pkSongID");
            Assert.Contains(intSongID, intListed);
            Assert.Contains(intOtherID, intListed);
            // The album list's table is looked up by the name "AlbumList". Each album must appear
            // with its own id and name.
            DataRow[] objAlbums = _objController.GetAlbumList(TestDb.strDBConn).Tables["AlbumList"].Rows.Cast<DataRow>().ToArray();
            Assert.Contains(objAlbums, r => (int)r["pkSongID"] == intSongID && (string)r["varAlbumName"] == objSong.AblumName);
            Assert.Contains(objAlbums, r => (int)r["pkSongID"] == intOtherID && (string)r["varAlbumName"] == objOther.AblumName);

            SongsInfo objStored = _objController.GetSongsData(TestDb.strDBConn, intSongID);
            Assert.Equal(intSongID, objStored.SongsID);
            // Assert.All checks every text property and reports each one that differs.
            Assert.All(_objTextFields, p => Assert.Equal(p.GetValue(objSong), p.GetValue(objStored)));
            // Parsing accepts the date in whatever text form the read returns it.
            Assert.Equal(new DateTime(2023, 1, 2), DateTime.Parse(objStored.dteReleaseDate));

            // A new album with a fresh tag changes every text field, so an update that skipped any
            // column would show as a mismatch.
            objSong = NewSong(NewTag());
            objSong.SongsID = intSongID;
            objSong.dteReleaseDate = "2024-02-03";
            // Updating one id is expected to report one affected row.
            Assert.Equal(1, _objController.UpdateSongs(TestDb.strDBConn, objSong));
            objStored = _objController.GetSongsData(TestDb.strDBConn, intSongID);
            Assert.All(_objTextFields, p => Assert.Equal(p.GetValue(objSong), p.GetValue(objStored)));
            Assert.Equal(new DateTime(2024, 2, 3), DateTime.Parse(objStored.dteReleaseDate));
            // The other album keeps its title, so the update reached only the row matching
            // SongsID.
            Assert.Equal(objOther.SongsTittle, _objController.GetSongsData(TestDb.strDBConn, intOtherID).SongsTittle);

            _objController.DeleteSelectedSongs(TestDb.strDBConn, intSongID + "," + intOtherID);
            // A deleted album reads back with SongsID 0.
            Assert.Equal(0, _objController.GetSongsData(TestDb.strDBConn, intSongID).SongsID);
            Assert.Equal(0, _objController.GetSongsData(TestDb.strDBConn, intOtherID).SongsID);
        }

        [Fact]
        public void DeleteSelectedSongs_DeletesEverySongOfAListOver500Characters()
        {
            // The tag "many" is only four characters, within the limit noted for NewSong.
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddSongs(TestDb.strDBConn, NewSong("many")),
                s => _objController.DeleteSelectedSongs(TestDb.strDBConn, s), () => _objController.GetSongsList(TestDb.strDBConn), "pkSongID"));
        }

        [Fact]
        public void GetAllSongsType_KeepsOneCategoryNewestFirstAndTopGivesTheTenNewest()
        {
            // The category is "S" plus the tag, so the category queries see only these eleven
            // albums. The extra album uses "T" plus the same tag to show that another category is
            // left out.
            string strTag = NewTag();
            string strCategory = "S" + strTag;
            List<int> lstIDs = new List<int>();
            for (int i = 0; i < 11; i++)
            {
                SongsInfo objSong = NewSong(strTag);
                objSong.SongsCategory = strCategory;
                // Only the first album's title and only the second album's name differ from the
                // rest, so each search below must match exactly one album.
                objSong.SongsTittle = (i == 0 ? "Blue River " : "Song ") + strTag;
                objSong.AblumName = (i == 1 ? "Night Roads " : "Album ") + strTag;
                lstIDs.Add(_objController.AddSongs(TestDb.strDBConn, objSong));
            }
            SongsInfo objOther = NewSong(strTag);
            objOther.SongsCategory = "T" + strTag;
            int intOtherID = _objController.AddSongs(TestDb.strDBConn, objOther);
            // A reversed copy puts the newest first, the order in which the category queries
            // return rows.
            int[] intNewestFirst = lstIDs.AsEnumerable().Reverse().ToArray();

            Assert.Equal(intNewestFirst, TestDb.IDs(_objController.GetAllSongsType(TestDb.strDBConn, strCategory, "ALL"), "pkSongID"));
            // TOP keeps the ten newest and drops the first album added.
            Assert.Equal(intNewestFirst.Take(10), TestDb.IDs(_objController.GetAllSongsType(TestDb.strDBConn, strCategory, "TOP"), "pkSongID"));

            // The search text is found in the title or in the album name.
            Assert.Equal(new[] { lstIDs[0] }, TestDb.IDs(_objController.GetAllSongsTypeSearch(TestDb.strDBConn, strCategory, "ALL", "ue River " + strTag), "pkSongID"));
            // Both search texts start in the middle of a word, so a match must be a substring
            // match and not only a prefix match.
            Assert.Equal(new[] { lstIDs[1] }, TestDb.IDs(_objController.GetAllSongsTypeSearch(TestDb.strDBConn, strCategory, "ALL", "ght Roads " + strTag), "pkSongID"));

            // Cleanup removes all twelve albums, the other-category one included.
            _objController.DeleteSelectedSongs(TestDb.strDBConn, string.Join(",", lstIDs) + "," + intOtherID);
        }

        [Fact]
        public void SongPosts_AreAddedToTheNamedAlbumListedReadAndUpdated()
        {
            SongsInfo objAlbum = NewSong(NewTag());
            SongsInfo objOtherAlbum = NewSong(NewTag());
            int intAlbumID = _objController.AddSongs(TestDb.strDBConn, objAlbum);
            int intOtherAlbumID = _objController.AddSongs(TestDb.strDBConn, objOtherAlbum);

            SongPostInfo objPost = new SongPostInfo();
            // The post is tied to its album only by the album's name.
            objPost.AblumName = objAlbum.AblumName;
            objPost.SongName = "Track one";
            objPost.SongsOnlinePlayLink320 = "http://example.org/320/one.mp3";
            objPost.SongsOnlinePlayLink120 = "http://example.org/120/one.mp3";
            int intPostID = _objController.AddSongPost(TestDb.strDBConn, objPost);
            Assert.True(intPostID > 0);
            // Listing posts by the album's id must give exactly this post.
            Assert.Equal(new[] { intPostID }, TestDb.IDs(_objController.GetSongsPostList(TestDb.strDBConn, intAlbumID), "pkSID"));

            AssertStoredPost(objPost, intPostID, intAlbumID);

            objPost.SongID = intPostID;
            // Renaming the album moves the post, and the check below expects fkID to follow to the
            // other album.
            objPost.AblumName = objOtherAlbum.AblumName;
            objPost.SongName = "Track two";
            objPost.SongsOnlinePlayLink320 = "http://example.org/320/two.mp3";
            objPost.SongsOnlinePlayLink120 = "http://example.org/120/two.mp3";
            _objController.UpdateSongPost(TestDb.strDBConn, objPost);
            AssertStoredPost(objPost, intPostID, intOtherAlbumID);
            // The first album no longer lists the moved post.
            Assert.Empty(TestDb.IDs(_objController.GetSongsPostList(TestDb.strDBConn, intAlbumID), "pkSID"));

            // Deletes the two albums. The post's id is not passed.
            _objController.DeleteSelectedSongs(TestDb.strDBConn, intAlbumID + "," + intOtherAlbumID);
        }
    }
}
