/*
 * Restores SQL Server backup files into databases on a chosen server. The user picks a server from
 * the list GetAllServer fills, chooses SQL or Windows authentication and can test the login or
 * show the server version. The BAK folder button fills gridData with one row per .bak file, and
 * the MDF and LDF buttons or the grid's folder buttons set where data and log files go. Procesar
 * then handles each ticked row: it reads the backup's file list, creates an empty database with
 * files in those folders if the name is new, restores over it when it has no tables, and marks the
 * row "SI". The rows run either on the UI thread in ProcesoNormal or on a BackgroundWorker in
 * bw_DoWork, chosen by the Asincrono box, and every handler reaches cells by the column positions
 * cargarComandGrilla fixes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Telerik.WinControls.UI;
using System.IO;
using Restaurador.Properties;
using log4net;

namespace WindowsFormsApplication1
{
    public partial class frmBak : RadForm
    {
        /// <summary>
        /// A log4net logger named after frmBak's type, found through reflection on the declaring
        /// type of the static initializer. radButton1_Click and radButton4_Click log escaping
        /// exception messages as Fatal; ProcesoNormal logs each failed row as Error.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This field is the loop counter in several methods on the UI thread. bw_DoWork keeps its
        /// own, so a UI handler that loops while it runs does not change the worker's row index.
        /// </summary>
        int i;
        /// <summary>
        /// Holds "SQL" or "WINDOWS": the constructor and optSql_Click set "SQL", optWin_Click sets
        /// "WINDOWS". Only probarCadenaConexion reads it; btnSqlV_Click and both restore paths go
        /// by optWin.IsChecked instead.
        /// </summary>
        string tipoCon;
        /// <summary>
        /// Receives the message probarCadenaConexion writes through its ref parameter;
        /// radButton1_Click resets it to "" before each test.
        /// </summary>
        string Mensaje;
        /// <summary>
        /// Static, so it is shared by every frmBak instance. Each row that reaches the restore step
        /// replaces srv and conn with a new SMO Server and ServerConnection, and that step's
        /// finally block disconnects conn.
        /// </summary>
        static Server srv;
        static ServerConnection conn;
        /// <summary>
        /// ProcesoAsincrono replaces this instance with a new worker on every call and wires the
        /// handlers on the new one.
        /// </summary>
        BackgroundWorker bw = new BackgroundWorker();
        /// <summary>
        /// Each of the three folder buttons resets its field to the SQL Server program folder
        /// before showing the dialog, so the dialog always opens there rather than at the last
        /// folder chosen.
        /// </summary>
        private string _rutaCache = "";
        private string _rutaCacheMdf = "";
        private string _rutaCacheLdf = "";
        /// <summary>
        /// Stays false until the first connection test and then keeps the latest result. A later
        /// test that fails validation never calls probarCadenaConexion, so the previous value stays
        /// in place.
        /// </summary>
        private bool _statusConexion = false;

        /// <summary>
        /// The order matters: InitializeComponent creates gridData before cargarComandGrilla adds
        /// its nine columns, and GetAllServer binds txtServidor last. Any exception in these steps
        /// is swallowed, so the form still opens, possibly without its columns or its server list.
        /// </summary>
        public frmBak()
        {
            Progreso progreso = new Progreso();
            try
            {
                InitializeComponent();
                cargarComandGrilla();
                tipoCon = "SQL";
                // Server enumeration runs synchronously in the constructor, so the form appears
                // only after it returns or fails.
                GetAllServer();
            }
            catch (Exception Ex)
            { }
        }

        /// <summary>
        /// Under SQL authentication the server, user and password must all be non-empty; under
        /// Windows authentication only the server is required. When the input passes,
        /// probarCadenaConexion opens and closes a connection to master, and its message is shown.
        /// </summary>
        private void radButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (optSql.IsChecked)
                {
                    // Lengths are checked before trimming, so a field of only spaces passes here
                    // and reaches probarCadenaConexion as an empty string.
                    if (txtServidor.Text.Length == 0 || txtUser.Text.Length == 0 || txtPass.Text.Length == 0)
                    {

                        RadMessageBox.SetThemeName(this.ThemeName);
                        RadMessageBox.Show("Debe completar todos los datos.", "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Error);
                        txtServidor.Focus();
                    }
                    else
                    {
                        Mensaje = "";
                        // All three values are trimmed before they go into the connection string,
                        // and tipoCon chooses how the login is made.
                        probarCadenaConexion(ref  Mensaje, txtServidor.Text.Trim(), txtUser.Text.Trim(), txtPass.Text.Trim(), tipoCon);
                        RadMessageBox.SetThemeName(this.ThemeName);
                        RadMessageBox.Show(Mensaje, "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);

                    }
                }
                else
                {
                    if (txtServidor.Text.Length == 0)
                    {

                        RadMessageBox.SetThemeName(this.ThemeName);
                        RadMessageBox.Show("Debe completar todos los datos.", "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);
                        txtServidor.Focus();
                    }
                    else
                    {
                        Mensaje = "";
                        // The user and password are passed here too, but probarCadenaConexion uses
                        // them only when tipoCon is not "WINDOWS".
                        probarCadenaConexion(ref  Mensaje, txtServidor.Text.Trim(), txtUser.Text.Trim(), txtPass.Text.Trim(), tipoCon);
                        RadMessageBox.SetThemeName(this.ThemeName);
                        RadMessageBox.Show(Mensaje, "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);

                    }
                }

                // tbProgress follows _statusConexion, the latest test result. After a successful
                // test against a server typed as "SRV1" it reads "Conectado a SRV1"; after a
                // failure it is cleared.
                if (txtServidor.Text != "<Seleccione>" || txtServidor.Text != "")
                    if (_statusConexion) 
                        tbProgress.Text = string.Format("Conectado a {0}", txtServidor.Text.Trim());
                    else
                        tbProgress.Text = "";
                
            }
            catch (Exception Ex)
            {
                // These exceptions go only to the log, and the user sees no message for them.
                Log.Fatal(Ex.Message);
            }


        }
        /// <summary>
        /// Only clicks in the MDF_BOT and LDF_BOT command columns of a ticked row do anything. A
        /// folder the user chooses, with a trailing backslash added, is written into that row's MDF
        /// cell (index 4) or LDF cell (index 6). Rows whose Escoja cell is null or 0 are ignored, a
        /// BAK_BOT click falls into the default branch, and any exception, for example when no row
        /// is current, is swallowed.
        /// </summary>
        private void gridData_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridData.Rows[gridData.CurrentRow.Index].Cells[0].Value == null) return;
                // Escoja holds the int 0 or 1, and an unticked row stops here before any dialog
                // opens.
                if (Convert.ToInt32(gridData.Rows[gridData.CurrentRow.Index].Cells[0].Value) == 0) return;
                string columna = gridData.Columns[gridData.CurrentCell.ColumnIndex].Name;
                FolderBrowserDialog Carpeta = new FolderBrowserDialog();
                // The dialog starts at the SQL Server program folder on every click, not at the
                // row's current folder.
                Carpeta.SelectedPath = @"C:\Program Files\Microsoft SQL Server";
                switch (columna)
                {
                    case "LDF_BOT":
                        if (Carpeta.ShowDialog() == DialogResult.OK)
                        {
                            // Example: choosing D:\Data gives "D:\Data\", while D:\ already ends
                            // in a backslash and stays as it is. This keeps the cell usable as a
                            // prefix when the processing loops append the database name and ".mdf"
                            // or ".ldf".
                            if (Carpeta.SelectedPath.Substring(Carpeta.SelectedPath.Length - 1) != "\\") Carpeta.SelectedPath = Carpeta.SelectedPath + "\\";
                            gridData.Rows[gridData.CurrentRow.Index].Cells[6].Value = Carpeta.SelectedPath.Trim();

                        }
                        break;
                    case "MDF_BOT":
                        if (Carpeta.ShowDialog() == DialogResult.OK)
                        {
                            if (Carpeta.SelectedPath.Substring(Carpeta.SelectedPath.Length - 1) != "\\") Carpeta.SelectedPath = Carpeta.SelectedPath + "\\";
                            gridData.Rows[gridData.CurrentRow.Index].Cells[4].Value = Carpeta.SelectedPath.Trim();

                        }
                        break;
                    default:
                        break;
                }


            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Sets the Escoja cell of every row at once, so all rows are ticked or all are unticked.
        /// The value written is 0 when chkSuc.Checked reads true inside this handler and 1 when it
        /// reads false. The loop uses its own variable, not the field i.
        /// </summary>
        private void chkSuc_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gridData.Rows.Count; i++)
            {
                gridData.Rows[i].Cells["Escoja"].Value = chkSuc.Checked ? 0 : 1;
            }
        }

        /// <summary>
        /// Switches to Windows authentication: tipoCon becomes "WINDOWS" and the user and password
        /// boxes are disabled. The boxes are cleared only when optWin.IsChecked still reads false
        /// inside the handler.
        /// </summary>
        private void optWin_Click(object sender, EventArgs e)
        {
            tipoCon = "WINDOWS";
            if (!optWin.IsChecked)
            {
                txtUser.Text = "";
                txtPass.Text = "";
            }
            txtUser.Enabled = false;
            txtPass.Enabled = false;
        }

        /// <summary>
        /// Re-enables the credential boxes for SQL authentication. Text cleared by optWin_Click is
        /// not brought back.
        /// </summary>
        private void optSql_Click(object sender, EventArgs e)
        {
            txtUser.Enabled = true;
            txtPass.Enabled = true;
            tipoCon = "SQL";
        }

        private void frmBak_Load(object sender, EventArgs e)
        {
            // "<Seleccione>" is a placeholder, not a server name. radButton4_Click rejects it,
            // while radButton1_Click and btnSqlV_Click check only for empty text; btnLimpiar_Click
            // writes it back.
            txtServidor.Text = "<Seleccione>";
            tbProgress.Text = "";
        }

        /// <summary>
        /// Disposes the form when it closes, which also releases its controls and the designer's
        /// components container.
        /// </summary>
        private void frmBak_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }



        /// <summary>
        /// Paints a row solid green-yellow when its Estatus1 cell (index 8) is "SI", which the
        /// processing loops write after finishing a row. A null Estatus1 value throws on ToString,
        /// and the empty catch leaves that row unformatted. This handler does nothing to rows with
        /// any other value.
        /// </summary>
        private void gridData_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            try
            {
                if (e.RowElement.RowInfo.Cells["Estatus1"].Value.ToString() == "SI" )
                {
                    e.RowElement.DrawFill = true;
                    e.RowElement.GradientStyle = GradientStyles.Solid;
                    e.RowElement.BackColor = Color.GreenYellow;
                    
                }
                
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Fills the grid from a folder of backups. After the user picks a folder, the grid is
        /// cleared and gets one row per file matching "*.bak" directly in that folder, not in its
        /// subfolders. Each row starts unticked, takes the current MDF and LDF folders from the
        /// hidden text boxes, uses the file name without its extension as the database name and
        /// starts with "NO" as its status. Cancelling the dialog leaves the grid as it was.
        /// </summary>
        private void btnBak_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog Carpeta = new FolderBrowserDialog();
            _rutaCache = @"C:\Program Files\Microsoft SQL Server";
            Carpeta.SelectedPath = _rutaCache;
            if (Carpeta.ShowDialog() == DialogResult.OK)
            {

                txtBak.Text = Carpeta.SelectedPath;
                _rutaCache = Carpeta.SelectedPath;
                // The order of filesList sets the row order, and only the top folder is searched.
                string[] filesList = Directory.GetFiles(txtBak.Text.Trim(), "*.bak");


                // The trailing backslash lets the processing loops build "<folder>\<name>.BAK" by
                // plain concatenation.
                if (txtBak.Text.Substring(txtBak.Text.Length - 1) != "\\") txtBak.Text = txtBak.Text + "\\";
                // This PictureBox and its bitmap are created but never attached to any control, so
                // they are disposed at once.
                PictureBox pictureBox = new PictureBox();
                pictureBox.Image = new Bitmap(Restaurador.Properties.Resources.add_file_26);
                pictureBox.Image.Dispose();
                pictureBox.Dispose();

                gridData.Rows.Clear();
                // Example: folder C:\Bk with Ventas.bak and Compras.bak gives two rows with cell 2
                // "C:\Bk\", cell 7 "Ventas" and "Compras", and cell 8 "NO". The loop runs the
                // field i from 1 to 2 and writes row i-1.
                for (i = 1; i < filesList.Length + 1; i++)
                {


                    // The grid was cleared above, so index i-1 always names the row AddNew has
                    // just appended.
                    gridData.Rows.AddNew();
                    // 0 leaves the row unticked; radButton4_Click needs at least one row ticked
                    // before it processes anything.
                    gridData.Rows[i - 1].Cells[0].Value = 0;
                    gridData.Rows[i - 1].Cells[2].Value = txtBak.Text.Trim();
                    gridData.Rows[i - 1].Cells[4].Value = txtMdf.Text.Trim();
                    gridData.Rows[i - 1].Cells[6].Value = txtLdf.Text.Trim();
                    gridData.Rows[i - 1].Cells[7].Value = Path.GetFileNameWithoutExtension(filesList[i - 1]);
                    gridData.Rows[i - 1].Cells[8].Value = "NO";

                    
                }

            }
        }

        /// <summary>
        /// Chooses the folder for data files. The chosen path plus a backslash goes into the hidden
        /// txtMdf box, and then every existing row's MDF cell (index 4) is set from txtMdf. The
        /// copy runs even when the dialog is cancelled, so rows then get txtMdf's current text,
        /// which is empty until a folder has been chosen. Rows added later by btnBak_Click also
        /// take txtMdf.
        /// </summary>
        private void radButton3_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog Carpeta = new FolderBrowserDialog();
            _rutaCacheMdf = @"C:\Program Files\Microsoft SQL Server";
            Carpeta.SelectedPath = _rutaCacheMdf;
            if (Carpeta.ShowDialog() == DialogResult.OK)
            {
                txtMdf.Text = Carpeta.SelectedPath + '\\';
                _rutaCacheMdf = txtMdf.Text;
            }

            // Uses the field i and indexes row i-1 for i from 1 to the row count, so every row is
            // covered.
            for (i = 1; i < gridData.Rows.Count + 1; i++)
            {
                gridData.Rows[i - 1].Cells[4].Value = txtMdf.Text.Trim();
            }
        }

        private void btnSqlV_Click(object sender, EventArgs e)
        {
            try
            {
                //conexión
                errorProvider1.Clear();
                // With AlwaysBlink the error icon keeps blinking until Clear removes it.
                errorProvider1.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
                if (txtServidor.Text.Length == 0)
                {
                    errorProvider1.SetError(txtServidor, "Debe insertar nombre del Servidor.");
                    txtServidor.Focus();
                    return;
                }
                // Under Windows authentication the user and password checks are skipped, and below
                // IntegratedSecurity takes their place in the connection string.
                if (!optWin.IsChecked && txtUser.Text.Length == 0)
                {
                    errorProvider1.SetError(txtUser, "Debe insertar Usuario SQL SERVER.");
                    txtUser.Focus();
                    return;
                }
                if (!optWin.IsChecked && txtPass.Text.Length == 0)
                {
                    errorProvider1.SetError(txtPass, "Debe insertar Password SQL SERVER.");
                    txtPass.Focus();
                    return;
                }


                var strConnString = new SqlConnectionStringBuilder();
                strConnString.DataSource = txtServidor.Text;
                strConnString.InitialCatalog = "master";
                if (!optWin.IsChecked)
                {
                    strConnString.UserID = txtUser.Text.Trim();
                    strConnString.Password = txtPass.Text.Trim();
                }
                else
                {
                    strConnString.IntegratedSecurity = true;
                }

                strConnString.ConnectTimeout = 1000;
                using (SqlConnection conn = new SqlConnection(strConnString.ConnectionString))
                {
                    conn.Open();
                    string sqlCommandText = "SELECT @@version";

                    SqlCommand command = new SqlCommand(sqlCommandText, conn);


                    SqlDataReader dr = command.ExecuteReader();

                    // @@version yields a single row, so one message box is shown.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            RadMessageBox.SetThemeName(this.ThemeName);
                            RadMessageBox.Show(dr.GetValue(0).ToString(), "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);
                        }
                    }
                    // Clearing errorProvider1 once the version has been shown removes any icon
                    // left from an earlier failed attempt.
                    conn.Close();
                    errorProvider1.Clear();

                }
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Works like the MDF button, but for log files. The chosen path plus a backslash goes into
        /// txtLdf, and every row's LDF cell (index 6) is then set from it, untrimmed, even when the
        /// dialog is cancelled.
        /// </summary>
        private void btnLdf_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog Carpeta = new FolderBrowserDialog();
            _rutaCacheLdf = @"C:\Program Files\Microsoft SQL Server";
            Carpeta.SelectedPath = _rutaCacheLdf;
            if (Carpeta.ShowDialog() == DialogResult.OK)
            {
                txtLdf.Text = Carpeta.SelectedPath + '\\';
                _rutaCacheLdf = txtMdf.Text;

            }

            for (i = 1; i < gridData.Rows.Count + 1; i++)
            {
                gridData.Rows[i - 1].Cells[6].Value = txtLdf.Text;
            }
        }

        /// <summary>
        /// Puts the form back to its starting state: the credentials and the three hidden folder
        /// boxes are cleared, SQL authentication is selected, all rows are removed, the placeholder
        /// returns to txtServidor and the asynchronous option is turned off.
        /// </summary>
        private void btnLimpiar_Click(object sender, EventArgs e)
        {
            txtUser.Clear();
            txtPass.Clear();
            txtLdf.Clear();
            txtMdf.Clear();
            txtBak.Clear();
            optSql.IsChecked = true;
            chkSuc.Checked = false;
            tbProgress.Text = "";
            gridData.Rows.Clear();
            // SelectedIndex -1 drops any bound selection before the placeholder text is written.
            txtServidor.SelectedIndex = -1;
            txtServidor.Text = "<Seleccione>";
            optAsincrono.Checked = false;

        }

        /// <summary>
        /// This runs the restore for the "Procesar" button. It requires user and password only
        /// under SQL authentication.
        /// </summary>
        private void radButton4_Click(object sender, EventArgs e)
        {

            try
            {
                bool _seleccionado = false;
                errorProvider1.Clear();
                // Here the placeholder counts as no server, unlike in btnSqlV_Click.
                if (txtServidor.Text.Length == 0 || txtServidor.Text == "<Seleccione>")
                {
                    errorProvider1.SetError(txtServidor, "Debe insertar nombre del Servidor.");
                    txtServidor.Focus();
                    return;
                }
                if (!optWin.IsChecked && txtUser.Text.Length == 0)
                {
                    errorProvider1.SetError(txtUser, "Debe insertar Usuario SQL SERVER.");
                    txtUser.Focus();
                    return;
                }
                if (!optWin.IsChecked && txtPass.Text.Length == 0)
                {
                    errorProvider1.SetError(txtPass, "Debe insertar Password SQL SERVER.");
                    txtPass.Focus();
                    return;
                }

                RadMessageBox.SetThemeName(this.ThemeName);
                DialogResult dlgResult = RadMessageBox.Show("Esta seguro de realizar el proceso?", "QUAROREN",
                                                 MessageBoxButtons.YesNo, RadMessageIcon.Question);
                // Answering No returns before any row is read, so the grid is left untouched.
                if (dlgResult == System.Windows.Forms.DialogResult.No) return;

                // The loop stops at the first row whose "Escoja" cell is 1. With an empty grid,
                // _seleccionado stays false and the user is asked to select a row.
                for (int i = 0; i <= gridData.Rows.Count - 1; i++)
                {
                    // Convert.ToInt32 turns a null cell into 0, so a row that was never ticked
                    // counts as not selected. Only 1 counts here, while ProcesoNormal and
                    // bw_DoWork process any non-zero value.
                    if (Convert.ToInt32(gridData.Rows[i].Cells["Escoja"].Value) == 1)
                    {
                        _seleccionado = true;
                        break;
                    }
                    else
                    {
                        _seleccionado = false;
                    }
                }
                if (_seleccionado == false)
                {
                    RadMessageBox.Show("Debe seleccionar al menos un registro.", "QUAROREN",
                                                     MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }

                // ProcesoAsincrono hands the work to a BackgroundWorker and returns at once.
                // ProcesoNormal runs every row on the UI thread and blocks the form until the last
                // row is done.
                if (optAsincrono.Checked)
                    ProcesoAsincrono();
                else
                    ProcesoNormal();
                
            }
            catch (Exception Ex)
            {
                // Per-row failures are caught inside the processing loops; any exception that
                // still escapes is logged here without a message to the user.
                Log.Fatal(Ex.Message);
            }
        }

        /// <summary>
        /// ProgressChanged fires when bw_DoWork calls ReportProgress as the work starts, so
        /// activar shows the busy indicators on the UI thread.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            activar();
        }

        /// <summary>
        /// Runs on the UI thread once bw_DoWork returns and hides the busy indicators in every
        /// branch. e.Error is set only by an exception that escapes bw_DoWork. Row failures are
        /// caught and shown there one at a time, so a run with failed rows still ends with "Proceso
        /// concluido". A cancelled run hides the indicators without any message.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                desactivar();
            }
            else if (e.Error != null)
            {
                desactivar();
                RadMessageBox.SetThemeName(this.ThemeName);
                RadMessageBox.Show("No pudo restaurar los .BAK", "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Error);

            }
            else
            {
                desactivar();
                RadMessageBox.SetThemeName(this.ThemeName);
                RadMessageBox.Show("Proceso concluido", "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }


        #region Funciones

        /// <summary>
        /// The message text is returned through the ref parameter. _statusConexion records the
        /// result for radButton1_Click. The connection opened here is closed at once, and no
        /// ConnectTimeout is set, so the provider default applies.
        /// </summary>
        public void probarCadenaConexion(ref string Mensaje, string servidor, string usuario, string password, string tipoCon)
        {
            var cadenaConexion = new SqlConnectionStringBuilder();
            cadenaConexion.DataSource = servidor;
            cadenaConexion.InitialCatalog = "master";
            // Only the exact text "WINDOWS" selects integrated security; any other tipoCon, null
            // included, uses the user and password given.
            if (tipoCon == "WINDOWS")
            {
                cadenaConexion.IntegratedSecurity = true;

            }
            else
            {
                cadenaConexion.UserID = usuario;
                cadenaConexion.Password = password;
            }

            var dataConexion = new SqlConnection(cadenaConexion.ConnectionString);
            try
            {
                // Opening the connection shows that the server is reachable and accepts the login.
                // Any failure becomes the fixed failure message, and the exception's details are
                // not shown.
                dataConexion.Open();
                dataConexion.Close();
                Mensaje = "Conectado satisfactoriamente!";
                _statusConexion = true;
            }
            catch (Exception Ex)
            {
                Mensaje = "Fallo de conexión!";
                _statusConexion = false;
            }
        }

        /// <summary>
        /// Binds txtServidor to the SQL Server instances that
        /// SmoApplication.EnumAvailableSqlServers finds. The false argument asks for instances
        /// across the network, not only local ones. Each entry shows the table's "Name" column.
        /// When nothing is found, or the enumeration throws, the list stays unbound and the
        /// exception is swallowed.
        /// </summary>
        void GetAllServer()
        {
            try
            {
                DataTable dataSources = SmoApplication.EnumAvailableSqlServers(false);
                if (dataSources.Rows.Count > 0)
                {
                    txtServidor.DataSource = dataSources;
                    txtServidor.DisplayMember = "Name";
                    txtServidor.SelectedValue = "Name";
                }
            }
            catch (Exception Ex)
            {

            }
        }

        /// <summary>
        /// Prepares a value for use between [ and ] in T-SQL by doubling every closing bracket, so
        /// the bracket cannot end the identifier early. A name Data]1 becomes Data]]1, and
        /// [Data]]1] then names Data]1. A null value becomes "" through Convert.ToString.
        /// </summary>
        private static string EscaparIdentificador(object valor)
        {
            return Convert.ToString(valor).Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' T-SQL string literal. D:\Data's\
        /// becomes D:\Data''s\, which SQL Server reads back as D:\Data's\. Null becomes "".
        /// </summary>
        private static string EscaparTexto(object valor)
        {
            return Convert.ToString(valor).Replace("'", "''");
        }

        /// <summary>
        /// Defines the nine grid columns in a fixed order, and every other method reaches cells by
        /// these positions: 0 Escoja, 1 BAK_BOT, 2 BAK folder, 3 MDF_BOT, 4 MDF folder, 5 LDF_BOT,
        /// 6 LDF folder, 7 nombrep (the database and backup file name), 8 Estatus1. Adding or
        /// reordering columns shifts these indexes and the nine-column snapshot in bw_DoWork. It
        /// must run after InitializeComponent and before any rows are added.
        /// </summary>
        private void cargarComandGrilla()
        {




            GridViewCheckBoxColumn dtBusqueda = new GridViewCheckBoxColumn();
            // Escoja holds an int 0 or 1 rather than a bool, and the Convert.ToInt32 checks and
            // the 0/1 writes elsewhere rely on that.
            dtBusqueda.DataType = typeof(int);
            dtBusqueda.Name = "Escoja";
            dtBusqueda.FieldName = "Escoja";
            dtBusqueda.HeaderText = "Escoja";
            dtBusqueda.Width = 60;
            dtBusqueda.AllowResize = false;
            this.gridData.MasterTemplate.Columns.Add(dtBusqueda);


            GridViewCommandColumn commandColumn = new GridViewCommandColumn();
            commandColumn.Name = "BAK_BOT";
            // With UseDefaultText false each command button shows its cell value rather than one
            // shared text. The three command columns are the folder buttons that gridData_Click
            // tells apart by column name.
            commandColumn.UseDefaultText = false;
            commandColumn.FieldName = "BAK_BOT";
            commandColumn.HeaderText = "";
            commandColumn.Width = 17;
            commandColumn.AllowResize = false;
            this.gridData.MasterTemplate.Columns.Add(commandColumn);


            GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn();
            gridViewTextBoxColumn.Name = "BAK";
            gridViewTextBoxColumn.HeaderText = "Ruta BAK";
            gridViewTextBoxColumn.FieldName = "BAK";
            gridViewTextBoxColumn.IsVisible = true;
            gridViewTextBoxColumn.Width = 200;
            gridViewTextBoxColumn.TextAlignment = ContentAlignment.BottomRight;
            this.gridData.MasterTemplate.Columns.Add(gridViewTextBoxColumn);

            GridViewCommandColumn commandColumn1 = new GridViewCommandColumn();
            commandColumn1.Name = "MDF_BOT";
            commandColumn1.UseDefaultText = false;
            commandColumn1.FieldName = "MDF_BOT";
            commandColumn1.HeaderText = "";
            commandColumn1.Width = 17;
            commandColumn1.AllowResize = false;
            this.gridData.MasterTemplate.Columns.Add(commandColumn1);




            GridViewTextBoxColumn gridViewTextBoxColumn1 = new GridViewTextBoxColumn();
            gridViewTextBoxColumn1.Name = "MDF";
            gridViewTextBoxColumn1.HeaderText = "Ruta MDF";
            gridViewTextBoxColumn1.FieldName = "MDF";
            gridViewTextBoxColumn1.IsVisible = true;
            gridViewTextBoxColumn1.Width = 200;
            gridViewTextBoxColumn1.TextAlignment = ContentAlignment.BottomRight;
            this.gridData.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);

            GridViewCommandColumn commandColumn2 = new GridViewCommandColumn();
            commandColumn2.Name = "LDF_BOT";
            commandColumn2.UseDefaultText = false;
            commandColumn2.FieldName = "LDF_BOT";
            commandColumn2.HeaderText = "";
            commandColumn2.Width = 17;
            commandColumn2.AllowResize = false;
            this.gridData.MasterTemplate.Columns.Add(commandColumn2);


            GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
            gridViewTextBoxColumn2.Name = "LDF";
            gridViewTextBoxColumn2.HeaderText = "Ruta LDF";
            gridViewTextBoxColumn2.FieldName = "LDF";
            gridViewTextBoxColumn2.IsVisible = true;
            gridViewTextBoxColumn2.Width = 200;
            gridViewTextBoxColumn2.TextAlignment = ContentAlignment.BottomRight;
            this.gridData.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);



            GridViewTextBoxColumn gridViewTextBoxColumn3 = new GridViewTextBoxColumn();
            gridViewTextBoxColumn3.Name = "nombrep";
            gridViewTextBoxColumn3.HeaderText = "Base Dato(s)";
            gridViewTextBoxColumn3.FieldName = "nombrep";
            gridViewTextBoxColumn3.IsVisible = true;
            gridViewTextBoxColumn3.Width = 200;
            gridViewTextBoxColumn3.TextAlignment = ContentAlignment.BottomLeft;
            this.gridData.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);



            GridViewTextBoxColumn gridViewTextBoxColumn4 = new GridViewTextBoxColumn();
            gridViewTextBoxColumn4.Name = "Estatus1";
            gridViewTextBoxColumn4.HeaderText = "Estatus";
            gridViewTextBoxColumn4.FieldName = "Estatus1";
            gridViewTextBoxColumn4.IsVisible = true;
            gridViewTextBoxColumn4.Width = 70;
            gridViewTextBoxColumn4.TextAlignment = ContentAlignment.BottomLeft;
            this.gridData.MasterTemplate.Columns.Add(gridViewTextBoxColumn4);



            // The grid has no rows at this point, so this loop does nothing. Rows get their values
            // in btnBak_Click.
            for (int i = 0; i < gridData.Rows.Count; i++)
            {
                gridData.Rows[i].Cells[0].Value = 0;
                gridData.Rows[i].Cells[1].Value = "...";
                gridData.Rows[i].Cells[2].Value = " ";
                gridData.Rows[i].Cells[3].Value = "...";
                gridData.Rows[i].Cells[4].Value = " ";
                gridData.Rows[i].Cells[5].Value = "...";
                gridData.Rows[i].Cells[6].Value = " ";
                gridData.Rows[i].Cells[7].Value = " ";
                gridData.Rows[i].Cells[8].Value = "NO";

            }
        }

        /// <summary>
        /// The designer wires this handler and RowValidated below; both are empty, so validation
        /// never rejects a row.
        /// </summary>
        private void gridData_RowValidating(object sender, RowValidatingEventArgs e)
        {

        }

        private void gridData_RowValidated(object sender, RowValidatedEventArgs e)
        {

        }

        #endregion


        #region Proceso restaurador

        /// <summary>
        /// Shows the two database images, the loading animation and the "Procesando" label, all
        /// hidden in the designer; desactivar hides the same four controls. Both touch controls, so
        /// they must run on the UI thread, which is why bw_DoWork reaches them only through
        /// ReportProgress or Invoke.
        /// </summary>
        void activar()
        {
            pictureBox1.Visible = true;
            pictureBox3.Visible = true;
            pictureBox2.Visible = true;
            radLabel2.Visible = true;

        }
        void desactivar()
        {
            pictureBox1.Visible = false;
            pictureBox3.Visible = false;
            pictureBox2.Visible = false;
            radLabel2.Visible = false;

        }

        /// <summary>
        /// bw_DoWork runs on a worker thread, so it touches grid cells, text boxes, errorProvider1
        /// and message boxes only through Invoke, on the UI thread. Its body matches ProcesoNormal
        /// except for the final message, which comes from bw_RunWorkerCompleted instead.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // ReportProgress(0) raises ProgressChanged on the UI thread, and this call is allowed
            // only because ProcesoAsincrono sets WorkerReportsProgress.
            worker.ReportProgress(0);
            // Declared once for the whole run, but on every path that reaches its test the table
            // count resets it first, so one row's value never carries over to the next.
            bool _existe = false;
            // The controls belong to the UI thread, so the worker takes their values there through
            // Invoke before it starts, and hands each row's result and error back the same way.
            string servidor = null, usuario = null, clave = null;
            bool windows = false;
            // celdas holds every row's nine cells as they were when the run started. Edits to the
            // grid during the run do not change which rows are processed or which paths they use.
            object[,] celdas = null;
            Invoke((MethodInvoker)delegate
            {
                errorProvider1.Clear();
                errorProvider1.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
                servidor = txtServidor.Text;
                usuario = txtUser.Text;
                clave = txtPass.Text;
                windows = optWin.IsChecked;
                celdas = new object[gridData.Rows.Count, 9];
                for (int fila = 0; fila < gridData.Rows.Count; fila++)
                    for (int columna = 0; columna < 9; columna++)
                        celdas[fila, columna] = gridData.Rows[fila].Cells[columna].Value;
            });
            // These checks repeat the ones in radButton4_Click. When one fails the error icon is
            // set and no row is processed, yet the worker ends without an error, so
            // bw_RunWorkerCompleted still shows "Proceso concluido".
            if (servidor.Length == 0)
            {
                Invoke((MethodInvoker)delegate { errorProvider1.SetError(txtServidor, "Debe insertar nombre del Servidor."); txtServidor.Focus(); });
            }
            else if (!windows && usuario.Length == 0)
            {
                Invoke((MethodInvoker)delegate { errorProvider1.SetError(txtUser, "Debe insertar Usuario SQL SERVER."); txtUser.Focus(); });
            }
            else if (!windows && clave.Length == 0)
            {
                Invoke((MethodInvoker)delegate { errorProvider1.SetError(txtPass, "Debe insertar Password SQL SERVER."); txtPass.Focus(); });
            }
            else
            {




                // Cancellation is checked only here, once before the loop; a cancel requested
                // later does not stop the rows.
                if (worker.CancellationPending)
                {
                    // desactivar touches controls, so it goes through Invoke to run on the UI
                    // thread.
                    Invoke((MethodInvoker)desactivar);
                }
                else
                {
                    for (int i = 0; i < celdas.GetLength(0); i++)
                    {
                        // Any non-zero Escoja value selects the row; null converts to 0 and is
                        // skipped.
                        if (Convert.ToInt32(celdas[i, 0]) != 0)
                        {
                            if (celdas[i, 2] == "")
                            {
                                // A row without a folder is skipped and keeps "NO"; the
                                // other rows are still processed.
                                continue;
                            }
                            if (celdas[i, 4] == "")
                            {
                                continue;
                            }
                            if (celdas[i, 6] == "")
                            {
                                continue;
                            }

                            try
                            {

                                // FILELISTONLY only reads the list of files stored in the backup
                                // and changes nothing. A missing or unreadable file throws here,
                                // before any database is created, and the row's catch reports it.
                                string sqlFileList = "RESTORE FILELISTONLY FROM DISK = @ruta";
                                var strConnFileList = new SqlConnectionStringBuilder();
                                strConnFileList.DataSource = servidor;
                                strConnFileList.InitialCatalog = "master";
                                if (!windows)
                                {
                                    strConnFileList.UserID = usuario.Trim();
                                    strConnFileList.Password = clave.Trim();
                                }
                                else
                                {
                                    strConnFileList.IntegratedSecurity = true;
                                }
                                strConnFileList.ConnectTimeout = 1000;
                                using (SqlConnection connexionSql = new SqlConnection(strConnFileList.ConnectionString))
                                {
                                    int fila = 0;
                                    connexionSql.Open();
                                    SqlCommand command = new SqlCommand(sqlFileList, connexionSql);
                                    // Example: folder "C:\Bk\" and name "Ventas" give @ruta =
                                    // "C:\Bk\Ventas.BAK". The server process opens this path, so
                                    // it must be readable from the server's side.
                                    command.Parameters.AddWithValue("@ruta", Convert.ToString(celdas[i, 2]) + Convert.ToString(celdas[i, 7]) + ".BAK");
                                    SqlDataReader dr = command.ExecuteReader();
                                    string[] ArrayValor = new string[2];
                                    while (dr.Read())
                                    {

                                        ArrayValor[fila] = dr.GetValue(0).ToString();
                                        fila++;
                                    }
                                    // A second builder is used because its InitialCatalog is later
                                    // switched to the target database, while strConnFileList stays
                                    // on master.
                                    var strConnString = new SqlConnectionStringBuilder();
                                    strConnString.DataSource = servidor;
                                    strConnString.InitialCatalog = "master";
                                    if (windows)
                                    {
                                        strConnString.IntegratedSecurity = true;
                                    }
                                    else
                                    {
                                        strConnString.UserID = usuario.Trim();
                                        strConnString.Password = clave.Trim();
                                    }

                                    strConnFileList.ConnectTimeout = 100;


                                    using (SqlConnection conn = new SqlConnection(strConnString.ConnectionString))
                                    {
                                        conn.Open();
                                        // The existence test uses the @nombre parameter, but
                                        // database and file names in CREATE DATABASE must be
                                        // literal text, so those parts are built from the escaped
                                        // cell values.
                                        string sqlCommand = "If not exists(select * from sys.databases where name = @nombre"
                                                    + " )"
                                                    + "CREATE DATABASE [" + EscaparIdentificador(celdas[i, 7]) + "] ON PRIMARY (NAME = [" + EscaparIdentificador(celdas[i, 7]) + "_Data], FILENAME = '"
                                                    + EscaparTexto(celdas[i, 4])
                                                          + EscaparTexto(celdas[i, 7]) + ".mdf', SIZE = 5MB, MAXSIZE = 10MB, FILEGROWTH = 10%)" +
                                                          " LOG ON (NAME =[" + EscaparIdentificador(celdas[i, 7]) + "_Log], FILENAME = '" +
                                                          EscaparTexto(celdas[i, 6]) + EscaparTexto(celdas[i, 7]) + ".ldf', SIZE = 5MB,MAXSIZE = 7MB, FILEGROWTH = 10%)";

                                        SqlCommand cmd = new SqlCommand(sqlCommand, conn);
                                        cmd.Parameters.AddWithValue("@nombre", Convert.ToString(celdas[i, 7]));
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                        // Switching InitialCatalog to the new database makes the
                                        // count below read that database's own tables.
                                        strConnString.InitialCatalog = Convert.ToString(celdas[i, 7]);
                                        strConnString.Pooling = false;
                                        using (SqlConnection connVerifican = new SqlConnection(strConnString.ConnectionString))
                                        {
                                            connVerifican.Open();
                                            string sqlCommandLast = "SELECT COUNT(TABLE_NAME) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalogo";
                                            SqlCommand command2 = new SqlCommand(sqlCommandLast, connVerifican);
                                            command2.Parameters.AddWithValue("@catalogo", Convert.ToString(celdas[i, 7]));
                                            SqlDataReader dr2 = command2.ExecuteReader();

                                            if (dr2.HasRows)
                                            {
                                                while (dr2.Read())
                                                {
                                                    if (dr2.GetValue(0).ToString() != "0")
                                                        _existe = true;
                                                    else
                                                        _existe = false;
                                                }
                                            }
                                            else
                                                _existe = false;
                                            connVerifican.Close();
                                        }

                                        // Only a database without tables is restored; one that
                                        // already has tables is left as it is.
                                        if (_existe == false)
                                        {
                                            // frmBak.conn names the static SMO connection field;
                                            // inside this using block the plain name conn refers
                                            // to the SqlConnection declared above.
                                            frmBak.conn = new ServerConnection();
                                            frmBak.conn.ServerInstance = servidor.Trim();
                                            srv = new Server(frmBak.conn);
                                            srv.ConnectionContext.LoginSecure = windows;
                                            srv.ConnectionContext.Login = usuario.Trim();
                                            srv.ConnectionContext.Password = clave.Trim();

                                            try
                                            {
                                                var restore = new Restore();
                                                string nombre = celdas[i, 2].ToString() + celdas[i, 7].ToString() + ".bak";
                                                restore.Devices.AddDevice(nombre, DeviceType.File);

                                                RelocateFile loDataFile;
                                                RelocateFile loLogFile;
                                                loDataFile = new RelocateFile();
                                                // ReadFileList reads the backup's file list on the
                                                // server. Row 0 is taken as the data file and row 1
                                                // as the log file, and each is relocated onto the
                                                // physical file of the database created above, so
                                                // the restore writes into those files.
                                                loDataFile.LogicalFileName = restore.ReadFileList(srv).Rows[0][0].ToString();
                                                loDataFile.PhysicalFileName = srv.Databases[celdas[i, 7].ToString()].FileGroups[0].Files[0].FileName;


                                                loLogFile = new RelocateFile();
                                                loLogFile.LogicalFileName = restore.ReadFileList(srv).Rows[1][0].ToString();
                                                loLogFile.PhysicalFileName = srv.Databases[celdas[i, 7].ToString()].LogFiles[0].FileName;

                                                restore.RelocateFiles.Add(loDataFile);
                                                restore.RelocateFiles.Add(loLogFile);

                                                restore.Database = celdas[i, 7].ToString();
                                                restore.NoRecovery = false;
                                                restore.ReplaceDatabase = true;
                                                // ReplaceDatabase lets the restore overwrite the
                                                // existing database of the same name, and NoRecovery
                                                // false leaves it recovered and ready for use
                                                // afterwards.
                                                restore.SqlRestore(srv);

                                            }
                                            catch (SmoException ex)
                                            {
                                                // SMO errors are rethrown with the same message and
                                                // inner exception and reach the row's catch. The
                                                // finally block disconnects the SMO connection
                                                // whether the restore worked or not.
                                                throw new SmoException(ex.Message, ex.InnerException);
                                            }
                                            finally
                                            {
                                                frmBak.conn.Disconnect();
                                            }
                                        }

                                        // Invoke blocks until the UI thread has run the delegate,
                                        // so the captured loop variable i still holds this row's
                                        // index when the status is written. This line is reached
                                        // whether or not a restore ran.
                                        Invoke((MethodInvoker)delegate { gridData.Rows[i].Cells[8].Value = "SI"; });

                                    }
                                    connexionSql.Close();
                                }



                            }
                            catch (Exception Ex)
                            {

                                // The message box, shown through Invoke, blocks the worker until
                                // the user closes it, so failures appear one at a time before the
                                // next row starts. Unlike ProcesoNormal, this path does not log
                                // the error.
                                Invoke((MethodInvoker)delegate { MessageBox.Show(Ex.Message); });
                            }
                        }

                    }
                }





            }


        }

        /// <summary>
        /// Restores every ticked row on the UI thread, so the form does not respond until the loop
        /// ends. Each row goes through these steps: read the backup's file list, create the
        /// database with files in the row's MDF and LDF folders if the name is new, count its
        /// tables, restore over it when it has none, and mark it "SI". A failure in any step is
        /// shown and logged, the row keeps its previous status, and the loop goes on with the next
        /// row.
        /// </summary>
        private void ProcesoNormal()
        {
            bool _existe = false;
            errorProvider1.Clear();
            errorProvider1.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            if (txtServidor.Text.Length == 0)
            {
                errorProvider1.SetError(txtServidor, "Debe insertar nombre del Servidor.");
                txtServidor.Focus();
            }
            else if (!optWin.IsChecked && txtUser.Text.Length == 0)
            {
                errorProvider1.SetError(txtUser, "Debe insertar Usuario SQL SERVER.");
                txtUser.Focus();
            }
            else if (!optWin.IsChecked && txtPass.Text.Length == 0)
            {
                errorProvider1.SetError(txtPass, "Debe insertar Password SQL SERVER.");
                txtPass.Focus();
            }
            else
            {
                for (i = 0; i < gridData.Rows.Count; i++)
                {
                    // Null cells convert to 0, so rows never ticked are skipped.
                    if (Convert.ToInt32(gridData.Rows[i].Cells[0].Value) != 0)
                    {
                        // These checks compare object references with "", so a cell holding a
                        // non-interned empty string does not match. When a check does match, only
                        // that row is skipped and keeps "NO"; the loop goes on to the next row.
                        if (gridData.Rows[i].Cells[2].Value == "")
                        {
                            continue;
                        }
                        if (gridData.Rows[i].Cells[4].Value == "")
                        {
                            continue;
                        }
                        if (gridData.Rows[i].Cells[6].Value == "")
                        {
                            continue;
                        }

                        try
                        {

                            string sqlFileList = "RESTORE FILELISTONLY FROM DISK = @ruta";
                            var strConnFileList = new SqlConnectionStringBuilder();
                            strConnFileList.DataSource = txtServidor.Text;
                            strConnFileList.InitialCatalog = "master";
                            if (!optWin.IsChecked)
                            {
                                strConnFileList.UserID = txtUser.Text.Trim();
                                strConnFileList.Password = txtPass.Text.Trim();
                            }
                            else
                            {
                                strConnFileList.IntegratedSecurity = true;
                            }
                            // ConnectTimeout is in seconds, so a server that does not answer can
                            // hold this loop, and with it the UI, for up to 1000 seconds per row.
                            strConnFileList.ConnectTimeout = 1000;
                            using (SqlConnection connexionSql = new SqlConnection(strConnFileList.ConnectionString))
                            {
                                int fila = 0;
                                connexionSql.Open();
                                SqlCommand command = new SqlCommand(sqlFileList, connexionSql);
                                // The path is built as BAK folder + name + ".BAK". The folder cell
                                // gets a trailing backslash in btnBak_Click, and the name is the
                                // file name without its extension, so this rebuilds the path of
                                // the file that was listed.
                                command.Parameters.AddWithValue("@ruta", Convert.ToString(gridData.Rows[i].Cells[2].Value) + Convert.ToString(gridData.Rows[i].Cells[7].Value) + ".BAK");
                                SqlDataReader dr = command.ExecuteReader();
                                // The loop keeps the first column of each FILELISTONLY row, the
                                // logical file name, in a two-slot array. A backup that lists a
                                // third file makes the third write throw, and the row's catch
                                // reports it.
                                string[] ArrayValor = new string[2];
                                while (dr.Read())
                                {

                                    ArrayValor[fila] = dr.GetValue(0).ToString();
                                    fila++;
                                }
                                var strConnString = new SqlConnectionStringBuilder();
                                strConnString.DataSource = txtServidor.Text;
                                strConnString.InitialCatalog = "master";
                                if (optWin.IsChecked)
                                {
                                    strConnString.IntegratedSecurity = true;
                                }
                                else
                                {
                                    strConnString.UserID = txtUser.Text.Trim();
                                    strConnString.Password = txtPass.Text.Trim();
                                }

                                strConnFileList.ConnectTimeout = 100;


                                using (SqlConnection conn = new SqlConnection(strConnString.ConnectionString))
                                {
                                    conn.Open();
                                    // Example: name Ventas, MDF folder D:\Data\ and LDF folder
                                    // E:\Log\ create [Ventas] with a data file Ventas_Data at
                                    // D:\Data\Ventas.mdf and a log Ventas_Log at
                                    // E:\Log\Ventas.ldf. When sys.databases already holds that
                                    // name, the batch creates nothing.
                                    string sqlCommand = "If not exists(select * from sys.databases where name = @nombre"
                                                + " )"
                                                + "CREATE DATABASE [" + EscaparIdentificador(gridData.Rows[i].Cells[7].Value) + "] ON PRIMARY (NAME = [" + EscaparIdentificador(gridData.Rows[i].Cells[7].Value) + "_Data], FILENAME = '"
                                                + EscaparTexto(gridData.Rows[i].Cells[4].Value)
                                                      + EscaparTexto(gridData.Rows[i].Cells[7].Value) + ".mdf', SIZE = 5MB, MAXSIZE = 10MB, FILEGROWTH = 10%)" +
                                                      " LOG ON (NAME =[" + EscaparIdentificador(gridData.Rows[i].Cells[7].Value) + "_Log], FILENAME = '" +
                                                            EscaparTexto(gridData.Rows[i].Cells[6].Value) + EscaparTexto(gridData.Rows[i].Cells[7].Value) + ".ldf', SIZE = 5MB,MAXSIZE = 7MB, FILEGROWTH = 10%)";

                                    SqlCommand cmd = new SqlCommand(sqlCommand, conn);
                                    cmd.Parameters.AddWithValue("@nombre", Convert.ToString(gridData.Rows[i].Cells[7].Value));
                                    cmd.ExecuteNonQuery();
                                    conn.Close();
                                    strConnString.InitialCatalog = Convert.ToString(gridData.Rows[i].Cells[7].Value);
                                    strConnString.Pooling = false;
                                    using (SqlConnection connVerifican = new SqlConnection(strConnString.ConnectionString))
                                    {
                                        connVerifican.Open();
                                        // INFORMATION_SCHEMA.TABLES is read while connected to
                                        // the target database, so the count is that database's
                                        // tables. The count tells whether the restore step runs.
                                        // Pooling is off, so Close ends this session and it does
                                        // not keep the database in use for the restore below.
                                        string sqlCommandLast = "SELECT COUNT(TABLE_NAME) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = @catalogo";
                                        SqlCommand command2 = new SqlCommand(sqlCommandLast, connVerifican);
                                        command2.Parameters.AddWithValue("@catalogo", Convert.ToString(gridData.Rows[i].Cells[7].Value));
                                        SqlDataReader dr2 = command2.ExecuteReader();
                                        if (dr2.HasRows)
                                        {
                                            while (dr2.Read())
                                            {
                                                if (dr2.GetValue(0).ToString() != "0")
                                                    _existe = true;
                                                else
                                                    _existe = false;
                                            }
                                        }
                                        else
                                            _existe = false;
                                        connVerifican.Close();
                                    }

                                    // A database that already has tables skips the restore, but
                                    // the row is still marked "SI" below.
                                    if (_existe == false)
                                    {
                                        frmBak.conn = new ServerConnection();
                                        frmBak.conn.ServerInstance = txtServidor.Text.Trim();
                                        srv = new Server(frmBak.conn);
                                        // The SMO connection follows optWin like the ADO.NET
                                        // connections above: Windows authentication, or SQL login
                                        // with the typed user and password.
                                        srv.ConnectionContext.LoginSecure = optWin.IsChecked;
                                        srv.ConnectionContext.Login = txtUser.Text.Trim();
                                        srv.ConnectionContext.Password = txtPass.Text.Trim();

                                        try
                                        {
                                            var restore = new Restore();
                                            string nombre = gridData.Rows[i].Cells[2].Value.ToString() + gridData.Rows[i].Cells[7].Value.ToString() + ".bak";
                                            restore.Devices.AddDevice(nombre, DeviceType.File);

                                            RelocateFile loDataFile;
                                            RelocateFile loLogFile;


                                            loDataFile = new RelocateFile();
                                            // ReadFileList runs twice, and each call reads the
                                            // backup's list on the server again. PhysicalFileName
                                            // comes from SMO's view of the database created above,
                                            // so with the example folders the data is restored to
                                            // D:\Data\Ventas.mdf and the log to E:\Log\Ventas.ldf.
                                            loDataFile.LogicalFileName = restore.ReadFileList(srv).Rows[0][0].ToString();
                                            loDataFile.PhysicalFileName = srv.Databases[gridData.Rows[i].Cells[7].Value.ToString()].FileGroups[0].Files[0].FileName;


                                            loLogFile = new RelocateFile();
                                            loLogFile.LogicalFileName = restore.ReadFileList(srv).Rows[1][0].ToString();
                                            loLogFile.PhysicalFileName = srv.Databases[gridData.Rows[i].Cells[7].Value.ToString()].LogFiles[0].FileName;

                                            restore.RelocateFiles.Add(loDataFile);
                                            restore.RelocateFiles.Add(loLogFile);

                                            restore.Database = gridData.Rows[i].Cells[7].Value.ToString();
                                            restore.NoRecovery = false;
                                            restore.ReplaceDatabase = true;
                                            restore.SqlRestore(srv);

                                        }
                                        catch (SmoException ex)
                                        {
                                            throw new SmoException(ex.Message, ex.InnerException);
                                        }
                                        finally
                                        {
                                            frmBak.conn.Disconnect();
                                        }
                                    }

                                    // Written after the create and count steps whether or not a
                                    // restore ran; RowFormatting then paints the row green-yellow.
                                    gridData.Rows[i].Cells[8].Value = "SI";

                                }
                                connexionSql.Close();
                            }
                            


                        }
                        catch (Exception Ex)
                        {

                            // Each failed row shows a modal message and is then logged as Error,
                            // and the loop moves on to the next row.
                            MessageBox.Show(Ex.Message);
                            Log.Error(Ex.Message);
                        }
                    }
                }
                // desactivar hides indicators that this path never shows; the completion message
                // appears once, after the last row.
                desactivar();
                RadMessageBox.SetThemeName(this.ThemeName);
                RadMessageBox.Show("Proceso concluido", "QUAROREN", MessageBoxButtons.OK, RadMessageIcon.Info);
            }

        }

        /// <summary>
        /// Starts bw_DoWork on a background thread. Progress reporting is turned on so bw_DoWork
        /// can reach activar through ReportProgress, and cancellation support so CancelAsync can be
        /// called. bw_RunWorkerCompleted hides the indicators and reports the outcome.
        /// </summary>
        private void ProcesoAsincrono()
        {
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);


            if (bw.IsBusy)
            {
                bw.CancelAsync();
                bw.Dispose();
            }
            if (!bw.IsBusy)
            {
                // RunWorkerAsync returns at once, so the click handler ends while the rows are
                // processed in the background.
                bw.RunWorkerAsync();
            }
        }
       

        #endregion

        /// <summary>
        /// The designer wires this to page changes; the body is empty, so switching pages runs no
        /// code.
        /// </summary>
        private void radPageView1_SelectedPageChanged(object sender, EventArgs e)
        {
        }





    }
}
