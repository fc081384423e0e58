namespace RenroZa
{
    partial class Form_Dashboard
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
            this.btnTriggers = new System.Windows.Forms.Button();
            this.btnTests = new System.Windows.Forms.Button();
            this.btnAlarms = new System.Windows.Forms.Button();
            this.btnSensors = new System.Windows.Forms.Button();
            this.btnGraphs = new System.Windows.Forms.Button();
            this.btnDashboard = new System.Windows.Forms.Button();
            this.btnDetect = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPan = new System.Windows.Forms.Button();
            this.btnResetZoom = new System.Windows.Forms.Button();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.chkHideTemp = new System.Windows.Forms.CheckBox();
            this.chkTimeZero = new System.Windows.Forms.CheckBox();
            this.ucTableReadings = new RenroZa.UCTableReadings();
            this.pnlGraphs = new System.Windows.Forms.Panel();
            this.ucGraph = new RenroZa.UCGraph();
            this.ucGraphSelection = new RenroZa.UCGraphSelection();
            this.ucTableSensors = new RenroZa.UCTableSensors();
            this.ucTableAlarms = new RenroZa.UCTableAlarms();
            this.pnlTests = new System.Windows.Forms.Panel();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.chkDate = new System.Windows.Forms.CheckBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.chkComments = new System.Windows.Forms.CheckBox();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.ucTableTests = new RenroZa.UCTableTests();
            this.pnlTriggers = new System.Windows.Forms.Panel();
            this.pnlTriggersTop = new System.Windows.Forms.Panel();
            this.btnSaveTriggers = new System.Windows.Forms.Button();
            this.flpTriggers = new System.Windows.Forms.FlowLayoutPanel();
            this.timerRun = new System.Windows.Forms.Timer(this.components);
            this.pnlMenu.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlGraphs.SuspendLayout();
            this.pnlTests.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlTriggers.SuspendLayout();
            this.pnlTriggersTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTriggers
            // 
            this.btnTriggers.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnTriggers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnTriggers.FlatAppearance.BorderSize = 0;
            this.btnTriggers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTriggers.Font = new System.Drawing.Font("Arial", 12F);
            this.btnTriggers.ForeColor = System.Drawing.Color.White;
            this.btnTriggers.Image = global::RenroZa.Properties.Resources.trigger32;
            this.btnTriggers.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTriggers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTriggers.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnTriggers.Size = new System.Drawing.Size(190, 60);
            this.btnTriggers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTriggers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTriggers.Name = "btnTriggers";
            this.btnTriggers.TabIndex = 0;
            this.btnTriggers.Text = "Triggers";
            this.btnTriggers.UseVisualStyleBackColor = false;
            this.btnTriggers.Click += new System.EventHandler(this.btnTriggers_Click);
            // 
            // btnTests
            // 
            this.btnTests.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnTests.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnTests.FlatAppearance.BorderSize = 0;
            this.btnTests.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTests.Font = new System.Drawing.Font("Arial", 12F);
            this.btnTests.ForeColor = System.Drawing.Color.White;
            this.btnTests.Image = global::RenroZa.Properties.Resources.icon_files32;
            this.btnTests.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTests.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTests.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnTests.Size = new System.Drawing.Size(190, 60);
            this.btnTests.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTests.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnTests.Name = "btnTests";
            this.btnTests.TabIndex = 1;
            this.btnTests.Text = "Tests";
            this.btnTests.UseVisualStyleBackColor = false;
            this.btnTests.Click += new System.EventHandler(this.btnTests_Click);
            // 
            // btnAlarms
            // 
            this.btnAlarms.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnAlarms.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnAlarms.FlatAppearance.BorderSize = 0;
            this.btnAlarms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAlarms.Font = new System.Drawing.Font("Arial", 12F);
            this.btnAlarms.ForeColor = System.Drawing.Color.White;
            this.btnAlarms.Image = global::RenroZa.Properties.Resources.alarm32;
            this.btnAlarms.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAlarms.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAlarms.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnAlarms.Size = new System.Drawing.Size(190, 60);
            this.btnAlarms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAlarms.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAlarms.Name = "btnAlarms";
            this.btnAlarms.TabIndex = 2;
            this.btnAlarms.Text = "Alarms";
            this.btnAlarms.UseVisualStyleBackColor = false;
            this.btnAlarms.Click += new System.EventHandler(this.btnAlarms_Click);
            // 
            // btnSensors
            // 
            this.btnSensors.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnSensors.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnSensors.FlatAppearance.BorderSize = 0;
            this.btnSensors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSensors.Font = new System.Drawing.Font("Arial", 12F);
            this.btnSensors.ForeColor = System.Drawing.Color.White;
            this.btnSensors.Image = global::RenroZa.Properties.Resources.icon_connected32;
            this.btnSensors.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSensors.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSensors.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnSensors.Size = new System.Drawing.Size(190, 60);
            this.btnSensors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSensors.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSensors.Name = "btnSensors";
            this.btnSensors.TabIndex = 3;
            this.btnSensors.Text = "Sensors";
            this.btnSensors.UseVisualStyleBackColor = false;
            this.btnSensors.Click += new System.EventHandler(this.btnSensors_Click);
            // 
            // btnGraphs
            // 
            this.btnGraphs.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnGraphs.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnGraphs.FlatAppearance.BorderSize = 0;
            this.btnGraphs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGraphs.Font = new System.Drawing.Font("Arial", 12F);
            this.btnGraphs.ForeColor = System.Drawing.Color.White;
            this.btnGraphs.Image = global::RenroZa.Properties.Resources.trend32;
            this.btnGraphs.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnGraphs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGraphs.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnGraphs.Size = new System.Drawing.Size(190, 60);
            this.btnGraphs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGraphs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGraphs.Name = "btnGraphs";
            this.btnGraphs.TabIndex = 4;
            this.btnGraphs.Text = "Graphs";
            this.btnGraphs.UseVisualStyleBackColor = false;
            this.btnGraphs.Click += new System.EventHandler(this.btnGraphs_Click);
            // 
            // btnDashboard
            // 
            this.btnDashboard.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnDashboard.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnDashboard.FlatAppearance.BorderSize = 0;
            this.btnDashboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDashboard.Font = new System.Drawing.Font("Arial", 12F);
            this.btnDashboard.ForeColor = System.Drawing.Color.White;
            this.btnDashboard.Image = global::RenroZa.Properties.Resources.icon_home32;
            this.btnDashboard.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnDashboard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDashboard.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.btnDashboard.Size = new System.Drawing.Size(190, 60);
            this.btnDashboard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDashboard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDashboard.Name = "btnDashboard";
            this.btnDashboard.TabIndex = 5;
            this.btnDashboard.Text = "Dashboard";
            this.btnDashboard.UseVisualStyleBackColor = false;
            this.btnDashboard.Click += new System.EventHandler(this.btnDashboard_Click);
            // 
            // btnDetect
            // 
            this.btnDetect.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnDetect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnDetect.FlatAppearance.BorderSize = 2;
            this.btnDetect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDetect.Font = new System.Drawing.Font("Arial", 9F);
            this.btnDetect.ForeColor = System.Drawing.Color.White;
            this.btnDetect.Image = global::RenroZa.Properties.Resources.connected_sensors32;
            this.btnDetect.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnDetect.Location = new System.Drawing.Point(10, 5);
            this.btnDetect.Size = new System.Drawing.Size(80, 60);
            this.btnDetect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.TabIndex = 10;
            this.btnDetect.Text = "Detect";
            this.btnDetect.UseVisualStyleBackColor = false;
            this.btnDetect.Click += new System.EventHandler(this.btnDetect_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnStart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnStart.FlatAppearance.BorderSize = 2;
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Font = new System.Drawing.Font("Arial", 9F);
            this.btnStart.ForeColor = System.Drawing.Color.White;
            this.btnStart.Image = global::RenroZa.Properties.Resources.play32;
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnStart.Location = new System.Drawing.Point(96, 5);
            this.btnStart.Size = new System.Drawing.Size(80, 60);
            this.btnStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnStart.Name = "btnStart";
            this.btnStart.TabIndex = 11;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnPause.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnPause.FlatAppearance.BorderSize = 2;
            this.btnPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPause.Font = new System.Drawing.Font("Arial", 9F);
            this.btnPause.ForeColor = System.Drawing.Color.White;
            this.btnPause.Image = global::RenroZa.Properties.Resources.pause32;
            this.btnPause.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPause.Location = new System.Drawing.Point(182, 5);
            this.btnPause.Size = new System.Drawing.Size(80, 60);
            this.btnPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPause.Name = "btnPause";
            this.btnPause.TabIndex = 12;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnStop.FlatAppearance.BorderSize = 2;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Font = new System.Drawing.Font("Arial", 9F);
            this.btnStop.ForeColor = System.Drawing.Color.White;
            this.btnStop.Image = global::RenroZa.Properties.Resources.stop32;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnStop.Location = new System.Drawing.Point(268, 5);
            this.btnStop.Size = new System.Drawing.Size(80, 60);
            this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnStop.Name = "btnStop";
            this.btnStop.TabIndex = 13;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnRestart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnRestart.FlatAppearance.BorderSize = 2;
            this.btnRestart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestart.Font = new System.Drawing.Font("Arial", 9F);
            this.btnRestart.ForeColor = System.Drawing.Color.White;
            this.btnRestart.Image = global::RenroZa.Properties.Resources.reset32;
            this.btnRestart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnRestart.Location = new System.Drawing.Point(354, 5);
            this.btnRestart.Size = new System.Drawing.Size(80, 60);
            this.btnRestart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.TabIndex = 14;
            this.btnRestart.Text = "Restart";
            this.btnRestart.UseVisualStyleBackColor = false;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnSave.FlatAppearance.BorderSize = 2;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Arial", 9F);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Image = global::RenroZa.Properties.Resources.icon_save32;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSave.Location = new System.Drawing.Point(440, 5);
            this.btnSave.Size = new System.Drawing.Size(80, 60);
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPan
            // 
            this.btnPan.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnPan.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnPan.FlatAppearance.BorderSize = 2;
            this.btnPan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPan.Font = new System.Drawing.Font("Arial", 9F);
            this.btnPan.ForeColor = System.Drawing.Color.White;
            this.btnPan.Image = global::RenroZa.Properties.Resources.PanZoom;
            this.btnPan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnPan.Location = new System.Drawing.Point(526, 5);
            this.btnPan.Size = new System.Drawing.Size(80, 60);
            this.btnPan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPan.Name = "btnPan";
            this.btnPan.TabIndex = 16;
            this.btnPan.Text = "Pan";
            this.btnPan.UseVisualStyleBackColor = false;
            this.btnPan.Click += new System.EventHandler(this.btnPan_Click);
            // 
            // btnResetZoom
            // 
            this.btnResetZoom.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnResetZoom.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnResetZoom.FlatAppearance.BorderSize = 2;
            this.btnResetZoom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetZoom.Font = new System.Drawing.Font("Arial", 9F);
            this.btnResetZoom.ForeColor = System.Drawing.Color.White;
            this.btnResetZoom.Image = global::RenroZa.Properties.Resources.zoomout;
            this.btnResetZoom.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnResetZoom.Location = new System.Drawing.Point(612, 5);
            this.btnResetZoom.Size = new System.Drawing.Size(90, 60);
            this.btnResetZoom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnResetZoom.Name = "btnResetZoom";
            this.btnResetZoom.TabIndex = 17;
            this.btnResetZoom.Text = "Reset zoom";
            this.btnResetZoom.UseVisualStyleBackColor = false;
            this.btnResetZoom.Click += new System.EventHandler(this.btnResetZoom_Click);
            // 
            // chkHideTemp
            // 
            this.chkHideTemp.Font = new System.Drawing.Font("Arial", 9F);
            this.chkHideTemp.ForeColor = System.Drawing.Color.White;
            this.chkHideTemp.Location = new System.Drawing.Point(720, 10);
            this.chkHideTemp.Name = "chkHideTemp";
            this.chkHideTemp.Size = new System.Drawing.Size(150, 24);
            this.chkHideTemp.TabIndex = 30;
            this.chkHideTemp.Text = "Hide temperature";
            this.chkHideTemp.CheckedChanged += new System.EventHandler(this.chkHideTemp_CheckedChanged);
            // 
            // chkTimeZero
            // 
            this.chkTimeZero.Font = new System.Drawing.Font("Arial", 9F);
            this.chkTimeZero.ForeColor = System.Drawing.Color.White;
            this.chkTimeZero.Location = new System.Drawing.Point(720, 38);
            this.chkTimeZero.Name = "chkTimeZero";
            this.chkTimeZero.Size = new System.Drawing.Size(150, 24);
            this.chkTimeZero.TabIndex = 31;
            this.chkTimeZero.Text = "Time zero on start";
            this.chkTimeZero.CheckedChanged += new System.EventHandler(this.chkTimeZero_CheckedChanged);
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlMenu.Controls.Add(this.btnTriggers);
            this.pnlMenu.Controls.Add(this.btnTests);
            this.pnlMenu.Controls.Add(this.btnAlarms);
            this.pnlMenu.Controls.Add(this.btnSensors);
            this.pnlMenu.Controls.Add(this.btnGraphs);
            this.pnlMenu.Controls.Add(this.btnDashboard);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(190, 730);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlTop.Controls.Add(this.btnDetect);
            this.pnlTop.Controls.Add(this.btnStart);
            this.pnlTop.Controls.Add(this.btnPause);
            this.pnlTop.Controls.Add(this.btnStop);
            this.pnlTop.Controls.Add(this.btnRestart);
            this.pnlTop.Controls.Add(this.btnSave);
            this.pnlTop.Controls.Add(this.btnPan);
            this.pnlTop.Controls.Add(this.btnResetZoom);
            this.pnlTop.Controls.Add(this.chkHideTemp);
            this.pnlTop.Controls.Add(this.chkTimeZero);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1280, 70);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.pnlMain.Controls.Add(this.ucTableReadings);
            this.pnlMain.Controls.Add(this.pnlGraphs);
            this.pnlMain.Controls.Add(this.ucTableSensors);
            this.pnlMain.Controls.Add(this.ucTableAlarms);
            this.pnlMain.Controls.Add(this.pnlTests);
            this.pnlMain.Controls.Add(this.pnlTriggers);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // ucTableReadings
            // 
            this.ucTableReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTableReadings.Name = "ucTableReadings";
            // 
            // pnlGraphs
            // 
            this.pnlGraphs.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.pnlGraphs.Controls.Add(this.ucGraph);
            this.pnlGraphs.Controls.Add(this.ucGraphSelection);
            this.pnlGraphs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraphs.Name = "pnlGraphs";
            // 
            // ucGraph
            // 
            this.ucGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGraph.Name = "ucGraph";
            // 
            // ucGraphSelection
            // 
            this.ucGraphSelection.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGraphSelection.Name = "ucGraphSelection";
            this.ucGraphSelection.Size = new System.Drawing.Size(360, 730);
            // 
            // ucTableSensors
            // 
            this.ucTableSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTableSensors.Name = "ucTableSensors";
            // 
            // ucTableAlarms
            // 
            this.ucTableAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTableAlarms.Name = "ucTableAlarms";
            // 
            // pnlTests
            // 
            this.pnlTests.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.pnlTests.Controls.Add(this.ucTableTests);
            this.pnlTests.Controls.Add(this.pnlSearch);
            this.pnlTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTests.Name = "pnlTests";
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlSearch.Controls.Add(this.chkDate);
            this.pnlSearch.Controls.Add(this.dtpFrom);
            this.pnlSearch.Controls.Add(this.dtpTo);
            this.pnlSearch.Controls.Add(this.chkComments);
            this.pnlSearch.Controls.Add(this.txtComments);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(1090, 50);
            // 
            // chkDate
            // 
            this.chkDate.Font = new System.Drawing.Font("Arial", 9F);
            this.chkDate.ForeColor = System.Drawing.Color.White;
            this.chkDate.Location = new System.Drawing.Point(20, 13);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(70, 24);
            this.chkDate.TabIndex = 40;
            this.chkDate.Text = "Dates";
            this.chkDate.CheckedChanged += new System.EventHandler(this.chkDate_CheckedChanged);
            // 
            // dtpFrom
            // 
            this.dtpFrom.CustomFormat = "yyyy-MM-dd";
            this.dtpFrom.Font = new System.Drawing.Font("Arial", 10F);
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(95, 13);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(120, 23);
            this.dtpFrom.TabIndex = 41;
            // 
            // dtpTo
            // 
            this.dtpTo.CustomFormat = "yyyy-MM-dd";
            this.dtpTo.Font = new System.Drawing.Font("Arial", 10F);
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(225, 13);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(120, 23);
            this.dtpTo.TabIndex = 42;
            // 
            // chkComments
            // 
            this.chkComments.Font = new System.Drawing.Font("Arial", 9F);
            this.chkComments.ForeColor = System.Drawing.Color.White;
            this.chkComments.Location = new System.Drawing.Point(370, 13);
            this.chkComments.Name = "chkComments";
            this.chkComments.Size = new System.Drawing.Size(95, 24);
            this.chkComments.TabIndex = 43;
            this.chkComments.Text = "Comments";
            this.chkComments.CheckedChanged += new System.EventHandler(this.chkComments_CheckedChanged);
            // 
            // txtComments
            // 
            this.txtComments.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.txtComments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComments.Font = new System.Drawing.Font("Arial", 10F);
            this.txtComments.ForeColor = System.Drawing.Color.White;
            this.txtComments.Location = new System.Drawing.Point(470, 13);
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(250, 23);
            this.txtComments.TabIndex = 44;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnSearch.FlatAppearance.BorderSize = 2;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("Arial", 9F);
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Image = global::RenroZa.Properties.Resources.icon_search32;
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.Location = new System.Drawing.Point(735, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(110, 44);
            this.btnSearch.TabIndex = 45;
            this.btnSearch.Text = "Search";
            this.btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ucTableTests
            // 
            this.ucTableTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTableTests.Name = "ucTableTests";
            // 
            // pnlTriggers
            // 
            this.pnlTriggers.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.pnlTriggers.Controls.Add(this.flpTriggers);
            this.pnlTriggers.Controls.Add(this.pnlTriggersTop);
            this.pnlTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTriggers.Name = "pnlTriggers";
            // 
            // pnlTriggersTop
            // 
            this.pnlTriggersTop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlTriggersTop.Controls.Add(this.btnSaveTriggers);
            this.pnlTriggersTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTriggersTop.Name = "pnlTriggersTop";
            this.pnlTriggersTop.Size = new System.Drawing.Size(1090, 70);
            // 
            // btnSaveTriggers
            // 
            this.btnSaveTriggers.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.btnSaveTriggers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(44, 53, 61);
            this.btnSaveTriggers.FlatAppearance.BorderSize = 2;
            this.btnSaveTriggers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveTriggers.Font = new System.Drawing.Font("Arial", 9F);
            this.btnSaveTriggers.ForeColor = System.Drawing.Color.White;
            this.btnSaveTriggers.Image = global::RenroZa.Properties.Resources.save32;
            this.btnSaveTriggers.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSaveTriggers.Location = new System.Drawing.Point(10, 5);
            this.btnSaveTriggers.Name = "btnSaveTriggers";
            this.btnSaveTriggers.Size = new System.Drawing.Size(80, 60);
            this.btnSaveTriggers.TabIndex = 50;
            this.btnSaveTriggers.Text = "Save";
            this.btnSaveTriggers.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSaveTriggers.UseVisualStyleBackColor = false;
            this.btnSaveTriggers.Click += new System.EventHandler(this.btnSaveTriggers_Click);
            // 
            // flpTriggers
            // 
            this.flpTriggers.AutoScroll = true;
            this.flpTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpTriggers.Name = "flpTriggers";
            this.flpTriggers.Padding = new System.Windows.Forms.Padding(10);
            // 
            // timerRun
            // 
            this.timerRun.Interval = 250;
            this.timerRun.Tick += new System.EventHandler(this.timerRun_Tick);
            // 
            // Form_Dashboard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Name = "Form_Dashboard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RenroZa";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Dashboard_FormClosing);
            this.pnlMenu.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlGraphs.ResumeLayout(false);
            this.pnlTests.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.pnlTriggers.ResumeLayout(false);
            this.pnlTriggersTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnTriggers;
        private System.Windows.Forms.Button btnTests;
        private System.Windows.Forms.Button btnAlarms;
        private System.Windows.Forms.Button btnSensors;
        private System.Windows.Forms.Button btnGraphs;
        private System.Windows.Forms.Button btnDashboard;
        private System.Windows.Forms.Button btnDetect;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPan;
        private System.Windows.Forms.Button btnResetZoom;
        private System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.CheckBox chkHideTemp;
        private System.Windows.Forms.CheckBox chkTimeZero;
        private RenroZa.UCTableReadings ucTableReadings;
        private System.Windows.Forms.Panel pnlGraphs;
        private RenroZa.UCGraph ucGraph;
        private RenroZa.UCGraphSelection ucGraphSelection;
        private RenroZa.UCTableSensors ucTableSensors;
        private RenroZa.UCTableAlarms ucTableAlarms;
        private System.Windows.Forms.Panel pnlTests;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.CheckBox chkDate;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.CheckBox chkComments;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Button btnSearch;
        private RenroZa.UCTableTests ucTableTests;
        private System.Windows.Forms.Panel pnlTriggers;
        private System.Windows.Forms.Panel pnlTriggersTop;
        private System.Windows.Forms.Button btnSaveTriggers;
        private System.Windows.Forms.FlowLayoutPanel flpTriggers;
        private System.Windows.Forms.Timer timerRun;
    }
}
