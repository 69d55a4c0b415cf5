namespace ZalvoMex.Core.Enums
{
    public static class EvaluateScriptMethods
    {
        public static readonly string OnRefresh;

        public static readonly string Logout;

        public static readonly string OnFocusStatus;

        public static readonly string Goto;

        public static readonly string ClosePopup;

        public static readonly string SetActiveBuild;

        public static readonly string WindowOpenMethod;

        /// <summary>
        /// The code gives the page's methods no values but their names, as BrowserContextName's
        /// are; only the one in use gets its name.
        /// </summary>
        static EvaluateScriptMethods()
        {
            SetActiveBuild = nameof(SetActiveBuild);
        }
    }
}
