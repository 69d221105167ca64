// Stands in for the game's logic server: TCP listener, one session per connection, framing as GameClientNet.NetManager, handler registry.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameClientNet;
using Util;

namespace GameServer
{
    public delegate void Handler(Session session, ByteBuffer request);

    public class Session
    {
        readonly NetworkStream stream;
        public Account account;
        public PlayerState player;

        public Session(NetworkStream stream) { this.stream = stream; }

        /// <summary>Sends one message (a reply or a push).</summary>
        public void Send(ushort msgId, ByteBuffer body)
        {
            lock (stream) NetManager.WriteFrame(stream, msgId, body);
        }

        /// <summary>444 (CodeAction.errorHeaderCmd): the tip code (Data/tips) of a refused request.</summary>
        public void Tip(ushort code)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(code);
            Send(CodeAction.errorHeaderCmd, b);
        }
    }

    public static class LogicServer
    {
        static readonly Dictionary<ushort, Handler> handlers = new Dictionary<ushort, Handler>();
        /// <summary>Run, in module order, once the player's data (AddPlayer) is sent: each module pushes what the client waits for.</summary>
        public static readonly List<Action<Session>> OnEnter = new List<Action<Session>>();
        public static int Port;

        /// <summary>A module's answer to a request id.</summary>
        public static void On(ushort msgId, Handler handler) { handlers[msgId] = handler; }

        /// <summary>Calls Register() on every class of this program named *Module (one file per part of the game).</summary>
        public static void RegisterModules()
        {
            List<Type> modules = new List<Type>();
            foreach (Type t in typeof(LogicServer).Assembly.GetTypes())
                if (t.Name.EndsWith("Module") && t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static) != null) modules.Add(t);
            modules.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            foreach (Type t in modules) t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
        }

        public static void Start(int port)
        {
            Port = port;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("logic server on 127.0.0.1:" + port);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    c.NoDelay = true;
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Serve(TcpClient client)
        {
            Session session = new Session(client.GetStream());
            try
            {
                ushort id;
                ByteBuffer body;
                while (NetManager.ReadFrame(client.GetStream(), out id, out body))
                {
                    Handler h;
                    if (!handlers.TryGetValue(id, out h))
                    {
                        Console.WriteLine("logic: unknown request " + id + " (" + body.Length + " bytes), not answered");
                        continue;
                    }
                    Console.WriteLine("logic: request " + id);
                    try { lock (World.Lock) h(session, body); }
                    catch (Exception e) { Console.WriteLine("logic: request " + id + " failed: " + e); }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("logic: session ended: " + e.Message);
            }
            client.Close();
        }
    }
}
