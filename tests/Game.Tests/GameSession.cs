using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Game.Tests
{
    /// <summary>
    /// Runs the built headless player (and the server stand-in) as processes of their own, as a user
    /// does from the README: commands go to the player's standard input, the screen comes back.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        static readonly string BuildDir = AppContext.BaseDirectory;
        readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Process server, player;
        readonly StringBuilder output = new StringBuilder();
        readonly AutoResetEvent outputChanged = new AutoResetEvent(false);
        int read;

        public int HttpPort { get; set; }

        public GameSession()
        {
            Directory.CreateDirectory(dir);
        }

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Points the player at a free loopback port where no login server listens.</summary>
        public void PointAtClosedPort()
        {
            HttpPort = FreePort();
        }

        /// <summary>Starts the server stand-in on free loopback ports and waits until it listens; it makes a new account's role on entry unless rolesOnEntry is false (then the client creates it: demo fight, CreatePlayerPanel), and starts new players with the guides finished unless guidesDone is false (then the guide leads them).</summary>
        public void StartServer(string args = "", bool rolesOnEntry = true, bool guidesDone = true)
        {
            // Another test's server can take a free port before this one binds it: this server then exits, and starts again on other ports.
            for (int attempt = 0; attempt < 5; attempt++)
            {
                HttpPort = FreePort();
                int tcp = FreePort();
                string listening = "login server on http://127.0.0.1:" + HttpPort + "/";   // printed once both ports are bound
                var started = new ManualResetEventSlim();
                server = Start("GameServer.dll", "--http " + HttpPort + " --tcp " + tcp + " " + args + (rolesOnEntry ? " --roles-on-entry" : "") + (guidesDone ? " --guides-done" : ""), dir, line => { if (line == listening) started.Set(); });
                for (int i = 0; i < 200 && !server.HasExited; i++)
                    if (started.Wait(100)) return;
                if (!server.HasExited) server.Kill();
            }
            throw new TimeoutException("the server stand-in did not start");
        }

        /// <summary>
        /// Starts the player from a copy of the build whose config.xml points at this session's server;
        /// PlayerPrefs stay in this session's folder, so a second start finds them.
        /// </summary>
        public void StartPlayer(string args = "")
        {
            string build = Path.Combine(dir, "build");
            if (!Directory.Exists(build))
            {
                CopyDir(BuildDir, build);
                if (HttpPort != 0)
                {
                    string config = Path.Combine(build, "Resources", "Data", "config.xml");
                    File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8081", "127.0.0.1:" + HttpPort));
                }
            }
            lock (output) { output.Clear(); read = 0; }
            player = Start(Path.Combine(build, "UnityPlayer.dll"), args, dir, line =>
            {
                lock (output) output.AppendLine(line);
                outputChanged.Set();
            });
        }

        static void CopyDir(string from, string to)
        {
            foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(to, Path.GetRelativePath(from, d)));
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(f, Path.Combine(to, Path.GetRelativePath(from, f)));
        }

        Process Start(string dll, string args, string workDir, Action<string> onLine)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(BuildDir, dll) + "\" " + args)
            {
                WorkingDirectory = workDir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            psi.Environment["PERSISTENT_DATA_PATH"] = Path.Combine(dir, "persistent");
            var p = new Process { StartInfo = psi };
            p.OutputDataReceived += (s, e) => { if (e.Data != null) onLine?.Invoke(e.Data); };
            p.ErrorDataReceived += (s, e) => { if (e.Data != null) onLine?.Invoke(e.Data); };
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>Sends one command and returns what the player printed until its "> done"; a send, click or type whose object is not made yet is tried again a second later (at most 10 times).</summary>
        public string Command(string command, int timeoutSeconds = 60)
        {
            string result = Send(command, timeoutSeconds);
            for (int i = 0; i < 10 && !command.StartsWith("wait") && result.Contains("error: no object"); i++)
            {
                Send("wait 1", timeoutSeconds);
                result = Send(command, timeoutSeconds);
            }
            return result;
        }

        string Send(string command, int timeoutSeconds)
        {
            player.StandardInput.WriteLine(command);
            player.StandardInput.Flush();
            DateTime end = DateTime.Now.AddSeconds(timeoutSeconds);
            while (DateTime.Now < end)
            {
                lock (output)
                {
                    string text = output.ToString();
                    int done = text.IndexOf("> done", read, StringComparison.Ordinal);
                    if (done >= 0)
                    {
                        string result = text.Substring(read, done - read);
                        read = done + "> done".Length;
                        return result;
                    }
                }
                outputChanged.WaitOne(200);
            }
            throw new TimeoutException("no answer to " + command + "; output:\n" + AllOutput);
        }

        /// <summary>Runs frames a second at a time until the screen shows text, or orText if given (at most maxSeconds); returns the last screen.</summary>
        public string WaitFor(string text, int maxSeconds, string orText = null)
        {
            string screen = string.Empty;
            for (int i = 0; i < maxSeconds && !screen.Contains(text) && (orText == null || !screen.Contains(orText)); i++)
            {
                Command("wait 1");
                screen = Command("screen");
            }
            return screen;
        }

        public string AllOutput { get { lock (output) return output.ToString(); } }

        /// <summary>Runs frames until the StartPanel shows the login server's first server (at most 90 s: the start reads every table first, slow while other tests start); the picker's login looks its server up in that list.</summary>
        public string WaitForServerList()
        {
            return WaitFor("labChannelServer: label \"S1 Atlantic\"", 90);
        }

        /// <summary>Starts the player with the picker, waits for the server list and chooses the channel, if given.</summary>
        public void StartPicker(string channel = null)
        {
            StartPlayer("--scene Picker");
            WaitForServerList();
            if (channel != null)
            {
                Command("type ChosePlatform/channleInput " + channel);
                Command("send ChosePlatform ChangeChannel");
            }
        }

        /// <summary>Starts the player with the picker and logs in as account id (on the channel typed in the picker, if given: its SDK is not asked); returns the screen once the title bar shows.</summary>
        public string PickerLogin(string id, string channel = null)
        {
            StartPicker(channel);
            Command("type LoginTest/idInput " + id);
            Command("send LoginTest Login");
            return WaitFor("PlayerTitle", 40);   // the PlayerPanel shows it once shown, not while it is made
        }

        /// <summary>Starts the player with the picker and logs in as account id; returns the screen once the main city shows.</summary>
        public string EnterMainCity(string id)
        {
            string screen = LeaveLimitedPages(PickerLogin(id));
            string output = AllOutput;
            Xunit.Assert.True(screen.Contains("PlayerPanel"), "no main city; the player's last lines:\n" + output.Substring(Math.Max(0, output.Length - 6000)));
            return screen;
        }

        /// <summary>With the limited captain, ship and buy open (the server's pages from level 10; the PlayerPanel shows their items), a login first shows their pages,
        /// the buy's last: back from it to the main city. Returns the main city's screen.</summary>
        public string LeaveLimitedPages(string screen)
        {
            if (!screen.Contains("limitBuyItem") && !screen.Contains("LimitCaptainPanel") && !screen.Contains("LimitShipPanel") && !screen.Contains("LimitBuyPanel")) return screen;
            WaitFor("LimitBuyPanel", 20);
            Command("send LimitBuyPanel ReturnBack");
            return WaitFor("PlayerPanel", 20);
        }

        /// <summary>The lines of a screen from one object's line to the next line holding `to`.</summary>
        public static string Part(string screen, string from, string to)
        {
            int a = screen.IndexOf(from);
            return screen.Substring(a, screen.IndexOf(to, a + from.Length) - a);
        }

        /// <summary>The text of the first label named `name` on a screen.</summary>
        public static string Label(string screen, string name)
        {
            int a = screen.IndexOf(name + ": label \"");
            Xunit.Assert.True(a >= 0, name + " not shown");
            a += name.Length + 9;
            return screen.Substring(a, screen.IndexOf('"', a) - a);
        }

        /// <summary>Quits the player and returns its exit code.</summary>
        public int Quit()
        {
            player.StandardInput.WriteLine("quit");
            player.StandardInput.Flush();
            if (!player.WaitForExit(30000)) player.Kill(true);
            player.WaitForExit();
            return player.ExitCode;
        }

        public void Dispose()
        {
            foreach (Process p in new[] { player, server })
            {
                if (p != null && !p.HasExited) p.Kill(true);
                p?.Dispose();
            }
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
