/*
 * Holds one song entry with a second integer key (fkID), a name, two separate play link strings
 * and an AblumName value, as a plain property bag with no checks.
 */
namespace FreePlaySystem.Data
{
    public class SongPostInfo
    {
        protected int _intSongID;
        protected int _intfkID;
        protected string _strSongName;
        /// <summary>
        /// The two link fields are independent, so setting one never fills the other.
        /// </summary>
        protected string _strOnlinePlayLink320;
        protected string _strOnlinePlayLink120;
        protected string _strAblumName;

        public int SongID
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


        public int fkID
        {
            get
            {
                return _intfkID;
            }
            set
            {
                _intfkID = value;
            }
        }


        public string SongName
        {
            get
            {
                return _strSongName;
            }
            set
            {
                _strSongName = value;
            }
        }


        /// <summary>
        /// The property names carry a Songs prefix that their backing fields lack.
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
        /// After construction no string field is null.
        /// </summary>
        public SongPostInfo()
        {
            _intSongID=0;
            // This is assigned through the fkID property rather than the field, but the setter
            // only stores the value, so the effect is the same.
            fkID = 0;
            _strSongName=string.Empty;
            _strOnlinePlayLink320=string.Empty;
            _strOnlinePlayLink120=string.Empty;
            _strAblumName=string.Empty;
        }



    }



}
