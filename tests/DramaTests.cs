/*
 * Exercises the drama part of Controller against the database named by TestDb.strDBConn: channels,
 * dramas and episodes are created, read back, updated, listed and deleted, and the drama lists are
 * checked for their TOP limit, search text and channel filter. A drama needs a channel first and
 * an episode needs both, which the AddChannel and AddDrama helpers supply. Results come back
 * either as info objects or as DataSets whose IDs TestDb.IDs pulls out by column name. Reading an
 * ID with no row is expected to give an object whose ID is 0 rather than null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FreePlaySystem;
using FreePlaySystem.Data;
using JaltaTec.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class DramaTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// Controller.
        /// </summary>
        private readonly Controller _objController = new Controller();

        /// <summary>
        /// Adds a channel with a fixed logo and returns the key the controller gives back, which
        /// later calls use as the channel ID.
        /// </summary>
        private int AddChannel(string strName)
        {
            DramaChannelInfo objChannel = new DramaChannelInfo();
            objChannel.ChannelName = strName;
            objChannel.ChannelLogo = "logo.png";
            return _objController.AddDramaChannel(TestDb.strDBConn, objChannel);
        }

        /// <summary>
        /// Only channel, name and release date are set, so the drama's other text fields go in with
        /// their defaults.
        /// </summary>
        private int AddDrama(int intChannelID, string strName)
        {
            DramaInfo objDrama = new DramaInfo();
            objDrama.fkDramaChannelID = intChannelID;
            objDrama.DramaName = strName;
            objDrama.dteReleaseDate = "2024-01-01";
            return _objController.AddDrama(TestDb.strDBConn, objDrama);
        }

        [Fact]
        public void DramaChannels_AreAddedListedReadAndUpdated()
        {
            int intChannelID = AddChannel("Channel é");
            int intOtherID = AddChannel("Other channel");
            // Both list methods must contain the two new IDs; rows from other tests or runs may
            // also be there, so Subset is used with the listed set as the superset instead of an
            // equality check.
            Assert.Subset(TestDb.IDs(_objController.GetChannelList(TestDb.strDBConn), "pkDramaChannelID").ToHashSet(), new HashSet<int> { intChannelID, intOtherID });
            Assert.Subset(TestDb.IDs(_objController.GetDramaChannelList(TestDb.strDBConn), "pkDramaChannelID").ToHashSet(), new HashSet<int> { intChannelID, intOtherID });

            DramaChannelInfo objChannel = _objController.GetDramaChannelData(TestDb.strDBConn, intChannelID);
            Assert.Equal(intChannelID, objChannel.DramaChannelID);
            Assert.Equal("Channel é", objChannel.ChannelName);
            Assert.Equal("logo.png", objChannel.ChannelLogo);

            objChannel.ChannelName = "Channel renamed";
            objChannel.ChannelLogo = "new.png";
            // Update returns the affected row count, 1 for an existing channel.
            Assert.Equal(1, _objController.UpdateDramaChannel(TestDb.strDBConn, objChannel));
            objChannel = _objController.GetDramaChannelData(TestDb.strDBConn, intChannelID);
            Assert.Equal("Channel renamed", objChannel.ChannelName);
            Assert.Equal("new.png", objChannel.ChannelLogo);

            // An ID of -1 matches no row: the update reports 0 rows, and reading that ID gives an
            // empty object with DramaChannelID 0, not null or an exception.
            objChannel.DramaChannelID = -1;
            Assert.Equal(0, _objController.UpdateDramaChannel(TestDb.strDBConn, objChannel));
            Assert.Equal(0, _objController.GetDramaChannelData(TestDb.strDBConn, -1).DramaChannelID);
        }

        [Fact]
        public void Dramas_AreAddedListedReadAndUpdated()
        {
            int intChannelID = AddChannel("Drama channel");
            // Each text field gets its own value, so a column swapped between insert and select
            // shows as a mismatch; the description holds characters outside ASCII.
            DramaInfo objDrama = new DramaInfo();
            objDrama.fkDramaChannelID = intChannelID;
            objDrama.DramaName = "A drama é";
            objDrama.DramaMetaTitle = "Meta title";
            objDrama.DramaMetaDescription = "Meta description";
            objDrama.DramaMetaKeyWord = "drama";
            objDrama.Description = "Beschreibung Ünï ✓";
            objDrama.DramaImage = "drama.png";
            objDrama.dteReleaseDate = "2024-05-06";
            int intDramaID = _objController.AddDrama(TestDb.strDBConn, objDrama);
            Assert.True(intDramaID > 0);

            // The list is in a table named DramaList and carries the channel name as
            // varChannelName; Single also fails if the drama appears twice.
            DataRow objRow = _objController.GetDramaList(TestDb.strDBConn).Tables["DramaList"].Rows.Cast<DataRow>()
                .Single(r => (int)r["pkDramaID"] == intDramaID);
            Assert.Equal("Drama channel", objRow["varChannelName"]);

            DramaInfo objStored = _objController.GetDramaData(TestDb.strDBConn, intDramaID);
            Assert.Equal(intDramaID, objStored.DramaID);
            Assert.Equal(intChannelID, objStored.fkDramaChannelID);
            Assert.Equal("Drama channel", objStored.ChannelName);
            Assert.Equal("A drama é", objStored.DramaName);
            Assert.Equal("Meta title", objStored.DramaMetaTitle);
            Assert.Equal("Meta description", objStored.DramaMetaDescription);
            Assert.Equal("drama", objStored.DramaMetaKeyWord);
            Assert.Equal("Beschreibung Ünï ✓", objStored.Description);
            Assert.Equal("drama.png", objStored.DramaImage);
            Assert.Equal(0, objStored.ViewsCounter);
            // The date comes back as a string whose format is not pinned, so it is parsed and
            // compared as a DateTime.
            Assert.Equal(new DateTime(2024, 5, 6), DateTime.Parse(objStored.dteReleaseDate));

            objStored.DramaName = "A drama, renamed";
            objStored.Description = "Changed";
            objStored.dteReleaseDate = "2025-02-03";
            Assert.Equal(1, _objController.UpdateDrama(TestDb.strDBConn, objStored));
            objStored = _objController.GetDramaData(TestDb.strDBConn, intDramaID);
            Assert.Equal("A drama, renamed", objStored.DramaName);
            Assert.Equal("Changed", objStored.Description);
            Assert.Equal(new DateTime(2025, 2, 3), DateTime.Parse(objStored.dteReleaseDate));
        }

        [Fact]
        public void DramaEpisodes_AreAddedReadUpdatedListedAndDeleted()
        {
            int intChannelID = AddChannel("Episode channel");
            int intDramaID = AddDrama(intChannelID, "Episode drama");
            DramaEpisodeInfo objEpisode = new DramaEpisodeInfo();
            objEpisode.fkDramaID = intDramaID;
            objEpisode.fkDramaChannelID = intChannelID;
            objEpisode.EpisodeNumber = "1";
            objEpisode.EpisodeEmbedLink = "http://example.org/1";
            objEpisode.EpisodeMetaTitle = "Episode one";
            objEpisode.dteEpisodeDate = "2024-03-04";
            int intEpisodeID = Convert.ToInt32(_objController.AddDramaEpisode(TestDb.strDBConn, objEpisode));
            // Adding the same object again gives a second row with its own ID; both are listed and
            // deleted together below.
            int intOtherID = Convert.ToInt32(_objController.AddDramaEpisode(TestDb.strDBConn, objEpisode));

            DramaEpisodeInfo objStored = _objController.GetDramaEpisodeData(TestDb.strDBConn, intEpisodeID);
            Assert.Equal(intEpisodeID, objStored.DramaEpisodeID);
            Assert.Equal(intDramaID, objStored.fkDramaID);
            Assert.Equal(intChannelID, objStored.fkDramaChannelID);
            // DramaName is never set on the sent object, so the read fills it from the drama the
            // episode points to.
            Assert.Equal("Episode drama", objStored.DramaName);
            Assert.Equal("1", objStored.EpisodeNumber);
            Assert.Equal("http://example.org/1", objStored.EpisodeEmbedLink);
            Assert.Equal("Episode one", objStored.EpisodeMetaTitle);
            Assert.Equal(new DateTime(2024, 3, 4), DateTime.Parse(objStored.dteEpisodeDate));

            objStored.EpisodeMetaTitle = "Episode one, renamed";
            Assert.Equal(1, _objController.UpdateDramaEpisode(TestDb.strDBConn, objStored));
            Assert.Equal("Episode one, renamed", _objController.GetDramaEpisodeData(TestDb.strDBConn, intEpisodeID).EpisodeMetaTitle);

            // The episode list is in a table named List; filtering to the two IDs keeps other
            // tests' rows out of the count.
            List<DataRow> lstRows = _objController.GetDramaDataList(TestDb.strDBConn).Tables["List"].Rows.Cast<DataRow>()
                .Where(r => (int)r["pkDramaEpisodeID"] == intEpisodeID || (int)r["pkDramaEpisodeID"] == intOtherID).ToList();
            Assert.Equal(2, lstRows.Count);
            Assert.All(lstRows, r => Assert.Equal("Episode drama", r["varDramaName"]));

            // Deletion takes one string of comma-separated IDs, such as "41,42", and afterwards
            // both reads return objects with ID 0.
            _objController.DeleteSelectedDramaEpisodes(TestDb.strDBConn, intEpisodeID + "," + intOtherID);
            Assert.Equal(0, _objController.GetDramaEpisodeData(TestDb.strDBConn, intEpisodeID).DramaEpisodeID);
            Assert.Equal(0, _objController.GetDramaEpisodeData(TestDb.strDBConn, intOtherID).DramaEpisodeID);
        }

        [Fact]
        public void DeleteSelectedDramaEpisodes_DeletesEveryEpisodeOfAListOver500Characters()
        {
            DramaEpisodeInfo objEpisode = new DramaEpisodeInfo();
            objEpisode.fkDramaChannelID = AddChannel("Many channel");
            objEpisode.fkDramaID = AddDrama(objEpisode.fkDramaChannelID, "Many drama");
            objEpisode.dteEpisodeDate = "2024-03-04";
            // LeftAfterDeletingMany gets an adder, a deleter taking the ID string, the list query
            // and the ID column, and the test expects its result to be empty.
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => Convert.ToInt32(_objController.AddDramaEpisode(TestDb.strDBConn, objEpisode)),
                s => _objController.DeleteSelectedDramaEpisodes(TestDb.strDBConn, s), () => _objController.GetDramaDataList(TestDb.strDBConn), "pkDramaEpisodeID"));
        }

        [Fact]
        public void DramaLists_FollowTheTopRuleTheSearchTextAndTheChannel()
        {
            // A random key makes the names unique, so the search text matches only the rows this
            // test adds.
            string strKey = "Drama" + Guid.NewGuid().ToString("N").Substring(0, 10);
            int intChannelID = AddChannel("List channel");
            int intOtherChannelID = AddChannel("Other list channel");
            List<int> lstIDs = new List<int>();
            // Eleven dramas, one more than the TOP limit of ten; names end -01 to -11 through the
            // "00" format.
            for (int i = 1; i <= 11; i++)
            {
                lstIDs.Add(AddDrama(intChannelID, strKey + "-" + i.ToString("00")));
            }
            int intOtherID = AddDrama(intOtherChannelID, strKey + "-other");
            List<int> lstAll = new List<int>(lstIDs) { intOtherID };
            // List.Reverse works in place, so lstAll becomes newest first: intOtherID, then -11
            // down to -01.
            lstAll.Reverse();

            Assert.Equal(lstAll, TestDb.IDs(_objController.GetAllTopDramas(TestDb.strDBConn, "ALL", strKey), "pkDramaID"));
            Assert.Equal(lstAll.Take(10), TestDb.IDs(_objController.GetAllTopDramas(TestDb.strDBConn, "TOP", strKey), "pkDramaID"));
            // TOP with no search text still stops at ten; twelve dramas were just added, so at
            // least ten exist.
            int[] lstTop = TestDb.IDs(_objController.GetAllTopDramas(TestDb.strDBConn, "TOP", null), "pkDramaID");
            Assert.Equal(10, lstTop.Length);

            // The channel filter drops intOtherID, the first entry of lstAll, so Skip(1) gives
            // this channel's eleven, still newest first.
            Assert.Equal(lstAll.Skip(1), TestDb.IDs(_objController.GetDramaChannel(TestDb.strDBConn, "ALL", intChannelID), "pkDramaID"));
            Assert.Equal(lstAll.Skip(1).Take(10), TestDb.IDs(_objController.GetDramaChannel(TestDb.strDBConn, "TOP", intChannelID), "pkDramaID"));

            // lstIDs[6] is the drama named -07, since the loop starts at 1.
            Assert.Equal(new[] { lstIDs[6] }, TestDb.IDs(_objController.GetAllSearchDramas(TestDb.strDBConn, "ALL", strKey + "-07", intChannelID), "pkDramaID"));
            // The -other drama matches the text but sits in the other channel, so the channel
            // filter leaves nothing.
            Assert.Empty(TestDb.IDs(_objController.GetAllSearchDramas(TestDb.strDBConn, "ALL", strKey + "-other", intChannelID), "pkDramaID"));
        }
    }
}
