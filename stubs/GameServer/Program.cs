// The server stand-in's command line: GameServer [port] [state file] [data folder].
// The port defaults to the one in the game's server setting (Data/Settings/Server.txt), the state
// file to gameserver-data.json in the working folder, the data folder to the copy beside the program.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var s = new Server();
			string data = args.Length > 2 ? args[2] : Server.DefaultDataDir();
			s.Load(args.Length > 1 ? args[1] : "gameserver-data.json", data);
			int port = args.Length > 0 ? int.Parse(args[0]) : s.Data.DefaultPort;
			s.Start(port, args.Length > 1 ? args[1] : "gameserver-data.json", data);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
			var done = new ManualResetEvent(false);
			Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			s.Stop();
		}
	}
}
