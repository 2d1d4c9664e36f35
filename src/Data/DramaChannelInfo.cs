/*
 * Holds a drama channel's id, name and logo for Controller.AddDramaChannel and UpdateDramaChannel,
 * which pass it to the Dramas data object.
 */
using System.Data.SqlClient;

namespace FreePlaySystem.Data
{
    public class DramaChannelInfo
    {
        protected int _intDramaChannelID;
        protected string _strChannelName;
        protected string _strChannelLogo;

        public int DramaChannelID
        {
            get
            {
                return _intDramaChannelID;
            }
            set
            {
                _intDramaChannelID = value;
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

        public string ChannelLogo
        {
            get
            {
                return _strChannelLogo;
            }
            set
            {
                _strChannelLogo = value;
            }
        }

       /// <summary>
       /// A new channel object starts with id 0 and an empty name and logo, so it never holds null
       /// strings.
       /// </summary>
       public DramaChannelInfo()
        {
            _intDramaChannelID = 0;
            _strChannelName = string.Empty;
            _strChannelLogo = string.Empty;
        }

    }
}
