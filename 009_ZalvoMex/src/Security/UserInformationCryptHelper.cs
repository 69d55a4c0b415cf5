namespace ZalvoMex.Security
{
    /// <summary>
    /// Holds the current key and the previous one so data saved with the old key can still be read.
    /// </summary>
    public static class UserInformationCryptHelper
    {
        private static string _encryptKey;

        private static string _oldEncryptKey;
    }
}
