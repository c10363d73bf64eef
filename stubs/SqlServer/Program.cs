// Part of the SQL Server stand-in: the command line that stands in for starting the
// SQL Server service (sqlservr.exe). It serves one SQL login until the process is killed.
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        const string Usage = "usage: SqlServer.exe <login> <password> [--port 1433] [--name localhost]";

        public static int Main(string[] args)
        {
            if (args.Length < 2 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            int port = 1433;
            string name = "localhost";
            for (int i = 2; i < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[i + 1]);
                else if (args[i] == "--name")
                    name = args[i + 1];
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }
            var server = new StandInServer(args[0], args[1], port, name);
            server.Start();
            Console.WriteLine("SQL Server stand-in '" + name + "' listening on TCP 127.0.0.1:" + port + " and [::1]:" + port + ", Browser on UDP 127.0.0.1:1434");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
