// Part of the SMO stand-in: stands in for Microsoft.SqlServer.Management.Common.ServerConnection
// (connection settings of an SMO Server, connecting to master with System.Data.SqlClient).
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private SqlConnection conexion;

        public string ServerInstance { get; set; }

        public bool LoginSecure { get; set; } = true;

        public string Login { get; set; }

        public string Password { get; set; }

        public void Disconnect()
        {
            if (conexion != null)
            {
                conexion.Dispose();
                conexion = null;
            }
        }

        /// <summary>
        /// Returns an open connection to master, opening it on first use. Disconnect closes it.
        /// </summary>
        internal SqlConnection Abrir()
        {
            if (conexion != null && conexion.State == System.Data.ConnectionState.Open)
            {
                return conexion;
            }
            Disconnect();

            SqlConnectionStringBuilder cadena = new SqlConnectionStringBuilder();
            cadena.DataSource = ServerInstance ?? "";
            cadena.InitialCatalog = "master";
            if (LoginSecure)
            {
                cadena.IntegratedSecurity = true;
            }
            else
            {
                cadena.UserID = Login ?? "";
                cadena.Password = Password ?? "";
            }

            SqlConnection nueva = new SqlConnection(cadena.ConnectionString);
            try
            {
                nueva.Open();
            }
            catch
            {
                nueva.Dispose();
                throw;
            }
            conexion = nueva;
            return conexion;
        }

        internal SqlCommand CrearComando(string sql)
        {
            SqlCommand comando = new SqlCommand(sql, Abrir());
            // SMO's default statement timeout; a restore can take a while.
            comando.CommandTimeout = 600;
            return comando;
        }
    }
}
