/*
 * Holds one drama record as plain properties over protected fields, with no validation or logic in
 * between. It is the type that Controller's AddDrama, UpdateDrama and GetDramaData pass to and
 * from the Dramas data layer. The constructor sets every field to a known start value, zero for
 * numbers and empty for text, except the channel name.
 */
namespace JaltaTec.Data
{
    public class DramaInfo
    {
        /// <summary>
        /// Fields are protected, so a derived class can set them directly without the property
        /// setters; since the setters only assign, the result is the same.
        /// </summary>
        protected int _intDramaID;
        /// <summary>
        /// The channel id is held as a plain int, and nothing here checks that it matches an
        /// existing DramaChannelInfo.
        /// </summary>
        protected int _intfkDramaChannelID;
        protected string _strDramaName;
        /// <summary>
        /// The constructor never sets this field, so ChannelName reads null on a new instance while
        /// the other text properties read empty.
        /// </summary>
        protected string _strChannelName;
        protected string _strDramaMetaTitle;
        protected string _strDramaMetaDescription;
        protected string _strDramaMetaKeyWord;
        protected string _strDescription;
        protected string _strDramaImage;
        protected int _intViewsCounter;
        /// <summary>
        /// The release date is kept as text, not DateTime, and no format is enforced, so any string
        /// that is set is passed on as is.
        /// </summary>
        protected string _strdteReleaseDate;
        
        public int DramaID
        {
            get
            {
                return _intDramaID;
            }
            set
            {
                _intDramaID = value;
            }

        }

        public int fkDramaChannelID
        {
            get
            {
                return _intfkDramaChannelID;
            }
            set
            {
                _intfkDramaChannelID = value;
                
            }
        }

        public string DramaName
        {
            get
            {
                return _strDramaName;
            }
            set
            {
                _strDramaName = value;
            }
        }

        public string ChannelName
        {
            get
            {
                return _strChannelName;
            }
            set
            {
                _strChannelName = value;
            }
        }

        public string DramaMetaTitle
        {
            get
            {
                return _strDramaMetaTitle;
            }
            set
            {
                _strDramaMetaTitle = value;
            }

        }

        public string DramaMetaDescription
        {
            get
            {
                return _strDramaMetaDescription;
            }
            set
            {
                _strDramaMetaDescription = value;
            }
        }

        public string DramaMetaKeyWord
        {
            get
            {
                return _strDramaMetaKeyWord;
            }
            set
            {
                _strDramaMetaKeyWord = value;
            }
        }

        public string DramaImage
        {
            get
            {
                return _strDramaImage;
            }
            set
            {
                _strDramaImage = value;
            }
        }

        public string Description
        {
            get
            {
                return _strDescription;
            }
            set
            {
                _strDescription = value;
            }
        }

        public int ViewsCounter
        {
            get
            {
                return _intViewsCounter;
            }
            set
            {
                _intViewsCounter = value;
            }
        }

        public string dteReleaseDate
        {
            get
            {
                return _strdteReleaseDate;
            }
            set
            {
                _strdteReleaseDate = value;
            }
        }

        /// <summary>
        /// A DramaInfo built by default has DramaID 0 and fkDramaChannelID 0, so a caller filling
        /// one for an insert gets 0 for each id it does not set.
        /// </summary>
        public DramaInfo()
        {
            _intDramaID = 0;
            _intfkDramaChannelID = 0;
            _strDramaName = string.Empty;
            _strDramaMetaTitle = string.Empty;
            _strDramaMetaDescription = string.Empty;
            _strDramaMetaKeyWord = string.Empty;
            _strDescription = string.Empty;
            _strDramaImage = string.Empty;
            _intViewsCounter = 0;
            _strdteReleaseDate = string.Empty;

        }

    }


}
