// Client of the red-packet and battle server: posts JSON per OPERATION and hands each reply to the game with Message.Send.
using System;
using System.Collections;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace ThirdInnerSdk {
    /// <summary>
    /// The player's red-packet account as the server keeps it; money in hundredths.
    /// </summary>
    public class UserData {
        public int totalCash;           //余额
        public bool hasUnopenReward;    //按钮上有未打开的红包（仅客户端）
        public int curRewardCash;       //本次红包金额
        public int redrawCash;          //提现门槛
        public int status;              //提现状态 BaseConfig.STATUS_RED_REACH_*
        public string alipay;           //支付宝账号
        public string name;             //收款姓名
        public string phoneNumber;      //联系电话

        public string GetTotalCashStr() {
            return MonkeyTools.GetMoneyString(totalCash);
        }

        public string GetCurRewardStr() {
            return MonkeyTools.GetMoneyString(curRewardCash);
        }
    }

    /// <summary>
    /// Runs the SDK's requests; its object is kept across scenes.
    /// </summary>
    public class MonkeySDKRunner : MonoBehaviourSingleton<MonkeySDKRunner> {
    }

    public class MonkeySDK {
        private static readonly MonkeySDK _inst = new MonkeySDK();
        private MonkeySDK() { }
        public static MonkeySDK inst => _inst;

        /// <summary>
        /// Used when the environment variable GAME_SERVER (a base URL) is not set; the same host as
        /// the remote config, since the code names no other.
        /// </summary>
        private const string DEFAULT_HOST = "https://api.config-host.example";
        private const string PATH = "/monkey/";
        private const int TIMEOUT = 10;

        private class LoginInfo {
            public string token;
            public UserData user;
        }

        private bool _inited;
        private bool _enableRP;
        private bool _logining;
        /// <summary>
        /// Set by a QUERY_REWARD reply and used up by PerformReward, so a packet is saved only once.
        /// </summary>
        private bool _rewardPending;

        public bool isLogin { get; private set; }

        /// <summary>
        /// Never null: an empty account until the login reply replaces it.
        /// </summary>
        public UserData UserData { get; private set; } = new UserData();

        /// <summary>
        /// Called once the remote config is read; enableRP switches the red-packet feature.
        /// </summary>
        public void Init(bool enableRP) {
            _inited = true;
            _enableRP = enableRP;
            Debug.Log("MonkeySDK Init enableRP = " + enableRP + ", server = " + ServerBase);
        }

        public bool isWorking() {
            return _inited && _enableRP;
        }

        /// <summary>
        /// Posts the saved PostUserInfo (made and saved on the first run). On success the token goes to
        /// UserSetting.Token, UserData is filled and START_USER_ACCOUNT is sent with it; a failure
        /// sends nothing, so the game's retries call Login again.
        /// </summary>
        public void Login() {
            if (isLogin || _logining) {
                return;
            }
            _logining = true;
            PostUserInfo info = PostUserInfo.ReadData();
            if (info == null) {
                info = new PostUserInfo();
                info.uuid = GameUtil.GetUUID();
                info.location = "";
                info.macAddress = "";
                info.advertisingId = "";
                info.channel = CHANNEL.P.ToString();
            }
            info.version = GetVersion();
            info.SaveData();
            Post<LoginInfo>(OPERATION.START_USER_ACCOUNT, info, reply => {
                _logining = false;
                if (reply == null || string.IsNullOrEmpty(reply.token)) {
                    return;
                }
                UserSetting.Token = reply.token;
                if (reply.user != null) {
                    reply.user.hasUnopenReward = UserData.hasUnopenReward;
                    UserData = reply.user;
                }
                isLogin = true;
                Message.Send(OPERATION.START_USER_ACCOUNT, UserData);
            });
        }

        /// <summary>
        /// Asks for the credit of the packet being opened; the reply sets UserData.curRewardCash.
        /// </summary>
        public void QueryReward() {
            Post<BaseResponseInfo>(OPERATION.QUERY_REWARD, CreateRewardPost(), reply => {
                if (reply != null) {
                    UserData.curRewardCash = reply.credit;
                    _rewardPending = true;
                }
                Message.Send(OPERATION.QUERY_REWARD, reply);
            });
        }

        /// <summary>
        /// Saves the queried credit. The game shows the balance right after this call, so the credit is
        /// added at once; the server's balance replaces it on reply, and a failure takes it back.
        /// </summary>
        public void PerformReward() {
            int credit = _rewardPending ? UserData.curRewardCash : 0;
            _rewardPending = false;
            UserData.totalCash += credit;
            Post<BaseResponseInfo>(OPERATION.PERFORM_REWARD, CreateRewardPost(), reply => {
                if (reply != null) {
                    UserData.totalCash = reply.totalCash;
                } else {
                    UserData.totalCash -= credit;
                }
                Message.Send(OPERATION.PERFORM_REWARD, reply);
            });
        }

        public void RedrawHistory() {
            Post<RedrawHistoryData[]>(OPERATION.REDRAW_HISTORY, new BasePostInfo { version = GetVersion() },
                reply => Message.Send(OPERATION.REDRAW_HISTORY, reply));
        }

        /// <summary>
        /// Asks to withdraw; the reply is the account after it (balance, status, payment details).
        /// </summary>
        public void PerformRedraw(string payNumber, string phoneNumber, string name) {
            PostRedrawInfo body = new PostRedrawInfo();
            body.version = GetVersion();
            body.payNumber = payNumber;
            body.phoneNumber = phoneNumber;
            body.name = name;
            Post<UserData>(OPERATION.PERFORM_REDRAW, body, reply => {
                if (reply != null) {
                    reply.hasUnopenReward = UserData.hasUnopenReward;
                    reply.curRewardCash = UserData.curRewardCash;
                    UserData = reply;
                }
                Message.Send(OPERATION.PERFORM_REDRAW, reply);
            });
        }

        /// <summary>
        /// Posts body and sends the reply under op: BattleInfos, HistoryInfos, BattleHeart or
        /// BattleResult by operation, null on failure.
        /// </summary>
        public void SendHttpPost<T>(OPERATION op, T body) {
            switch (op) {
                case OPERATION.BATTLE_INFOS:
                    Post<BattleInfos>(op, body, reply => Message.Send(op, reply));
                    break;
                case OPERATION.BATTLE_HISTORY:
                case OPERATION.REVENGE_INFOS:
                    Post<HistoryInfos>(op, body, reply => Message.Send(op, reply));
                    break;
                case OPERATION.BATTLE_HEART:
                    Post<BattleHeart>(op, body, reply => Message.Send(op, reply));
                    break;
                case OPERATION.BATTLE_START:
                    Post<BattleResult>(op, body, reply => Message.Send(op, reply));
                    break;
                default:
                    Post<BaseResponseInfo>(op, body, reply => Message.Send(op, reply));
                    break;
            }
        }

        private static string ServerBase {
            get {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER");
                return string.IsNullOrEmpty(server) ? DEFAULT_HOST : server.TrimEnd('/');
            }
        }

        private PostRewardInfo CreateRewardPost() {
            return new PostRewardInfo { version = GetVersion(), lang = Application.systemLanguage.ToString() };
        }

        private static int GetVersion() {
            int version;
            int.TryParse(Application.version.Replace(".", ""), out version);
            return version;
        }

        private void Post<R>(OPERATION op, object body, Action<R> onReply) where R : class {
            MonkeySDKRunner.GetSingleton().StartCoroutine(PostRoutine(op, body, onReply));
        }

        /// <summary>
        /// The server answers {"code":0,"msg":"...","data":...}; any other code, an HTTP error or an
        /// unreadable reply gives null. The reply always comes on a later frame.
        /// </summary>
        private IEnumerator PostRoutine<R>(OPERATION op, object body, Action<R> onReply) where R : class {
            string url = ServerBase + PATH + op.ToString().ToLowerInvariant();
            string json = JsonMapper.ToJson(body);
            R reply = null;
            using (UnityWebRequest request = new UnityWebRequest(url, "POST")) {
                request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                if (!string.IsNullOrEmpty(UserSetting.Token)) {
                    request.SetRequestHeader("token", UserSetting.Token);
                }
                request.timeout = TIMEOUT;
                yield return request.SendWebRequest();

                if (string.IsNullOrEmpty(request.error)) {
                    reply = ReadReply<R>(op, request.downloadHandler.text);
                } else {
                    Debug.LogWarning("MonkeySDK " + op + " error = " + request.error);
                }
            }
            onReply(reply);
        }

        private static R ReadReply<R>(OPERATION op, string text) where R : class {
            try {
                JsonData root = JsonMapper.ToObject(text);
                int code = (int)root["code"];
                if (code != 0) {
                    Debug.LogWarning("MonkeySDK " + op + " code = " + code + ", msg = " + root["msg"]);
                    return null;
                }
                JsonData data = root["data"];
                return data == null ? null : JsonMapper.ToObject<R>(data.ToJson());
            } catch (Exception e) {
                Debug.LogWarning("MonkeySDK " + op + " bad reply: " + e.Message);
                return null;
            }
        }
    }
}
