/*
 * Holds one request record, made up of a name, an email, a type, a title and an Other text, as a
 * plain property bag with no validation. Each public property reads or writes one protected field.
 */
namespace FreePlaySystem.Data
{
    public class RequestInfo
    {
        protected int _intRequestID;
        protected string _strName;
        protected string _strEmail;
        /// <summary>
        /// Type is free text, not an enum, so any value is accepted.
        /// </summary>
        protected string _strType;
        protected string _strOther;
        protected string _strTitle;


        public int RequestID
        {
            get
            {
                return _intRequestID;
            }
            set
            {
                _intRequestID = value;
            }
        }

        
        public string Name
        {
            get
            {
                return _strName;
            }
            set
            {
                _strName = value;
            }
        }


        /// <summary>
        /// No email format check happens here, and the value is stored as given.
        /// </summary>
        public string Email
        {
            get
            {
                return _strEmail;
            }
            set
            {
                _strEmail = value;
            }
        }

        
        public string Type
        {
            get
            {
                return _strType;
            }
            set
            {
                _strType = value;
            }
        }


        public string Other
        {
            get
            {
                return _strOther;
            }
            set
            {
                _strOther = value;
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


        /// <summary>
        /// RequestID starts at 0 and every string at string.Empty rather than null.
        /// </summary>
        public RequestInfo()
        {
            _intRequestID=0;
            _strName=string.Empty;
            _strEmail=string.Empty;
            _strType=string.Empty;
            _strOther=string.Empty;
            _strTitle=string.Empty;
        }



    }



}
