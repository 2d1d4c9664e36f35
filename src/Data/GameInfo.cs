/*
 * Holds one game record as a plain property bag, with each public property mapped one-to-one to a
 * protected field and no checks in any getter or setter. The constructor sets every string to
 * string.Empty and the ID and both counters to 0, so a fresh instance can be read without null
 * handling. Dates, links and image values are all kept as unparsed strings.
 */
namespace FreePlaySystem.Data
{
    public class GameInfo
    {
        /// <summary>
        /// 0 is the constructor's value for an unset ID; nothing here checks that an ID is positive
        /// or unique.
        /// </summary>
        protected int _intGameID;
        protected string _strTitle;
        /// <summary>
        /// The meta strings are stored apart from Title and are never derived from it.
        /// </summary>
        protected string _strMetaTitle;
        protected string _strMetaDescription;
        protected string _strMetaKeyword;
        /// <summary>
        /// The release date is text, not a DateTime, and no format is enforced.
        /// </summary>
        protected string _strReleaseDate;
        /// <summary>
        /// These are free-form text blocks, stored exactly as assigned.
        /// </summary>
        protected string _strSystemRequirements;
        protected string _strOverview;
        protected string _strFeatures;
        /// <summary>
        /// There are four fixed image slots rather than a collection, and each slot holds
        /// string.Empty until it is set.
        /// </summary>
        protected string _strImage1;
        protected string _strImage2;
        protected string _strImage3;
        protected string _strImage4;
        /// <summary>
        /// Neither link string is checked to be a well-formed URL here.
        /// </summary>
        protected string _strDownloadLink;
        protected string _strTrailerLink;
        /// <summary>
        /// The counters are plain ints with public setters, so any increment is done by the caller
        /// and negative values are accepted.
        /// </summary>
        protected int _intDownloadCounter;
        protected int _intViewCounter;

        public int GameID
        {
            get
            {
                return _intGameID;
            }
            set
            {
                _intGameID = value;
            }
        }


        public string Title
        {
            get
            {
                return _strTitle;
            }
            set
            {
                _strTitle = value;
            }
        }


        public string MetaTitle
        {
            get
            {
                return _strMetaTitle;
            }
            set
            {
                _strMetaTitle = value;
            }
        }

        
        public string MetaDescription
        {
            get
            {
                return _strMetaDescription;
            }
            set
            {
                _strMetaDescription = value;
            }
        }


        public string MetaKeyword
        {
            get
            {
                return _strMetaKeyword;
            }
            set
            {
                _strMetaKeyword = value;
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


        public string SystemRequirements
        {
            get
            {
                return _strSystemRequirements;
            }
            set
            {
                _strSystemRequirements = value;
            }
        }


        public string Overview
        {
            get
            {
                return _strOverview;
            }
            set
            {
                _strOverview = value;
            }
        }


        public string Features
        {
            get
            {
                return _strFeatures;
            }
            set
            {
                _strFeatures = value;
            }
        }


        public string Image1
        {
            get
            {
                return _strImage1;
            }
            set
            {
                _strImage1 = value;
            }
        }


        public string Image2
        {
            get
            {
                return _strImage2;
            }
            set
            {
                _strImage2 = value;
            }
        }


        public string Image3
        {
            get
            {
                return _strImage3;
            }
            set
            {
                _strImage3 = value;
            }
        }


        public string Image4
        {
            get
            {
                return _strImage4;
            }
            set
            {
                _strImage4 = value;
            }
        }


        public string DownloadLink
        {
            get
            {
                return _strDownloadLink;
            }
            set
            {
                _strDownloadLink = value;
            }
        }


        public string TrailerLink
        {
            get
            {
                return _strTrailerLink;
            }
            set
            {
                _strTrailerLink = value;
            }
        }


        /// <summary>
        /// Setting this property replaces the stored count outright, because the class has no
        /// increment method.
        /// </summary>
        public int DownloadCounter
        {
            get
            {
                return _intDownloadCounter;
            }
            set
            {
                _intDownloadCounter = value;
            }
        }


        public int ViewCounter
        {
            get
            {
                return _intViewCounter;
            }
            set
            {
                _intViewCounter = value;
            }
        }


        /// <summary>
        /// Without this constructor the string fields would start as null, since C# string fields
        /// default to null.
        /// </summary>
        public GameInfo()
        {
            _intGameID=0;
            _strTitle=string.Empty;
            _strMetaTitle=string.Empty;
            _strMetaDescription=string.Empty;
            _strMetaKeyword=string.Empty;
            _strReleaseDate=string.Empty;
            _strSystemRequirements=string.Empty;
            _strOverview=string.Empty;
            _strFeatures=string.Empty;
            _strImage1=string.Empty;
            _strImage2=string.Empty;
            _strImage3=string.Empty;
            _strImage4=string.Empty;
            _strDownloadLink=string.Empty;
            _strTrailerLink=string.Empty;
            _intDownloadCounter=0;
            _intViewCounter=0;
        }



    }



}
