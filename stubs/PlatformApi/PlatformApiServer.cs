// Stands in for the platform API server behind the API gate (/api/v1/..., /purple/...) and the CLI gate (/cli/v1/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformApi
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 with a free port that answers the gates from its own state: accounts with
    /// their password, one-time sign-in tokens and sessions (which a test can expire or kick), profiles (their state and
    /// image), roles, the game catalogue, each user's purchases, packages, reservations, terms consents, push tokens,
    /// coins, play time and unread chat count, and the launcher content. Billing, purchase and policy answers are false until the test sets them.
    /// Errors are answered as <c>{"code": ..., "message": ..., "kickReason": ...}</c> with an HTTP error status.
    /// </summary>
    public sealed class PlatformApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, JObject> _games = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> _contents = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> _rolesWithoutSession = new Dictionary<string, string[]>();
        private readonly Dictionary<string, List<string>> _compassFeatures = new Dictionary<string, List<string>>();

        public PlatformApiServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Host = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Host + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Host { get; }

        public void AddAccount(string userId, string password, string nickname, string country = "KR", int age = 20)
        {
            lock (_lock) _accounts[userId] = new Account { UserId = userId, Password = password, Nickname = nickname, Country = country, Age = age };
        }

        /// <summary>
        /// A one-time sign-in token, as the web sign-in gives it; null when the id or password is wrong.
        /// </summary>
        public string IssueToken(string userId, string password)
        {
            lock (_lock) return _accounts.TryGetValue(userId, out var account) && account.Password == password ? NewToken(userId) : null;
        }

        /// <summary>
        /// Every session of the user expires: the next call of each answers session_expired, and its sync token no longer signs in.
        /// </summary>
        public void ExpireSessions(string userId) => EndSessions(userId, "session_expired", null);

        /// <summary>
        /// Every session of the user is ended by the server: the next call of each answers session_kicked with the reason.
        /// </summary>
        public void Kick(string userId, string kickReason) => EndSessions(userId, "session_kicked", kickReason);

        public void SetRoles(string userId, string appId, params string[] roles) => With(userId, a => a.Roles[appId ?? string.Empty] = roles);

        /// <summary>
        /// The roles in the app (null: outside any app) of a caller without a session, as the platform knows this machine; none until set.
        /// </summary>
        public void SetRolesWithoutSession(string appId, params string[] roles)
        {
            lock (_lock) _rolesWithoutSession[appId ?? string.Empty] = roles;
        }

        /// <summary>
        /// Whether the platform takes this machine for an internet cafe's; false until set.
        /// </summary>
        public bool InternetCafe { get; set; }

        /// <summary>
        /// The user takes part in the Compass feature.
        /// </summary>
        public void AddCompassFeature(string userId, string featureId)
        {
            lock (_lock) {
                if (!_compassFeatures.ContainsKey(userId))
                    _compassFeatures[userId] = new List<string>();
                _compassFeatures[userId].Add(featureId);
            }
        }

        /// <summary>
        /// The user plays the app group now, or no longer; a play is the user's last presence in it.
        /// </summary>
        public void SetPlaying(string userId, string appGroupCode, bool playing) => With(userId, a => {
            if (playing) {
                a.Playing.Add(appGroupCode);
                a.Presences[appGroupCode] = DateTime.UtcNow;
            }
            else
                a.Playing.Remove(appGroupCode);
        });

        /// <summary>
        /// The user a push token the platform issued belongs to; null for a token it did not issue.
        /// </summary>
        public string UserOfPushToken(string pushToken)
        {
            lock (_lock) return _accounts.Values.FirstOrDefault(x => x.PushTokens.ContainsValue(pushToken ?? string.Empty))?.UserId;
        }

        /// <summary>
        /// A game of the catalogue; services lists the launcher services it supports, joined by '#'. With an app id,
        /// its one build (the game code) is that app's; without, the catalogue names no build.
        /// </summary>
        public void AddGame(string gameCode, string appGroupCode, string name, string services = null, string appId = null)
        {
            var game = new JObject { ["gameCode"] = gameCode, ["appGroupCode"] = appGroupCode, ["name"] = name, ["services"] = services };
            if (appId != null)
                game["builds"] = new JArray(new JObject { ["buildId"] = gameCode, ["gameId"] = gameCode, ["appId"] = appId });
            lock (_lock) _games[gameCode] = game;
        }

        /// <summary>
        /// Another build of a catalogue game, with its own build and game id, after the game's own.
        /// </summary>
        public void AddBuild(string gameCode, string buildId)
        {
            lock (_lock) {
                var game = _games[gameCode];
                var builds = (JArray)(game["builds"] ?? (game["builds"] = new JArray(new JObject { ["buildId"] = gameCode, ["gameId"] = gameCode, ["appId"] = game["appGroupCode"] })));
                builds.Add(new JObject { ["buildId"] = buildId, ["gameId"] = buildId, ["appId"] = game["appGroupCode"] });
            }
        }

        /// <summary>
        /// Sets one billing, purchase or policy answer of the user: "playable", "subscribed", "grade:{gradeKey}",
        /// "allowed" (policy) per app group, "purchased" per game id. Unset ones answer false.
        /// </summary>
        public void Allow(string userId, string what, string code) => With(userId, a => a.Allowed.Add(what + "/" + code));

        public void AddPackage(string userId, string appGroupCode, string packageId) => With(userId, a => a.Packages[appGroupCode] = packageId);

        /// <summary>
        /// The user's coin balance; 0 until set.
        /// </summary>
        public void SetCoins(string userId, long balance) => With(userId, a => a.Coins = balance);

        /// <summary>
        /// The minutes the user played the app group; 0 until set.
        /// </summary>
        public void SetPlayMinutes(string userId, string appGroupCode, int minutes) => With(userId, a => a.PlayMinutes[appGroupCode] = minutes);

        /// <summary>
        /// The user's unread chat messages; none until set.
        /// </summary>
        public void SetChatUnreadCount(string userId, int count) => With(userId, a => a.ChatUnreadCount = count);

        /// <summary>
        /// The state of the user's profile ("NotCreated" until set) and its image (none until set).
        /// </summary>
        public void SetProfile(string userId, string state, string imageUrl = null) => With(userId, a => {
            a.ProfileState = state;
            a.ProfileImageUrl = imageUrl;
        });

        public void SetContent(string contentId, string json)
        {
            lock (_lock) _contents[contentId] = json;
        }

        // The terms documents, by file name under /terms/.
        private readonly Dictionary<string, byte[]> _termsDocuments = new Dictionary<string, byte[]>();

        /// <summary>
        /// PC package game terms (type 0) in the terms content ("terms"), with the package code, the address of the
        /// document, served at /terms/{id}.rtf without a session, and its SHA-256 hash.
        /// </summary>
        public void AddTerms(long id, string packageCode, string document)
        {
            var bytes = Encoding.UTF8.GetBytes(document);
            string hash;
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
                hash = string.Concat(sha256.ComputeHash(bytes).Select(x => x.ToString("x2")));
            lock (_lock) {
                _termsDocuments[id + ".rtf"] = bytes;
                var terms = _contents.TryGetValue("terms", out var json) ? JArray.Parse(json) : new JArray();
                terms.Add(new JObject { ["id"] = id, ["termsType"] = 0, ["packageCode"] = packageCode, ["documentUrl"] = $"{Host}/terms/{id}.rtf", ["hash"] = hash });
                _contents["terms"] = terms.ToString();
            }
        }

        public void Dispose() => _listener.Close();

        private void Serve()
        {
            while (_listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = _listener.GetContext();
                }
                catch (Exception) {
                    return;
                }

                int status;
                JToken answer;
                try {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    lock (_lock)
                        (status, answer) = Answer(context.Request, string.IsNullOrEmpty(body) ? new JObject() : JToken.Parse(body));
                }
                catch (Exception e) {
                    (status, answer) = Error(500, "server_error", e.Message);
                }

                // A file (a terms document) is answered as its bytes, the rest as JSON.
                var isFile = answer.Type == JTokenType.Bytes;
                var bytes = isFile ? (byte[])answer : Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                try {
                    // Each answer closes its connection: a kept one is closed by the listener after 15 idle seconds,
                    // and a client that reuses it then has its request reset.
                    context.Response.KeepAlive = false;
                    context.Response.StatusCode = status;
                    context.Response.ContentType = isFile ? "application/octet-stream" : "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception) {
                    // Dispose closed the listener, and the request in hand with it, while it was
                    // being answered: the caller is gone, and this thread must not fail the process.
                }
            }
        }

        private (int, JToken) Answer(HttpListenerRequest request, JToken body)
        {
            var path = request.Url.AbsolutePath;
            var query = request.QueryString;
            var route = request.HttpMethod + " " + path;

            if (route == "POST /cli/v1/login" || route == "POST /api/v1/login")
                return SignIn(_tokens.TryGetValue((string)body["token"] ?? string.Empty, out var tokenUser) && _tokens.Remove((string)body["token"]) ? tokenUser : null, path);
            if (route == "POST /api/v1/login/session") {
                var session = _sessions.Values.FirstOrDefault(x => x.SyncToken == (string)body["syncToken"] && x.UserId == (string)body["userId"]);
                if (session != null && session.EndCode != null)
                    return Error(401, session.EndCode, "the saved session has ended", session.KickReason);
                return SignIn(session?.UserId, path);
            }
            if (path.StartsWith("/purple/v1.0/contents/purpleLauncher/"))
                return _contents.TryGetValue(path.Substring(path.LastIndexOf('/') + 1), out var content)
                           ? (200, JToken.Parse(content))
                           : Error(404, "not_found", "no such content");
            if (route.StartsWith("GET /terms/"))
                return _termsDocuments.TryGetValue(path.Substring(7), out var document) ? (200, new JValue(document)) : Error(404, "not_found", "no such document");
            if (route == "GET /api/v1/internet-cafe")
                return Ok(new JObject { ["isInternetCafe"] = InternetCafe });
            if (route == "GET /api/v1/compass/features")
                return Ok(new JArray(_compassFeatures.TryGetValue(query["userId"] ?? string.Empty, out var features) ? features.Select(x => new JObject { ["featureId"] = x }) : Enumerable.Empty<JObject>()));
            if (route == "POST /api/v1/waiting-room")
                return Ok(new JObject { ["waitingInfo"] = new JObject { ["ticket"] = (string)body["ticket"] ?? Guid.NewGuid().ToString("N"), ["myRank"] = 0, ["totalRank"] = 0 } });
            if (route == "GET /api/v1/roles" && request.Headers["Authorization"] == null)
                return Ok(new JObject { ["appId"] = query["appId"], ["roles"] = new JArray(_rolesWithoutSession.TryGetValue(query["appId"] ?? string.Empty, out var rolesWithoutSession) ? rolesWithoutSession : new string[0]) });
            if (route == "POST /api/v1/map-log")
                return Ok(new JObject());
            // The purple data of an app's configuration, as a test set it; an app without any has none.
            if (route == "GET /api/v1/app-config/purple")
                return Ok(_appConfigPurpleData.TryGetValue(query["appId"] ?? string.Empty, out var purpleData) ? JToken.Parse(purpleData) : new JObject());

            // The rest needs a live session of its gate.
            var header = request.Headers["Authorization"] ?? string.Empty;
            if (!_sessions.TryGetValue(header.Replace("Bearer ", string.Empty), out var current) || !path.StartsWith(current.Gate))
                return Error(401, "unauthorized", "no session");
            if (current.EndCode != null)
                return Error(401, current.EndCode, "the session has ended", current.KickReason);
            var account = _accounts[current.UserId];
            var code = query["appGroupCode"];

            switch (route) {
                case "POST /cli/v1/logout":
                case "POST /api/v1/logout":
                    _sessions.Remove(current.SessionToken);
                    return Ok(new JObject());
                case "GET /cli/v1/session":
                case "GET /api/v1/session":
                    return Ok(LoginResult(current, account));
                case "POST /cli/v1/token":
                case "GET /api/v1/token":
                    return Value(NewToken(account.UserId));
                case "GET /api/v1/roles":
                    return Ok(new JObject { ["appId"] = query["appId"], ["roles"] = new JArray(account.Roles.TryGetValue(query["appId"] ?? string.Empty, out var roles) ? roles : new string[0]) });
                case "GET /api/v1/profile":
                    return Ok(new JObject { ["userId"] = account.UserId, ["nickname"] = account.Nickname });
                case "GET /api/v1/profile/state":
                    return Value(account.ProfileState);
                case "GET /api/v1/presences":
                    return Ok(new JArray(account.Presences.Select(x => new JObject { ["serviceCode"] = x.Key, ["lastPresenceTime"] = x.Value })));
                case "GET /api/v1/push-token":
                    return Value(account.PushTokens.TryGetValue(query["appId"] ?? string.Empty, out var push) ? push : account.PushTokens[query["appId"] ?? string.Empty] = Guid.NewGuid().ToString("N"));
                case "GET /api/v1/update-key":
                case "GET /api/v1/store-token":
                    return Value(Guid.NewGuid().ToString("N"));
                case "GET /api/v1/play/status":
                    return Ok(new JObject { ["appGroupCode"] = code, ["isPlaying"] = account.Playing.Contains(code) });
                case "GET /api/v1/play/time":
                    return Ok(new JObject { ["appGroupCode"] = code, ["playMinutes"] = account.PlayMinutes.TryGetValue(code ?? string.Empty, out var minutes) ? minutes : 0 });
                case "GET /api/v1/purple-profile":
                    return Ok(new JObject { ["nickname"] = account.Nickname, ["profileImageUrl"] = account.ProfileImageUrl });
                case "GET /api/v1/chat/unread-count":
                    return Ok(new JObject { ["count"] = account.ChatUnreadCount });
                case "GET /api/v1/packages":
                    return Ok(new JArray(account.Packages.Select(x => new JObject { ["appGroupCode"] = x.Key, ["packageId"] = x.Value })));
                case "GET /api/v1/coins":
                    return Ok(new JObject { ["currencyGroupId"] = int.Parse(query["currencyGroupId"]), ["balance"] = account.Coins });
                case "GET /api/v1/characters/last":
                    return Error(404, "not_found", "no character");
                case "GET /api/v1/billing/playable":
                    return Value(account.Allowed.Contains("playable/" + code));
                case "GET /api/v1/billing/subscribed":
                    return Value(account.Allowed.Contains("subscribed/" + code));
                case "GET /api/v1/billing/grade-access":
                    return Value(account.Allowed.Contains("grade:" + query["gradeKey"] + "/" + code));
                case "GET /api/v1/billing/multi-charge":
                    return Ok(new JObject { ["appGroupCode"] = code, ["isCharge"] = account.MultiCharge });
                case "POST /api/v1/billing/multi-charge":
                    account.MultiCharge = (bool)body["isCharge"];
                    return Value(true);
                case "GET /api/v1/policy/allowed":
                    return Value(account.Allowed.Contains("allowed/" + code));
                case "GET /api/v1/purchases":
                    return Ok(new JArray(account.Allowed.Where(x => x.StartsWith("purchased/")).Select(x => x.Substring(10))));
                case "GET /api/v1/terms/consents":
                    return Ok(new JArray(account.Consents.Where(x => x.StartsWith(code + "/")).Select(x => x.Substring(code.Length + 1))));
                case "POST /api/v1/terms/consents":
                    foreach (var id in body["termsIds"])
                        account.Consents.Add(body["appGroupCode"] + "/" + id);
                    return Value(true);
                case "GET /api/v1/games":
                    return Ok(new JArray(_games.Values));
                case "GET /api/v1/reservations":
                    return Ok(new JArray(account.Reservations.Keys));
            }

            var last = path.Substring(path.LastIndexOf('/') + 1);
            if (route.StartsWith("GET /api/v1/purchases/"))
                return Value(account.Allowed.Contains("purchased/" + last));
            if (route.StartsWith("GET /api/v1/packages/"))
                return account.Packages.TryGetValue(last, out var package) ? Ok(new JObject { ["appGroupCode"] = last, ["packageId"] = package }) : Error(404, "not_found", "no package");
            if (route.StartsWith("GET /api/v1/games/") && path.EndsWith("/update-signed-url")) {
                var gameId = path.Split('/')[4];
                return account.Allowed.Contains("purchased/" + gameId)
                    ? Value($"{Host}/files/{gameId}?signature={Guid.NewGuid():N}") : Error(403, "not_purchased", "the game is not the user's");
            }
            if (route.StartsWith("GET /api/v1/games/"))
                return _games.TryGetValue(last, out var game) ? Ok(game) : Error(404, "not_found", "no such game");
            // A build's state and tooltip: a catalogue game's build (its build id is its game code, or one AddBuild added) has them,
            // with no keys set.
            if (route.StartsWith("GET /api/v1/builds/")) {
                var buildId = path.Split('/')[4];
                return _games.ContainsKey(buildId) || _games.Values.Any(x => x["builds"]?.Any(b => (string)b["buildId"] == buildId) == true)
                    ? Ok(new JObject()) : Error(404, "not_found", "no such build");
            }
            if (route.StartsWith("GET /api/v1/reservations/"))
                return account.Reservations.TryGetValue(last, out var completed) ? Ok(new JObject { ["appGroupCode"] = last, ["isCompleted"] = completed }) : Error(404, "not_found", "not reserved");
            if (route.StartsWith("POST /api/v1/reservations/") && path.EndsWith("/completed")) {
                var reserved = path.Split('/')[4];
                if (!account.Reservations.ContainsKey(reserved))
                    return Error(404, "not_found", "not reserved");
                account.Reservations[reserved] = true;
                return Ok(new JObject());
            }
            if (route.StartsWith("POST /api/v1/reservations/")) {
                var known = _games.Values.Any(x => (string)x["appGroupCode"] == last);
                if (known && !account.Reservations.ContainsKey(last))
                    account.Reservations[last] = false;
                return Value(known);
            }
            // Play time ("playtime" of Allow, denied until set), opening dates and minimum ages, before play.
            if (route == "GET /api/v1/policy/play-time")
                return Value(account.Allowed.Contains("playtime/" + code));
            if (route == "GET /api/v1/policy/open-date")
                return Value(_openDates.TryGetValue(code, out var openDate) ? openDate : (DateTime?)null);
            if (route == "GET /api/v1/policy/minimum-age")
                return Value(_minimumAges.TryGetValue(code, out var minimumAge) ? minimumAge : 0);

            // The games the user applied to test (set with Allow(userId, "testing", gameId)) and the order of the user's games.
            if (route == "GET /api/v1/testing-games")
                return Ok(new JArray(account.Allowed.Where(x => x.StartsWith("testing/")).Select(x => x.Substring(8))));
            if (route == "GET /api/v1/game-orders")
                return Ok(new JArray(account.GameOrders));
            if (route == "POST /api/v1/game-orders") {
                account.GameOrders.Clear();
                account.GameOrders.AddRange(body["appGroupCodes"].Select(x => (string)x));
                return Value(true);
            }

            // Boards, shops and the chat bot.
            if (route.StartsWith("GET /api/v1/boards/") || route == "GET /api/v1/shops/goods" || route == "GET /api/v1/chatbot/unread-count")
                return AnswerBoardsAndShops(path, query);
            // The accounts Purple On shows, kept as the user's last sent them.
            if (route == "POST /api/v1/purple-on/accounts")
                return Ok(new JObject { ["accounts"] = account.PurpleOnAccounts = (JObject)body["accounts"] ?? new JObject() });
            return Error(404, "not_found", route);
        }

        private (int, JToken) SignIn(string userId, string path)
        {
            if (userId == null || !_accounts.TryGetValue(userId, out var account))
                return Error(401, "invalid_token", "the token or session is not valid");
            var session = new Session { UserId = userId, Gate = path.Substring(0, 4), SessionToken = Guid.NewGuid().ToString("N"), SyncToken = Guid.NewGuid().ToString("N") };
            _sessions[session.SessionToken] = session;
            return Ok(LoginResult(session, account));
        }

        private static JObject LoginResult(Session session, Account account) => new JObject {
            ["userId"] = account.UserId, ["sessionToken"] = session.SessionToken, ["syncToken"] = session.SyncToken,
            ["nickname"] = account.Nickname, ["country"] = account.Country, ["age"] = account.Age
        };

        private string NewToken(string userId)
        {
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = userId;
            return token;
        }

        private void EndSessions(string userId, string endCode, string kickReason)
        {
            lock (_lock)
                foreach (var session in _sessions.Values.Where(x => x.UserId == userId)) {
                    session.EndCode = endCode;
                    session.KickReason = kickReason;
                }
        }

        private void With(string userId, Action<Account> change)
        {
            lock (_lock) change(_accounts[userId]);
        }

        private static (int, JToken) Ok(JToken answer) => (200, answer);

        private static (int, JToken) Value(JToken value) => (200, new JObject { ["value"] = value });

        private static (int, JToken) Error(int status, string code, string message, string kickReason = null) =>
            (status, new JObject { ["code"] = code, ["message"] = message, ["kickReason"] = kickReason });

        private sealed class Account
        {
            public string UserId, Password, Nickname, Country, ProfileImageUrl, ProfileState = "NotCreated";
            public int Age, ChatUnreadCount;
            public long Coins;
            public readonly Dictionary<string, int> PlayMinutes = new Dictionary<string, int>();
            public bool MultiCharge;
            public JObject PurpleOnAccounts;
            public readonly Dictionary<string, string[]> Roles = new Dictionary<string, string[]>();
            public readonly HashSet<string> Allowed = new HashSet<string>();
            public readonly HashSet<string> Consents = new HashSet<string>();
            public readonly Dictionary<string, string> Packages = new Dictionary<string, string>();
            public readonly Dictionary<string, bool> Reservations = new Dictionary<string, bool>();
            public readonly Dictionary<string, string> PushTokens = new Dictionary<string, string>();
            public readonly List<string> GameOrders = new List<string>();
            public readonly HashSet<string> Playing = new HashSet<string>();
            public readonly Dictionary<string, DateTime> Presences = new Dictionary<string, DateTime>();
        }

        private sealed class Session
        {
            public string UserId, Gate, SessionToken, SyncToken, EndCode, KickReason;
        }

        // The opening date of an app group; one without a date is open.
        private readonly Dictionary<string, DateTime> _openDates = new Dictionary<string, DateTime>();

        public void SetOpenDate(string appGroupCode, DateTime openDate)
        {
            lock (_lock) _openDates[appGroupCode] = openDate;
        }

        // The minimum age of an app group's players; one without asks none.
        private readonly Dictionary<string, int> _minimumAges = new Dictionary<string, int>();

        public void SetMinimumAge(string appGroupCode, int minimumAge)
        {
            lock (_lock) _minimumAges[appGroupCode] = minimumAge;
        }

        #region Boards, shops and the chat bot

        private readonly Dictionary<string, List<JObject>> _articles = new Dictionary<string, List<JObject>>();
        private readonly List<JObject> _goods = new List<JObject>();

        /// <summary>
        /// Posts an article, dated now, on the service's board in the locale.
        /// </summary>
        public void AddArticle(string serviceAlias, string boardAlias, string locale, string title)
        {
            lock (_lock) {
                var key = serviceAlias + "/" + boardAlias + "/" + locale;
                if (!_articles.ContainsKey(key))
                    _articles[key] = new List<JObject>();
                _articles[key].Insert(0, new JObject {
                    ["id"] = Guid.NewGuid().ToString("N"), ["title"] = title, ["url"] = $"{Host}/boards/{serviceAlias}/{boardAlias}/{_articles[key].Count}", ["createdAt"] = DateTime.UtcNow
                });
            }
        }

        /// <summary>
        /// The chat bot messages the user has not read; none until set.
        /// </summary>
        public int ChatBotUnreadCount { get; set; }

        public void AddGoods(string shopCode, string goodsId, string name)
        {
            lock (_lock)
                _goods.Add(new JObject { ["goodsId"] = goodsId, ["shopCode"] = shopCode, ["name"] = name });
        }

        /// <summary>
        /// /api/v1/boards/{service}/{board}/articles?locale= answers the board's articles, newest first;
        /// /api/v1/shops/goods?shopCodes=a,b the goods of those shops; /api/v1/chatbot/unread-count the chat bot's unread count.
        /// </summary>
        private (int, JToken) AnswerBoardsAndShops(string path, System.Collections.Specialized.NameValueCollection query)
        {
            if (path == "/api/v1/chatbot/unread-count")
                return Ok(new JObject { ["count"] = ChatBotUnreadCount });
            if (path == "/api/v1/shops/goods") {
                var shopCodes = (query["shopCodes"] ?? string.Empty).Split(',');
                return Ok(new JArray(_goods.Where(x => shopCodes.Contains((string)x["shopCode"]))));
            }
            var parts = path.Split('/');
            if (parts.Length != 7 || parts[6] != "articles")
                return Error(404, "not_found", path);
            return Ok(_articles.TryGetValue(parts[4] + "/" + parts[5] + "/" + query["locale"], out var articles) ? new JArray(articles) : new JArray());
        }

        #endregion
        // The purple data of each app's configuration (isMaintenance, switchVersion, switchRate), by app id.
        private readonly Dictionary<string, string> _appConfigPurpleData = new Dictionary<string, string>();

        public void SetAppConfigPurpleData(string appId, string json)
        {
            lock (_lock) _appConfigPurpleData[appId] = json;
        }
    }
}
