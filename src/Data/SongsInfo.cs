/*
 * Holds one song record with metadata, credits, two play links, a poster and a release date, as a
 * plain property bag with no validation. Several public names differ from their backing fields:
 * they add a Songs prefix, use the Tittle spelling, map SongsDescription to _strMetaDescription
 * and map SongsLyricist to _strMusicLyricist. Code edited by field name must therefore be matched
 * to the right property. The constructor sets the ID to 0 and every string to string.Empty.
 */
namespace FreePlaySystem.Data
{
    public class SongsInfo
    {
        protected int _intSongID;
        /// <summary>
        /// The category is free text rather than a key.
        /// </summary>
        protected string _strSongsCategory;
        protected string _strSongTitle;
        protected string _strSongMetaTitle;
        protected string _strMetaKeyWords;
        /// <summary>
        /// This field is exposed through SongsDescription, not through a property with Meta in its
        /// name.
        /// </summary>
        protected string _strMetaDescription;
        protected string _strMusicDirector;
        /// <summary>
        /// This field is exposed as SongsLyricist.
        /// </summary>
        protected string _strMusicLyricist;
        protected string _strSinger;
        protected string _strOnlinePlayLink320;
        protected string _strOnlinePlayLink120;
        protected string _strSongPosterImage;
        /// <summary>
        /// The release date is kept as text, and nothing parses or checks it.
        /// </summary>
        protected string _strdteReleaseDate;
        protected string _strAblumName;

        /// <summary>
        /// The public name is SongsID while the field is _intSongID.
        /// </summary>
        public int SongsID
        {
            get
            {
                return _intSongID;
            }
            set
            {
                _intSongID = value;
            }
        }


        public string SongsCategory
        {
            get
            {
                return _strSongsCategory;
            }
            set
            {
                _strSongsCategory = value;   
            }
        }


        /// <summary>
        /// This property backs onto _strSongTitle and keeps the Tittle spelling, so name-based
        /// binding must use it.
        /// </summary>
        public string SongsTittle
        {
            get
            {
                return _strSongTitle;
            }
            set
            {
                _strSongTitle = value;
            }
        }


        public string SongsMetaTittle
        {
            get
            {
                return _strSongMetaTitle;
            }
            set
            {
                _strSongMetaTitle = value;
            }
        }


        /// <summary>
        /// The singular KeyWord in this property name maps to the plural _strMetaKeyWords field.
        /// </summary>
        public string SongsMetaKeyWord
        {
            get
            {
                return _strMetaKeyWords;
            }
            set
            {
                _strMetaKeyWords = value;
            }
        }

        
        /// <summary>
        /// This property reads and writes the meta description field; the class has no separate
        /// plain description field.
        /// </summary>
        public string SongsDescription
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


        public string SongsMusicDirector
        {
            get
            {
                return _strMusicDirector;
            }
            set
            {
                _strMusicDirector = value;
            }
        }


        public string SongsLyricist
        {
            get
            {
                return _strMusicLyricist;
            }
            set
            {
                _strMusicLyricist = value;
            }
        }


        public string SongsSinger
        {
            get
            {
                return _strSinger;
            }
            set
            {
                _strSinger = value;
            }
        }

        
        /// <summary>
        /// The two play links are stored independently, and neither is derived from the other.
        /// </summary>
        public string SongsOnlinePlayLink320
        {
            get
            {
                return _strOnlinePlayLink320;
            }
            set
            {
                _strOnlinePlayLink320 = value;
            }
        }


        public string SongsOnlinePlayLink120
        {
            get
            {
                return _strOnlinePlayLink120;
            }
            set
            {
                _strOnlinePlayLink120 = value;
            }
        }


        public string SongsPosterImage
        {
            get
            {
                return _strSongPosterImage;
            }
            set
            {
                _strSongPosterImage = value;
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
        /// The property keeps the AblumName spelling, which SongPostInfo also uses.
        /// </summary>
        public string AblumName
        {
            get
            {
                return _strAblumName;
            }
            set
            {
                _strAblumName = value;
            }
        }


        /// <summary>
        /// Initialises every string so that readers of a new instance see string.Empty, not null.
        /// </summary>
        public SongsInfo()
        {
            _intSongID = 0;
            _strSongsCategory = string.Empty;
            _strSongTitle = string.Empty;
            _strSongMetaTitle = string.Empty;
            _strMetaKeyWords = string.Empty;
            _strMetaDescription = string.Empty;
            _strMusicDirector = string.Empty;
            _strMusicLyricist = string.Empty;
            _strSinger = string.Empty;
            _strOnlinePlayLink320 = string.Empty;
            _strOnlinePlayLink120 = string.Empty;
            _strSongPosterImage = string.Empty;
            _strdteReleaseDate = string.Empty;
            _strAblumName = string.Empty;
        }



    }



}
