// Stands in for the game's servers: starts the login server (HTTP) and the logic server (TCP) on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int http = 8081, tcp = 8082;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--http") http = int.Parse(args[i + 1]);
                else if (args[i] == "--tcp") tcp = int.Parse(args[i + 1]);
            }
            PlayerModule.RolesOnEntry = Array.IndexOf(args, "--roles-on-entry") >= 0;
            GuideModule.GuidesDone = Array.IndexOf(args, "--guides-done") >= 0;
            LogicServer.RegisterModules();
            LogicServer.Start(tcp);
            LoginServer.Start(http);
            Console.WriteLine("ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
