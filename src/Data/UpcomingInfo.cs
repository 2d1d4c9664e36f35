/*
 * Holds one upcoming entry, made up of a category name, a release date and an image path, all
 * stored as strings in a plain property bag with no checks.
 */
namespace FreePlaySystem.Data
{
    public class UpcomingInfo
    {
        protected int _intUpComingID;
        protected string _strCategoryName;
        /// <summary>
        /// The release date is text, so no format or future-date check is made.
        /// </summary>
        protected string _strReleaseDate;
        /// <summary>
        /// The image path is stored as given, and nothing verifies that the file exists.
        /// </summary>
        protected string _strImagePath;



        public int UpComingID
        {
            get
            {
                return _intUpComingID;
            }
            set
            {
                _intUpComingID = value;
            }
        }


        public string CategoryName
        {
            get
            {
                return _strCategoryName;
            }
            set
            {
                _strCategoryName = value;    
            }
        }


        public string ReleaseDate
        {
            get
            {
                return _strReleaseDate;
            }
            set
            {
                _strReleaseDate = value;
            }
        }


        public string ImagePath
        {
            get
            {
                return _strImagePath;
            }
            set
            {
                _strImagePath = value;
            }
        }


        /// <summary>
        /// Sets UpComingID to 0 and the strings to string.Empty so that none of them start as null.
        /// </summary>
        public UpcomingInfo()
        {
            _intUpComingID=0;
            _strCategoryName=string.Empty;
            _strReleaseDate=string.Empty;
            _strImagePath=string.Empty;
        }

    }



}
