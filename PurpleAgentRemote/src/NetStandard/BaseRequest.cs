using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace PurpleAgentRemote.NetStandard
{
    /// <summary>
    /// Base for requests sent to the agent. Subclasses set Command and add their own fields to jo_;
    /// Data() writes cmd and account last, so those two keys always reflect the current properties.
    /// </summary>
    public class BaseRequest
    {
        /// <summary>
        /// リクエストのコマンドのプロパティです。
        /// </summary>
        protected string Command { get; set; }

        /// <summary>
        /// Bosskey（bosskey）コマンドで対象とするアカウントのプロパティです。
        /// <para>一つのアカウントに絞る場合はアカウント、すべてのアカウントに通知する場合は$allと指定します。</para>
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// リクエストメッセージの定義
        /// </summary>
        protected JObject jo_ = new JObject();
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public BaseRequest()
        {
        }

        /// <summary>
        /// リクエストデータを返します。
        /// 通常は利用する必要がありません。
        /// </summary>
        /// <returns>リクエストデータ</returns>
        public JObject Data()
        {
            // Written on every call, so a Data() call after changing Account or Command replaces
            // the earlier values in the same JObject.
            jo_["cmd"] = Command;
            jo_["account"] = Account;
            return jo_;
        }

        /// <summary>
        /// base64 エンコードします。
        /// </summary>
        /// <param name="plain">入力する文字列</param>
        /// <returns>エンコードされたUTF8文字列</returns>
        protected string Encode64(string plain)
        {
            // Strings are encoded as UTF-8 before base64, so the receiver must decode them as
            // UTF-8. For example, "a" becomes "YQ==".
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(plain);
            return System.Convert.ToBase64String(bytes);
        }
    }
}
