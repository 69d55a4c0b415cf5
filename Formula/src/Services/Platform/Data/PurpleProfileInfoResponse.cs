namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Purple profile of the signed-in user.
    /// </summary>
    public class PurpleProfileInfoResponse
    {
        public string Nickname { get; set; }

        public string ProfileImageUrl { get; set; }
    }
}
