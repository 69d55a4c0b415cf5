namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// State of a user profile.
    /// </summary>
    public enum UserProfileState
    {
        NotCreated,
        Created,
        Blocked
    }
}
