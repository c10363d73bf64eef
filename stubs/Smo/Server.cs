// Part of the SMO stand-in: stands in for Microsoft.SqlServer.Management.Smo.Server and the
// Database file information it exposes (Databases[name].FileGroups[0].Files[0], LogFiles[0]).
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
            Databases = new DatabaseCollection(this);
        }

        public ServerConnection ConnectionContext { get; }

        public DatabaseCollection Databases { get; }
    }

    public class DatabaseCollection
    {
        private readonly Server servidor;

        internal DatabaseCollection(Server servidor)
        {
            this.servidor = servidor;
        }

        /// <summary>
        /// Reads the files of the database from sys.master_files. Null when it has none (no
        /// such database), as SMO gives null for an unknown name.
        /// </summary>
        public Database this[string name]
        {
            get
            {
                // Each lookup queries the server again and builds a new Database, whereas SMO's
                // collection keeps the objects it has loaded until it is refreshed.
                Database db = new Database();
                FileGroup grupo = new FileGroup();
                db.FileGroups.Add(grupo);
                bool hayFilas = false;
                try
                {
                    using (SqlCommand comando = servidor.ConnectionContext.CrearComando(
                        "SELECT name, physical_name, type FROM sys.master_files WHERE database_id = DB_ID(@nombre) ORDER BY file_id"))
                    {
                        comando.Parameters.AddWithValue("@nombre", name ?? "");
                        using (SqlDataReader dr = comando.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                hayFilas = true;
                                int tipo = System.Convert.ToInt32(dr.GetValue(2));
                                string ruta = System.Convert.ToString(dr.GetValue(1));
                                // Every data file goes into the single file group made above,
                                // whatever its file group on the server, unlike SMO, which lists
                                // each file group separately; rows of other types are skipped.
                                if (tipo == 0)
                                {
                                    grupo.Files.Add(new DataFile { FileName = ruta });
                                }
                                else if (tipo == 1)
                                {
                                    db.LogFiles.Add(new LogFile { FileName = ruta });
                                }
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    throw new SmoException(ex.Message, ex);
                }
                return hayFilas ? db : null;
            }
        }
    }

    public class Database
    {
        public List<FileGroup> FileGroups { get; } = new List<FileGroup>();

        public List<LogFile> LogFiles { get; } = new List<LogFile>();
    }

    public class FileGroup
    {
        public List<DataFile> Files { get; } = new List<DataFile>();
    }

    public class DataFile
    {
        public string FileName { get; set; }
    }

    public class LogFile
    {
        public string FileName { get; set; }
    }
}
