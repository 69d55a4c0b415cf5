namespace Purple.Services.Menu.Constants
{
    /// <summary>
    /// Ids of the menus the services name.
    /// </summary>
    public static class MenuIds
    {
        public const string Talk = "talk";

        public const string GamesInDevelopment = "gamesInDevelopment";

        public const string ChangeLanguage = "changeLanguage";

        /// <summary>
        /// The settings page, and the setting menus of its alarm and game order tabs.
        /// </summary>
        public const string Setting = "setting";

        public const string Alarm = "alarm";

        public const string GameOrder = "gameOrder";

        public const string UpdateCenter = "updateCenter";

        /// <summary>
        /// The notices menu: its id is the notice board's alias, under which its posts' read time is kept.
        /// </summary>
        public const string Notice = "notice";
    }
}
