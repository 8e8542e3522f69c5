// Stand-in for the game's servers, run on its own: GameServer.exe [port] [updateInfoFile]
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
        /// Listens at the port given (8080 by default) and answers GET with the update file's text.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string updateText = args.Length > 1 ? File.ReadAllText(args[1]) : string.Empty;
            using (var http = new HttpStandIn(port, updateText))
            {
                http.Posted += body => Console.WriteLine("POST received, {0} characters", body.Length);
                Console.WriteLine("Web stand-in on http://127.0.0.1:{0}/ (http_proxy=http://127.0.0.1:{0}/)", http.Port);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
