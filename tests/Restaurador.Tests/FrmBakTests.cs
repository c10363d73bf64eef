/*
 * Drives the restore form end to end through the Usuario helper. Usuario runs each test's steps on
 * the form's own thread, records each message box text in Mensajes and answers it, and feeds the
 * folders queued in Carpetas to the folder dialogs in order. Tests that restore build a temporary
 * Carpeta of .bak files, list them into the grid, tick rows and press the process button. They
 * then check grid cells, the files written and, through Tablas, the tables in each restored
 * database on localhost. The "frmBak" collection shares one Servidor fixture, and xUnit runs the
 * tests of one collection one after another, so they never share the form or the log at once.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

namespace Restaurador.Tests
{
    [Collection("frmBak")]
    public class FrmBakTests
    {
        /// <summary>
        /// Counts the tables in the named database by logging in to localhost with the fixture's
        /// login and password. Each backup written by Carpeta.Backup declares exactly one table, so
        /// a result of 1 shows the restore created the database with its contents.
        /// </summary>
        private static int Tablas(string baseDatos)
        {
            var cadena = new SqlConnectionStringBuilder { DataSource = "localhost", InitialCatalog = baseDatos, UserID = Servidor.Login, Password = Servidor.Clave };
            using (SqlConnection conexion = new SqlConnection(cadena.ConnectionString))
            {
                conexion.Open();
                SqlCommand comando = new SqlCommand("SELECT COUNT(TABLE_NAME) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalogo", conexion);
                comando.Parameters.AddWithValue("@catalogo", baseDatos);
                return (int)comando.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the program's log file from the test assembly's folder. FileShare.ReadWrite
        /// allows the read while the program may still hold the file open for writing.
        /// </summary>
        private static string Log()
        {
            string ruta = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Restaurador.log");
            using (var archivo = new FileStream(ruta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(archivo).ReadToEnd();
        }

        [Fact]
        public void OpensWithTheGridColumnsTheServerListAndSelectPrompt()
        {
            Usuario.Abrir(u =>
            {
                Assert.Equal("Restaurar", u.Control<RadPageViewPage>("radPageViewPage1").Text);
                // The blank headers at indexes 1, 3 and 5 sit beside the BAK, MDF and LDF path
                // columns. Other tests click 3 and 5 to pick a row's MDF and LDF folders, and
                // column 0 holds the 0/1 tick.
                Assert.Equal(new[] { "Escoja", "", "Ruta BAK", "", "Ruta MDF", "", "Ruta LDF", "Base Dato(s)", "Estatus" },
                    u.Grilla.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                RadDropDownList servidor = u.Control<RadDropDownList>("txtServidor");
                Assert.Equal("<Seleccione>", servidor.Text);
                // FindStringExact returns -1 when no item matches, so this also checks that
                // "localhost" is among the listed servers.
                servidor.SelectedIndex = servidor.FindStringExact("localhost");
                Assert.Equal("localhost", servidor.Text);
            });
        }

        [Fact]
        public void AuthenticationOptionsToggleUserAndPassword()
        {
            Usuario.Abrir(u =>
            {
                u.Conectar();
                u.Clic("optWin");
                Assert.True(u.Control<RadRadioButton>("optWin").IsChecked);
                Assert.False(u.Control<RadRadioButton>("optSql").IsChecked);
                // Conectar filled txtUser a moment ago, so this checks that choosing Windows
                // authentication clears it.
                Assert.Equal("", u.Control<RadTextBox>("txtUser").Text);
                Assert.False(u.Control<RadTextBox>("txtPass").Enabled);
                u.Clic("optSql");
                Assert.False(u.Control<RadRadioButton>("optWin").IsChecked);
                Assert.True(u.Control<RadTextBox>("txtUser").Enabled);
                Assert.True(u.Control<RadTextBox>("txtPass").Enabled);
            });
        }

        [Fact]
        public void TestConnectionReportsSuccessAndFailure()
        {
            Usuario.Abrir(u =>
            {
                u.Conectar();
                u.Clic("radButton1");
                Assert.Equal("Conectado satisfactoriamente!", u.Mensajes.Last());
                Assert.Equal("Conectado a localhost", u.Control<RadLabel>("tbProgress").Text);
                // Any password other than the fixture's makes the login fail, and the progress
                // label is then emptied.
                u.Escribir("txtPass", "otra");
                u.Clic("radButton1");
                Assert.Equal("Fallo de conexión!", u.Mensajes.Last());
                Assert.Equal("", u.Control<RadLabel>("tbProgress").Text);
            });
        }

        [Fact]
        public void SqlVersionShowsTheServerVersion()
        {
            Usuario.Abrir(u =>
            {
                u.Conectar();
                u.Clic("btnSqlV");
                // Assert.Single also requires that exactly one message box appeared.
                Assert.Contains("SQL Server", Assert.Single(u.Mensajes));
            });
        }

        [Fact]
        public void EmptyFieldsAreReportedByEachButton()
        {
            Usuario.Abrir(u =>
            {
                ErrorProvider errores = u.Control<ErrorProvider>("errorProvider1");
                u.Escribir("txtServidor", "localhost");
                // With only the server filled in, the connection test reports missing data in a
                // message box. The other buttons mark the first empty field through the
                // ErrorProvider instead, which is why only one message is expected at the end.
                u.Clic("radButton1");
                Assert.Equal("Debe completar todos los datos.", u.Mensajes.Last());
                u.Clic("btnSqlV");
                Assert.Equal("Debe insertar Usuario SQL SERVER.", errores.GetError(u.Control<Control>("txtUser")));
                u.Escribir("txtUser", Servidor.Login);
                u.Clic("radButton4");
                Assert.Equal("Debe insertar Password SQL SERVER.", errores.GetError(u.Control<Control>("txtPass")));
                // Setting the prompt text back counts as no server chosen, even though user and
                // password are now filled.
                u.Escribir("txtServidor", "<Seleccione>");
                u.Clic("radButton4");
                Assert.Equal("Debe insertar nombre del Servidor.", errores.GetError(u.Control<Control>("txtServidor")));
                Assert.Single(u.Mensajes);
            });
        }

        [Fact]
        public void BakListsTheFolderAndMdfLdfFillEveryRow()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Lista1");
                c.Backup("Lista2");
                Usuario.Abrir(u =>
                {
                    u.ListarBackups(c);
                    Assert.Equal(2, u.Grilla.Rows.Count);
                    // The order in which rows are listed is not fixed, so the names in column 7
                    // are sorted before comparing.
                    Assert.Equal(new[] { "Lista1", "Lista2" }, new[] { u.Celda(0, 7), u.Celda(1, 7) }.OrderBy(n => n));
                    for (int fila = 0; fila < 2; fila++)
                    {
                        Assert.Equal(0, u.Celda(fila, 0));
                        // Each path cell holds the chosen folder with a trailing backslash.
                        Assert.Equal(c.Bak + "\\", u.Celda(fila, 2));
                        Assert.Equal(c.Mdf + "\\", u.Celda(fila, 4));
                        Assert.Equal(c.Ldf + "\\", u.Celda(fila, 6));
                        Assert.Equal("NO", u.Celda(fila, 8));
                    }
                });
            }
        }

        [Fact]
        public void RowFolderButtonsActOnlyOnTickedRows()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Fila1");
                Usuario.Abrir(u =>
                {
                    // The btnBak click takes the first queued folder, which is the backup folder.
                    u.Carpetas.Enqueue(c.Bak);
                    u.Clic("btnBak");
                    u.Carpetas.Enqueue(c.Mdf);
                    u.ClicCelda(0, 3);
                    // The MDF folder is still queued, and the click at 155 later uses it. So this
                    // click on an unticked row opened no folder dialog and left the cell empty.
                    Assert.Equal("", u.Celda(0, 4));
                    // Clicking the tick cell sets its value from 0 to 1.
                    u.ClicCelda(0, 0);
                    Assert.Equal(1, u.Celda(0, 0));
                    u.ClicCelda(0, 3);
                    u.Carpetas.Enqueue(c.Ldf);
                    u.ClicCelda(0, 5);
                    Assert.Equal(c.Mdf + "\\", u.Celda(0, 4));
                    Assert.Equal(c.Ldf + "\\", u.Celda(0, 6));
                });
            }
        }

        [Fact]
        public void AllFilesTicksThenUnticksEveryRow()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Todo1");
                c.Backup("Todo2");
                Usuario.Abrir(u =>
                {
                    u.Carpetas.Enqueue(c.Bak);
                    u.Clic("btnBak");
                    u.Clic("chkSuc");
                    // The first click on chkSuc ticks every row (1), and the second unticks them
                    // all (0).
                    Assert.Equal(new object[] { 1, 1 }, new[] { u.Celda(0, 0), u.Celda(1, 0) });
                    u.Clic("chkSuc");
                    Assert.Equal(new object[] { 0, 0 }, new[] { u.Celda(0, 0), u.Celda(1, 0) });
                });
            }
        }

        [Fact]
        public void ProcessRestoresTickedRowsAndPaintsThemGreen()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Ventas");
                c.Backup("Compras");
                Usuario.Abrir(u =>
                {
                    // Logs in, lists both backups, ticks all rows and presses process, answering
                    // Yes to the confirmation.
                    u.ProcesarTodas(c);
                    // Only two messages appear, the confirmation and the completion, so no row
                    // reported an error.
                    Assert.Equal(new[] { "Esta seguro de realizar el proceso?", "Proceso concluido" }, u.Mensajes);
                    Assert.Equal(new object[] { "SI", "SI" }, new[] { u.Celda(0, 8), u.Celda(1, 8) });
                    foreach (string nombre in new[] { "Ventas", "Compras" })
                    {
                        // The data and log files are named after the database and placed in the
                        // chosen MDF and LDF folders.
                        Assert.True(File.Exists(Path.Combine(c.Mdf, nombre + ".mdf")));
                        Assert.True(File.Exists(Path.Combine(c.Ldf, nombre + ".ldf")));
                        Assert.Equal(1, Tablas(nombre));
                    }
                    using (Bitmap imagen = new Bitmap(u.Grilla.Width, u.Grilla.Height))
                    {
                        u.Grilla.DrawToBitmap(imagen, new Rectangle(Point.Empty, imagen.Size));
                        // Gets row 0's database-name cell. The pixel is sampled 3 pixels in from
                        // its bottom-right corner so that it falls inside the cell rather than on
                        // a grid line.
                        Rectangle celda = u.Grilla.GetCellDisplayRectangle(7, 0, false);
                        Assert.Equal(Color.GreenYellow.ToArgb(), imagen.GetPixel(celda.Right - 3, celda.Bottom - 3).ToArgb());
                    }
                });
            }
        }

        [Fact]
        public void ProcessOnTheBackgroundWorkerShowsTheBusyLabel()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Asincrona");
                // With archivos = 3, the backup lists a third file (an extra .ndf). The restore of
                // this row fails, as the checks below show.
                c.Backup("Tres", 3);
                Usuario.Abrir(u =>
                {
                    bool ocupado = false;
                    Control etiqueta = u.Control<Control>("radLabel2");
                    // The label may show and hide again before the wait ends, so every change is
                    // recorded instead of checking Visible once.
                    etiqueta.VisibleChanged += (s, e) => ocupado |= etiqueta.Visible;
                    u.Conectar();
                    u.ListarBackups(c);
                    u.ClicCelda(0, 0);
                    u.ClicCelda(1, 0);
                    u.Clic("optAsincrono");
                    u.Clic("radButton4");
                    // With the background worker chosen, the click returns before the work ends.
                    // Esperar pumps the message loop so the worker's messages and the timer that
                    // answers dialogs keep running.
                    u.Esperar(() => u.Mensajes.Contains("Proceso concluido"));
                    Assert.True(ocupado);
                    Assert.False(etiqueta.Visible);
                    // Row order is not fixed, so the row holding "Tres" is found first.
                    int tres = u.Celda(0, 7).Equals("Tres") ? 0 : 1;
                    Assert.Equal("NO", u.Celda(tres, 8));
                    Assert.Equal("SI", u.Celda(1 - tres, 8));
                    // The three messages are the confirmation, the error for the "Tres" row and
                    // the completion notice.
                    Assert.Equal(3, u.Mensajes.Count);
                    Assert.Equal(1, Tablas("Asincrona"));
                });
            }
        }

        [Fact]
        public void WindowsAuthenticationAsksForNoUserOrPassword()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Windows");
                Usuario.Abrir(u =>
                {
                    u.Conectar();
                    u.ListarBackups(c);
                    u.Clic("chkSuc");
                    u.Clic("optWin");
                    u.Clic("radButton4");
                    // No Windows login can be had here, so the row's connection fails and its
                    // error is shown.
                    Assert.Equal(3, u.Mensajes.Count);
                    Assert.Equal("Proceso concluido", u.Mensajes[2]);
                    Assert.Equal("NO", u.Celda(0, 8));
                });
            }
        }

        [Fact]
        public void ProcessWithoutTickedRowsAsksForOne()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("SinMarcar");
                Usuario.Abrir(u =>
                {
                    u.Conectar();
                    u.ListarBackups(c);
                    u.Clic("radButton4");
                    // The warning replaces the process, and the row's status stays "NO".
                    Assert.Equal("Debe seleccionar al menos un registro.", u.Mensajes.Last());
                    Assert.Equal("NO", u.Celda(0, 8));
                });
            }
        }

        [Fact]
        public void RowErrorIsShownAndLoggedWhileOtherRowsAreRestored()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Tres", 3);
                c.Backup("Buena");
                Usuario.Abrir(u =>
                {
                    u.ProcesarTodas(c);
                    int tres = u.Celda(0, 7).Equals("Tres") ? 0 : 1;
                    Assert.Equal("NO", u.Celda(tres, 8));
                    Assert.Equal("SI", u.Celda(1 - tres, 8));
                    Assert.Equal(3, u.Mensajes.Count);
                    // The error shown for the failing row is also written to the program's log.
                    Assert.Contains(u.Mensajes[1], Log());
                    Assert.Equal("Proceso concluido", u.Mensajes[2]);
                });
            }
        }

        [Fact]
        public void DatabaseThatHoldsTablesIsLeftAlone()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Repetida");
                Usuario.Abrir(u =>
                {
                    u.ProcesarTodas(c);
                    string mdf = Path.Combine(c.Mdf, "Repetida.mdf");
                    // After the first restore, the database exists and holds its table. Deleting
                    // the data file and resetting the status to "NO" sets up a second run.
                    File.Delete(mdf);
                    u.Grilla.Rows[0].Cells[8].Value = "NO";
                    u.Clic("radButton4");
                    // The second run marks the row "SI" but does not write the data file again, so
                    // a database that already holds tables is not restored over.
                    Assert.Equal("SI", u.Celda(0, 8));
                    Assert.False(File.Exists(mdf));
                });
            }
        }

        [Fact]
        public void ClearEmptiesFieldsAndGrid()
        {
            using (Carpeta c = new Carpeta())
            {
                c.Backup("Limpia");
                Usuario.Abrir(u =>
                {
                    u.Conectar();
                    u.ListarBackups(c);
                    u.Clic("optWin");
                    u.Clic("chkSuc");
                    // Before clearing, the grid is filled, Windows authentication is chosen and
                    // all rows are ticked, so each check below shows a reset to its starting
                    // state.
                    u.Clic("btnLimpiar");
                    Assert.Equal(0, u.Grilla.Rows.Count);
                    Assert.Equal("<Seleccione>", u.Control<RadDropDownList>("txtServidor").Text);
                    Assert.Equal("", u.Control<RadTextBox>("txtUser").Text);
                    Assert.Equal("", u.Control<RadTextBox>("txtMdf").Text);
                    Assert.True(u.Control<RadRadioButton>("optSql").IsChecked);
                    Assert.False(u.Control<RadRadioButton>("optWin").IsChecked);
                    Assert.False(u.Control<RadCheckBox>("chkSuc").Checked);
                });
            }
        }
    }
}
