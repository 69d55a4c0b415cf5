namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Profile of the signed-in user.
    /// </summary>
    public class UserProfile
    {
    }
}
