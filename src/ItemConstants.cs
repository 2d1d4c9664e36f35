/*
 * Holds mixed-case item names for each content kind. GAMES is the singular Game, and UPCOMING
 * reuses the UPC value from the other two constant classes.
 */
namespace FreePlaySystem
{
    public static class ItemConstants
    {
        public const string MOVIES = "Movies";
        public const string SONGS = "Songs";
        public const string DRAMAS = "Dramas";
        public const string GAMES = "Game";
        public const string ONLINEGAME = "Online Game";
        public const string CARTOONS = "Cartoons";
        public const string UPCOMING = "UPC";
    }
}
