/*
 * Holds one cartoon episode as plain get/set properties over protected fields. Controller passes
 * it to the Cartoon data object to add, update and read a single episode. Each episode carries its
 * own EpisodeID, a second int named fkCartoonID, and text for title, number, meta tags, date,
 * link, details and cartoon name. The constructor leaves both ints at 0 and every string empty, so
 * a new instance never holds null.
 */
namespace FreePlaySystem.Data
{
    public class CartoonEpisodeInfo
    {
        protected int _intEpisodeID;
        protected int _intfkCartoonID;
        protected string _strEpisodeTitle;
        /// <summary>
        /// The episode number is text, not int, so comparing two of them as strings puts "10"
        /// before "2".
        /// </summary>
        protected string _strEpisodeNumber;
        protected string _strMetaTitle;
        protected string _strMetaDescription;
        protected string _strMetaKeyWord;
        /// <summary>
        /// The episode date is kept as a string, and nothing here checks its format.
        /// </summary>
        protected string _strdteEpisodeDate;
        protected string _strEpisodeLink;
        protected string _strDetails;
        /// <summary>
        /// The cartoon name is carried beside fkCartoonID, so one episode object holds both, and
        /// nothing here keeps the two consistent with each other.
        /// </summary>
        protected string _strCartoonName;

        public int EpisodeID
        {
            get
            {
                return _intEpisodeID;
            }
            set
            {
                _intEpisodeID = value;
            }
        }

        public int fkCartoonID
        {
            get
            {
                return _intfkCartoonID;
            }
            set
            {
                _intfkCartoonID = value;
            }
        }

        public string EpisodeTitle
        {
            get
            {
                return _strEpisodeTitle;
            }
            set
            {
                _strEpisodeTitle = value;
            }
        }

        public string EpisodeNumber
        {
            get
            {
                return _strEpisodeNumber;
            }
            set
            {
                _strEpisodeNumber = value;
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

        public string MetaKeyWord
        {
            get
            {
                return _strMetaKeyWord;
            }
            set
            {
                _strMetaKeyWord = value;
            }
        }

        public string dteEpisodeDate
        {
            get
            {
                return _strdteEpisodeDate;
            }
            set
            {
                _strdteEpisodeDate = value;
            }
        }

        public string EpisodeLink
        {
            get
            {
                return _strEpisodeLink;
            }
            set
            {
                _strEpisodeLink = value;
            }
        }

        public string Details
        {
            get
            {
                return _strDetails;
            }
            set
            {
                _strDetails = value;
            }
        }

        public string CartoonName
        {
            get
            {
                return _strCartoonName;
            }
            set
            {
                _strCartoonName = value;
            }
        }

       /// <summary>
       /// Unlike the DramaInfo constructor, this one also empties the name field, so CartoonName
       /// reads empty rather than null on a new object.
       /// </summary>
       public  CartoonEpisodeInfo()
        {
            _intEpisodeID = 0;
            _intfkCartoonID = 0;
            _strEpisodeTitle = string.Empty;
            _strEpisodeNumber = string.Empty;
            _strMetaTitle = string.Empty;
            _strMetaDescription = string.Empty;
            _strMetaKeyWord = string.Empty;
            _strdteEpisodeDate = string.Empty;
            _strEpisodeLink = string.Empty;
            _strDetails = string.Empty;
            _strCartoonName = string.Empty;

        }


    }
}
