/*
 * Builds JSON request objects and parses JSON responses for a remote agent protocol. BaseRequest
 * writes "cmd" and "account" into a JObject that subclasses can add to. BaseResponse parses a
 * reply, removes its envelope fields, and on failure calls the error handler and then throws. Its
 * helpers read values, child objects and arrays with fallbacks, and decode base64 text as UTF-8 or
 * the system default encoding. InstanceInfo holds instance details and can copy them from another
 * instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace PurpleAgentRemote {
  public class BaseRequest {
    protected string Command { get; set; }
    public string Account { get; set; }
    /// <summary>
    /// Data writes into and returns this same object on every call, so fields that subclasses add
    /// here stay, and cmd and account are overwritten each time.
    /// </summary>
    protected JObject jo_ = new JObject();
    public BaseRequest()
    {
    }
    public JObject Data() {
      jo_["cmd"] = Command;
      jo_["account"] = Account;

      return jo_;
    }
    /// <summary>
    /// For example, "ab" becomes the bytes 0x61 0x62, which encode to "YWI=".
    /// </summary>
    protected string Encode64(string plain) {
      byte[] bytes = Encoding.UTF8.GetBytes(plain);

      return Convert.ToBase64String(bytes);
    }
  }

  public class BaseResponse {
    public class ErrorArgs : Exception {
      public ErrorArgs(string exception) : base(exception) {
      }
      public string Command { get; set; }
      public ushort ErrorNum { get; set; }
      public string Reason { get; set; }
      public string InstanceName { get; set; }
      public string GameId { get; set; }
    }
    public class EventArgs : System.EventArgs { }

    public delegate void ErrorHandler(ErrorArgs e);
    public delegate void ResponseEvent<T>(T res);

    private ErrorHandler errorHandler_;

    public string Command { get; }

    /// <summary>
    /// The response is passed by ref because cmd, success, reason and exception are removed from
    /// the parsed object, and on success the string is rewritten with what remains. instanceName,
    /// gameId and code are read without removal. Input that is not JSON makes JObject.Parse throw.
    /// </summary>
    public BaseResponse(ref string response, ErrorHandler errHandler) {
      errorHandler_ = errHandler;
      var jo = JObject.Parse(response);
      Command = GetValue(jo, "cmd");
      var success = GetValue(jo, "success");
      var reason = GetValue(jo, "reason");
      var exception = GetValue(jo, "exception");
      string instance_name = GetValue(jo, "instanceName", false);
      string game_id = GetValue(jo, "gameId", false);
      string code = GetValue(jo, "code", false, "0");

      // A missing "success" reads as "", so it counts as a failure.
      if (success.ToLower() != "true") {
        var error_info = "Failed to cmd : " + Command + " reason : " + reason + " exception : " + exception;
        // The handler runs before the throw and is the only place that receives the error number,
        // command, instance and game fields. The thrown ErrorArgs carries only the message. A code
        // that is not a number from 0 to 65535 gives ErrorNum 0.
        ushort.TryParse(code, out ushort errorNum);
        errorHandler_?.Invoke(new ErrorArgs(error_info) {
          ErrorNum = errorNum,
          Command = Command,
          Reason = reason,
          InstanceName = instance_name,
          GameId = game_id
        }) ;
        throw new ErrorArgs(error_info);
      }
      response = jo.ToString();
    }
    /// <summary>
    /// Returns the value's text, or the given default when the key is missing or reading fails. For
    /// a key that holds an object or array, ToString gives its JSON text.
    /// </summary>
    protected string GetValue(JObject jobject, string path, bool deleteValue = true, string value = "") {
      try {
        if (jobject[path] == null) {
          return value;
        }
        var content = jobject[path].ToString();
        if (deleteValue) {
          jobject.Remove(path);
        }

        return content;
      } catch (Exception) {
        return value;
      }
    }
    /// <summary>
    /// Reads without removing the key. A missing key gives "", which fails to parse, so the result
    /// is an empty JObject.
    /// </summary>
    protected JObject GetChild(JObject jobject, string path) {
      try {
        return JObject.Parse(GetValue(jobject, path, false));
      } catch (Exception) {
        return new JObject();
      }
    }
    /// <summary>
    /// Works like GetChild, giving an empty JArray when the key is missing or its text is not an
    /// array.
    /// </summary>
    protected JArray GetArray(JObject jobject, string path) {
      try {
        return JArray.Parse(GetValue(jobject, path, false));
      } catch (Exception) {
        return new JArray();
      }
    }
    /// <summary>
    /// Invalid base64 makes Convert.FromBase64String throw, and that exception is not caught here.
    /// </summary>
    protected string Decode64(string plain) {
      if (plain.Length == 0) {
        return "";
      }
      
      byte[] bytes = Convert.FromBase64String(plain);
      if (CheckUtf8(bytes, bytes.Length)) {
        return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
      }
      // Reached when the bytes fail the UTF-8 check, for example when they contain a zero byte.
      return Encoding.Default.GetString(bytes);
    }
    /// <summary>
    /// Reads each lead byte to find how many continuation bytes follow. For example, "é" is C3 A9:
    /// C3 falls in C2..DF, so one byte follows, and A9 falls in 80..BF, so the check passes.
    /// </summary>
    private bool CheckUtf8(byte[] buffer, int size) {
      if (null == buffer || buffer.Length == 0) { return false; }
      // utf-8 bom
      if (buffer.Length >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) {
        return true;
      }
      uint i = 0;
      uint cp;
      while (i < size) {
        byte b0 = buffer[i++];
        // A zero byte marks the buffer as not UTF-8, even though zero is valid ASCII.
        if (b0 == 0x00) { return false; }
        if (b0 <= 0x7F) { cp = 0; }
        else if (0xC2 <= b0 && b0 <= 0xDF) { cp = 1; }
        else if (0xE0 <= b0 && b0 <= 0xEF) { cp = 2; }
        else if (0xF0 <= b0 && b0 <= 0xF4) { cp = 3; }
        else { return false; }

        while (cp > 0 && i < size) {
          byte b1 = buffer[i++];

          if (b1 < 0x80 || b1 > 0xBF) { return false; }

          cp -= 1;
        }
      }
      return true;
    }
    /// <summary>
    /// Does nothing here; subclasses can override it.
    /// </summary>
    public virtual void Notify() { }
  }

  public class InstanceInfo {
    public string Account { get; set; }
    public string Name { get; set; }
    public string GameId { get; set; }
    public string GameServer { get; set; }
    public string CharacterName { get; set; }
    public string ClassId { get; set; }
    public string NpGuid { get; set; }
    public string Type { get; set; }
    public int Number { get; set; }
    public int Progress { get; set; }
    public InstanceStatus Status { get; set; }
    public bool Lock { get; set; }
    public bool IsMain { get; set; }
    public string Return { get; set; }
    public string ServiceNetwork { get; set; }
    public string Address { get; set; }
    public string TargetDirectory { get; set; }
    public string PurpleBoxCode { get; set; }
    public string Tag { get; set; }
    public string ServerId { get; set; }
    public string CharacterId { get; set; }
    /// <summary>
    /// Copies all 21 properties one by one; a null argument throws NullReferenceException.
    /// </summary>
    public void CopyFrom(InstanceInfo info) {
      Account = info.Account;
      Name = info.Name;
      GameId = info.GameId;
      GameServer = info.GameServer;
      CharacterName = info.CharacterName;
      ClassId = info.ClassId;
      NpGuid = info.NpGuid;
      Type = info.Type;
      Number = info.Number;
      Progress = info.Progress;
      Status = info.Status;
      Lock = info.Lock;
      IsMain = info.IsMain;
      Return = info.Return;
      ServiceNetwork = info.ServiceNetwork;
      Address = info.Address;
      TargetDirectory = info.TargetDirectory;
      PurpleBoxCode = info.PurpleBoxCode;
      Tag = info.Tag;
      ServerId = info.ServerId;
      CharacterId = info.CharacterId;
    }

    public enum InstanceStatus
    {
      kStop = 0,
      kStart = 1,
    }
    public enum ClientType
    {
      kPC = 0,
      kBlueStacks = 1,
    }
  }
}
