// Stand-in for the game's servers: the remote-config JSON and the red-packet and battle operations MonkeySDK posts, each player's state kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer {
    /// <summary>
    /// An HttpListener on 127.0.0.1.
    /// GET ConfigRoute answers the file ConfigFile. POST OperationRoute + operation (the
    /// ThirdInnerSdk.OPERATION name in lower case) takes a JSON body and answers
    /// {"code":0,"msg":"ok","data":...}, or a non-zero code with data null when the request is refused.
    /// Every operation but start_user_account needs the header "token" from the login reply.
    /// Money is in hundredths.
    /// </summary>
    public class Server {
        public const string ConfigRoute = "/admin/main/ss/android/android_config.json";
        public const string OperationRoute = "/monkey/";

        public const int CODE_OK = 0;
        public const int CODE_BAD_REQUEST = 1;
        public const int CODE_NOT_LOGIN = 2;
        public const int CODE_REFUSED = 3;

        // Same values as ThirdInnerSdk.BaseConfig and BattleDefine in the game.
        private const int STATUS_NONE = 0, STATUS_ING = 1, STATUS_FINISH = 2, STATUS_ING_AGAIN = 3;
        private const int HEART_SAFE = 10, HEART_DELETED = 11;
        private const int TYPE_GRAB = 1, TYPE_FIGHT_BACK = 2;

        /// <summary>Withdrawal threshold (UserData.redrawCash); a withdrawal takes this amount.</summary>
        public int RedrawThreshold { get; set; } = 10000;
        /// <summary>Grabs a day and extra grabs by video, sent with each rival group.</summary>
        public int DayCount { get; set; } = 5;
        public int VideoCount { get; set; } = 3;
        /// <summary>Rivals in each new group.</summary>
        public int RivalsPerGroup { get; set; } = 5;
        /// <summary>A history list (grabs, robberies) answers its latest entries, at most this many.</summary>
        public int HistoryLength { get; set; } = 50;
        /// <summary>The remote-config JSON, by default remote_config.json beside this assembly.</summary>
        public string ConfigFile { get; set; } =
            Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "remote_config.json");
        /// <summary>When set, one line per request.</summary>
        public TextWriter Log { get; set; }

        public int Port { get; private set; }
        /// <summary>The value for GAME_SERVER, e.g. http://127.0.0.1:8080 (no trailing slash).</summary>
        public string BaseUrl => "http://127.0.0.1:" + Port;

        private HttpListener listener;
        private readonly object gate = new object();
        private readonly Dictionary<string, Player> byUuid = new Dictionary<string, Player>();
        private readonly Dictionary<string, Player> byToken = new Dictionary<string, Player>();

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        private class Player {
            public int No;
            public string Token, Nick;
            public int TotalCash, PendingCredit, Status, Sig, RivalCount, RobCount, TotalBattle, TotalRevenge;
            public string Alipay = "", Name = "", Phone = "";
            public readonly List<Redraw> Redraws = new List<Redraw>();
            public readonly Dictionary<string, Rival> Rivals = new Dictionary<string, Rival>();
            public readonly List<Entry> Battles = new List<Entry>();   // my grabs and won fight-backs
            public readonly List<Entry> Robbed = new List<Entry>();    // grabs against me, reported
            public readonly Queue<Entry> Unreported = new Queue<Entry>();
        }

        // Field names below are the JSON names the game reads.
        private class Rival { public string name; public int total, credit, result; public bool hasBattle; }
        private class Entry { public int type, credit; public long time; public string name; public int backResult, backCredit; }
        private class Redraw { public string redrawM; public long bonusT; }

        /// <summary>
        /// Starts listening and returns the bound port; port 0 picks a free loopback port.
        /// </summary>
        public int Start(int port = 0) {
            for (int attempt = 0; ; attempt++) {
                int p = port != 0 ? port : FreePort();
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + p + "/");
                try {
                    l.Start();
                } catch (HttpListenerException) when (port == 0 && attempt < 10) {
                    l.Close();
                    continue;
                }
                listener = l;
                Port = p;
                break;
            }
            HttpListener current = listener;
            Task.Run(() => Loop(current));
            return Port;
        }

        public void Stop() {
            if (listener == null) {
                return;
            }
            listener.Stop();
            listener.Close();
            listener = null;
        }

        private static int FreePort() {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Loop(HttpListener l) {
            while (true) {
                HttpListenerContext ctx;
                try {
                    ctx = await l.GetContextAsync();
                } catch (Exception) {
                    return;   // stopped
                }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx) {
            string method = ctx.Request.HttpMethod;
            string path = ctx.Request.Url.AbsolutePath;
            int status = 200;
            string text;
            try {
                if (method == "GET" && path == ConfigRoute) {
                    text = File.ReadAllText(ConfigFile);
                } else if (method == "POST" && path.StartsWith(OperationRoute)) {
                    string body;
                    using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) {
                        body = reader.ReadToEnd();
                    }
                    JsonObject request = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body) as JsonObject;
                    object reply;
                    if (request == null) {
                        reply = Fail(CODE_BAD_REQUEST, "body must be a JSON object");
                    } else {
                        lock (gate) {
                            reply = Dispatch(path.Substring(OperationRoute.Length), ctx.Request.Headers["token"], request);
                        }
                    }
                    if (reply == null) {
                        status = 404;
                        reply = Fail(404, "no operation " + path);
                    }
                    text = JsonSerializer.Serialize(reply, JsonOptions);
                } else {
                    status = 404;
                    text = JsonSerializer.Serialize(Fail(404, "no route " + method + " " + path), JsonOptions);
                }
            } catch (JsonException e) {
                status = 400;
                text = JsonSerializer.Serialize(Fail(CODE_BAD_REQUEST, e.Message), JsonOptions);
            } catch (Exception e) {
                status = 500;
                text = JsonSerializer.Serialize(Fail(500, e.Message), JsonOptions);
            }
            Log?.WriteLine(method + " " + path + " -> " + status);
            try {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            } catch (Exception) {
                // the client went away
            }
        }

        private static object Ok(object data) {
            return new { code = CODE_OK, msg = "ok", data };
        }

        private static object Fail(int code, string msg) {
            return new { code, msg, data = (object)null };
        }

        /// <summary>Null for an unknown operation.</summary>
        private object Dispatch(string op, string token, JsonObject body) {
            if (op == "start_user_account") {
                return Login(body);
            }
            Player p;
            if (string.IsNullOrEmpty(token) || !byToken.TryGetValue(token, out p)) {
                p = null;
            }
            switch (op) {
                case "query_reward": return p == null ? NotLogin() : QueryReward(p);
                case "perform_reward": return p == null ? NotLogin() : PerformReward(p);
                case "redraw_history": return p == null ? NotLogin() : Ok(p.Redraws);
                case "perform_redraw": return p == null ? NotLogin() : PerformRedraw(p, body);
                case "battle_infos": return p == null ? NotLogin() : BattleInfos(p);
                case "battle_start": return p == null ? NotLogin() : BattleStart(p, body);
                case "battle_history": return p == null ? NotLogin() : History(p, p.Battles);
                case "revenge_infos": return p == null ? NotLogin() : History(p, p.Robbed);
                case "battle_heart": return p == null ? NotLogin() : Heart(p);
            }
            return null;
        }

        private static object NotLogin() {
            return Fail(CODE_NOT_LOGIN, "not logged in");
        }

        private static string Str(JsonObject body, string key) {
            JsonNode node = body[key];
            return node == null ? "" : node.ToString();
        }

        private static int Int(JsonObject body, string key) {
            JsonNode node = body[key];
            return node == null ? 0 : node.GetValue<int>();
        }

        private static long Now() {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        private object UserJson(Player p) {
            return new {
                totalCash = p.TotalCash,
                hasUnopenReward = false,
                curRewardCash = 0,
                redrawCash = RedrawThreshold,
                status = p.Status,
                alipay = p.Alipay,
                name = p.Name,
                phoneNumber = p.Phone,
            };
        }

        /// <summary>
        /// PostUserInfo: the uuid names the player. A withdrawal under review is paid at the next login.
        /// Answers {token, user: UserData}.
        /// </summary>
        private object Login(JsonObject body) {
            string uuid = Str(body, "uuid");
            if (uuid == "") {
                return Fail(CODE_BAD_REQUEST, "uuid required");
            }
            Player p;
            if (!byUuid.TryGetValue(uuid, out p)) {
                p = new Player { No = byUuid.Count + 1, Token = "tk" + Guid.NewGuid().ToString("N") };
                p.Nick = "玩家" + (10000 + p.No);
                byUuid[uuid] = p;
                byToken[p.Token] = p;
            }
            if (p.Status == STATUS_ING || p.Status == STATUS_ING_AGAIN) {
                p.Status = STATUS_FINISH;
            }
            return Ok(new { token = p.Token, user = UserJson(p) });
        }

        /// <summary>
        /// Offers a quarter of what the balance lacks of the threshold (at least 0.01), the same offer
        /// until it is saved. Answers BaseResponseInfo {credit, totalCash}.
        /// </summary>
        private object QueryReward(Player p) {
            if (p.PendingCredit == 0) {
                p.PendingCredit = Math.Max(1, (RedrawThreshold - p.TotalCash) / 4);
            }
            return Ok(new { credit = p.PendingCredit, totalCash = p.TotalCash });
        }

        private object PerformReward(Player p) {
            if (p.PendingCredit == 0) {
                return Fail(CODE_REFUSED, "no reward to save");
            }
            int credit = p.PendingCredit;
            p.TotalCash += credit;
            p.PendingCredit = 0;
            return Ok(new { credit, totalCash = p.TotalCash });
        }

        /// <summary>
        /// PostRedrawInfo {payNumber, phoneNumber, name}: takes RedrawThreshold from the balance and
        /// puts the withdrawal under review. The account and name are bound by the first withdrawal.
        /// Answers UserData.
        /// </summary>
        private object PerformRedraw(Player p, JsonObject body) {
            string payNumber = Str(body, "payNumber");
            string name = Str(body, "name");
            string phone = Str(body, "phoneNumber");
            if (payNumber == "" || name == "") {
                return Fail(CODE_BAD_REQUEST, "payNumber and name required");
            }
            if ((p.Alipay != "" && p.Alipay != payNumber) || (p.Name != "" && p.Name != name)) {
                return Fail(CODE_REFUSED, "another account is bound");
            }
            if (p.Status == STATUS_ING || p.Status == STATUS_ING_AGAIN) {
                return Fail(CODE_REFUSED, "a withdrawal is under review");
            }
            if (p.TotalCash < RedrawThreshold) {
                return Fail(CODE_REFUSED, "balance below " + RedrawThreshold);
            }
            p.TotalCash -= RedrawThreshold;
            p.Redraws.Add(new Redraw { redrawM = "RD" + p.No.ToString("D5") + (p.Redraws.Count + 1).ToString("D3"), bonusT = Now() });
            p.Status = p.Status == STATUS_FINISH ? STATUS_ING_AGAIN : STATUS_ING;
            p.Alipay = payNumber;
            p.Name = name;
            if (phone != "") {
                p.Phone = phone;
            }
            return Ok(UserJson(p));
        }

        /// <summary>
        /// A new group of rivals on each call, with preset results: every third rival wins against the
        /// player. Answers BattleInfos {id, sig, dayCount, videoCount, list}.
        /// </summary>
        private object BattleInfos(Player p) {
            p.Sig++;
            List<Rival> list = new List<Rival>();
            for (int i = 0; i < RivalsPerGroup; i++) {
                int n = ++p.RivalCount;
                int total = 1000 + n * 1373 % 9000;
                Rival rival = new Rival { name = "玩家" + (20000 + n), total = total, credit = Math.Max(1, total / 10), result = n % 3 == 0 ? 0 : 1 };
                p.Rivals[rival.name] = rival;
                list.Add(rival);
            }
            return Ok(new { id = p.Nick, sig = (long)p.Sig, dayCount = DayCount, videoCount = VideoCount, list });
        }

        /// <summary>
        /// PostBattleStart. type 0: a won grab of a rival of any group given (the game posts no lost
        /// grab); the credit added is the rival's preset one, and that rival grabs back half of it, told
        /// by the next heartbeat. type 2: a fight back against the oldest open robbery by that name,
        /// which pays back its preset backCredit when backResult is 1.
        /// Answers BattleResult {status (1 win, 0 lose), text, total, credit}.
        /// </summary>
        private object BattleStart(Player p, JsonObject body) {
            int type = Int(body, "type");
            string name = Str(body, "name");
            if (type == 0) {
                Rival rival;
                if (!p.Rivals.TryGetValue(name, out rival)) {
                    return Fail(CODE_REFUSED, "no rival " + name);
                }
                if (rival.hasBattle || rival.result != 1) {
                    return Fail(CODE_REFUSED, rival.hasBattle ? "already grabbed" : "this grab is lost");
                }
                rival.hasBattle = true;
                p.TotalCash += rival.credit;
                p.TotalBattle++;
                p.Battles.Add(new Entry { type = TYPE_GRAB, credit = rival.credit, time = Now(), name = name });
                p.RobCount++;
                int back = Math.Max(1, rival.credit / 2);
                p.Unreported.Enqueue(new Entry { type = TYPE_GRAB, credit = back, name = name, backResult = p.RobCount % 2, backCredit = back });
                return Ok(new { status = 1, text = "", total = p.TotalCash, credit = rival.credit });
            }
            if (type == TYPE_FIGHT_BACK) {
                Entry robbery = p.Robbed.FirstOrDefault(e => e.name == name && e.type != TYPE_FIGHT_BACK);
                if (robbery == null) {
                    return Fail(CODE_REFUSED, "no robbery by " + name);
                }
                robbery.type = TYPE_FIGHT_BACK;
                int credit = 0;
                if (robbery.backResult == 1) {
                    credit = robbery.backCredit;
                    p.TotalCash += credit;
                    p.TotalRevenge++;
                    p.Battles.Add(new Entry { type = TYPE_FIGHT_BACK, credit = credit, time = Now(), name = name, backResult = 1, backCredit = credit });
                }
                return Ok(new { status = robbery.backResult, text = "", total = p.TotalCash, credit });
            }
            return Fail(CODE_BAD_REQUEST, "type must be 0 or 2");
        }

        /// <summary>HistoryInfos {totalBattle, totalRevenge, list}: the latest HistoryLength entries.</summary>
        private object History(Player p, List<Entry> list) {
            return Ok(new { totalBattle = p.TotalBattle, totalRevenge = p.TotalRevenge, list = list.Skip(Math.Max(0, list.Count - HistoryLength)).ToList() });
        }

        /// <summary>
        /// Reports the oldest robbery not yet told, once: it is taken from the balance now (no more than
        /// the balance) and joins the revenge list. Answers BattleHeart {status, text, name, credit}.
        /// </summary>
        private object Heart(Player p) {
            while (p.Unreported.Count > 0) {
                Entry robbery = p.Unreported.Dequeue();
                robbery.credit = Math.Min(robbery.credit, p.TotalCash);
                if (robbery.credit <= 0) {
                    continue;
                }
                robbery.backCredit = robbery.credit;
                robbery.time = Now();
                p.TotalCash -= robbery.credit;
                p.Robbed.Add(robbery);
                return Ok(new { status = HEART_DELETED, text = "", name = robbery.name, credit = robbery.credit });
            }
            return Ok(new { status = HEART_SAFE, text = "", name = "", credit = 0 });
        }
    }

    public static class Program {
        /// <summary>
        /// Port from the first argument, else SERVER_PORT, else 8080 (0 picks a free one); runs until
        /// Ctrl+C or SIGTERM.
        /// </summary>
        public static void Main(string[] args) {
            string value = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVER_PORT");
            int port = string.IsNullOrEmpty(value) ? 8080 : int.Parse(value);
            Server server = new Server { Log = Console.Out };
            server.Start(port);
            Console.WriteLine("listening on " + server.BaseUrl + "/");
            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            server.Stop();
        }
    }
}
