// Stands in for the game's login server: the HTTP interface AccountControl, ResManager and GameManager ask (paths after Config.LoginServerURL).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using System.Xml;

namespace GameServer
{
    public static class LoginServer
    {
        /// <summary>The logic servers of the list (logicid, name, status2); all are this program's logic server.</summary>
        static readonly object[][] logics = { new object[] { 1, "S1 Atlantic", 2 }, new object[] { 2, "S2 Pacific", 1 } };
        static string v1 = "1", v2 = "0", v3 = "0";
        public static int Port;
        /// <summary>`--res N` announces resource version N (the version's third part) with its update under down/ (UpdateKB KB, sent at PaceKB KB a second).</summary>
        static string update = string.Empty;
        const int UpdateKB = 256, PaceKB = 128;

        public static void Start(int port)
        {
            Port = port;
            ReadVersion();
            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            Console.WriteLine("login server on http://127.0.0.1:" + port + "/");
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = http.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(c));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The current client version is the one in the game's Resources/Data/config.xml.</summary>
        static void ReadVersion()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "config.xml");
            if (!File.Exists(path)) return;
            XmlDocument x = new XmlDocument();
            x.Load(path);
            v1 = x.SelectSingleNode("root/Configration/Connnection/Version1").InnerText;
            v2 = x.SelectSingleNode("root/Configration/Connnection/Version2").InnerText;
            v3 = x.SelectSingleNode("root/Configration/Connnection/Version3").InnerText;
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, "--res");
            if (i < 0 || i + 1 >= args.Length) return;
            v3 = args[i + 1];
            update = "res" + v3 + ".zip";
        }

        static void Serve(HttpListenerContext c)
        {
            string reply;
            try
            {
                NameValueCollection f = HttpUtility.ParseQueryString(c.Request.Url.Query);
                if (c.Request.HasEntityBody)
                    using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) f.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
                string path = c.Request.Url.AbsolutePath.Trim('/');
                if (update.Length > 0 && path == "down/" + update) { SendUpdate(c); return; }
                lock (World.Lock) reply = Answer(path, f);
                Console.WriteLine("login: " + path + " " + string.Join("&", Array.ConvertAll(f.AllKeys, k => k + "=" + f[k])) + " -> " + reply);
            }
            catch (Exception e)
            {
                Console.WriteLine("login: " + c.Request.Url + " failed: " + e);
                reply = "6";
            }
            byte[] b = Encoding.UTF8.GetBytes(reply ?? string.Empty);
            c.Response.StatusCode = reply == null ? 404 : 200;
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        /// <summary>The file server: the resource update, a KB at a time at the pace of a slow line.</summary>
        static void SendUpdate(HttpListenerContext c)
        {
            Console.WriteLine("files: down/" + update);
            byte[] kb = new byte[1024];
            c.Response.ContentLength64 = UpdateKB * 1024;
            for (int i = 0; i < UpdateKB; i++)
            {
                kb[0] = (byte)i;
                c.Response.OutputStream.Write(kb, 0, kb.Length);
                Thread.Sleep(1000 / PaceKB);
            }
            c.Response.Close();
        }

        static string Answer(string path, NameValueCollection f)
        {
            switch (path)
            {
                case "account/version":
                    return JsonSerializer.Serialize(new { v1, v2, v3, fileSize = update.Length > 0 ? UpdateKB : 0, url = update });
                case "getLogic":
                    {
                        List<object> list = new List<object>();
                        foreach (object[] l in logics) list.Add(new { logicid = l[0], logicname = l[1], logicip = "127.0.0.1:" + LogicServer.Port, status2 = l[2] });
                        return JsonSerializer.Serialize(new { list });
                    }
                case "getLogicPlayer":
                    {
                        Account a;
                        uint id;
                        if (!uint.TryParse(f["account_id"], out id) || !World.Accounts.TryGetValue(id, out a)) return string.Empty;
                        return string.Join(";", a.players.Keys);
                    }
                case "handleRegister":
                    {
                        string name = f["username"] ?? string.Empty;
                        if (name.Length == 0 || name.IndexOf(',') >= 0) return Regist.Illegal;
                        if (World.FindAccount(name) != null) return Regist.Exists;
                        Account a = World.NewAccount(name, f["password"] ?? string.Empty);
                        return LoginReply("0", a);
                    }
                case "handleLogin":
                    {
                        Account a = World.FindAccount(f["username"] ?? string.Empty);
                        if (a == null) return "2";
                        if (a.password != (f["password"] ?? string.Empty)) return "4";
                        return Enter(a, f);
                    }
                case "mzw/handleLogin":
                    return ChannelLogin("mzw", f["token"], f);
                case "oppo/handleLogin2":
                    return ChannelLogin("oppo", f["ssoid"], f);
                case "vivo/handleLogin":
                    return ChannelLogin("vivo", f["openId"], f);
                case "huawei/handleLogin":
                    return ChannelLogin("huawei", f["accessToken"], f);
                case "kugou/handleLogin":
                    return ChannelLogin("kugou", f["openId"], f);
                case "tencent/handleLogin":
                    return ChannelLogin("tencent", f["openId"], f);
                case "kuaiyong/handleLogin":
                    return ChannelLogin("kuaiyong", f["token"], f);
                case "moyoyo/handleLogin":
                    return ChannelLogin("fenvito", f["username"], f);
                case "milanor/handleFacebookLogin":
                    return ChannelLogin("milanor", f["accessToken"], f);
                case "handleDelete":
                    {
                        Account a;
                        uint id;
                        if (!uint.TryParse(f["account_id"], out id) || !World.Accounts.TryGetValue(id, out a) || a.mess != f["mess"]) return "2";
                        foreach (PlayerState p in a.players.Values) World.Players.Remove(p.id);
                        World.Accounts.Remove(id);
                        return "0";
                    }
                case "changeUserPassword":
                    {
                        Account a = World.FindAccount(f["username"] ?? string.Empty);
                        if (a == null) return "3";
                        if (a.password != f["oldPassword"]) return "2";
                        a.password = f["newPassword"] ?? string.Empty;
                        return "1";
                    }
                case "getConfig":
                    return JsonSerializer.Serialize(new { billing_url = "http://127.0.0.1:" + Port + "/billing", pay_url = "http://127.0.0.1:" + Port + "/pay" });
                case "billing":
                    {
                        // A channel pay's order: made unpaid on the player; its id is the order's number
                        PlayerState p;
                        uint id;
                        int type;
                        if (!uint.TryParse(f["player_id"], out id) || !World.Players.TryGetValue(id, out p) || !int.TryParse(f["recharge_type"], out type)) return string.Empty;
                        RechargeModule.NewOrder(p, type);
                        return p.id + "-" + p.orders.Count;
                    }
                case "getExamineSign":
                    return "0";
                case "getStatus":
                    return JsonSerializer.Serialize(new { status = 0, mycardLevel = 0 });
                case "getHeadlines":
                    return JsonSerializer.Serialize(new { list = new[] { new { title = "Welcome", content = "The servers are open." } } });
                case "getAnnounce":
                    return JsonSerializer.Serialize(new { list = new object[0] });
                case "handleSystemPoint":
                case "account/usex":
                case "account/uaddress":
                case "account/uavatar":
                    return "0";
            }
            return null;
        }

        /// <summary>A channel SDK's login: the SDK vouched for its user, whose account ("channel:user") is made on its first login.</summary>
        static string ChannelLogin(string channel, string user, NameValueCollection f)
        {
            string name = channel + ":" + user;
            return Enter(World.FindAccount(name) ?? World.NewAccount(name, string.Empty), f);
        }

        /// <summary>A known account's login: an older client is refused ("7"); "1" when it has a role on the asked logic server, else "0".</summary>
        static string Enter(Account a, NameValueCollection f)
        {
            if (Older(f["v1"], v1) || Older(f["v2"], v2)) return "7";
            int logicId;
            int.TryParse(f["logicid"], out logicId);
            return LoginReply(a.players.ContainsKey(logicId) ? "1" : "0", a);
        }

        static class Regist
        {
            public const string Exists = "5", Illegal = "8";
        }

        static bool Older(string client, string current)
        {
            int a, b;
            return int.TryParse(client, out a) && int.TryParse(current, out b) && a < b;
        }

        /// <summary>code,account id,logic host:port,mess,isGM — the client then connects and sends InitPlacer(account id, mess).</summary>
        static string LoginReply(string code, Account a)
        {
            a.mess = Guid.NewGuid().ToString("N");
            return code + "," + a.id + ",127.0.0.1:" + LogicServer.Port + "," + a.mess + "," + a.isGM;
        }
    }
}
