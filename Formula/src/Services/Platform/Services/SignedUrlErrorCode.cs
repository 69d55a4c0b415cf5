namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Why a signed URL could not be made.
    /// </summary>
    public enum SignedUrlErrorCode
    {
    }
}
