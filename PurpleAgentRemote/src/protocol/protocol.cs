/*
 * Pairs a Request and a Response type for each command exchanged with the agent; the outer classes
 * hold no state and only group the two. Each Request constructor sets its command name and fills
 * body fields. Each Response constructor hands the raw reply to the base constructor by reference,
 * so whatever string the base leaves in it is what gets parsed, then reads the parsed JSON into
 * private fields and stores the listener. Parsing happens at construction and delivery happens
 * later, when Notify builds fresh event args from those fields; with a null listener Notify does
 * nothing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
	/// <summary>
	/// The outer class holds no state; it only groups the request and reply types for this command.
	/// </summary>
	public class CloseNotice
	{
		public CloseNotice() { }

		public class Request : BaseRequest
		{
			public Request() {
				Command = "closeNotice";
				// The gameId is fixed to "Purple" here rather than taken from the caller.
				jo_["gameId"] = "Purple";
			}
		}

		public class Response: BaseResponse
		{
			public class CloseNoticeEventArgs : EventArgs
			{
				public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
				public CloseNoticeEventArgs(InstanceInfo instanceInfo) {
					// The event args copy the instance info so later changes to the response do
					// not reach handlers.
					instanceInfo_.CopyFrom(instanceInfo);
				}
			}
			/// <summary>
			/// Filled once by the constructor; each Notify hands handlers a copy of it through new
			/// event args.
			/// </summary>
			private InstanceInfo instanceInfo_;

			private ResponseEvent<CloseNoticeEventArgs> eventListener_;

			public Response(string response, ResponseEvent<CloseNoticeEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				// The listener is stored before parsing, but if JObject.Parse throws on the reply
				// text the exception leaves the constructor and no Response exists to notify.
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// Every field is read with the second argument true, as in the other typed
				// replies.
				instanceInfo_ = new InstanceInfo {
					Account = GetValue(jo, "account", true),
					Name = GetValue(jo, "instanceName", true),
					GameId = GetValue(jo, "gameId", true),
					PurpleBoxCode = GetValue(jo, "purpleBoxCode", true)
				};
			}

			public override void Notify() {
				// A new args object is built on each call, so calling Notify twice gives handlers
				// two separate copies.
				eventListener_?.Invoke(new CloseNoticeEventArgs(instanceInfo_));
			}
		}
	}
	public class CharacterInfo
	{
		public CharacterInfo() { }

		public class Request : BaseRequest
		{
			public Request() {
				Command = "characterInfo";
			}
		}

		public class Response : BaseResponse
		{
			public class CharacterInfoEventArgs : EventArgs
			{
				public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
				public CharacterInfoEventArgs(InstanceInfo instanceInfo) {
					instanceInfo_.CopyFrom(instanceInfo);
				}
			}
			private InstanceInfo instanceInfo_;

			ResponseEvent<CharacterInfoEventArgs> eventListener_;

			/// <summary>
			/// The reply carries no account field here, so Account keeps whatever default
			/// InstanceInfo gives it.
			/// </summary>
			public Response(string response, ResponseEvent<CharacterInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// Game server and character name pass through Decode64 on the way in; the other
				// fields are stored as read.
				instanceInfo_ = new InstanceInfo {
					Name = GetValue(jo, "instanceName", true),
					GameId = GetValue(jo, "gameId", true),
					GameServer = Decode64(GetValue(jo, "gameServer", true)),
					CharacterName = Decode64(GetValue(jo, "characterName", true)),
					ClassId = GetValue(jo, "classId", true),
					ServerId = GetValue(jo, "serverId", true),
					CharacterId = GetValue(jo, "characterId", true)
				};
			}

			public override void Notify() {
				eventListener_?.Invoke(new CharacterInfoEventArgs(instanceInfo_));
			}
		}
	}
	public class FileCheck
	{
		public FileCheck() { }
		
		public class Request : BaseRequest
		{
			/// <summary>
			/// The same field set is sent as for startUpdate; only the command differs.
			/// </summary>
			public Request(int companyId, string address, string gameId, string targetDirectory, string selectedFolders, string tag) {
				Command = "fileCheck";
				// The company id is sent as a JSON number; the other fields go out as strings.
				jo_["companyId"] = companyId;
				jo_["address"] = address;
				jo_["gameId"] = gameId;
				jo_["targetDirectory"] = targetDirectory;
				jo_["selectedFolders"] = selectedFolders;
				jo_["tag"] = tag;
			}
		}

		public class Response : BaseResponse
		{
			public class FileCheckEventArgs : EventArgs
			{
				public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
				public FileCheckEventArgs(InstanceInfo instanceInfo) {
					instanceInfo_.CopyFrom(instanceInfo);
				}
			}
			private InstanceInfo instanceInfo_;
			private ResponseEvent<FileCheckEventArgs> eventListener_;

			public Response(string response, ResponseEvent<FileCheckEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// The reply fields read here are the same four that StartUpdate reads from its
				// reply.
				instanceInfo_ = new InstanceInfo {
					Return = GetValue(jo, "return", true),
					Address = GetValue(jo, "address", true),
					GameId = GetValue(jo, "gameId", true),
					TargetDirectory = GetValue(jo, "targetDirectory", true)
				};
			}

			public override void Notify() {
				eventListener_?.Invoke(new FileCheckEventArgs(instanceInfo_));
			}
		}
	}
	public class ShortcutBosskey
	{
		public ShortcutBosskey() { }

		public class Request : BaseRequest
		{
			public Request(string key) {
				Command = "shortcutBosskey";
				// The key is sent upper-cased; a null key throws before anything is queued.
				jo_["key"] = key.ToUpper();
			}
		}

		public class Response : BaseResponse
		{
			public class ShortcutBosskeyEventArgs : EventArgs
			{
				public readonly string shortcutKey_;
				public ShortcutBosskeyEventArgs(string key) {
					shortcutKey_ = key;
				}
			}
			/// <summary>
			/// Stays null when the one-property check fails, and then no listener is kept either.
			/// </summary>
			private string shortcutKey_;
			private ResponseEvent<ShortcutBosskeyEventArgs> eventListener_;

			public Response(string response, ResponseEvent<ShortcutBosskeyEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				// Parsing happens before the property count check, so malformed reply text throws
				// whatever its shape.
				JObject jo = JObject.Parse(response);
				// The key is only taken when the reply holds exactly one property; otherwise no
				// listener is kept and Notify does nothing.
				if (jo.Count == 1) {
					eventListener_ = eventListener;
					shortcutKey_ = GetValue(jo, "key", true);
				}
			}

			public override void Notify() {
				// Example: a reply {"key":"F12"} has Count 1, so the listener gets "F12";
				// {"key":"F12","x":1} has Count 2, so nothing fires.
				eventListener_?.Invoke(new ShortcutBosskeyEventArgs(shortcutKey_));
			}
		}
	}

	public class StopAgent
	{
		public StopAgent() { }

		public class Request : BaseRequest
		{
			public Request() {
				Command = "stopAgent";
			}
		}

		public class Response : BaseResponse
		{
			public class StopAgentEventArgs : EventArgs
			{
				public StopAgentEventArgs() { }
			}
			private ResponseEvent<StopAgentEventArgs> eventListener_;

			/// <summary>
			/// The reply body is not read; any reply raises the event.
			/// </summary>
			public Response(string response, ResponseEvent<StopAgentEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
			{
				eventListener_ = eventListener;
			}

			public override void Notify() {
				// The args carry no payload; the event itself is the signal.
				eventListener_?.Invoke(new StopAgentEventArgs());
			}
		}
	}
	public class PurpleBoxErrorMessage
	{
		public PurpleBoxErrorMessage() { }

		public class Request : BaseRequest
		{
			/// <summary>
			/// Taking the code as ushort limits it to 0 through 65535 before it is placed in the
			/// message.
			/// </summary>
			public Request(string command, string purpleBoxCode, ushort code) {
				// This uses the same "common" command as Common.Request, but with gameId and dest
				// fixed and the message text built here.
				Command = "common";
				jo_["gameId"] = "Purple";
				jo_["dest"] = "PurpleBox";
				jo_["purpleBoxCode"] = purpleBoxCode;

				JObject message = new JObject();
				// The caller's command becomes the inner "cmd" field, while the callback name is
				// fixed.
				message["cmd"] = command;
				message["callback"] = "onPurpleBoxErrorMessage";
				// The numeric code is sent as a JSON number inside the inner message.
				message["code"] = code;
				// The inner message is serialised to a string, so the receiver sees JSON text
				// rather than a nested object.
				jo_["message"] = message.ToString();
			}
		}

		public class Response : BaseResponse
		{
			public class PurpleBoxErrorMessageEventArgs : EventArgs
			{
				public PurpleBoxErrorMessageEventArgs() { }
			}
			private ResponseEvent<PurpleBoxErrorMessageEventArgs> eventListener_;

			public Response(string response, ResponseEvent<PurpleBoxErrorMessageEventArgs> eventListener,
				ErrorHandler errHandler) : base(ref response, errHandler)
			{
				// The reply body is not read; any reply raises the event.
				eventListener_ = eventListener;
			}

			public override void Notify() {
				eventListener_?.Invoke(new PurpleBoxErrorMessageEventArgs());
			}
		}
	}
	public class Common
	{
		public Common() { }

		public class Request : BaseRequest
		{
			/// <summary>
			/// The source id becomes the gameId field and defaults to "Purple"; instance name and
			/// app group code default to empty strings.
			/// </summary>
			public Request(string dest_id, string purple_box_code, string message, string source_id = "Purple", 
				string instance_name = "", string app_group_code = "") {
				// The message is placed as given, unlike PurpleBoxErrorMessage, which builds its
				// message text itself.
				Command = "common";
				jo_["gameId"] = source_id;
				jo_["dest"] = dest_id;
				jo_["purpleBoxCode"] = purple_box_code;
				jo_["message"] = message;
				jo_["instanceName"] = instance_name;
				jo_["appGroupCode"] = app_group_code;
			}
		}

		public class Response : BaseResponse
		{
			public class CommonEventArgs : EventArgs
			{
				public readonly string message_;
				public readonly string instance_name_;
				public readonly string app_group_code_;
				public readonly string purple_box_code_;
				public readonly string type_;
				public readonly string source_id_;
				/// <summary>
				/// The parameter order differs from the field order: callers pass the purple box
				/// code second and the type third.
				/// </summary>
				public CommonEventArgs(string message, string purple_box_code, string type, string source_id = "", string instance_name = "", string app_group_code = "") { 
					message_ = message;
					source_id_ = source_id;
					instance_name_ = instance_name;
					app_group_code_ = app_group_code;
					purple_box_code_ = purple_box_code;
					type_ = type;
				}
			}
			private string message_;
			private string instance_name_;
			private string app_group_code_;
			private string purple_box_code_;
			private string type_;
			private string game_id_;

			private ResponseEvent<CommonEventArgs> eventListener_;

			public Response(string response, ResponseEvent<CommonEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// These fields are read without the second argument true that the typed replies
				// pass.
				game_id_ = GetValue(jo, "gameId");
				instance_name_ = GetValue(jo, "instanceName");
				app_group_code_ = GetValue(jo, "appGroupCode");
				message_ = GetValue(jo, "message");
				// A reply without a purple box code is reported as "talk".
				purple_box_code_ = GetValue(jo, "purpleBoxCode", false, "talk");
				// The stored type decides in Notify whether the listener is called at all.
				type_ = GetValue(jo, "type");
			}

			public override void Notify() {
				// Replies of type "res" are only acknowledgements and never reach the listener.
				if ("res" == type_) { return; }

				// The reply's gameId is passed as the source id, mirroring the request, which puts
				// its source id into gameId. Any type other than "res" is forwarded.
				eventListener_?.Invoke(new CommonEventArgs(message_, purple_box_code_, type_, game_id_, instance_name_, app_group_code_));
			}
		}
	}

	public class RunPurpleBox
	{
		public RunPurpleBox() { }

		public class Request : BaseRequest
		{
			/// <summary>
			/// Unless the caller says otherwise, the box is shown, dev tools are off, service
			/// update is on and delay is 30.
			/// </summary>
			public Request(string token, string purpleBoxCode, string serviceNetwork, string deviceId,
				string lang, string countryCode, bool isLogin, bool show = true, bool showDevTools = false,
				bool serviceUpdate = true, int delay = 30, string userStoreType = "", string message = "") {
				Command = "runPurpleBox";
				jo_["gameId"] = "Purple";
				jo_["token"] = token;
				jo_["dest"] = "PurpleBox";
				jo_["purpleBoxCode"] = purpleBoxCode;
				jo_["serviceNetwork"] = serviceNetwork;
				jo_["deviceId"] = deviceId;
				jo_["lang"] = lang;
				jo_["countryCode"] = countryCode;
				jo_["isLogin"] = isLogin;
				jo_["message"] = message;
				jo_["show"] = show;
				// The showDevTools parameter is sent under the key "devTools".
				jo_["devTools"] = showDevTools;
				jo_["serviceUpdate"] = serviceUpdate;
				// The delay is sent as a JSON number, and the flags above as JSON booleans.
				jo_["delay"] = delay;
				jo_["userStoreType"] = userStoreType;
			}
		}

		public class Response : BaseResponse
		{
			public class RunPurpleBoxEventArgs : EventArgs
			{
				public readonly int code_;
				public RunPurpleBoxEventArgs(int code) {
					// The ushort parsed from the reply is widened to int for the handler.
					code_ = code;
				}
			}
			/// <summary>
			/// Example: a code of "5" gives 5, while "70000" exceeds ushort's 65535 and makes
			/// ushort.Parse throw an OverflowException.
			/// </summary>
			private int code_;

			private ResponseEvent<RunPurpleBoxEventArgs> eventListener_;

			public Response(string response, ResponseEvent<RunPurpleBoxEventArgs> eventListener,
				ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// The code is parsed as ushort, so a negative or non-numeric code throws; a
				// missing code gives 0.
				code_ = ushort.Parse(GetValue(jo, "code", false, "0"));
			}

			public override void Notify() {
				eventListener_?.Invoke(new RunPurpleBoxEventArgs(code_));
			}
		}
	}

	public class StartUpdate
	{
		public StartUpdate() { }

		public class Request : BaseRequest
		{
			public Request(int companyId, string address, string gameId, string targetDirectory, string selectedFolders, string tag) {
				// The body is identical to FileCheck's request, so the two requests differ only in
				// their command name.
				Command = "startUpdate";
				jo_["companyId"] = companyId;
				jo_["address"] = address;
				jo_["gameId"] = gameId;
				jo_["targetDirectory"] = targetDirectory;
				jo_["selectedFolders"] = selectedFolders;
				jo_["tag"] = tag;
			}
		}

		public class Response : BaseResponse
		{
			public class StartUpdateEventArgs : EventArgs
			{
				public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
				public StartUpdateEventArgs(InstanceInfo instanceInfo) {
					instanceInfo_.CopyFrom(instanceInfo);
				}
			}
			private InstanceInfo instanceInfo_;

			private ResponseEvent<StartUpdateEventArgs> eventListener_;

			public Response(string response, ResponseEvent<StartUpdateEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				instanceInfo_ = new InstanceInfo
				{
					Return = GetValue(jo, "return", true),
					Address = GetValue(jo, "address", true),
					GameId = GetValue(jo, "gameId", true),
					TargetDirectory = GetValue(jo, "targetDirectory", true)
				};
			}

			public override void Notify() {
				eventListener_?.Invoke(new StartUpdateEventArgs(instanceInfo_));
			}
		}
	}
	public class SyncAccounts
	{
		public SyncAccounts() { }

		public class Request : BaseRequest
		{
			public Request(string accounts) {
				Command = "syncAccounts";
				// The account data goes out as one string under accountInfos, not as a nested JSON
				// object.
				jo_["accountInfos"] = accounts;
			}
		}

		public class Response : BaseResponse
		{
			public class SyncAccountsEventArgs : EventArgs
			{
				public readonly Dictionary<string, List<InstanceInfo>> instanceInfos_;
				public SyncAccountsEventArgs(Dictionary<string, List<InstanceInfo>> instanceInfos) {
					// The dictionary is copied, but the lists inside are shared with the response,
					// so handlers see the same InstanceInfo objects.
					instanceInfos_ = new Dictionary<string, List<InstanceInfo>>(instanceInfos);
				}
			}
			private ResponseEvent<SyncAccountsEventArgs> eventListener_;
			private Dictionary<string, List<InstanceInfo>> instanceInfos_ = new Dictionary<string, List<InstanceInfo>>();
			public Response(string response, ResponseEvent<SyncAccountsEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;

				instanceInfos_.Clear();
				
				JObject jo = JObject.Parse(response);
				// Each top-level property is an account key, and its value is an object keyed by
				// instance name. Example: {"a1":{"i1":{...},"i2":{...}}} gives one entry "a1"
				// holding two InstanceInfo objects named "i1" and "i2".
				foreach (KeyValuePair<string, JToken> entry in jo)
				{
					// Accounts whose value serialises to an empty string are skipped and get no
					// entry in the dictionary.
					if (string.IsNullOrEmpty(entry.Value.ToString())) { continue; }

					// A duplicate account key keeps the first list built; later ones are ignored.
					if (!instanceInfos_.ContainsKey(entry.Key))
					{
						instanceInfos_[entry.Key] = new List<InstanceInfo>();

						// Instances are added in the order their properties appear in the account
						// object.
						foreach (JToken instance in entry.Value)
						{
							// The cast assumes every child of an account value is a property; an
							// array value would throw here.
							JProperty currInstance = (JProperty)instance;
							// The instance object is looked up again by its property name; "as"
							// gives null when that value is not a JSON object.
							JObject currInstaceInfo = entry.Value[currInstance.Name] as JObject;

							InstanceInfo instanceInfo = new InstanceInfo
							{
								Name = currInstance.Name,
								GameServer = Decode64(GetValue(currInstaceInfo, "gameServer")),
								CharacterName = Decode64(GetValue(currInstaceInfo, "characterName")),
								ClassId = GetValue(currInstaceInfo, "classId"),
								ServerId = GetValue(currInstaceInfo, "serverId"),
								CharacterId = GetValue(currInstaceInfo, "characterId"),
								NpGuid = GetValue(currInstaceInfo, "npGuid"),
								Lock = GetValue(currInstaceInfo, "lock") == "true",
								IsMain = GetValue(currInstaceInfo, "isMain") == "true",
								Status = (InstanceInfo.InstanceStatus)int.Parse(GetValue(currInstaceInfo, "status", false, "0"))
							};

							instanceInfos_[entry.Key].Add(instanceInfo);
						}
					}
				}
			}

			public override void Notify() {
				// Handlers get their own dictionary, built from the one parsed here.
				eventListener_?.Invoke(new SyncAccountsEventArgs(instanceInfos_));
			}
		}
	}

	public class Bosskey
	{
		public Bosskey() { }

		public class Request : BaseRequest
		{
			public Request(bool need_show) {
				Command = "bosskey";
				// needShow is sent as the string "true" or "false", not as a JSON boolean.
				jo_["needShow"] = need_show ? "true" : "false";
			}
		}

		public class Response : BaseResponse
		{
			public class BosskeyEventArgs : EventArgs
			{
				/// <summary>
				/// True means show, as requested with needShow.
				/// </summary>
				public readonly bool needShow_;
				public BosskeyEventArgs(bool needShow) { 
					needShow_ = needShow;
				}
			}

			private bool needShow_;
			private ResponseEvent<BosskeyEventArgs> eventListener_;

			public Response(string response, ResponseEvent<BosskeyEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				try
				{
					// Any missing or malformed needShow value ends up as true, so a bad reply
					// shows rather than hides.
					needShow_ = bool.Parse(GetValue(jo, "needShow", true));
				}
				catch (Exception)
				{
					needShow_ = true;
				}
			}

			public override void Notify() {
				eventListener_?.Invoke(new BosskeyEventArgs(needShow_));
			}
		}
	}
	public class CheckRunGame
	{
		public CheckRunGame() { }

		public class Request : BaseRequest
		{
			public Request() {
				Command = "checkRunGame";
			}
		}

		public class Response : BaseResponse
		{
			public class CheckRunGameEventArgs : EventArgs
			{
				public readonly bool result_;
				public CheckRunGameEventArgs(bool result) { 
					result_ = result;
				}
			}

			/// <summary>
			/// Parsed strictly in the constructor, so a Response object only exists when the result
			/// was a valid boolean.
			/// </summary>
			private bool result_;
			private ResponseEvent<CheckRunGameEventArgs> eventListener_;

			public Response(string response, ResponseEvent<CheckRunGameEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);
				// Unlike the bosskey reply, a missing or malformed result is not caught and throws
				// out of the constructor.
				result_ = bool.Parse(GetValue(jo, "result", true));
			}

			public override void Notify() {
				eventListener_?.Invoke(new CheckRunGameEventArgs(result_));
			}
		}
	}

	public class GameStatusEvent
	{
        public GameStatusEvent() { }

        public class Request : BaseRequest
		{
			public Request() {
				Command = "gameStatus";
			}
		}

		public class Response : BaseResponse
        {
			public class GameStatusEventArgs : EventArgs
			{
				public readonly InstanceInfo instanceInfo_;
				public GameStatusEventArgs(InstanceInfo instanceInfo) {
					// The instance is passed by reference, unlike the other event args which copy
					// it.
					instanceInfo_ = instanceInfo;
				}
			}

			private ResponseEvent<GameStatusEventArgs> eventListener_;
			/// <summary>
			/// This initial instance is replaced by the one built in the constructor.
			/// </summary>
			private InstanceInfo instanceInfo_ = new InstanceInfo();

			public Response(string response, ResponseEvent<GameStatusEventArgs> eventListener, 
				ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;

				JObject jo = JObject.Parse(response);
				instanceInfo_ = new InstanceInfo
				{
					Account = GetValue(jo, "account", true),
					Name = GetValue(jo, "instanceName", true),
					GameId = GetValue(jo, "gameId", true),
					Status = (InstanceInfo.InstanceStatus)int.Parse(GetValue(jo, "status", true))
				};
			}

			public override void Notify() {
				// Handlers receive the same instance this response holds, so changes they make are
				// visible to later Notify calls.
				eventListener_?.Invoke(new GameStatusEventArgs(instanceInfo_));
			}
		}
	}

	public class GetGameList
	{
		public GetGameList()	{ }

		public class Request : BaseRequest
		{
			public Request()
			{
				Command = "getGameList";
				// The command is repeated inside the body under "cmd".
				jo_["cmd"] = Command; 
			}
		}

		public class Response : BaseResponse
		{
			public class GetGameListEventArgs : EventArgs
			{
				/// <summary>
				/// Each JObject describes one game entry from the reply's "list" array.
				/// </summary>
				public readonly List<JObject> list_;
				public GetGameListEventArgs(List<JObject> list) {
					// Handlers get their own list, but the JObjects in it are shared.
					list_ = new List<JObject>(list);
				}
			}
			private ResponseEvent<GetGameListEventArgs> eventListener_;
			private List<JObject> list_ = new List<JObject>();

			public Response(string response, ResponseEvent<GetGameListEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				list_.Clear();
				JObject jo = JObject.Parse(response);
				JArray ja = GetArray(jo, "list");
				// The parsed list replaces the cleared one, so the earlier Clear has no effect on
				// the result.
				list_ = ja.ToObject<List<JObject>>();
			}

			public override void Notify() {
				eventListener_?.Invoke(new GetGameListEventArgs(list_));
			}
		}
	}
	public class KickEvent
	{
		public KickEvent() { }
		public class Request : BaseRequest
		{
			public Request(string kickType) {
				Command = "kickEvent";
				// The kick type is sent as given, with no check on its value.
				jo_["kickType"] = kickType;
			}
		}

		public class Response : BaseResponse
		{
			public class KickEventArgs: EventArgs
			{
				public KickEventArgs() { }
			}

			private ResponseEvent<KickEventArgs> eventListener_;
			/// <summary>
			/// The reply body is not read; any reply raises the event.
			/// </summary>
			public Response(string response, ResponseEvent<KickEventArgs> eventListener,
				ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
			}

			public override void Notify() {
				// The args carry no payload; the event itself is the signal.
				eventListener_?.Invoke(new KickEventArgs());
			}
		}
	}

	public class SetPurpleControllerState
	{
		public SetPurpleControllerState() { }
		public class Request : BaseRequest
		{
			public Request(string state) {
				Command = "setPurpleControllerState";
				// The state string is sent under controllerState as given.
				jo_["controllerState"] = state;
			}
		}

		public class Response : BaseResponse
		{
			public class SetPurpleControllerStateArgs : EventArgs
			{
				public SetPurpleControllerStateArgs() { }
			}

			private ResponseEvent<SetPurpleControllerStateArgs> eventListener_;
			public Response(string response, ResponseEvent<SetPurpleControllerStateArgs> eventListener, 
				ErrorHandler errHandler) : base(ref response, errHandler) {
				// The reply body is not read; any reply raises the event.
				eventListener_ = eventListener;
			}

			public override void Notify() {
				eventListener_?.Invoke(new SetPurpleControllerStateArgs());
			}
		}
	}

	public class UseGameOverlay
	{
		public UseGameOverlay() { }

		public class Request : BaseRequest
		{
			/// <summary>
			/// By default restore is false, so only the overlay state is changed.
			/// </summary>
			public Request(bool state, bool restore = false) {
				Command = "useGameOverlay";
				// The command is repeated inside the body under "cmd".
				jo_["cmd"] = Command;
				jo_["gameId"] = "Purple";
				// overlayState and restore go out as JSON booleans, unlike Bosskey, which sends
				// needShow as a string.
				jo_["overlayState"] = state;
				jo_["restore"] = restore;
			}
		}

		public class Response : BaseResponse
		{
			public class UseGameOverlayEventArgs : EventArgs
			{
				public readonly bool state_;
				public readonly bool restore_;
				public UseGameOverlayEventArgs(bool state, bool restore) { 
					state_ = state;
					restore_ = restore;
				}
			}
			private bool state_;
			private bool restore_;
			private ResponseEvent<UseGameOverlayEventArgs> eventListener_;

			public Response(string response, ResponseEvent<UseGameOverlayEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
				eventListener_ = eventListener;
				JObject jo = JObject.Parse(response);

				// A missing or unparseable overlay state defaults to on, while restore defaults to
				// off.
				if (!bool.TryParse(GetValue(jo, "overlayState", true), out state_))
				{
					state_ = true;
				}

				// bool.TryParse ignores case and surrounding whitespace. Example: "True" gives
				// true, while "yes" fails and leaves restore false.
				if (!bool.TryParse(GetValue(jo, "restore", true), out restore_))
				{
					restore_ = false;
				}
			}

			public override void Notify() {
				// Both flags are passed by value, so handlers cannot change the stored state.
				eventListener_?.Invoke(new UseGameOverlayEventArgs(state_, restore_));
			}
		}
	}
}
