// Game server stand-in: the program. `dotnet run --project stubs/Server -- PORT` serves one player's
// game on 127.0.0.1:PORT until standard input closes or the process is stopped.
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.Start(port);
            Console.WriteLine("Game server stand-in on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
