/*
 * Parses one JSON message from the agent, strips the shared status fields from it, and turns a
 * failed status into both an error callback and a thrown ErrorArgs. The caller passes the raw text
 * by reference to the constructor, which rewrites it to the remaining JSON. Derived types then
 * read their own fields with GetValue and GetChild, and decode base64 text with Decode64. GetValue
 * removes a key by default, so reading the same field twice returns the fallback the second time.
 * Notify is empty here, so any delivery to subscribers comes from an override.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace PurpleAgentRemote.NetStandard
{
    public class BaseResponse
    {
        /// <summary>
        /// エラー受け取り用のイベント引数の定義
        /// </summary>
        public class ErrorArgs : Exception
        {
            /// <summary>
            /// ErrorArgs is both the argument given to ErrorHandler and the exception the
            /// constructor throws. The message text is the only value the base Exception receives.
            /// </summary>
            public ErrorArgs(string exception) : base(exception) { }
            /// <summary>
            /// サーバーから送信されたcmdが設定されます。
            /// </summary>
            public string Command { get; set; }
            /// <summary>
            /// エラーコードを表す拡張コードです
            /// </summary>
            public ushort ErrorNum { get; set; }
            /// <summary>
            /// サーバーから送信されたreasonが設定されます。
            /// ネゴシエーション時に原因が取得できます。
            /// </summary>
            public string Reason { get; set; }

            /// <summary>
            /// サーバーから送信された処理対象のインスタンス名
            /// </summary>
            public string InstanceName { get; set; }

            /// <summary>
            /// サーバーから送信された処理実施中のゲームID
            /// </summary>
            public string GameId { get; set; }
        }

        /// <summary>
        /// レスポンスイベント引数の定義
        /// </summary>
        public class EventArgs : System.EventArgs
        {
            public EventArgs() { }
        }

        /// <summary>
        /// エラー受け取り用デリゲート
        /// </summary>
        public delegate void ErrorHandler(ErrorArgs e);

        /// <summary>
        /// レスポンスを受け取るためのイベントサブスクラバーデリゲートの定義
        /// </summary>
        public delegate void ResponseEvent<T>(T res);

        /// <summary>
        /// Kept only for the constructor to call. A null handler is allowed and is skipped.
        /// </summary>
        private ErrorHandler errorHandler_;

        /// <summary>
        /// パースしたサーバーから送信されたjsonの中のコマンド値を取得
        /// </summary>
        public string Command { get; }

        /// <summary>
        /// コンストラクタ
        /// パースしたサーバーから送信されたjsonを分解し必要なデータをイベントに送信する。
        /// </summary>
        /// <param name="response">サーバーから送信されたjson</param>
        /// <param name="errHandler">エラー受け取り用デリゲート</param>
        public BaseResponse(ref string response, ErrorHandler errHandler)
        {
            this.errorHandler_ = errHandler;
            // Text that is not a JSON object makes JObject.Parse throw, so neither the error
            // handler nor the rewrite of response happens.
            JObject jo = JObject.Parse(response);
            // These four reads delete their keys from jo, so the JSON written back to response no
            // longer holds cmd, success, reason or exception. A missing key yields an empty
            // string.
            Command = GetValue(jo, "cmd");
            string success = GetValue(jo, "success");
            string reason = GetValue(jo, "reason");
            string exception = GetValue(jo, "exception");
            // instanceName and gameId are read with deleteValue false, so they stay in the
            // rewritten JSON for the derived type to read too.
            string instanceName = GetValue(jo, "instanceName", false);
            string gameId = GetValue(jo, "gameId", false);
            string err = GetValue(jo, "code");

            // Success is compared as lower-cased text. A JSON boolean true, which Json.NET prints
            // as True, passes. A missing success field gives an empty string and counts as
            // failure.
            if (success.ToLower() != "true")
            {
                string exceptionText = $"Failed to cmd : {Command} reason : {reason} exception : {exception}";
                // When code is missing or not a number from 0 to 65535, ErrorNum is 0 and the
                // subscribers are still called.
                ushort.TryParse(err, out ushort errNum);
                // The handler gets a fully filled ErrorArgs, but the exception thrown next carries
                // only the message. Code that catches it cannot read ErrorNum, Reason or GameId.
                errorHandler_?.Invoke(new ErrorArgs(exceptionText) { ErrorNum = errNum, Command = Command, Reason = reason, InstanceName = instanceName, GameId = gameId });
                throw new ErrorArgs(exceptionText);
            }
            // Reached only on success: the caller's string is replaced by the re-serialized JSON
            // without the removed keys.
            response = jo.ToString();
        }

        /// <summary>
        /// JSON形式文字列より指定のパスのオブジェクトを探し、値を返します。
        /// </summary>
        /// <param name="jobject">検索対象の文字列</param>
        /// <param name="path">オブジェクトのパス</param>
        /// <param name="deleteValue">上記のオブジェクトを検索対象JSONから削除するかどうか。trueのとき、削除します。</param>
        /// <param name="value">検索時にオブジェクトがなかった際の代替値</param>
        /// <returns>検索結果の文字列</returns>
        protected string GetValue(JObject jobject, string path, bool deleteValue = true, string value = "")
        {
            try
            {
                // The string indexer returns null for a missing key, and the fallback is then
                // returned without touching the object.
                if (jobject[path] == null)
                {
                    return value;
                }
                // For a string value ToString gives the bare text without quotes. For an object or
                // array it gives JSON text, which GetChild depends on.
                string text = jobject[path].ToString();
                if (deleteValue)
                {
                    jobject.Remove(path);
                }
                return text;
            }
            catch (Exception)
            {
                // Any exception, including one from a null jobject, returns the fallback.
                return value;
            }
        }

        /// <summary>
        /// JSON形式文字列より指定のパスのJSON部分を探し、その部分をJObjectで返します。
        /// </summary>
        /// <param name="jobject">検索対象の文字列</param>
        /// <param name="path">オブジェクトのパス</param>
        /// <returns>
        /// 検索結果のJObjectの文字列、
        /// パースしたが、jsonデータが存在しない場合は空のjsonを返す
        /// 指定のパスが存在しない場合はjsonのパースが失敗するため空のJObjectを返す</returns>
        protected JObject GetChild(JObject jobject, string path)
        {
            try
            {
                // The key is not removed. A missing key gives an empty string, and a value that is
                // not a JSON object, such as the array in {"k":[1]}, fails to parse. Both cases
                // land in the catch and return an empty JObject.
                return JObject.Parse(GetValue(jobject, path, false));
            }
            catch (Exception ex)
            {
                return new JObject();
            }
        }

        /// <summary>
        /// レスポンスを通知します。
        /// </summary>
        public virtual void Notify()
        {

        }

        /// <summary>
        /// インスタンスステータス取得処理のヘルパーです。
        /// Base64でデコードします。
        /// </summary>
        /// <param name="plain">base64でエンコードされた文字列</param>
        /// <returns>デコードされた文字列</returns>
        protected string Decode64(string plain)
        {
            // Empty input returns at once. A null input throws on Length, and text that is not
            // valid base64 makes FromBase64String throw to the caller.
            if (plain.Length == 0) return "";
            byte[] bytes = Convert.FromBase64String(plain);
            // The bytes are decoded as UTF-8 only when CheckUtf8 accepts them; otherwise the
            // platform default encoding is used.
            if (this.CheckUtf8(bytes, bytes.Length))
            {
                return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
            else
            {
                return System.Text.Encoding.Default.GetString(bytes);
            }
        }

        /// <summary>
        /// A buffer starting with the UTF-8 byte order mark is accepted outright. Otherwise it is
        /// walked lead byte by lead byte: 00-7F need no continuation bytes, C2-DF need one, E0-EF
        /// two and F0-F4 three, and each continuation must be 80-BF. For E3 81 82, the lead E3 asks
        /// for two continuations, 81 and 82 fit, and the result is true. A zero byte or any other
        /// lead byte (80-C1, F5-FF) gives false.
        /// </summary>
        private bool CheckUtf8(byte[] buffer, int size)
        {
            if (buffer == null || buffer.Length == 0) return false;
            if (buffer.Length >= 3 && buffer[0] == (byte)0xEF && buffer[1] == (byte)0xBB && buffer[2] == (byte)0xBF) return true;
            uint i = 0;
            while (i < size)
            {
                var c = buffer[i++];
                if (c == 0x00)
                    return false;
                int bytes;
                if (c <= 0x7F)
                    bytes = 0;
                else if (c >= 0xC2 && c <= 0xDF)
                    bytes = 1;
                else if (c >= 0xE0 && c <= 0xEF)
                    bytes = 2;
                else if (c >= 0xF0 && c <= 0xF4)
                    bytes = 3;
                else
                    return false;

                // This loop also stops at size, so a sequence cut short by the end of the buffer
                // does not produce false.
                while (bytes > 0 && i < size)
                {
                    c = buffer[i++];
                    if (c < 0x80 || c > 0xBF)
                        return false;
                    bytes--;
                }
            }
            return true;
        }
    }
}
