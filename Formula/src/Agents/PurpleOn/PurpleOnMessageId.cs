namespace Formula.Agents.PurpleOn
{
    /// <summary>
    /// Ids of the messages between the launcher and the overlay agent (010's RequestMessage and
    /// RemoteMessage carry them); the agent stand-in uses the same.
    /// </summary>
    public enum PurpleOnMessageId
    {
        /// <summary>From the agent: a GameControlRequest.</summary>
        GameControlRequest = 1,
        /// <summary>To the agent: the answer to a GameControlRequest.</summary>
        GameControlResponse = 2,
        /// <summary>To the agent: a game's state after a start.</summary>
        GameResponse = 3,
        GameUpdateResponse = 4,
        UpdateCheckResponse = 5,
        /// <summary>To the agent: a game's progress.</summary>
        GameProgress = 6,
        /// <summary>To the agent: the accounts of the signed-in user (MultiAccountsResult).</summary>
        MultiAccounts = 7,
        Language = 8,
        AutoRun = 9,
        /// <summary>To the agent: the app ids of the games Purple On supports.</summary>
        SupportGames = 10,
        /// <summary>To the agent: a control answer of any other kind.</summary>
        ControlResponse = 11,
        /// <summary>From the agent: a notification for the user (PurpleOnNotification).</summary>
        Notification = 12
    }
}
