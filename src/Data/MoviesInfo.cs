/*
 * Holds one movie record as a plain property bag: every public property reads or writes one
 * protected field, with no validation, trimming or conversion. Most fields are strings, including
 * category, rating, quality and release date, so any format a caller stores comes back unchanged.
 * The constructor sets the ID to 0 and every string to string.Empty, so code reading a fresh
 * instance meets no nulls in those fields.
 */
namespace FreePlaySystem.Data
{
    public class MoviesInfo
    {
        /// <summary>
        /// 0 is the constructor's value for an ID not yet assigned.
        /// </summary>
        protected int _intMovieID;
        /// <summary>
        /// The category is free text rather than a key or enum, so spelling variants are stored as
        /// distinct values.
        /// </summary>
        protected string _strMovieCategory;
        protected string _strMovieName;
        /// <summary>
        /// The three meta strings are independent of MovieName, and none is filled from another.
        /// </summary>
        protected string _strMovieMetaTitle;
        protected string _strMovieMetaDescription;
        protected string _strMovieMetaKeyWord;
        protected string _strMovieProducer;
        protected string _strMovieDirector;
        /// <summary>
        /// The cast is a single string, so any separator between names is up to the caller.
        /// </summary>
        protected string _strMovieCast;
        protected string _strMovieLanguage;
        /// <summary>
        /// The rating is kept as text, so no numeric range is enforced.
        /// </summary>
        protected string _strMovieRating;
        /// <summary>
        /// The release date is a string despite the dte prefix, and nothing here parses it.
        /// </summary>
        protected string _strdteReleaseDate;
        protected string _strMovieQuality;
        /// <summary>
        /// The field and the property are both spelled MovieGene, so code that binds by name must
        /// use that spelling.
        /// </summary>
        protected string _strMovieGene;
        /// <summary>
        /// The poster is a separate slot from the four numbered images.
        /// </summary>
        protected string _strPosterImage;
        protected string _strImage1;
        protected string _strImage2;
        protected string _strImage3;
        protected string _strImage4;
        /// <summary>
        /// This holds long-form text, stored as assigned.
        /// </summary>
        protected string _strDetails;
        protected string _strDownloadLink;
        protected string _strTrailerLink;
        /// <summary>
        /// The counters are plain ints with public setters: the caller computes new values, and
        /// this class accepts any int, including negatives.
        /// </summary>
        protected int _intDownladCounter;
        protected int _intViewsCounter;



        public int MovieID
        {
            get
            {
                return _intMovieID;
            }
            set
            {
                _intMovieID = value;
            }
        }


        /// <summary>
        /// The getter returns whatever was last set, including null if a caller assigns null.
        /// </summary>
        public string MovieCategory
        {
            get
            {
                return _strMovieCategory;
            }
            set
            {
                _strMovieCategory = value;
            }
        }


        public string MovieName
        {
            get
            {
                return _strMovieName;
            }
            set
            {
                _strMovieName = value;
            }
        }


        public string MovieMetaTitle
        {
            get
            {
                return _strMovieMetaTitle;
            }
            set
            {
                _strMovieMetaTitle = value;
            }
        }


        public string MovieMetaDescription
        {
            get
            {
                return _strMovieMetaDescription;
            }
            set
            {
                _strMovieMetaDescription = value;
            }
        }

        public string MovieMetaKeyWord
        {
            get
            {
                return _strMovieMetaKeyWord;
            }
            set
            {
                _strMovieMetaKeyWord = value;
            }
        }

        public string MovieProducer
        {
            get
            {
                return _strMovieProducer;
            }
            set
            {
                _strMovieProducer = value;
            }
        }

        public string MovieDirector
        {
            get
            {
                return _strMovieDirector;
            }
            set
            {
                _strMovieDirector = value;
            }
        }

        public string MovieCast
        {
            get
            {
                return _strMovieCast;
            }
            set
            {
                _strMovieCast = value;
            }
        }

        public string MovieLanguage
        {
            get
            {
                return _strMovieLanguage;
            }
            set
            {
                _strMovieLanguage = value;
            }
        }
        public string MovieRating
        {
            get
            {
                return _strMovieRating;
            }
            set
            {
                _strMovieRating = value;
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

        
        public string MovieQuality
        {
            get
            {
                return _strMovieQuality;
            }
            set
            {
                _strMovieQuality = value;
            }
        }

        
        public string MovieGene
        {
            get
            {
                return _strMovieGene;
            }
            set
            {
                _strMovieGene = value;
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
                _strPosterImage = value;
            }
        }


        public string Image1
        {
            get
            {
                return _strImage1;
            }
            set
            {
                _strImage1 = value;
            }
        }
        
        
        public string Image2
        {
            get
            {
                return _strImage2;
            }
            set
            {
                _strImage2 = value;
            }
        }


        public string Image3
        {
            get
            {
                return _strImage3;
            }
            set
            {
                _strImage3 = value;
            }
        }


        public string Image4
        {
            get
            {
                return _strImage4;
            }
            set
            {
                _strImage4 = value;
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

        
        public string DownloadLink
        {
            get
            {
                return _strDownloadLink;
            }
            set
            {
                _strDownloadLink = value;
            }
        }


        public string TrailerLink
        {
            get
            {
                return _strTrailerLink;
            }
            set
            {
                _strTrailerLink = value;
            }
        }

        
        /// <summary>
        /// The property keeps the DownladCounter spelling of its field, so lookups by name must use
        /// it.
        /// </summary>
        public int DownladCounter
        {
            get
            {
                return _intDownladCounter;
            }
            set
            {
                _intDownladCounter = value;
            }
        }

        
        /// <summary>
        /// The setter overwrites the stored views count, because the class has no increment helper.
        /// </summary>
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


        /// <summary>
        /// Sets every string field to string.Empty instead of the C# default of null.
        /// </summary>
        public MoviesInfo()
        {
            _intMovieID=0;
            _strMovieCategory=string.Empty;
            _strMovieName=string.Empty;
            _strMovieMetaTitle=string.Empty;
            _strMovieMetaDescription=string.Empty;
            _strMovieMetaKeyWord=string.Empty;
            _strMovieProducer=string.Empty;
            _strMovieDirector=string.Empty;
            _strMovieCast=string.Empty;
            _strMovieLanguage=string.Empty;
            _strMovieRating=string.Empty;
            _strdteReleaseDate=string.Empty;
            _strMovieQuality=string.Empty;
            _strMovieGene=string.Empty;
            _strPosterImage=string.Empty;
            _strImage1=string.Empty;
            _strImage2=string.Empty;
            _strImage3=string.Empty;
            _strImage4=string.Empty;
            _strDetails=string.Empty;
            _strDownloadLink=string.Empty;
            _strTrailerLink=string.Empty;
            // The download counter is not assigned in this constructor, but it still starts at 0
            // because int fields default to zero.
            _intViewsCounter=0;
            _intViewsCounter=0;
        }



    }
}
