/*
 * Carries the id, user name and password that Controller.ValidateLogin hands to the Admin data
 * object.
 */
namespace FreePlaySystem.Data
{
    public class AdminInfo
    {
        protected int _intAdminID;
        protected string _strUserName;
        protected string _strPassword;

        public int AdinID
        {
            get
            {
                return _intAdminID;
            }
            set
            {
                _intAdminID = value;
            }
        }

        public string UserName
        {
            get
            {
                return _strUserName;
            }
            set
            {
                _strUserName = value;
            }
        }

        public string Password
        {
            get
            {
                return _strPassword;
            }
            set
            {
                _strPassword = value;
            }
        }
        
        /// <summary>
        /// A new instance has an empty user name and password rather than null, so even an unfilled
        /// object passes strings to ValidateLogin.
        /// </summary>
        public AdminInfo()
        {
            _intAdminID = 0;
            _strUserName = string.Empty;
            _strPassword = string.Empty;
        }
        


    }
}
