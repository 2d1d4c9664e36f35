/*
 * Carries one drama episode record as a plain property bag: each public property reads or writes a
 * single protected field, with no validation or conversion. The constructor sets the integer keys
 * to 0 and every string to string.Empty, so a new instance returns no nulls until a caller assigns
 * one.
 */
namespace FreePlaySystem.Data
{
    public class DramaEpisodeInfo
    {
        protected int _intDramaEpisodeID;
        /// <summary>
        /// These are the keys of the related drama and channel; 0 is the constructor's value for an
        /// unset key.
        /// </summary>
        protected int _intfkDramaID;
        protected int _intfkDramaChannelID;
        protected string _strEpisodeNumber;
        protected string _strEpisodeEmbedLink;
        protected string _strEpisodeMetaTitle;
        /// <summary>
        /// The episode date is held as text, so any format a caller stores is kept as it is.
        /// </summary>
        protected string _strdteEpisodeDate;
        /// <summary>
        /// This is stored next to fkDramaID, but nothing in this class keeps the name and the key
        /// in step.
        /// </summary>
        protected string _strDramaName;


        public int DramaEpisodeID
        {
            get
            {
                return _intDramaEpisodeID;
            }
            set
            {
                _intDramaEpisodeID = value;              
            }
        }


        public int fkDramaID
        {
            get
            {
                return _intfkDramaID;
            }
            set
            {
                _intfkDramaID = value;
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


        public string EpisodeEmbedLink
        {
            get
            {
                return _strEpisodeEmbedLink;
            }
            set
            {
                _strEpisodeEmbedLink = value;
            }
        }
        

        public string EpisodeMetaTitle
        {
            get
            {
                return _strEpisodeMetaTitle;
            }
            set
            {
                _strEpisodeMetaTitle = value;
            }
        }


        /// <summary>
        /// Despite the dte prefix, this property is a string, not a DateTime.
        /// </summary>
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


        public DramaEpisodeInfo()
        {
            _intDramaEpisodeID=0;
            _intfkDramaID=0;
            _intfkDramaChannelID=0;
            _strEpisodeNumber=string.Empty;
            _strEpisodeEmbedLink=string.Empty;
            _strEpisodeMetaTitle=string.Empty;
            _strdteEpisodeDate=string.Empty;
            _strDramaName=string.Empty;
        }


    }





}
