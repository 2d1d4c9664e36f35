/*
 * Maps each content kind to a short string code, different from the CategoryConstants and
 * ItemConstants values for the same kind.
 */
namespace FreePlaySystem
{
    public static class ImageConstants
    {
        public const string MOVIES = "MVE";
        public const string SONGS = "SNG";
        public const string DRAMAS = "DRMA";
        public const string GAMES = "GME";
        public const string ONLINEGAME = "OLNGME";
        public const string CARTOONS = "CARTOONS";
        public const string UPC = "UPC";
    }
}
