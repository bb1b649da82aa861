// Stand-in for the game server: `dotnet run --project stubs/GameServer -- PORT` prints each frame a
// client sends, one a line, and sends each line typed on standard input to the connected clients.
using System;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
            GameServer server = new GameServer();
            server.Received += frame => Console.WriteLine(frame);
            server.Connected += () => Console.WriteLine("# client connected");
            server.Start(port);
            Console.WriteLine("# listening on ws://127.0.0.1:" + port + "/");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    server.Send(line).Wait();
                }
            }
            server.Stop();
        }
    }
}
