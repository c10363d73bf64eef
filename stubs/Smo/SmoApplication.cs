// Part of the SMO stand-in: stands in for Microsoft.SqlServer.Management.Smo.SmoApplication
// (EnumAvailableSqlServers, asking the SQL Server Browser on this machine over UDP 1434, MC-SQLR).
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Microsoft.SqlServer.Management.Smo
{
    public static class SmoApplication
    {
        private const byte CLNT_BCAST_EX = 0x02;
        private const byte CLNT_UCAST_EX = 0x03;
        private const byte SVR_RESP = 0x05;

        /// <summary>
        /// A table with a Name column: "server" for a default instance, "server\instance"
        /// otherwise. Only the Browser on this machine is asked; no reply gives an empty table.
        /// </summary>
        public static DataTable EnumAvailableSqlServers(bool localOnly)
        {
            DataTable tabla = new DataTable();
            // The only column is Name, unlike SMO's table, which also has Server, Instance,
            // IsClustered, Version and IsLocal.
            tabla.Columns.Add("Name", typeof(string));

            // localOnly only chooses the request byte, and both cases ask the addresses of
            // localhost alone, whereas SMO with false also finds servers elsewhere on the network.
            byte[] pedido = new byte[] { localOnly ? CLNT_UCAST_EX : CLNT_BCAST_EX };
            HashSet<string> vistos = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<Socket> sockets = new List<Socket>();
            try
            {
                IPAddress[] direcciones;
                try
                {
                    direcciones = Dns.GetHostAddresses("localhost");
                }
                catch (SocketException)
                {
                    return tabla;
                }

                foreach (IPAddress direccion in direcciones)
                {
                    Socket s = new Socket(direccion.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                    try
                    {
                        s.SendTo(pedido, new IPEndPoint(direccion, 1434));
                        sockets.Add(s);
                    }
                    catch (SocketException)
                    {
                        s.Close();
                    }
                }

                DateTime limite = DateTime.UtcNow.AddSeconds(1);
                byte[] buffer = new byte[65535 + 3];
                while (sockets.Count > 0)
                {
                    int restante = (int)(limite - DateTime.UtcNow).TotalMilliseconds;
                    if (restante <= 0)
                    {
                        break;
                    }
                    List<Socket> listos = new List<Socket>(sockets);
                    Socket.Select(listos, null, null, restante * 1000);
                    foreach (Socket s in listos)
                    {
                        try
                        {
                            int n = s.Receive(buffer);
                            AgregarRespuesta(tabla, vistos, buffer, n);
                        }
                        catch (SocketException)
                        {
                            // For example an ICMP port unreachable reported on this socket.
                            sockets.Remove(s);
                            s.Close();
                        }
                    }
                }
            }
            finally
            {
                foreach (Socket s in sockets)
                {
                    s.Close();
                }
            }
            return tabla;
        }

        /// <summary>
        /// SVR_RESP: 0x05, ushort little-endian length, then instances as
        /// "ServerName;X;InstanceName;Y;...;;" one after another.
        /// </summary>
        private static void AgregarRespuesta(DataTable tabla, HashSet<string> vistos, byte[] buffer, int n)
        {
            if (n < 3 || buffer[0] != SVR_RESP)
            {
                return;
            }
            int largo = Math.Min(buffer[1] | (buffer[2] << 8), n - 3);
            string texto = Encoding.Default.GetString(buffer, 3, largo);

            foreach (string instancia in texto.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] partes = instancia.Split(';');
                string servidor = null;
                string nombreInstancia = null;
                for (int i = 0; i + 1 < partes.Length; i += 2)
                {
                    if (string.Equals(partes[i], "ServerName", StringComparison.OrdinalIgnoreCase))
                    {
                        servidor = partes[i + 1];
                    }
                    else if (string.Equals(partes[i], "InstanceName", StringComparison.OrdinalIgnoreCase))
                    {
                        nombreInstancia = partes[i + 1];
                    }
                }
                if (string.IsNullOrEmpty(servidor))
                {
                    continue;
                }

                string nombre = string.IsNullOrEmpty(nombreInstancia)
                    || string.Equals(nombreInstancia, "MSSQLSERVER", StringComparison.OrdinalIgnoreCase)
                    ? servidor
                    : servidor + "\\" + nombreInstancia;
                // The same Browser may answer on both 127.0.0.1 and ::1.
                if (vistos.Add(nombre))
                {
                    tabla.Rows.Add(nombre);
                }
            }
        }
    }
}
