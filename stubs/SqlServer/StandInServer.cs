// Part of the SQL Server stand-in: stands in for a SQL Server instance (MSSQLSERVER). It
// listens for TDS on the TCP loopback, answers the SQL Server Browser on UDP 1434 and keeps
// the catalog (databases, their files and tables) in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class StandInServer : IDisposable
    {
        internal const string Version = "15.0.2000.5";
        internal readonly string Login;
        internal readonly string Password;
        internal readonly string ServerName;
        internal readonly int Port;
        internal readonly Dictionary<string, Database> Databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Socket> clients = new List<Socket>();
        // Sessions whose client is still connected, for RESTORE's exclusive-access check.
        internal readonly List<TdsSession> Sessions = new List<TdsSession>();
        UdpClient browser;
        volatile bool stopped;

        public StandInServer(string login, string password, int port = 1433, string serverName = "localhost")
        {
            Login = login;
            Password = password;
            Port = port;
            ServerName = serverName;
            // Only master exists at start, unlike SQL Server, which also has tempdb, model and
            // msdb; the whole catalog lives in memory and is lost when the process ends.
            Databases["master"] = new Database { Name = "master" };
        }

        public void Start()
        {
            // Only the loopback addresses are listened on, so clients on other machines cannot
            // connect, as they can to a SQL Server instance with TCP enabled.
            Listen(IPAddress.Loopback, true);
            Listen(IPAddress.IPv6Loopback, false);
            try
            {
                // Mono shares UDP ports by default; only one Browser may answer.
                browser = new UdpClient(AddressFamily.InterNetwork);
                browser.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                browser.Client.Bind(new IPEndPoint(IPAddress.Loopback, 1434));
                Run(BrowserLoop);
            }
            catch (SocketException e)
            {
                // Another instance in this process or machine already answers the Browser.
                Console.Error.WriteLine("SQL Server stand-in: no Browser on UDP 1434: " + e.Message);
            }
        }

        public void Dispose()
        {
            stopped = true;
            foreach (TcpListener listener in listeners)
                listener.Stop();
            if (browser != null)
                browser.Close();
            lock (clients)
            {
                foreach (Socket client in clients)
                    client.Close();
            }
        }

        void Listen(IPAddress address, bool required)
        {
            var listener = new TcpListener(address, Port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                if (required)
                    throw;
                return;
            }
            listeners.Add(listener);
            Run(() => AcceptLoop(listener));
        }

        static void Run(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        void AcceptLoop(TcpListener listener)
        {
            while (!stopped)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                Run(() => Serve(client));
            }
        }

        void Serve(Socket client)
        {
            TdsSession session = null;
            try
            {
                session = new TdsSession(this, new NetworkStream(client));
                lock (Sessions)
                    Sessions.Add(session);
                session.Run();
            }
            catch (Exception e) when (!(e is IOException || e is SocketException || e is ObjectDisposedException))
            {
                Console.Error.WriteLine("SQL Server stand-in: " + e);
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (Sessions)
                {
                    Sessions.Remove(session);
                    Monitor.PulseAll(Sessions);
                }
                client.Close();
                lock (clients)
                    clients.Remove(client);
            }
        }

        // MC-SQLR: CLNT_BCAST_EX (2) and CLNT_UCAST_EX (3) get the instance list, CLNT_UCAST_INST
        // (4 + instance name) gets it when the name is ours. The answer is SVR_RESP (5).
        void BrowserLoop()
        {
            while (!stopped)
            {
                IPEndPoint from = null;
                byte[] request;
                try
                {
                    request = browser.Receive(ref from);
                }
                catch (Exception)
                {
                    continue;
                }
                if (request.Length == 0)
                    continue;
                // CLNT_UCAST_DAC (0x0F) gets no reply here, unlike the SQL Server Browser, which
                // answers it with the port of the dedicated admin connection.
                bool answer = request[0] == 2 || request[0] == 3;
                if (request[0] == 4)
                {
                    string instance = Encoding.ASCII.GetString(request, 1, request.Length - 1).TrimEnd('\0');
                    answer = instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase);
                }
                if (!answer)
                    continue;
                // The reply always names the one default instance with its TCP port, without the
                // named pipe entry a Browser reply can carry.
                byte[] text = Encoding.ASCII.GetBytes("ServerName;" + ServerName + ";InstanceName;MSSQLSERVER;IsClustered;No;Version;" + Version + ";tcp;" + Port + ";;");
                var response = new byte[3 + text.Length];
                response[0] = 5;
                response[1] = (byte)text.Length;
                response[2] = (byte)(text.Length >> 8);
                Buffer.BlockCopy(text, 0, response, 3, text.Length);
                try
                {
                    browser.Send(response, response.Length, from);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    internal sealed class Database
    {
        public string Name;
        public List<DbFile> Files = new List<DbFile>();
        public List<string> Tables = new List<string>();
    }

    internal sealed class DbFile
    {
        public string Logical;
        public bool IsLog;
        // The path as the client gave it (Windows form).
        public string Path;
    }
}
