/*
 * Holds the upper-case category string for each content kind as a compile-time constant.
 * ONLINEGAME contains a space, and UPCOMING has the same UPC value found in the other two constant
 * classes.
 */
namespace FreePlaySystem
{
    public static class CategoryConstants
    {
        public const string MOVIES = "MOVIES";
        public const string SONGS = "SONGS";
        public const string DRAMAS = "DRAMAS";
        public const string ONLINEGAME = "ONLINE GAME";
        public const string GAMES = "GAME";
        public const string CARTOONS = "CARTOONS";
        public const string UPCOMING = "UPC";
    }
}
