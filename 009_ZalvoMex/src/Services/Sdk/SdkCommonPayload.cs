using Newtonsoft.Json;

namespace ZalvoMex.Services.Sdk
{
    /// <summary>
    /// Common envelope: a type string and the data payload.
    /// </summary>
    public class SdkCommonPayload<T> where T : class
    {
        #region Private fields
        private string _type;
        private T _data;
        #endregion
    }
}
