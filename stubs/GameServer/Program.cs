// Stand-in for the game's servers, run on its own:
// GameServer.exe [port] [updateInfoFile] [lobbyPort] [accountsFile] [lobbyDataFile] [tablePort]
using System;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Starts the stand-in servers on 127.0.0.1 and runs until it is stopped.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Listens at the port given (8080 by default) and answers GET with the update file's text
        /// (update.txt beside the program by default); the lobby stand-in listens at lobbyPort (8081
        /// by default) with the accounts of accountsFile (accounts.txt beside the program by default)
        /// and the tables, tournaments and balances of lobbyDataFile (lobby.txt beside the program by
        /// default), whose ring tables the table stand-in serves at tablePort (8082 by default).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string updateFile = args.Length > 1 && args[1].Length > 0 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.txt");
            int lobbyPort = args.Length > 2 ? int.Parse(args[2]) : 8081;
            string accounts = args.Length > 3 ? args[3] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            string data = args.Length > 4 ? args[4] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lobby.txt");
            using (var http = new HttpStandIn(port, File.ReadAllText(updateFile)))
            using (var table = new TableStandIn(args.Length > 5 ? int.Parse(args[5]) : 8082, data))
            using (var lobby = new LobbyStandIn(lobbyPort, accounts, data, table.Port))
            {
                Console.WriteLine("Table stand-in (the ring tables of {0}) on 127.0.0.1:{1}", data, table.Port);
                lobby.Served += line => Console.WriteLine("Lobby: {0}", line);
                Console.WriteLine("Lobby stand-in on 127.0.0.1:{0}", lobby.Port);
                http.Posted += body => Console.WriteLine("POST received, {0} characters", body.Length);
                Console.WriteLine("Web stand-in on http://127.0.0.1:{0}/ (http_proxy=http://127.0.0.1:{0}/)", http.Port);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
