// A stand-in for the game's server (see Server): `dotnet run --project stubs/Backend -- [port]
// [store file]`, by default port 8080 and backend-store.txt. The game reaches it with
// BACKEND_URL=http://127.0.0.1:<port>/.
using System;
using System.Threading;

namespace Backend
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string storeFile = args.Length > 1 ? args[1] : "backend-store.txt";
			Server server = new Server(port, storeFile);
			server.Start();
			Console.WriteLine("Backend stand-in on " + server.Url + ", store " + storeFile + " (Ctrl+C ends)");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			server.Stop();
		}
	}
}
