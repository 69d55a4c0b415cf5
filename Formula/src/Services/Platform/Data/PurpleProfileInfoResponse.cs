namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Purple profile of the signed-in user.
    /// </summary>
    public class PurpleProfileInfoResponse
    {
    }
}
