namespace WindowsFormsApplication1
{
    partial class frmBak
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBak));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewPage1 = new Telerik.WinControls.UI.RadPageViewPage();
            this.optAsincrono = new System.Windows.Forms.CheckBox();
            this.tbProgress = new Telerik.WinControls.UI.RadLabel();
            this.radButton4 = new Telerik.WinControls.UI.RadButton();
            this.btnLimpiar = new Telerik.WinControls.UI.RadButton();
            this.btnSqlV = new Telerik.WinControls.UI.RadButton();
            this.btnLdf = new Telerik.WinControls.UI.RadButton();
            this.radButton3 = new Telerik.WinControls.UI.RadButton();
            this.btnBak = new Telerik.WinControls.UI.RadButton();
            this.optWin = new Telerik.WinControls.UI.RadRadioButton();
            this.txtServidor = new Telerik.WinControls.UI.RadDropDownList();
            this.optSql = new Telerik.WinControls.UI.RadRadioButton();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.txtPass = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtUser = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.gridData = new Telerik.WinControls.UI.RadGridView();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.txtBak = new Telerik.WinControls.UI.RadTextBox();
            this.txtMdf = new Telerik.WinControls.UI.RadTextBox();
            this.txtLdf = new Telerik.WinControls.UI.RadTextBox();
            this.chkSuc = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.telerikMetroTheme1 = new Telerik.WinControls.Themes.TelerikMetroTheme();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            this.radPageViewPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLimpiar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSqlV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSql)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLdf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // radPageView1
            // 
            this.radPageView1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPageView1.Controls.Add(this.radPageViewPage1);
            this.radPageView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radPageView1.Location = new System.Drawing.Point(2, 12);
            this.radPageView1.Name = "radPageView1";
            this.radPageView1.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 12, 400, 300);
            this.radPageView1.SelectedPage = this.radPageViewPage1;
            this.radPageView1.Size = new System.Drawing.Size(1019, 626);
            this.radPageView1.TabIndex = 154;
            this.radPageView1.ThemeName = "TelerikMetro";
            this.radPageView1.SelectedPageChanged += new System.EventHandler(this.radPageView1_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.Scroll;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ShowItemCloseButton = false;
            // 
            // radPageViewPage1
            // 
            this.radPageViewPage1.Controls.Add(this.optAsincrono);
            this.radPageViewPage1.Controls.Add(this.tbProgress);
            this.radPageViewPage1.Controls.Add(this.radButton4);
            this.radPageViewPage1.Controls.Add(this.btnLimpiar);
            this.radPageViewPage1.Controls.Add(this.btnSqlV);
            this.radPageViewPage1.Controls.Add(this.btnLdf);
            this.radPageViewPage1.Controls.Add(this.radButton3);
            this.radPageViewPage1.Controls.Add(this.btnBak);
            this.radPageViewPage1.Controls.Add(this.optWin);
            this.radPageViewPage1.Controls.Add(this.txtServidor);
            this.radPageViewPage1.Controls.Add(this.optSql);
            this.radPageViewPage1.Controls.Add(this.radLabel4);
            this.radPageViewPage1.Controls.Add(this.txtPass);
            this.radPageViewPage1.Controls.Add(this.radLabel1);
            this.radPageViewPage1.Controls.Add(this.txtUser);
            this.radPageViewPage1.Controls.Add(this.radLabel3);
            this.radPageViewPage1.Controls.Add(this.gridData);
            this.radPageViewPage1.Controls.Add(this.radButton1);
            this.radPageViewPage1.Controls.Add(this.txtBak);
            this.radPageViewPage1.Controls.Add(this.txtMdf);
            this.radPageViewPage1.Controls.Add(this.txtLdf);
            this.radPageViewPage1.Controls.Add(this.chkSuc);
            this.radPageViewPage1.Controls.Add(this.radLabel2);
            this.radPageViewPage1.Controls.Add(this.pictureBox3);
            this.radPageViewPage1.Controls.Add(this.pictureBox2);
            this.radPageViewPage1.Controls.Add(this.pictureBox1);
            this.radPageViewPage1.ItemSize = new System.Drawing.SizeF(62F, 22F);
            this.radPageViewPage1.Location = new System.Drawing.Point(5, 28);
            this.radPageViewPage1.Name = "radPageViewPage1";
            this.radPageViewPage1.Size = new System.Drawing.Size(1009, 593);
            this.radPageViewPage1.Text = "Restaurar";
            // 
            // optAsincrono
            // 
            this.optAsincrono.AutoSize = true;
            this.optAsincrono.Location = new System.Drawing.Point(933, 11);
            this.optAsincrono.Name = "optAsincrono";
            this.optAsincrono.Size = new System.Drawing.Size(72, 17);
            this.optAsincrono.TabIndex = 185;
            this.optAsincrono.Text = "Asincrono";
            this.optAsincrono.UseVisualStyleBackColor = true;
            // 
            // tbProgress
            // 
            this.tbProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbProgress.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbProgress.ForeColor = System.Drawing.Color.Orange;
            this.tbProgress.Location = new System.Drawing.Point(281, 40);
            this.tbProgress.Name = "tbProgress";
            this.tbProgress.RootElement.ControlBounds = new System.Drawing.Rectangle(281, 40, 100, 18);
            this.tbProgress.Size = new System.Drawing.Size(31, 19);
            this.tbProgress.TabIndex = 168;
            this.tbProgress.Text = "XXX";
            this.tbProgress.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // radButton4
            // 
            this.radButton4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radButton4.Location = new System.Drawing.Point(538, 115);
            this.radButton4.Name = "radButton4";
            this.radButton4.RootElement.ControlBounds = new System.Drawing.Rectangle(538, 115, 110, 24);
            this.radButton4.Size = new System.Drawing.Size(65, 29);
            this.radButton4.TabIndex = 184;
            this.radButton4.Text = "Procesar";
            this.radButton4.ThemeName = "TelerikMetroBlue";
            this.radButton4.Click += new System.EventHandler(this.radButton4_Click);
            // 
            // btnLimpiar
            // 
            this.btnLimpiar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnLimpiar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLimpiar.Location = new System.Drawing.Point(609, 115);
            this.btnLimpiar.Name = "btnLimpiar";
            this.btnLimpiar.RootElement.ControlBounds = new System.Drawing.Rectangle(609, 115, 110, 24);
            this.btnLimpiar.Size = new System.Drawing.Size(65, 29);
            this.btnLimpiar.TabIndex = 183;
            this.btnLimpiar.Text = "Limpiar";
            this.btnLimpiar.ThemeName = "TelerikMetroBlue";
            this.btnLimpiar.Click += new System.EventHandler(this.btnLimpiar_Click);
            // 
            // btnSqlV
            // 
            this.btnSqlV.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSqlV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSqlV.Location = new System.Drawing.Point(941, 115);
            this.btnSqlV.Name = "btnSqlV";
            this.btnSqlV.RootElement.ControlBounds = new System.Drawing.Rectangle(941, 115, 110, 24);
            this.btnSqlV.Size = new System.Drawing.Size(65, 29);
            this.btnSqlV.TabIndex = 182;
            this.btnSqlV.Text = "SQL Ver.";
            this.btnSqlV.ThemeName = "TelerikMetroBlue";
            this.btnSqlV.Click += new System.EventHandler(this.btnSqlV_Click);
            // 
            // btnLdf
            // 
            this.btnLdf.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnLdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLdf.Location = new System.Drawing.Point(437, 115);
            this.btnLdf.Name = "btnLdf";
            this.btnLdf.RootElement.ControlBounds = new System.Drawing.Rectangle(437, 115, 110, 24);
            this.btnLdf.Size = new System.Drawing.Size(65, 29);
            this.btnLdf.TabIndex = 181;
            this.btnLdf.Text = "LDF";
            this.btnLdf.ThemeName = "TelerikMetroBlue";
            this.btnLdf.Click += new System.EventHandler(this.btnLdf_Click);
            // 
            // radButton3
            // 
            this.radButton3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radButton3.Location = new System.Drawing.Point(366, 115);
            this.radButton3.Name = "radButton3";
            this.radButton3.RootElement.ControlBounds = new System.Drawing.Rectangle(366, 115, 110, 24);
            this.radButton3.Size = new System.Drawing.Size(65, 29);
            this.radButton3.TabIndex = 180;
            this.radButton3.Text = "MDF";
            this.radButton3.ThemeName = "TelerikMetroBlue";
            this.radButton3.Click += new System.EventHandler(this.radButton3_Click);
            // 
            // btnBak
            // 
            this.btnBak.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnBak.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBak.Location = new System.Drawing.Point(295, 115);
            this.btnBak.Name = "btnBak";
            this.btnBak.RootElement.ControlBounds = new System.Drawing.Rectangle(295, 115, 110, 24);
            this.btnBak.Size = new System.Drawing.Size(65, 29);
            this.btnBak.TabIndex = 179;
            this.btnBak.Text = "BAK";
            this.btnBak.ThemeName = "TelerikMetroBlue";
            this.btnBak.Click += new System.EventHandler(this.btnBak_Click);
            // 
            // optWin
            // 
            this.optWin.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.optWin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optWin.ForeColor = System.Drawing.Color.Black;
            this.optWin.Location = new System.Drawing.Point(4, 95);
            this.optWin.Name = "optWin";
            this.optWin.RootElement.ControlBounds = new System.Drawing.Rectangle(4, 95, 110, 18);
            this.optWin.RootElement.StretchHorizontally = true;
            this.optWin.RootElement.StretchVertically = true;
            this.optWin.Size = new System.Drawing.Size(138, 18);
            this.optWin.TabIndex = 3;
            this.optWin.Text = "Autenticación Windows";
            this.optWin.Click += new System.EventHandler(this.optWin_Click);
            // 
            // txtServidor
            // 
            this.txtServidor.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtServidor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtServidor.Location = new System.Drawing.Point(105, 11);
            this.txtServidor.Name = "txtServidor";
            this.txtServidor.RootElement.ControlBounds = new System.Drawing.Rectangle(105, 11, 125, 20);
            this.txtServidor.RootElement.StretchVertically = true;
            this.txtServidor.Size = new System.Drawing.Size(279, 22);
            this.txtServidor.TabIndex = 0;
            this.txtServidor.ThemeName = "TelerikMetroBlue";
            // 
            // optSql
            // 
            this.optSql.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.optSql.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optSql.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optSql.ForeColor = System.Drawing.Color.Black;
            this.optSql.Location = new System.Drawing.Point(148, 95);
            this.optSql.Name = "optSql";
            this.optSql.RootElement.ControlBounds = new System.Drawing.Rectangle(148, 95, 110, 18);
            this.optSql.RootElement.StretchHorizontally = true;
            this.optSql.RootElement.StretchVertically = true;
            this.optSql.Size = new System.Drawing.Size(212, 18);
            this.optSql.TabIndex = 4;
            this.optSql.Text = "Autenticación SQL";
            this.optSql.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.optSql.Click += new System.EventHandler(this.optSql_Click);
            // 
            // radLabel4
            // 
            this.radLabel4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radLabel4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel4.Location = new System.Drawing.Point(4, 62);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.RootElement.ControlBounds = new System.Drawing.Rectangle(4, 62, 100, 18);
            this.radLabel4.Size = new System.Drawing.Size(76, 25);
            this.radLabel4.TabIndex = 177;
            this.radLabel4.Text = "Password";
            this.radLabel4.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtPass
            // 
            this.txtPass.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPass.Location = new System.Drawing.Point(105, 67);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.RootElement.ControlBounds = new System.Drawing.Rectangle(105, 67, 100, 20);
            this.txtPass.RootElement.StretchVertically = true;
            this.txtPass.Size = new System.Drawing.Size(156, 22);
            this.txtPass.TabIndex = 2;
            this.txtPass.ThemeName = "TelerikMetroBlue";
            // 
            // radLabel1
            // 
            this.radLabel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(4, 34);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(4, 34, 100, 18);
            this.radLabel1.Size = new System.Drawing.Size(63, 25);
            this.radLabel1.TabIndex = 176;
            this.radLabel1.Text = "Usuario";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtUser
            // 
            this.txtUser.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUser.Location = new System.Drawing.Point(105, 39);
            this.txtUser.MaxLength = 20;
            this.txtUser.Name = "txtUser";
            this.txtUser.RootElement.ControlBounds = new System.Drawing.Rectangle(105, 39, 100, 20);
            this.txtUser.RootElement.StretchVertically = true;
            this.txtUser.Size = new System.Drawing.Size(156, 22);
            this.txtUser.TabIndex = 1;
            this.txtUser.ThemeName = "TelerikMetroBlue";
            // 
            // radLabel3
            // 
            this.radLabel3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radLabel3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel3.Location = new System.Drawing.Point(3, 6);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 6, 100, 18);
            this.radLabel3.Size = new System.Drawing.Size(68, 25);
            this.radLabel3.TabIndex = 175;
            this.radLabel3.Text = "Servidor";
            this.radLabel3.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gridData
            // 
            this.gridData.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridData.Location = new System.Drawing.Point(3, 154);
            this.gridData.MasterTemplate.AllowAddNewRow = false;
            this.gridData.MasterTemplate.AllowColumnReorder = false;
            this.gridData.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridData.Name = "gridData";
            this.gridData.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 154, 240, 150);
            this.gridData.ShowCellErrors = false;
            this.gridData.ShowGroupPanel = false;
            this.gridData.ShowNoDataText = false;
            this.gridData.Size = new System.Drawing.Size(1002, 439);
            this.gridData.TabIndex = 169;
            this.gridData.ThemeName = "TelerikMetroBlue";
            this.gridData.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.gridData_RowFormatting);
            this.gridData.RowValidating += new Telerik.WinControls.UI.RowValidatingEventHandler(this.gridData_RowValidating);
            this.gridData.RowValidated += new Telerik.WinControls.UI.RowValidatedEventHandler(this.gridData_RowValidated);
            this.gridData.Click += new System.EventHandler(this.gridData_Click);
            // 
            // radButton1
            // 
            this.radButton1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radButton1.Location = new System.Drawing.Point(401, 9);
            this.radButton1.Name = "radButton1";
            this.radButton1.RootElement.ControlBounds = new System.Drawing.Rectangle(401, 9, 110, 24);
            this.radButton1.Size = new System.Drawing.Size(101, 29);
            this.radButton1.TabIndex = 5;
            this.radButton1.Text = "Probar Conexión";
            this.radButton1.ThemeName = "TelerikMetroBlue";
            this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // txtBak
            // 
            this.txtBak.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtBak.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBak.Location = new System.Drawing.Point(476, 16);
            this.txtBak.MaxLength = 4;
            this.txtBak.Name = "txtBak";
            this.txtBak.RootElement.ControlBounds = new System.Drawing.Rectangle(476, 16, 100, 20);
            this.txtBak.RootElement.StretchVertically = true;
            this.txtBak.Size = new System.Drawing.Size(49, 22);
            this.txtBak.TabIndex = 164;
            this.txtBak.TabStop = false;
            this.txtBak.ThemeName = "TelerikMetroBlue";
            this.txtBak.Visible = false;
            // 
            // txtMdf
            // 
            this.txtMdf.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtMdf.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMdf.Location = new System.Drawing.Point(418, 15);
            this.txtMdf.MaxLength = 4;
            this.txtMdf.Name = "txtMdf";
            this.txtMdf.RootElement.ControlBounds = new System.Drawing.Rectangle(418, 15, 100, 20);
            this.txtMdf.RootElement.StretchVertically = true;
            this.txtMdf.Size = new System.Drawing.Size(19, 22);
            this.txtMdf.TabIndex = 165;
            this.txtMdf.TabStop = false;
            this.txtMdf.ThemeName = "TelerikMetroBlue";
            this.txtMdf.Visible = false;
            // 
            // txtLdf
            // 
            this.txtLdf.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtLdf.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLdf.Location = new System.Drawing.Point(443, 15);
            this.txtLdf.MaxLength = 4;
            this.txtLdf.Name = "txtLdf";
            this.txtLdf.RootElement.ControlBounds = new System.Drawing.Rectangle(443, 15, 100, 20);
            this.txtLdf.RootElement.StretchVertically = true;
            this.txtLdf.Size = new System.Drawing.Size(27, 22);
            this.txtLdf.TabIndex = 166;
            this.txtLdf.TabStop = false;
            this.txtLdf.ThemeName = "TelerikMetroBlue";
            this.txtLdf.Visible = false;
            // 
            // chkSuc
            // 
            this.chkSuc.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.chkSuc.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSuc.Location = new System.Drawing.Point(4, 120);
            this.chkSuc.Name = "chkSuc";
            this.chkSuc.RootElement.ControlBounds = new System.Drawing.Rectangle(4, 120, 100, 18);
            this.chkSuc.RootElement.StretchHorizontally = true;
            this.chkSuc.RootElement.StretchVertically = true;
            this.chkSuc.Size = new System.Drawing.Size(123, 19);
            this.chkSuc.TabIndex = 11;
            this.chkSuc.Text = "Todas los archivos";
            this.chkSuc.ThemeName = "TelerikMetroBlue";
            this.chkSuc.Click += new System.EventHandler(this.chkSuc_Click);
            // 
            // radLabel2
            // 
            this.radLabel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel2.ForeColor = System.Drawing.Color.Orange;
            this.radLabel2.Location = new System.Drawing.Point(700, 90);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(700, 90, 100, 18);
            this.radLabel2.Size = new System.Drawing.Size(170, 19);
            this.radLabel2.TabIndex = 155;
            this.radLabel2.Text = "Procesando por favor espere";
            this.radLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.radLabel2.Visible = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Restaurador.Properties.Resources.gif_load2;
            this.pictureBox3.Location = new System.Drawing.Point(760, 15);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(43, 66);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 154;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Restaurador.Properties.Resources.database_128;
            this.pictureBox2.Location = new System.Drawing.Point(809, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(76, 87);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 153;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Restaurador.Properties.Resources.add_database_128;
            this.pictureBox1.Location = new System.Drawing.Point(678, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(76, 87);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 152;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // frmBak
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 640);
            this.Controls.Add(this.radPageView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmBak";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "  Restaurador";
            this.ThemeName = "TelerikMetro";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmBak_FormClosed);
            this.Load += new System.EventHandler(this.frmBak_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            this.radPageViewPage1.ResumeLayout(false);
            this.radPageViewPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLimpiar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSqlV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optWin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSql)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLdf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSuc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Telerik.WinControls.UI.RadPageView radPageView1;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage1;
        private Telerik.WinControls.UI.RadLabel tbProgress;
        private Telerik.WinControls.UI.RadButton radButton1;
        private Telerik.WinControls.UI.RadTextBox txtBak;
        private Telerik.WinControls.UI.RadTextBox txtMdf;
        private Telerik.WinControls.UI.RadTextBox txtLdf;
        private Telerik.WinControls.UI.RadCheckBox chkSuc;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadGridView gridData;
        private Telerik.WinControls.UI.RadDropDownList txtServidor;
        private Telerik.WinControls.UI.RadRadioButton optSql;
        private Telerik.WinControls.UI.RadRadioButton optWin;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadTextBox txtPass;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBox txtUser;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.Themes.TelerikMetroTheme telerikMetroTheme1;
        private Telerik.WinControls.UI.RadButton btnLdf;
        private Telerik.WinControls.UI.RadButton radButton3;
        private Telerik.WinControls.UI.RadButton btnBak;
        private Telerik.WinControls.UI.RadButton btnSqlV;
        private Telerik.WinControls.UI.RadButton radButton4;
        private Telerik.WinControls.UI.RadButton btnLimpiar;
        private System.Windows.Forms.CheckBox optAsincrono;
    }
}
