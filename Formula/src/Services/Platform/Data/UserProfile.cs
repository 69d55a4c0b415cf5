namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Profile of the signed-in user.
    /// </summary>
    public class UserProfile
    {
        public string UserId { get; set; }

        public string Nickname { get; set; }

        public string ProfileImageUrl { get; set; }
    }
}
