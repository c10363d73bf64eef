// Part of the SMO stand-in: stands in for Microsoft.SqlServer.Management.Smo.Restore with
// RelocateFile, DeviceType and SmoException (RESTORE FILELISTONLY and RESTORE DATABASE ... MOVE).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Microsoft.SqlServer.Management.Smo
{
    public enum DeviceType
    {
        /// <summary>
        /// Only File exists in this stub, while SMO's DeviceType also has other kinds such as Tape
        /// and Url.
        /// </summary>
        File
    }

    public class RelocateFile
    {
        public string LogicalFileName { get; set; }

        public string PhysicalFileName { get; set; }
    }

    public class SmoException : Exception
    {
        public SmoException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class BackupDeviceList
    {
        internal string Ruta;

        public void AddDevice(string name, DeviceType deviceType)
        {
            // Only the last device added is kept, and the device type is ignored, unlike SMO,
            // whose Devices collection keeps every device so that a backup striped over several
            // files can be read.
            Ruta = name;
        }
    }

    public class Restore
    {
        public BackupDeviceList Devices { get; } = new BackupDeviceList();

        public List<RelocateFile> RelocateFiles { get; } = new List<RelocateFile>();

        public string Database { get; set; }

        public bool NoRecovery { get; set; }

        public bool ReplaceDatabase { get; set; }

        /// <summary>
        /// One row per file in the backup: column 0 LogicalName, column 1 PhysicalName.
        /// </summary>
        public DataTable ReadFileList(Server srv)
        {
            try
            {
                using (SqlCommand comando = srv.ConnectionContext.CrearComando("RESTORE FILELISTONLY FROM DISK = @ruta"))
                {
                    comando.Parameters.AddWithValue("@ruta", Devices.Ruta ?? "");
                    DataTable tabla = new DataTable();
                    using (SqlDataAdapter adaptador = new SqlDataAdapter(comando))
                    {
                        adaptador.Fill(tabla);
                    }
                    return tabla;
                }
            }
            catch (SqlException ex)
            {
                throw new SmoException(ex.Message, ex);
            }
        }

        public void SqlRestore(Server srv)
        {
            try
            {
                using (SqlCommand comando = srv.ConnectionContext.CrearComando(""))
                {
                    StringBuilder sql = new StringBuilder("RESTORE DATABASE @db FROM DISK = @disco WITH ");
                    comando.Parameters.AddWithValue("@db", Database ?? "");
                    comando.Parameters.AddWithValue("@disco", Devices.Ruta ?? "");
                    for (int i = 0; i < RelocateFiles.Count; i++)
                    {
                        if (i > 0)
                        {
                            sql.Append(", ");
                        }
                        sql.Append("MOVE @l" + i + " TO @p" + i);
                        comando.Parameters.AddWithValue("@l" + i, RelocateFiles[i].LogicalFileName ?? "");
                        comando.Parameters.AddWithValue("@p" + i, RelocateFiles[i].PhysicalFileName ?? "");
                    }
                    if (ReplaceDatabase)
                    {
                        sql.Append(RelocateFiles.Count > 0 ? ", REPLACE" : "REPLACE");
                    }
                    string recuperacion = NoRecovery ? "NORECOVERY" : "RECOVERY";
                    sql.Append(RelocateFiles.Count > 0 || ReplaceDatabase ? ", " + recuperacion : recuperacion);
                    comando.CommandText = sql.ToString();
                    comando.ExecuteNonQuery();
                }
            }
            catch (SqlException ex)
            {
                throw new SmoException(ex.Message, ex);
            }
        }
    }
}
