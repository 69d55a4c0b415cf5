namespace Formula.Services.Platform.Data.Login
{
    /// <summary>
    /// Result of a sign-in to the platform.
    /// </summary>
    public class LoginResult
    {
    }
}
