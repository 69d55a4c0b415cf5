/*
 * Defines the request and response pair for each command exchanged with the agent as JSON. Every
 * Request sets Command and fills fields of jo_ in its constructor. Every Response takes the raw
 * reply string, an optional typed listener and an error handler, and hands the string to
 * BaseResponse by ref; most then parse it with JObject.Parse and read fields through GetValue into
 * an InstanceInfo or a plain field. Notify is the second step: it builds the command's EventArgs
 * only from state the constructor stored, calls the listener synchronously, and does nothing when
 * the listener is null.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace PurpleAgentRemote.NetStandard.protocol
{
    /// <summary>
    /// Groups the notification command: a request carrying a message for one game instance, and a
    /// response that reports only that a reply arrived.
    /// </summary>
    public class Notification
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// Only message passes through Encode64; gameId, instanceName, type, tts and url are
            /// stored as given, so Request("g", "i", "hi") sends type "", tts "off" and url "".
            /// </summary>
            public Request(string gameId, string instanceName, string message, string type = "", string tts = "off", string url = "")
            {
                Command = "notification";
                jo_["gameId"] = gameId;
                jo_["instanceName"] = instanceName;
                jo_["message"] = Encode64(message);
                jo_["type"] = type;
                jo_["tts"] = tts;
                jo_["url"] = url;
            }
        }

        public class Response : BaseResponse
        {
            public class NotificationEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;

                public NotificationEventArgs()
                {
                }
            }

            private ResponseEvent<NotificationEventArgs> eventListener_;

            /// <summary>
            /// The reply is passed to BaseResponse by ref but not parsed here, so none of its
            /// fields reach the listener.
            /// </summary>
            public Response(string response, ResponseEvent<NotificationEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }

            /// <summary>
            /// Creates a fresh NotificationEventArgs on each call; with no listener the call is a
            /// no-op.
            /// </summary>
            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    NotificationEventArgs e = new NotificationEventArgs();
                    eventListener_(e);
                }
            }
        }
    }
    public class OpenNotice
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "openNotice";
                // gameId is fixed to "Purple", so the request takes no arguments.
                jo_["gameId"] = "Purple";
            }
        }

        public class Response : BaseResponse
        {
            public class OpenNoticeEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                /// <summary>
                /// The args own a separate InstanceInfo that CopyFrom fills from the response's
                /// instance, so the listener does not hold the response's own field.
                /// </summary>
                public OpenNoticeEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }

            /// <summary>
            /// Starts null but is replaced in the constructor before Notify can run.
            /// </summary>
            private InstanceInfo instanceInfo_ = null;

            private ResponseEvent<OpenNoticeEventArgs> eventListener_; 

            public Response(string response, ResponseEvent<OpenNoticeEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                // Runs after the base constructor; because the base takes the string by ref, the
                // text parsed here is whatever the base left in response. JObject.Parse throws on
                // text that is not a JSON object, so the constructor throws too.
                JObject obj = JObject.Parse(response);

                // Only account, instanceName, gameId and purpleBoxCode are copied; any other key
                // in the reply is ignored.
                instanceInfo_ = new InstanceInfo
                {
                    Account = GetValue(obj, "account", true, ""),
                    Name = GetValue(obj, "instanceName", true, ""),
                    GameId = GetValue(obj, "gameId", true, ""),
                    PurpleBoxCode = GetValue(obj, "purpleBoxCode", true, "")
                };
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    OpenNoticeEventArgs e = new OpenNoticeEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class PurpleBoxErrorMessage
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// command is not the wire command: it becomes cmd inside a nested object, while the
            /// outer Command is always "common" and dest is always "PurpleBox".
            /// </summary>
            public Request(string command, string purpleBoxCode, ushort code)
            {
                Command = "common";
                jo_["gameId"] = "Purple";
                jo_["dest"] = "PurpleBox";
                jo_["purpleBoxCode"] = purpleBoxCode;

                // The nested object is serialized with ToString and stored under message as text,
                // not as a JSON child, so a receiver has to parse message a second time.
                // JToken.ToString indents its output, so the text contains line breaks. Example:
                // command "close" and code 3 give message text holding cmd "close", callback
                // "onPurpleBoxErrorMessage" and code 3.
                JObject insideObj = new JObject();
                insideObj["cmd"] = command;
                insideObj["callback"] = "onPurpleBoxErrorMessage";
                // code is a ushort, so the number written lies between 0 and 65535.
                insideObj["code"] = code;
                jo_["message"] = insideObj.ToString();
            }
        }

        public class Response : BaseResponse
        {
            public class PurpleBoxErrorMessageEventArgs : EventArgs
            {
                public PurpleBoxErrorMessageEventArgs()
                {
                }
            }

            private ResponseEvent<PurpleBoxErrorMessageEventArgs> eventListener_;

            /// <summary>
            /// As with Notification, the reply body is not parsed, so the event carries no data.
            /// </summary>
            public Response(string response, ResponseEvent<PurpleBoxErrorMessageEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    PurpleBoxErrorMessageEventArgs e = new PurpleBoxErrorMessageEventArgs();
                    eventListener_(e);
                }
            }
        }
    }
    public class RunGame
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// Sends only the command name, with no gameId or instance fields.
            /// </summary>
            public Request()
            {
                Command = "runGame";
            }
        }

        public class Response : BaseResponse
        {
            public class RunGameEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;

                public RunGameEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_ = instanceInfo;
                }
            }

            private ResponseEvent<RunGameEventArgs> eventListener_;

            /// <summary>
            /// Starts as an empty InstanceInfo and is replaced in the constructor by one holding
            /// only Name and GameId.
            /// </summary>
            private InstanceInfo instanceInfo_ = new InstanceInfo();

            public Response(string response, ResponseEvent<RunGameEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Only instanceName and gameId are read; Type keeps whatever value InstanceInfo
                // gives it by default, and that is what the "res" check in Notify sees.
                instanceInfo_ = new InstanceInfo
                {
                    Name = GetValue(obj, "instanceName", true, ""),
                    GameId = GetValue(obj, "gameId", true, "")
                };
            }

            /// <summary>
            /// Skips the listener when Type equals "res". Otherwise the args receive this
            /// response's InstanceInfo itself, not a copy, so a listener that changes it changes
            /// the response's state too.
            /// </summary>
            public override void Notify()
            {
                if ("res" == instanceInfo_.Type)
                    return;

                if (eventListener_ != null)
                {
                    RunGameEventArgs e = new RunGameEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class RunLiveStreaming
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// All six arguments are stored as given, and type is always set to "res" on the
            /// request.
            /// </summary>
            public Request(string gameId, string instanceName, string token, string appGroupCode, string serviceNetwork, string deviceId)
            {
                Command = "runLiveStreaming";
                jo_["gameId"] = gameId;
                jo_["instanceName"] = instanceName;
                jo_["token"] = token;
                jo_["appGroupCode"] = appGroupCode;
                jo_["serviceNetwork"] = serviceNetwork;
                jo_["deviceId"] = deviceId;
                jo_["type"] = "res";
            }
        }

        public class Response : BaseResponse
        {
            public class RunLiveStreamingEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_;

                public RunLiveStreamingEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_ = instanceInfo;
                }
            }

            private ResponseEvent<RunLiveStreamingEventArgs> eventListener_;

            private InstanceInfo instanceInfo_ = new InstanceInfo();

            public Response(string response, ResponseEvent<RunLiveStreamingEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Unlike RunGame, this response also reads type from the reply, so the reply
                // decides whether Notify reports it.
                instanceInfo_ = new InstanceInfo
                {
                    Name = GetValue(obj, "instanceName", true, ""),
                    GameId = GetValue(obj, "gameId", true, ""),
                    Type = GetValue(obj, "type", true, "")
                };
            }

            /// <summary>
            /// A reply whose type is exactly "res" is dropped without calling the listener; any
            /// other value reaches it. The comparison is ordinal and case-sensitive, so "RES" is
            /// still reported. As in RunGame, the args share the response's InstanceInfo instead of
            /// copying it.
            /// </summary>
            public override void Notify()
            {
                if ("res" == instanceInfo_.Type)
                    return;

                if (eventListener_ != null)
                {
                    RunLiveStreamingEventArgs e = new RunLiveStreamingEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class RunPurpleBox
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// show, showDevTools and serviceUpdate are written as JSON booleans, not strings, and
            /// showDevTools goes out under the key devTools. With the defaults, the request sends
            /// show true, devTools false and serviceUpdate true.
            /// </summary>
            public Request(string token, string purpleBoxCode, string serviceRegion, string serviceNetwork, string deviceId, string lang, string countryCode, bool show = true, bool showDevTools = false, bool serviceUpdate = true)
            {
                Command = "runPurpleBox";
                jo_["gameId"] = "Purple";
                jo_["token"] = token;
                jo_["dest"] = "PurpleBox";
                jo_["purpleBoxCode"] = purpleBoxCode;
                jo_["serviceRegion"] = serviceRegion;
                jo_["serviceNetwork"] = serviceNetwork;
                jo_["deviceId"] = deviceId;
                jo_["lang"] = lang;
                jo_["countryCode"] = countryCode;
                jo_["show"] = show;
                jo_["devTools"] = showDevTools;
                jo_["serviceUpdate"] = serviceUpdate;
            }
        }

        public class Response : BaseResponse
        {
            public class RunPurpleBoxEventArgs : EventArgs
            {
                public readonly int code_;

                public RunPurpleBoxEventArgs(int code)
                {
                    code_ = code;
                }
            }

            /// <summary>
            /// Holds the reply's code; the constructor always assigns it, so the initial 0 never
            /// survives construction.
            /// </summary>
            int code_ = 0;

            private ResponseEvent<RunPurpleBoxEventArgs> eventListener_;

            public Response(string response, ResponseEvent<RunPurpleBoxEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Read with flag false and fallback "0", parsed as ushort, then widened to int, so
                // the stored code lies in 0..65535. ushort.Parse throws FormatException on text
                // such as "ok" and OverflowException on "-1" or "70000", and either one makes the
                // constructor throw.
                code_ = ushort.Parse(GetValue(obj, "code", false, "0"));
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    RunPurpleBoxEventArgs e = new RunPurpleBoxEventArgs(code_);
                    eventListener_(e);
                }
            }
        }
    }
    public class ScreenLock
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// isLock is a string, not a bool, and is sent as given under lock; the response side
            /// treats only the exact text "true" as locked.
            /// </summary>
            public Request(string isLock)
            {
                Command = "screenLock";
                jo_["lock"] = isLock;
            }
        }

        public class Response : BaseResponse
        {
            public class ScreenLockEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public ScreenLockEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }

            private InstanceInfo instanceInfo_ = null;

            private ResponseEvent<ScreenLockEventArgs> eventListener_;

            public Response(string response, ResponseEvent<ScreenLockEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // gameServer passes through Decode64 before it is stored. lock becomes true only
                // for the exact string "true", so "True", "1" and "" all give false.
                instanceInfo_ = new InstanceInfo
                {
                    Name = GetValue(obj, "instanceName", true, ""),
                    GameServer = Decode64(GetValue(obj, "gameServer", true, "")),
                    Lock = (GetValue(obj, "lock", true, "") == "true") ? true : false
                };

            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    // The args get their own InstanceInfo filled through CopyFrom rather than this
                    // response's field.
                    ScreenLockEventArgs e = new ScreenLockEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class SetClientInfo
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// Like OpenNotice, the request carries only the fixed gameId "Purple".
            /// </summary>
            public Request()
            {
                Command = "setClientInfo";
                jo_["gameId"] = "Purple";
            }
        }

        public class Response : BaseResponse
        {
            public class SetClientInfoEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public SetClientInfoEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }

            private InstanceInfo instanceInfo_ = null;

            private ResponseEvent<SetClientInfoEventArgs> eventListener_;

            public Response(string response, ResponseEvent<SetClientInfoEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Only instanceName and gameId are kept from the reply.
                instanceInfo_ = new InstanceInfo
                {
                    Name = GetValue(obj, "instanceName", true, ""),
                    GameId = GetValue(obj, "gameId", true, "")
                };
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    SetClientInfoEventArgs e = new SetClientInfoEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class SetPurpleLanguage
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// serviceRegion and lang are stored as given; the matching response parses nothing and
            /// delivers empty args.
            /// </summary>
            public Request(string serviceRegion, string lang)
            {
                Command = "setPurpleLanguage";
                jo_["gameId"] = "Purple";
                jo_["serviceRegion"] = serviceRegion;
                jo_["lang"] = lang;
            }
        }

        public class Response : BaseResponse
        {
            public class SetPurpleLanguageEventArgs : EventArgs
            {
                public SetPurpleLanguageEventArgs()
                {
                }
            }

            private ResponseEvent<SetPurpleLanguageEventArgs> eventListener_;

            public Response(string response, ResponseEvent<SetPurpleLanguageEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener; 
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    SetPurpleLanguageEventArgs e = new SetPurpleLanguageEventArgs();
                    eventListener_(e);
                }
            }
        }
    }
    public class ShortcutBosskey
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// key is upper-cased with the current culture's rules before sending, so "f12" goes
            /// out as "F12". A null key throws NullReferenceException here.
            /// </summary>
            public Request(string key)
            {
                Command = "shortcutBosskey";
                jo_["key"] = key.ToUpper();
            }
        }

        public class Response : BaseResponse
        {
            public class ShortcutBosskeyEventArgs : EventArgs
            {
                public readonly string shortcutKey_;

                public ShortcutBosskeyEventArgs(string key)
                {
                    shortcutKey_ = key;
                }
            }

            /// <summary>
            /// Set only when the reply has exactly one property; otherwise it stays null.
            /// </summary>
            private string shortcutKey_;

            private ResponseEvent<ShortcutBosskeyEventArgs> eventListener_;

            public Response(string response, ResponseEvent<ShortcutBosskeyEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                // The listener is stored only when the parsed reply has exactly one top-level
                // property. A reply such as {"key":"F5"} is reported, while one with any extra
                // field leaves eventListener_ null, so Notify stays silent.
                JObject obj = JObject.Parse(response);

                if (obj.Count == 1)
                {
                    eventListener_ = eventListener;
                    shortcutKey_ = GetValue(obj, "key", true, "");
                }
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    ShortcutBosskeyEventArgs e = new ShortcutBosskeyEventArgs(shortcutKey_);
                    eventListener_(e);
                }
            }
        }
    }
    public class StartUpdate
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// companyId is written as a JSON number, and selectedFolders is sent as one string
            /// rather than a JSON array.
            /// </summary>
            public Request(int companyId, string address, string gameId, string targetDirectory, string selectedFolders, string tag)
            {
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

                public StartUpdateEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }

            private InstanceInfo instanceInfo_;

            private ResponseEvent<StartUpdateEventArgs> eventListener_;

            public Response(string response, ResponseEvent<StartUpdateEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Reads return, address, gameId and targetDirectory; the args later fill their own
                // InstanceInfo from this one through CopyFrom.
                instanceInfo_ = new InstanceInfo
                {
                    Return = GetValue(obj, "return", true, ""),
                    Address = GetValue(obj, "address", true, ""),
                    GameId = GetValue(obj, "gameId", true, ""),
                    TargetDirectory = GetValue(obj, "targetDirectory", true, ""),
                };
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    StartUpdateEventArgs e = new StartUpdateEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class StopAgent
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "stopAgent";
            }
        }

        public class Response : BaseResponse
        {
            public class StopAgentEventArgs : EventArgs
            {
                public StopAgentEventArgs()
                {
                }
            }

            private InstanceInfo instanceInfo_ = null;

            private ResponseEvent<StopAgentEventArgs> eventListener_;

            /// <summary>
            /// The reply is not parsed, so the event reports only that a reply arrived.
            /// </summary>
            public Response(string response, ResponseEvent<StopAgentEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    StopAgentEventArgs e = new StopAgentEventArgs();
                    eventListener_(e);
                }
            }
        }
    }
    public class StopUpdate
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// Names the update to stop only by targetDirectory.
            /// </summary>
            public Request(string targetDirectory)
            {
                Command = "stopUpdate";
                jo_["targetDirectory"] = targetDirectory;
            }
        }

        public class Response : BaseResponse
        {
            public class StopUpdateEventArgs : EventArgs
            {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();

                public StopUpdateEventArgs(InstanceInfo instanceInfo)
                {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }

            private InstanceInfo instanceInfo_;

            private ResponseEvent<StopUpdateEventArgs> eventListener_;

            public Response(string response, ResponseEvent<StopUpdateEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject obj = JObject.Parse(response);

                // Keeps only return and targetDirectory from the reply.
                instanceInfo_ = new InstanceInfo
                {
                    Return = GetValue(obj, "return", true, ""),
                    TargetDirectory = GetValue(obj, "targetDirectory", true, ""),
                };
            }

            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    StopUpdateEventArgs e = new StopUpdateEventArgs(instanceInfo_);
                    eventListener_(e);
                }
            }
        }
    }
    public class SyncAccounts
    {
        public class Request : BaseRequest
        {
            /// <summary>
            /// accounts is sent as one string under accountInfos, not as a parsed JSON structure.
            /// </summary>
            public Request(string accounts)
            {
                Command = "syncAccounts";
                jo_["accountInfos"] = accounts;
            }
        }

        public class Response : BaseResponse
        {
            public class SyncAccountsEventArgs : EventArgs
            {
                public readonly Dictionary<string, List<InstanceInfo>> instanceInfos_;

                public SyncAccountsEventArgs(Dictionary<string, List<InstanceInfo>> instanceInfos)
                {
                    // The copy constructor makes a new dictionary with the same keys, but each
                    // value is the same List the response holds, so adding to a list in a listener
                    // also changes the response's data.
                    instanceInfos_ = new Dictionary<string, List<InstanceInfo>>(instanceInfos);
                }
            }

            private ResponseEvent<SyncAccountsEventArgs> eventListener_;

            /// <summary>
            /// Maps each top-level key of the reply to the list of InstanceInfo built from its
            /// members.
            /// </summary>
            private Dictionary<string, List<InstanceInfo>> instanceInfos_ = new Dictionary<string, List<InstanceInfo>>();

            public Response(string response, ResponseEvent<SyncAccountsEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                // Empties the map before filling it; the constructor is the only code that writes
                // it.
                instanceInfos_.Clear();

                JObject obj = JObject.Parse(response);

                // Expects each top-level key to map to an object whose properties are instance
                // names, each holding an object of fields. Example:
                // {"acc1":{"inst1":{"status":"2","lock":"true"}}} yields key acc1 with one
                // InstanceInfo named inst1, with Lock true and Status cast from 2.
                foreach (KeyValuePair<string, JToken> kv in obj)
                {
                    // A value that prints as an empty string, such as "", is skipped and gets no
                    // key. An empty object {} prints as "{}", so it produces a key with an empty
                    // list.
                    if (!string.IsNullOrEmpty(kv.Value.ToString()))
                    {
                        // A key already in the map is not rebuilt.
                        if (!instanceInfos_.ContainsKey(kv.Key))
                        {
                            instanceInfos_[kv.Key] = new List<InstanceInfo>();

                            foreach (JToken j in kv.Value)
                            {
                                // The cast assumes the value is an object; when the value is an
                                // array, its children are not JProperty and the cast throws
                                // InvalidCastException.
                                JProperty p = (JProperty)j;

                                // Looks the member up again by name to get its value as a JObject;
                                // a member whose value is not an object yields null here.
                                JObject jobj = kv.Value[p.Name] as JObject;

                                // status falls back to "0", and int.Parse throws on non-integer
                                // text. The cast to InstanceStatus does not check the range, so an
                                // undefined number still becomes an enum value.
                                int status = int.Parse(GetValue(jobj, "status", false, "0"));

                                // gameServer and characterName pass through Decode64, while lock
                                // and isMain become true only for the exact text "true".
                                InstanceInfo info = new InstanceInfo
                                {
                                    Name = p.Name,
                                    GameServer = Decode64(GetValue(jobj, "gameServer", false, "")),
                                    CharacterName = Decode64(GetValue(jobj, "characterName", false, "")),
                                    ClassId = GetValue(jobj, "classId", false, ""),
                                    NpGuid = GetValue(jobj, "npGuid", false, ""),
                                    Lock = (GetValue(jobj, "lock", false, "") == "true") ? true : false,
                                    IsMain = (GetValue(jobj, "isMain", false, "") == "true") ? true : false,
                                    Status = (InstanceInfo.InstanceStatus)status
                                };

                                instanceInfos_[kv.Key].Add(info);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Passes the map to SyncAccountsEventArgs, which copies the dictionary but shares the
            /// lists.
            /// </summary>
            public override void Notify()
            {
                if (eventListener_ != null)
                {
                    SyncAccountsEventArgs e = new SyncAccountsEventArgs(instanceInfos_);
                    eventListener_(e);
                }
            }
        }
    }
}
