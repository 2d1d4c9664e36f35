/*
 * Tests the Controller's upcoming-release entries against the database reached through
 * TestDb.strDBConn: add, list, read by id, image lookup by name, update, and delete by a
 * comma-separated id string. Two entries share one name, so the name lookup has to choose between
 * them, and the test expects the image of the one added later. Random suffixes keep names distinct
 * between runs. A missing row reads back with UpComingID 0, and the image lookup then gives an
 * empty string.
 */
using System;
using System.Data;
using System.Linq;
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class UpComingTests
    {
        /// <summary>
        /// xUnit makes a new class instance per test, giving each test its own Controller.
        /// </summary>
        private readonly Controller _objController = new Controller();

        [Fact]
        public void UpComings_AreAddedListedReadUpdatedAndDeleted()
        {
            // GetUpComingImages sends the name as a varchar(20): keep names within 20 characters.
            string strName = "Soon " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // "Later " plus eight hex digits is 14 characters, and strName is 13, both within the
            // 20 allowed.
            string strNewName = "Later " + Guid.NewGuid().ToString("N").Substring(0, 8);
            UpcomingInfo objFirst = new UpcomingInfo();
            objFirst.CategoryName = strName;
            // Release dates go in as text and are checked after parsing.
            objFirst.ReleaseDate = "2030-01-15";
            objFirst.ImagePath = "first.jpg";
            UpcomingInfo objSecond = new UpcomingInfo();
            objSecond.CategoryName = strName;
            objSecond.ReleaseDate = "2030-02-20";
            objSecond.ImagePath = "second.jpg";
            int intFirstID = _objController.AddUpComing(TestDb.strDBConn, objFirst);
            int intSecondID = _objController.AddUpComing(TestDb.strDBConn, objSecond);
            // Ids must be positive and increase in insert order.
            Assert.True(intSecondID > intFirstID && intFirstID > 0);

            // List rows are matched by id together with their image.
            DataRow[] arrRows = _objController.GetUpCominglist(TestDb.strDBConn).Tables[0].Rows.Cast<DataRow>().ToArray();
            Assert.Contains(arrRows, r => (int)r["pkUpComingID"] == intFirstID && (string)r["txtImage"] == "first.jpg");
            Assert.Contains(arrRows, r => (int)r["pkUpComingID"] == intSecondID && (string)r["txtImage"] == "second.jpg");

            UpcomingInfo objStored = _objController.GetUpComingData(TestDb.strDBConn, intFirstID);
            Assert.Equal(intFirstID, objStored.UpComingID);
            Assert.Equal("first.jpg", objStored.ImagePath);
            Assert.Equal(new DateTime(2030, 1, 15), DateTime.Parse(objStored.ReleaseDate));
            objStored = _objController.GetUpComingData(TestDb.strDBConn, intSecondID);
            Assert.Equal(intSecondID, objStored.UpComingID);
            // The second entry is also checked for the shared name that the lookup below uses.
            Assert.Equal(strName, objStored.CategoryName);
            Assert.Equal("second.jpg", objStored.ImagePath);
            Assert.Equal(new DateTime(2030, 2, 20), DateTime.Parse(objStored.ReleaseDate));

            // Both entries carry strName, and the lookup must give the second entry's image. That
            // entry has both the larger id and the later release date, so this check does not show
            // which of the two decides.
            Assert.Equal("second.jpg", _objController.GetUpComingImages(TestDb.strDBConn, strName));

            objFirst.UpComingID = intFirstID;
            objFirst.CategoryName = strNewName;
            objFirst.ReleaseDate = "2031-03-05";
            objFirst.ImagePath = "changed.jpg";
            _objController.UpdateUpComing(TestDb.strDBConn, objFirst);
            objStored = _objController.GetUpComingData(TestDb.strDBConn, intFirstID);
            Assert.Equal(strNewName, objStored.CategoryName);
            Assert.Equal("changed.jpg", objStored.ImagePath);
            Assert.Equal(new DateTime(2031, 3, 5), DateTime.Parse(objStored.ReleaseDate));
            // After the rename, only the first entry carries strNewName, so its new image is the
            // one returned.
            Assert.Equal("changed.jpg", _objController.GetUpComingImages(TestDb.strDBConn, strNewName));

            _objController.DeleteSelectedUpComings(TestDb.strDBConn, intFirstID + "," + intSecondID);
            Assert.Equal(0, _objController.GetUpComingData(TestDb.strDBConn, intFirstID).UpComingID);
            Assert.Equal(0, _objController.GetUpComingData(TestDb.strDBConn, intSecondID).UpComingID);
            // Once both entries are deleted, the name lookup gives string.Empty.
            Assert.Equal(string.Empty, _objController.GetUpComingImages(TestDb.strDBConn, strName));
        }

        [Fact]
        public void DeleteSelectedUpComings_DeletesEveryEntryOfAListOver500Characters()
        {
            // The helper adds entries until the joined ids pass 500 characters, deletes them in
            // one call, and returns any still listed.
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddUpComing(TestDb.strDBConn, new UpcomingInfo { CategoryName = "Many", ReleaseDate = "2030-01-15", ImagePath = "many.jpg" }),
                s => _objController.DeleteSelectedUpComings(TestDb.strDBConn, s), () => _objController.GetUpCominglist(TestDb.strDBConn), "pkUpComingID"));
        }
    }
}
