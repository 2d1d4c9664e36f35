/*
 * Exercises the Controller's slider operations against the database reached through
 * TestDb.strDBConn: adding entries, reading them back through the list, image, single-entry and
 * preview queries, updating, and deleting by a comma-separated id string. Each test creates its
 * own rows and deletes them before it returns. The ids returned by AddSliderMain are expected to
 * grow with each insert, and the preview checks rely on that order, newest id first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FreePlaySystem;
using FreePlaySystem.Data;
using Xunit;

namespace BackEnd.Tests
{
    public class SliderTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// Controller.
        /// </summary>
        private readonly Controller _objController = new Controller();

        [Fact]
        public void SliderEntries_AreAddedListedReadUpdatedAndDeleted()
        {
            // objSlide is kept for the update below, and its UpComingID stays at its default until
            // then.
            UpcomingInfo objSlide = new UpcomingInfo();
            objSlide.CategoryName = "First slide";
            objSlide.ImagePath = "slide1.jpg";
            int intFirstID = _objController.AddSliderMain(TestDb.strDBConn, objSlide);
            int intSecondID = _objController.AddSliderMain(TestDb.strDBConn, new UpcomingInfo { CategoryName = "Second slide", ImagePath = "slide2.jpg" });
            // The second id must be the larger one, because the preview check below depends on it.
            Assert.True(intSecondID > intFirstID && intFirstID > 0);

            // TestDb.IDs reads the named column of the first table, in row order.
            int[] lstIDs = TestDb.IDs(_objController.GetSliderMainList(TestDb.strDBConn), "pkID");
            Assert.Contains(intFirstID, lstIDs);
            Assert.Contains(intSecondID, lstIDs);
            // Image rows are matched by their name and image columns, not by id.
            DataRow[] arrImages = _objController.GetSliderMainImages(TestDb.strDBConn).Tables[0].Rows.Cast<DataRow>().ToArray();
            Assert.Contains(arrImages, r => (string)r["varName"] == "First slide" && (string)r["txtImage"] == "slide1.jpg");
            Assert.Contains(arrImages, r => (string)r["varName"] == "Second slide" && (string)r["txtImage"] == "slide2.jpg");

            UpcomingInfo objStored = _objController.GetSliderMainData(TestDb.strDBConn, intFirstID);
            Assert.Equal(intFirstID, objStored.UpComingID);
            Assert.Equal("First slide", objStored.CategoryName);
            Assert.Equal("slide1.jpg", objStored.ImagePath);

            // Setting UpComingID selects the row to update, and both fields change so the
            // read-back shows each was written.
            objSlide.UpComingID = intFirstID;
            objSlide.CategoryName = "First slide, renamed";
            objSlide.ImagePath = "slide1b.jpg";
            _objController.UpdateSliderMain(TestDb.strDBConn, objSlide);
            objStored = _objController.GetSliderMainData(TestDb.strDBConn, intFirstID);
            Assert.Equal("First slide, renamed", objStored.CategoryName);
            Assert.Equal("slide1b.jpg", objStored.ImagePath);

            // The two entries just added hold the highest ids, so in newest-first order the second
            // leads the first.
            int[] lstTop = TestDb.IDs(_objController.GetSliderPreview(TestDb.strDBConn, "TOP"), "pkID");
            Assert.True(lstTop.Length <= 10);
            Assert.Equal(new[] { intSecondID, intFirstID }, lstTop.Take(2));

            // Both ids go in one string, for example "41,42".
            _objController.DeleteSelectedSlider(TestDb.strDBConn, intFirstID + "," + intSecondID);
            lstIDs = TestDb.IDs(_objController.GetSliderMainList(TestDb.strDBConn), "pkID");
            Assert.DoesNotContain(intFirstID, lstIDs);
            Assert.DoesNotContain(intSecondID, lstIDs);
            // A missing id reads back as an object with UpComingID 0 rather than null.
            Assert.Equal(0, _objController.GetSliderMainData(TestDb.strDBConn, intFirstID).UpComingID);
        }

        [Fact]
        public void DeleteSelectedSlider_DeletesEveryEntryOfAListOver500Characters()
        {
            // The helper adds entries until the joined ids pass 500 characters, deletes them in
            // one call, and returns any the list still shows. With five-digit ids, n ids joined
            // take 6n-1 characters, so 84 entries are added (503 characters).
            Assert.Empty(TestDb.LeftAfterDeletingMany(() => _objController.AddSliderMain(TestDb.strDBConn, new UpcomingInfo { CategoryName = "Many", ImagePath = "many.jpg" }),
                s => _objController.DeleteSelectedSlider(TestDb.strDBConn, s), () => _objController.GetSliderMainList(TestDb.strDBConn), "pkID"));
        }

        [Fact]
        public void GetSliderPreview_GivesTheTenNewestForTopAndAllForAnyOtherOrNoQuery()
        {
            // Eleven entries are one more than the TOP limit, so TOP must leave out only the
            // oldest.
            List<int> lstAdded = new List<int>();
            for (int intIndex = 0; intIndex < 11; intIndex++)
            {
                lstAdded.Add(_objController.AddSliderMain(TestDb.strDBConn, new UpcomingInfo { CategoryName = "Slide " + intIndex, ImagePath = "slide.jpg" }));
            }
            // Reversing gives newest first, the order that both previews are checked against.
            lstAdded.Reverse();

            Assert.Equal(lstAdded.Take(10), TestDb.IDs(_objController.GetSliderPreview(TestDb.strDBConn, "TOP"), "pkID"));
            // Both "ALL" and null must give the full list.
            foreach (string strQuery in new[] { "ALL", null })
            {
                int[] lstAll = TestDb.IDs(_objController.GetSliderPreview(TestDb.strDBConn, strQuery), "pkID");
                // The head of the full list is these eleven only if no newer slider rows exist.
                Assert.Equal(lstAdded, lstAll.Take(11));
                // The whole list, not just its head, must be in descending id order.
                Assert.Equal(lstAll.OrderByDescending(i => i), lstAll);
            }

            // Cleanup removes all eleven entries in one call.
            _objController.DeleteSelectedSlider(TestDb.strDBConn, string.Join(",", lstAdded));
        }
    }
}
