namespace Simplicity_Dashboard
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.IO.Ports.SerialPort serialPort;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openSerialPortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripSerialStatusLabel;
        private System.Windows.Forms.Button buttonGetData;
        private System.ComponentModel.BackgroundWorker backgroundWorkerMem;
        private System.Windows.Forms.ToolStripMenuItem configureSerialPortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cOM1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cOM2ToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Timer timerPing;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelDongleCode;
        private System.Windows.Forms.ToolStripMenuItem saveLogFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFiller;
        private ZedGraph.ZedGraphControl graphAlt;
        private System.Windows.Forms.FlowLayoutPanel flowPanel;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar progressBarMem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageGraph;
        private System.Windows.Forms.TabPage tabPageData;
        private System.Windows.Forms.ToolStripMenuItem openLogFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripModelName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripMenuItem modelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setModelNameToolStripMenuItem;
        private System.Windows.Forms.Button buttonViewAll;
        private System.Windows.Forms.Button buttonViewNone;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private ZedGraph.ZedGraphControl graphAltSingle;
        private System.ComponentModel.BackgroundWorker backgroundWorkerMisc;
        private System.Windows.Forms.ToolStripMenuItem getModelInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exportDataTocsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonEraseLog;
        private System.Windows.Forms.Button buttonShowHidden;
        private System.Windows.Forms.TextBox textBoxFlightComments;
        private System.Windows.Forms.FlowLayoutPanel flowPanelData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem importFlashImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToBinToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem openSettingsFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSettingsFileToolStripMenuItem;
        private System.Windows.Forms.Button buttonSendSettings;
        private System.Windows.Forms.Button buttonReadSettings;
        private System.Windows.Forms.FlowLayoutPanel panelServos;
        private System.Windows.Forms.TextBox textBoxSettings;
        private System.Windows.Forms.CheckBox checkBoxFlasher;
        private System.Windows.Forms.CheckBox checkBoxRingBlink;
        private System.Windows.Forms.CheckBox checkBoxSounds;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSend;
        private System.Windows.Forms.CheckBox checkBoxEnableServo3;
        private System.Windows.Forms.CheckBox checkBoxEnableServo2;
        private System.Windows.Forms.Button buttonSetDefaults;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exportDataTocsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.openSettingsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importFlashImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToBinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureSerialPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOM1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOM2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSerialPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getModelInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setModelNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripSerialStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelDongleCode = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripModelName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelFiller = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBarMem = new System.Windows.Forms.ToolStripProgressBar();
            this.buttonGetData = new System.Windows.Forms.Button();
            this.backgroundWorkerMem = new System.ComponentModel.BackgroundWorker();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.timerPing = new System.Windows.Forms.Timer(this.components);
            this.graphAlt = new ZedGraph.ZedGraphControl();
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.tabPageData = new System.Windows.Forms.TabPage();
            this.textBoxFlightComments = new System.Windows.Forms.TextBox();
            this.graphAltSingle = new ZedGraph.ZedGraphControl();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.buttonSetDefaults = new System.Windows.Forms.Button();
            this.checkBoxEnableServo3 = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableServo2 = new System.Windows.Forms.CheckBox();
            this.checkBoxFlasher = new System.Windows.Forms.CheckBox();
            this.checkBoxRingBlink = new System.Windows.Forms.CheckBox();
            this.checkBoxSounds = new System.Windows.Forms.CheckBox();
            this.textBoxSettings = new System.Windows.Forms.TextBox();
            this.panelServos = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonSendSettings = new System.Windows.Forms.Button();
            this.buttonReadSettings = new System.Windows.Forms.Button();
            this.buttonViewAll = new System.Windows.Forms.Button();
            this.buttonViewNone = new System.Windows.Forms.Button();
            this.backgroundWorkerMisc = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonEraseLog = new System.Windows.Forms.Button();
            this.buttonShowHidden = new System.Windows.Forms.Button();
            this.flowPanelData = new System.Windows.Forms.FlowLayoutPanel();
            this.backgroundWorkerSend = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageGraph.SuspendLayout();
            this.tabPageData.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialPort
            // 
            this.serialPort.BaudRate = 57600;
            this.serialPort.DtrEnable = true;
            this.serialPort.PortName = "COM1";
            this.serialPort.RtsEnable = true;
            this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.timerToolStripMenuItem,
            this.modelToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1399, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openLogFileToolStripMenuItem,
            this.saveLogFileToolStripMenuItem,
            this.toolStripSeparator3,
            this.exportDataTocsvToolStripMenuItem,
            this.toolStripSeparator4,
            this.openSettingsFileToolStripMenuItem,
            this.saveSettingsFileToolStripMenuItem,
            this.toolStripSeparator1,
            this.importFlashImageToolStripMenuItem,
            this.exportToBinToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openLogFileToolStripMenuItem
            // 
            this.openLogFileToolStripMenuItem.Name = "openLogFileToolStripMenuItem";
            this.openLogFileToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.openLogFileToolStripMenuItem.Text = "Open Log File";
            this.openLogFileToolStripMenuItem.Click += new System.EventHandler(this.openLogFileToolStripMenuItem_Click);
            // 
            // saveLogFileToolStripMenuItem
            // 
            this.saveLogFileToolStripMenuItem.Name = "saveLogFileToolStripMenuItem";
            this.saveLogFileToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.saveLogFileToolStripMenuItem.Text = "Save Log File";
            this.saveLogFileToolStripMenuItem.Click += new System.EventHandler(this.saveLogFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(203, 6);
            // 
            // exportDataTocsvToolStripMenuItem
            // 
            this.exportDataTocsvToolStripMenuItem.Name = "exportDataTocsvToolStripMenuItem";
            this.exportDataTocsvToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.exportDataTocsvToolStripMenuItem.Text = "Export Data to .csv";
            this.exportDataTocsvToolStripMenuItem.Click += new System.EventHandler(this.exportDataTocsvToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(203, 6);
            // 
            // openSettingsFileToolStripMenuItem
            // 
            this.openSettingsFileToolStripMenuItem.Name = "openSettingsFileToolStripMenuItem";
            this.openSettingsFileToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.openSettingsFileToolStripMenuItem.Text = "Open Settings File";
            this.openSettingsFileToolStripMenuItem.Click += new System.EventHandler(this.openSettingsFileToolStripMenuItem_Click);
            // 
            // saveSettingsFileToolStripMenuItem
            // 
            this.saveSettingsFileToolStripMenuItem.Name = "saveSettingsFileToolStripMenuItem";
            this.saveSettingsFileToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.saveSettingsFileToolStripMenuItem.Text = "Save Settings File";
            this.saveSettingsFileToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(203, 6);
            // 
            // importFlashImageToolStripMenuItem
            // 
            this.importFlashImageToolStripMenuItem.Name = "importFlashImageToolStripMenuItem";
            this.importFlashImageToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.importFlashImageToolStripMenuItem.Text = "Import Flash Image";
            this.importFlashImageToolStripMenuItem.Click += new System.EventHandler(this.importFlashImageToolStripMenuItem_Click);
            // 
            // exportToBinToolStripMenuItem
            // 
            this.exportToBinToolStripMenuItem.Name = "exportToBinToolStripMenuItem";
            this.exportToBinToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.exportToBinToolStripMenuItem.Text = "Export Flash Image";
            this.exportToBinToolStripMenuItem.Click += new System.EventHandler(this.exportToBinToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(203, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(206, 24);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // timerToolStripMenuItem
            // 
            this.timerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureSerialPortToolStripMenuItem,
            this.openSerialPortToolStripMenuItem});
            this.timerToolStripMenuItem.Name = "timerToolStripMenuItem";
            this.timerToolStripMenuItem.Size = new System.Drawing.Size(98, 24);
            this.timerToolStripMenuItem.Text = "Companion";
            // 
            // configureSerialPortToolStripMenuItem
            // 
            this.configureSerialPortToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cOM1ToolStripMenuItem,
            this.cOM2ToolStripMenuItem});
            this.configureSerialPortToolStripMenuItem.Name = "configureSerialPortToolStripMenuItem";
            this.configureSerialPortToolStripMenuItem.Size = new System.Drawing.Size(199, 24);
            this.configureSerialPortToolStripMenuItem.Text = "Choose Serial Port";
            this.configureSerialPortToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.configureSerialPortToolStripMenuItem_DropDownItemClicked);
            this.configureSerialPortToolStripMenuItem.MouseHover += new System.EventHandler(this.configureSerialPortToolStripMenuItem_MouseHover);
            // 
            // cOM1ToolStripMenuItem
            // 
            this.cOM1ToolStripMenuItem.Checked = true;
            this.cOM1ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cOM1ToolStripMenuItem.Name = "cOM1ToolStripMenuItem";
            this.cOM1ToolStripMenuItem.Size = new System.Drawing.Size(119, 24);
            this.cOM1ToolStripMenuItem.Text = "COM1";
            // 
            // cOM2ToolStripMenuItem
            // 
            this.cOM2ToolStripMenuItem.Name = "cOM2ToolStripMenuItem";
            this.cOM2ToolStripMenuItem.Size = new System.Drawing.Size(119, 24);
            this.cOM2ToolStripMenuItem.Text = "COM2";
            // 
            // openSerialPortToolStripMenuItem
            // 
            this.openSerialPortToolStripMenuItem.Name = "openSerialPortToolStripMenuItem";
            this.openSerialPortToolStripMenuItem.Size = new System.Drawing.Size(199, 24);
            this.openSerialPortToolStripMenuItem.Text = "Open Serial Port";
            this.openSerialPortToolStripMenuItem.Click += new System.EventHandler(this.openSerialPortToolStripMenuItem_Click);
            // 
            // modelToolStripMenuItem
            // 
            this.modelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getModelInfoToolStripMenuItem,
            this.setModelNameToolStripMenuItem});
            this.modelToolStripMenuItem.Name = "modelToolStripMenuItem";
            this.modelToolStripMenuItem.Size = new System.Drawing.Size(64, 24);
            this.modelToolStripMenuItem.Text = "Model";
            // 
            // getModelInfoToolStripMenuItem
            // 
            this.getModelInfoToolStripMenuItem.Name = "getModelInfoToolStripMenuItem";
            this.getModelInfoToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
            this.getModelInfoToolStripMenuItem.Text = "Get Model Name";
            this.getModelInfoToolStripMenuItem.Click += new System.EventHandler(this.getModelInfoToolStripMenuItem_Click);
            // 
            // setModelNameToolStripMenuItem
            // 
            this.setModelNameToolStripMenuItem.Name = "setModelNameToolStripMenuItem";
            this.setModelNameToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
            this.setModelNameToolStripMenuItem.Text = "Set Model Name";
            this.setModelNameToolStripMenuItem.Click += new System.EventHandler(this.setModelNameToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // manualToolStripMenuItem
            // 
            this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
            this.manualToolStripMenuItem.Size = new System.Drawing.Size(262, 24);
            this.manualToolStripMenuItem.Text = "Simplicity Manual";
            this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(262, 24);
            this.aboutToolStripMenuItem.Text = "About Altitude Downloader";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSerialStatusLabel,
            this.toolStripStatusLabel2,
            this.toolStripLabelDongleCode,
            this.toolStripStatusLabel1,
            this.toolStripModelName,
            this.toolStripStatusLabelFiller,
            this.progressBarMem});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1399, 26);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripSerialStatusLabel
            // 
            this.toolStripSerialStatusLabel.BackColor = System.Drawing.Color.LightCoral;
            this.toolStripSerialStatusLabel.Name = "toolStripSerialStatusLabel";
            this.toolStripSerialStatusLabel.Size = new System.Drawing.Size(102, 21);
            this.toolStripSerialStatusLabel.Text = "COM1: Closed";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(29, 21);
            this.toolStripStatusLabel2.Text = "     ";
            // 
            // toolStripLabelDongleCode
            // 
            this.toolStripLabelDongleCode.Name = "toolStripLabelDongleCode";
            this.toolStripLabelDongleCode.Size = new System.Drawing.Size(206, 21);
            this.toolStripLabelDongleCode.Text = "No USB Companion Detected";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(29, 21);
            this.toolStripStatusLabel1.Text = "     ";
            // 
            // toolStripModelName
            // 
            this.toolStripModelName.Name = "toolStripModelName";
            this.toolStripModelName.Size = new System.Drawing.Size(126, 21);
            this.toolStripModelName.Text = "Model: No Model";
            // 
            // toolStripStatusLabelFiller
            // 
            this.toolStripStatusLabelFiller.Name = "toolStripStatusLabelFiller";
            this.toolStripStatusLabelFiller.Size = new System.Drawing.Size(752, 21);
            this.toolStripStatusLabelFiller.Spring = true;
            // 
            // progressBarMem
            // 
            this.progressBarMem.Name = "progressBarMem";
            this.progressBarMem.Size = new System.Drawing.Size(133, 20);
            // 
            // buttonGetData
            // 
            this.buttonGetData.Enabled = false;
            this.buttonGetData.Location = new System.Drawing.Point(4, 41);
            this.buttonGetData.Margin = new System.Windows.Forms.Padding(4);
            this.buttonGetData.Name = "buttonGetData";
            this.buttonGetData.Size = new System.Drawing.Size(136, 28);
            this.buttonGetData.TabIndex = 3;
            this.buttonGetData.TabStop = false;
            this.buttonGetData.Text = "Get Data";
            this.buttonGetData.UseVisualStyleBackColor = true;
            this.buttonGetData.Click += new System.EventHandler(this.buttonGetData_Click);
            // 
            // backgroundWorkerMem
            // 
            this.backgroundWorkerMem.WorkerReportsProgress = true;
            this.backgroundWorkerMem.WorkerSupportsCancellation = true;
            this.backgroundWorkerMem.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMem_DoWork);
            this.backgroundWorkerMem.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerMem_ProgressChanged);
            this.backgroundWorkerMem.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerMem_RunWorkerCompleted);
            // 
            // timerPing
            // 
            this.timerPing.Interval = 200;
            this.timerPing.Tick += new System.EventHandler(this.timerPing_Tick);
            // 
            // graphAlt
            // 
            this.graphAlt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphAlt.Location = new System.Drawing.Point(0, 0);
            this.graphAlt.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.graphAlt.Name = "graphAlt";
            this.graphAlt.ScrollGrace = 0D;
            this.graphAlt.ScrollMaxX = 0D;
            this.graphAlt.ScrollMaxY = 0D;
            this.graphAlt.ScrollMaxY2 = 0D;
            this.graphAlt.ScrollMinX = 0D;
            this.graphAlt.ScrollMinY = 0D;
            this.graphAlt.ScrollMinY2 = 0D;
            this.graphAlt.Size = new System.Drawing.Size(1245, 597);
            this.graphAlt.TabIndex = 18;
            // 
            // flowPanel
            // 
            this.flowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowPanel.AutoScroll = true;
            this.flowPanel.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.flowPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowPanel.Location = new System.Drawing.Point(4, 148);
            this.flowPanel.Margin = new System.Windows.Forms.Padding(4);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(135, 450);
            this.flowPanel.TabIndex = 19;
            this.flowPanel.MouseEnter += new System.EventHandler(this.flowPanel_MouseEnter);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageGraph);
            this.tabControl1.Controls.Add(this.tabPageData);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Location = new System.Drawing.Point(145, 41);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1241, 629);
            this.tabControl1.TabIndex = 20;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.Controls.Add(this.graphAlt);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 25);
            this.tabPageGraph.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageGraph.Size = new System.Drawing.Size(1233, 600);
            this.tabPageGraph.TabIndex = 0;
            this.tabPageGraph.Text = "   Graph   ";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // tabPageData
            // 
            this.tabPageData.Controls.Add(this.textBoxFlightComments);
            this.tabPageData.Controls.Add(this.graphAltSingle);
            this.tabPageData.Controls.Add(this.listView1);
            this.tabPageData.Location = new System.Drawing.Point(4, 25);
            this.tabPageData.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageData.Name = "tabPageData";
            this.tabPageData.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageData.Size = new System.Drawing.Size(1233, 600);
            this.tabPageData.TabIndex = 1;
            this.tabPageData.Text = "   Data   ";
            this.tabPageData.UseVisualStyleBackColor = true;
            // 
            // textBoxFlightComments
            // 
            this.textBoxFlightComments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFlightComments.Location = new System.Drawing.Point(392, 538);
            this.textBoxFlightComments.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxFlightComments.Multiline = true;
            this.textBoxFlightComments.Name = "textBoxFlightComments";
            this.textBoxFlightComments.Size = new System.Drawing.Size(829, 51);
            this.textBoxFlightComments.TabIndex = 20;
            this.textBoxFlightComments.TextChanged += new System.EventHandler(this.textBoxFlightComments_TextChanged);
            // 
            // graphAltSingle
            // 
            this.graphAltSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphAltSingle.Location = new System.Drawing.Point(392, 0);
            this.graphAltSingle.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.graphAltSingle.Name = "graphAltSingle";
            this.graphAltSingle.ScrollGrace = 0D;
            this.graphAltSingle.ScrollMaxX = 0D;
            this.graphAltSingle.ScrollMaxY = 0D;
            this.graphAltSingle.ScrollMaxY2 = 0D;
            this.graphAltSingle.ScrollMinX = 0D;
            this.graphAltSingle.ScrollMinY = 0D;
            this.graphAltSingle.ScrollMinY2 = 0D;
            this.graphAltSingle.Size = new System.Drawing.Size(831, 530);
            this.graphAltSingle.TabIndex = 19;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Margin = new System.Windows.Forms.Padding(4);
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(383, 596);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Time";
            this.columnHeader1.Width = 65;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Altitude";
            this.columnHeader2.Width = 66;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Sink Rate";
            this.columnHeader3.Width = 65;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Landing Time";
            this.columnHeader4.Width = 100;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.buttonSetDefaults);
            this.tabPageSettings.Controls.Add(this.checkBoxEnableServo3);
            this.tabPageSettings.Controls.Add(this.checkBoxEnableServo2);
            this.tabPageSettings.Controls.Add(this.checkBoxFlasher);
            this.tabPageSettings.Controls.Add(this.checkBoxRingBlink);
            this.tabPageSettings.Controls.Add(this.checkBoxSounds);
            this.tabPageSettings.Controls.Add(this.textBoxSettings);
            this.tabPageSettings.Controls.Add(this.panelServos);
            this.tabPageSettings.Controls.Add(this.buttonSendSettings);
            this.tabPageSettings.Controls.Add(this.buttonReadSettings);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 25);
            this.tabPageSettings.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageSettings.Size = new System.Drawing.Size(1233, 600);
            this.tabPageSettings.TabIndex = 2;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // buttonSetDefaults
            // 
            this.buttonSetDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSetDefaults.Location = new System.Drawing.Point(617, 561);
            this.buttonSetDefaults.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSetDefaults.Name = "buttonSetDefaults";
            this.buttonSetDefaults.Size = new System.Drawing.Size(176, 28);
            this.buttonSetDefaults.TabIndex = 114;
            this.buttonSetDefaults.Text = "Reset all to Defaults";
            this.buttonSetDefaults.UseVisualStyleBackColor = true;
            this.buttonSetDefaults.Click += new System.EventHandler(this.buttonSetDefaults_Click);
            // 
            // checkBoxEnableServo3
            // 
            this.checkBoxEnableServo3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxEnableServo3.AutoSize = true;
            this.checkBoxEnableServo3.Location = new System.Drawing.Point(203, 501);
            this.checkBoxEnableServo3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxEnableServo3.Name = "checkBoxEnableServo3";
            this.checkBoxEnableServo3.Size = new System.Drawing.Size(127, 21);
            this.checkBoxEnableServo3.TabIndex = 113;
            this.checkBoxEnableServo3.Text = "Enable Servo 3";
            this.checkBoxEnableServo3.UseVisualStyleBackColor = true;
            this.checkBoxEnableServo3.CheckedChanged += new System.EventHandler(this.checkBoxEnableServo3_CheckedChanged);
            // 
            // checkBoxEnableServo2
            // 
            this.checkBoxEnableServo2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxEnableServo2.AutoSize = true;
            this.checkBoxEnableServo2.Location = new System.Drawing.Point(203, 475);
            this.checkBoxEnableServo2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxEnableServo2.Name = "checkBoxEnableServo2";
            this.checkBoxEnableServo2.Size = new System.Drawing.Size(127, 21);
            this.checkBoxEnableServo2.TabIndex = 112;
            this.checkBoxEnableServo2.Text = "Enable Servo 2";
            this.checkBoxEnableServo2.UseVisualStyleBackColor = true;
            this.checkBoxEnableServo2.CheckedChanged += new System.EventHandler(this.checkBoxEnableServo2_CheckedChanged);
            // 
            // checkBoxFlasher
            // 
            this.checkBoxFlasher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxFlasher.AutoSize = true;
            this.checkBoxFlasher.Location = new System.Drawing.Point(15, 527);
            this.checkBoxFlasher.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxFlasher.Name = "checkBoxFlasher";
            this.checkBoxFlasher.Size = new System.Drawing.Size(125, 21);
            this.checkBoxFlasher.TabIndex = 111;
            this.checkBoxFlasher.Text = "Enable Flasher";
            this.checkBoxFlasher.UseVisualStyleBackColor = true;
            this.checkBoxFlasher.CheckedChanged += new System.EventHandler(this.checkBoxFlasher_CheckedChanged);
            // 
            // checkBoxRingBlink
            // 
            this.checkBoxRingBlink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxRingBlink.AutoSize = true;
            this.checkBoxRingBlink.Location = new System.Drawing.Point(15, 501);
            this.checkBoxRingBlink.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxRingBlink.Name = "checkBoxRingBlink";
            this.checkBoxRingBlink.Size = new System.Drawing.Size(141, 21);
            this.checkBoxRingBlink.TabIndex = 110;
            this.checkBoxRingBlink.Text = "Enable Ring Blink";
            this.checkBoxRingBlink.UseVisualStyleBackColor = true;
            // 
            // checkBoxSounds
            // 
            this.checkBoxSounds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSounds.AutoSize = true;
            this.checkBoxSounds.Location = new System.Drawing.Point(15, 475);
            this.checkBoxSounds.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBoxSounds.Name = "checkBoxSounds";
            this.checkBoxSounds.Size = new System.Drawing.Size(119, 21);
            this.checkBoxSounds.TabIndex = 109;
            this.checkBoxSounds.Text = "Enable Sound";
            this.checkBoxSounds.UseVisualStyleBackColor = true;
            // 
            // textBoxSettings
            // 
            this.textBoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSettings.Font = new System.Drawing.Font("Courier New", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSettings.Location = new System.Drawing.Point(800, 463);
            this.textBoxSettings.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxSettings.Multiline = true;
            this.textBoxSettings.Name = "textBoxSettings";
            this.textBoxSettings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSettings.Size = new System.Drawing.Size(421, 127);
            this.textBoxSettings.TabIndex = 108;
            this.textBoxSettings.Visible = false;
            // 
            // panelServos
            // 
            this.panelServos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelServos.AutoScroll = true;
            this.panelServos.Location = new System.Drawing.Point(8, 7);
            this.panelServos.Margin = new System.Windows.Forms.Padding(4);
            this.panelServos.Name = "panelServos";
            this.panelServos.Size = new System.Drawing.Size(1215, 449);
            this.panelServos.TabIndex = 107;
            // 
            // buttonSendSettings
            // 
            this.buttonSendSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSendSettings.Enabled = false;
            this.buttonSendSettings.Location = new System.Drawing.Point(157, 564);
            this.buttonSendSettings.Margin = new System.Windows.Forms.Padding(4);
            this.buttonSendSettings.Name = "buttonSendSettings";
            this.buttonSendSettings.Size = new System.Drawing.Size(141, 28);
            this.buttonSendSettings.TabIndex = 106;
            this.buttonSendSettings.Text = "Send to Timer";
            this.buttonSendSettings.UseVisualStyleBackColor = true;
            this.buttonSendSettings.Click += new System.EventHandler(this.buttonSendSettings_Click);
            // 
            // buttonReadSettings
            // 
            this.buttonReadSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReadSettings.Enabled = false;
            this.buttonReadSettings.Location = new System.Drawing.Point(8, 564);
            this.buttonReadSettings.Margin = new System.Windows.Forms.Padding(4);
            this.buttonReadSettings.Name = "buttonReadSettings";
            this.buttonReadSettings.Size = new System.Drawing.Size(141, 28);
            this.buttonReadSettings.TabIndex = 105;
            this.buttonReadSettings.Text = "Read Settings";
            this.buttonReadSettings.UseVisualStyleBackColor = true;
            this.buttonReadSettings.Click += new System.EventHandler(this.buttonReadSettings_Click);
            // 
            // buttonViewAll
            // 
            this.buttonViewAll.Enabled = false;
            this.buttonViewAll.Location = new System.Drawing.Point(4, 76);
            this.buttonViewAll.Margin = new System.Windows.Forms.Padding(4);
            this.buttonViewAll.Name = "buttonViewAll";
            this.buttonViewAll.Size = new System.Drawing.Size(136, 28);
            this.buttonViewAll.TabIndex = 21;
            this.buttonViewAll.TabStop = false;
            this.buttonViewAll.Text = "Check All";
            this.buttonViewAll.UseVisualStyleBackColor = true;
            this.buttonViewAll.Click += new System.EventHandler(this.buttonCheckAll_Click);
            // 
            // buttonViewNone
            // 
            this.buttonViewNone.Enabled = false;
            this.buttonViewNone.Location = new System.Drawing.Point(4, 112);
            this.buttonViewNone.Margin = new System.Windows.Forms.Padding(4);
            this.buttonViewNone.Name = "buttonViewNone";
            this.buttonViewNone.Size = new System.Drawing.Size(136, 28);
            this.buttonViewNone.TabIndex = 22;
            this.buttonViewNone.TabStop = false;
            this.buttonViewNone.Text = "Check None";
            this.buttonViewNone.UseVisualStyleBackColor = true;
            this.buttonViewNone.Click += new System.EventHandler(this.buttonViewNone_Click);
            // 
            // backgroundWorkerMisc
            // 
            this.backgroundWorkerMisc.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerMisc_DoWork);
            // 
            // buttonEraseLog
            // 
            this.buttonEraseLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEraseLog.Enabled = false;
            this.buttonEraseLog.Location = new System.Drawing.Point(4, 641);
            this.buttonEraseLog.Margin = new System.Windows.Forms.Padding(4);
            this.buttonEraseLog.Name = "buttonEraseLog";
            this.buttonEraseLog.Size = new System.Drawing.Size(136, 28);
            this.buttonEraseLog.TabIndex = 10;
            this.buttonEraseLog.TabStop = false;
            this.buttonEraseLog.Text = "Erase Log Data";
            this.buttonEraseLog.UseVisualStyleBackColor = true;
            this.buttonEraseLog.Click += new System.EventHandler(this.buttonEraseLog_Click);
            // 
            // buttonShowHidden
            // 
            this.buttonShowHidden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonShowHidden.Enabled = false;
            this.buttonShowHidden.Location = new System.Drawing.Point(4, 606);
            this.buttonShowHidden.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShowHidden.Name = "buttonShowHidden";
            this.buttonShowHidden.Size = new System.Drawing.Size(136, 28);
            this.buttonShowHidden.TabIndex = 23;
            this.buttonShowHidden.TabStop = false;
            this.buttonShowHidden.Text = "Show Hidden";
            this.buttonShowHidden.UseVisualStyleBackColor = true;
            this.buttonShowHidden.Click += new System.EventHandler(this.buttonShowHidden_Click);
            // 
            // flowPanelData
            // 
            this.flowPanelData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowPanelData.AutoScroll = true;
            this.flowPanelData.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.flowPanelData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowPanelData.Location = new System.Drawing.Point(4, 148);
            this.flowPanelData.Margin = new System.Windows.Forms.Padding(1);
            this.flowPanelData.Name = "flowPanelData";
            this.flowPanelData.Size = new System.Drawing.Size(135, 450);
            this.flowPanelData.TabIndex = 20;
            this.flowPanelData.Visible = false;
            this.flowPanelData.MouseEnter += new System.EventHandler(this.flowPanelData_MouseEnter);
            // 
            // backgroundWorkerSend
            // 
            this.backgroundWorkerSend.WorkerSupportsCancellation = true;
            this.backgroundWorkerSend.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSend_DoWork);
            this.backgroundWorkerSend.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSend_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1399, 704);
            this.Controls.Add(this.flowPanelData);
            this.Controls.Add(this.buttonShowHidden);
            this.Controls.Add(this.buttonViewNone);
            this.Controls.Add(this.buttonViewAll);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.flowPanel);
            this.Controls.Add(this.buttonEraseLog);
            this.Controls.Add(this.buttonGetData);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.Text = "Simplicity Altitude Downloader";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageGraph.ResumeLayout(false);
            this.tabPageData.ResumeLayout(false);
            this.tabPageData.PerformLayout();
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
