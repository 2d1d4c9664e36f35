/*
 * Holds one online game record as a plain property bag, with each public property paired to one
 * protected field and no checks. The constructor sets the ID and view counter to 0 and every
 * string to string.Empty, so new instances carry no nulls.
 */
namespace FreePlaySystem.Data
{
    public class OnlineGameInfo
    {
        protected int _intOnlineGameId;
        protected string _strOnlineGameTitle;
        protected string _strOnlineGameMetaTitle;
        protected string _strOnlineGameMetaDescription;
        protected string _strOnlineGameDescription;
        /// <summary>
        /// The game code and the script library value are plain strings returned exactly as stored;
        /// this class neither escapes nor checks them.
        /// </summary>
        protected string _strOnlineGameCode;
        protected string _strOnlineGameJsLibarary;
        /// <summary>
        /// The poster image value is held as text, and nothing checks what it refers to.
        /// </summary>
        protected string _strOnlineGamePosterImage;
        /// <summary>
        /// This field name drops the OnlineGame prefix, but it backs the OnlineGameViewsCounter
        /// property.
        /// </summary>
        protected int _intViewsCounter;

        /// <summary>
        /// The property is exposed as OnlineGameID while its field is spelled _intOnlineGameId;
        /// only the casing differs.
        /// </summary>
        public int OnlineGameID
        {
            get
            {
                return _intOnlineGameId;
            }
            set
            {
                _intOnlineGameId = value;
            }
        }


        public string OnlineGameTitle
        {
            get
            {
                return _strOnlineGameTitle;
            }
            set
            {
                _strOnlineGameTitle = value;
            }
        }


        public string OnlineGameMetaTitle
        {
            get
            {
                return _strOnlineGameMetaTitle;
            }
            set
            {
                _strOnlineGameMetaTitle = value;
            }
        }


        public string OnlineGameMetaDescription
        {
            get
            {
                return _strOnlineGameMetaDescription;
            }
            set
            {
                _strOnlineGameMetaDescription = value;
            }
        }


        public string OnlineGameDescription
        {
            get
            {
                return _strOnlineGameDescription;
            }
            set
            {
                _strOnlineGameDescription = value;
            }
        }


        public string OnlineGameCode
        {
            get
            {
                return _strOnlineGameCode;
            }
            set
            {
                _strOnlineGameCode = value;
            }
        }


        /// <summary>
        /// The property keeps the Libarary spelling, so name-based binding must match it.
        /// </summary>
        public string OnlineGameJsLibarary
        {
            get
            {
                return _strOnlineGameJsLibarary;
            }
            set
            {
                _strOnlineGameJsLibarary = value;
            }
        }


        public string OnlineGamePosterImage
        {
            get
            {
                return _strOnlineGamePosterImage;
            }
            set
            {
                _strOnlineGamePosterImage = value;
            }
        }


        /// <summary>
        /// The setter replaces the count outright, and incrementing is left to the caller.
        /// </summary>
        public int OnlineGameViewsCounter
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


        /// <summary>
        /// Without these assignments the string fields would be null by C# default.
        /// </summary>
        public OnlineGameInfo()
        {
            _intOnlineGameId=0;
            _strOnlineGameTitle=string.Empty;
            _strOnlineGameMetaTitle=string.Empty;
            _strOnlineGameMetaDescription=string.Empty;
            _strOnlineGameDescription=string.Empty;
            _strOnlineGameCode=string.Empty;
            _strOnlineGameJsLibarary=string.Empty;
            _strOnlineGamePosterImage=string.Empty;
            _intViewsCounter=0;
        }

        

    }



}
