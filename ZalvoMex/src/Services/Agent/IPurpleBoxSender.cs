namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 송신 Class
    /// </summary>
    public interface IPurpleBoxSender
    {
        /// <summary>
        /// Sends the token to the module.
        /// </summary>
        void SendToken(string token);
    }
}
