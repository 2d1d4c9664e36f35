/*
 * Holds one cartoon's id, name, meta tags, poster image and description as plain properties over
 * protected fields. It is the record that Controller.AddCartoon, UpdateCartoon and GetCartoonData
 * move between callers and the Cartoon data object. The constructor sets CartoonID to 0 and every
 * string to empty, so a new instance never holds null.
 */
using System.Data.Sql;
using System.Data.SqlClient;

namespace FreePlaySystem.Data
{
   public class CartoonInfo
    {

        protected int _intCartoonID;
        protected string _strCartoonName;
        protected string _strMetaTitle;
        protected string _strMetaDescription;
        protected string _strMetaKeyWord;
        protected string _strPosterImage;
        /// <summary>
        /// This field backs the Description property. Its name differs from the property's, so
        /// search for both when tracing it.
        /// </summary>
        protected string _strnDescription;

        public int CartoonID
        {
            get
            {
                return _intCartoonID;
            }
            set
            {
                _intCartoonID = value;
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

        public string PosterImage
        {
            get
            {
                return _strPosterImage;
            }
            set
            {
                // The setters only assign, so null can be stored here even though the constructor
                // starts the field empty.
                _strPosterImage = value;
            }
        }

        public string Description
        {
            get
            {
                return _strnDescription;
            }
            set
            {
                _strnDescription = value;
            }
        }

        public CartoonInfo()
        {
            _intCartoonID = 0;
           _strCartoonName = string.Empty;
           _strMetaTitle = string.Empty;
           _strMetaDescription = string.Empty;
           _strMetaKeyWord = string.Empty;
           _strPosterImage = string.Empty;
           _strnDescription = string.Empty;
         
        }
    }
}
