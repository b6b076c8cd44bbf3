/*
 * Drives a serial-attached radio companion that talks to a timer. The port is opened, then pinged
 * until the companion reports its code. After that, background workers request the timer's name,
 * flash layout, altimeter calibration and flash pages, or write a settings image back in 32-byte
 * chunks. Incoming bytes are framed by SerialFramer and decoded in HandleSerialPacket into shared
 * fields such as fInfo, myFlashRead, last_page_rx and lastPacketReceived, and every radio reply
 * sets radioPacketReceived so the waiting worker can continue. Downloaded images become an AltFile
 * whose flights are drawn as altitude curves, shown in a per-flight table or written as CSV
 * through the Altimeter object. Settings move between the servo editors, the check boxes,
 * myPersist and .dat files, and whole sessions are saved as XML logs or raw flash images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.ComponentModel;
using ZedGraph;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using TimerPersist;

namespace Simplicity_Dashboard
{
    public partial class MainForm : Form
    {
        #region enums
        /// <summary>
        /// Selects what backgroundWorkerMem does. FULL_READ requires a nonzero calibration table
        /// and reads pages until a blank one. SETTINGS_READ stops after page 8 and hands the result
        /// to the settings controls instead of the plots.
        /// </summary>
        enum MemWorkType { FULL_READ, SETTINGS_READ };
        /// <summary>
        /// Passed to backgroundWorkerMisc.RunWorkerAsync to choose which request that worker
        /// repeats until a flash-type reply comes back.
        /// </summary>
        enum MiscWorkType { SET_NAME, GET_NAME, ERASE_EEP };
        /// <summary>
        /// Command byte values put into a plain RadioPacketBase by buttonDT_Click and
        /// buttonExt_Click.
        /// </summary>
        enum DTCommand
        {
            DT_NOW = 1, DT_EXT = 2,
            DT_CRC = 0xFE, DT_NONE = 0xFF
        }
        #endregion
        #region constants
        /// <summary>
        /// Written into SavedData.fileVersion when saving. On load, a stored AltFile is used only
        /// when its version equals this value; otherwise flights are rebuilt from the saved flash
        /// image.
        /// </summary>
        const int currentXmlFileVersion = 1;
        const int currentSettingsFileVersion = 1;
        /// <summary>
        /// Milliseconds each request waits on radioPacketReceived before it counts as unanswered.
        /// </summary>
        const int pkt_wait_time = 100;
        /// <summary>
        /// Request loops give up once their counter exceeds this, that is after the 21st request.
        /// With 100 ms waits, a silent timer ends a handshake step after roughly 2.1 seconds.
        /// </summary>
        const int max_retries = 20;
        #endregion
        #region plot
        /// <summary>
        /// Curve, points and display controls for one flight
        /// </summary>
        public class FlightPlot
        {
            /// <summary>
            /// Each plot owns a rolling point list of capacity 200, which ZedGraph's
            /// RollingPointPairList fills as a ring, overwriting the oldest point once full.
            /// UpdatePlots replaces graphCurve with the curve that AddCurve builds on graphPoints.
            /// </summary>
            public FlightPlot(string name)
            {
                graphCurve = new LineItem(name);
                graphPoints = new RollingPointPairList(200);
                displayCheckBox = new CheckBox();
                displayRadioButton = new RadioButton();
            }
            /// <summary>
            /// Back-reference to the flight. The check, radio and comment handlers write isChecked,
            /// isDataSelected and fComments through it, so these states survive a rebuild of the
            /// plots.
            /// </summary>
            public AltFile.Flight flight;
            public LineItem graphCurve;
            public RollingPointPairList graphPoints;
            /// <summary>
            /// Placed in flowPanel on the graph tab, where it toggles the curve's visibility.
            /// </summary>
            public CheckBox displayCheckBox;
            /// <summary>
            /// Placed in flowPanelData on the data tab, where it chooses the flight listed in
            /// listView1 and drawn in graphAltSingle.
            /// </summary>
            public RadioButton displayRadioButton;
        }
        RollingPointPairList altList = new RollingPointPairList(200); //RollingPointPairList buffer for data of plot
        /// <summary>
        /// Cleared and refilled by UpdatePlots, with one entry per visible flight in flight-number
        /// order.
        /// </summary>
        List<FlightPlot> flightPlots = new List<FlightPlot>();
        #endregion
        #region serial
        /// <summary>
        /// Turns raw serial bytes into packets and raises OnPacketFramed, which the constructor
        /// wires to HandleSerialPacket. It also wraps outgoing radio packets for the companion.
        /// </summary>
        SerialFramer serialFramer = new SerialFramer();
        #endregion
        //Serial data variables
        public struct FlashInfo
        {
            /// <summary>
            /// Filled from a FLASH_INFO_RESP reply. NumPages bounds the page loop, and PageSize
            /// places each received page inside myFlashRead.
            /// </summary>
            public UInt16 PageSize;
            public UInt16 NumPages;
            public UInt32 LogBase;
        }
        /// <summary>
        /// Written by the serial handler and read by the download worker. It is also saved in and
        /// restored from XML logs.
        /// </summary>
        public FlashInfo fInfo;
        /// <summary>
        /// Both image buffers have this size; a page that would end past it is not copied.
        /// </summary>
        const Int32 flashSize = 8192; //Timer flash size in bytes
        /// <summary>
        /// Image kept for saving, export and settings. It receives a copy of myFlashRead only when
        /// the user accepts a download, or it is replaced by a loaded XML log or an imported .bin
        /// file.
        /// </summary>
        byte[] myFlash = new byte[flashSize];
        /// <summary>
        /// Download buffer. It is cleared at the start of each memory read and filled page by page
        /// from the serial thread.
        /// </summary>
        byte[] myFlashRead = new byte[flashSize];
        /// <summary>
        /// Settings model shared by the servo editors, the check boxes, the timer exchange and .dat
        /// files.
        /// </summary>
        TimerPersist.PersistData myPersist;
        /// <summary>
        /// Taken from the Ctrl key when Get Data is clicked. When true, no page is ever marked
        /// blank, so the read runs through every one of NumPages.
        /// </summary>
        bool downloadEntireFlash = false;

        /// <summary>
        /// Holds three entries, one per servo, created in MainForm_Load. Index ii pairs with
        /// servoSettingsCtrls[ii] and ctrlHosts[ii].
        /// </summary>
        List<ServoInfo> servosInfo = new List<ServoInfo>();
        List<ServoControl.ServoSettings> servoSettingsCtrls = new List<ServoControl.ServoSettings>();
        List<System.Windows.Forms.Integration.ElementHost> ctrlHosts = new List<System.Windows.Forms.Integration.ElementHost>();

        #region DT Data
        /// <summary>
        /// First PersistData.Size() bytes of an image, deserialized into myPersist after a
        /// download. backgroundWorkerSend reuses it for the serialized settings it sends.
        /// </summary>
        byte[] persist0;
        /// <summary>
        /// Flights currently loaded. It is null until a download is accepted or a file is loaded,
        /// and several handlers return or warn when it is null.
        /// </summary>
        AltFile altFile = null;
        Altimeter myAltimeter;
        #endregion
        #region Radio data
        /// <summary>
        /// Set by HandleSerialPacket after every radio reply and by the Cancel clicks. Workers wait
        /// on it with a timeout to pace one request per reply.
        /// </summary>
        private AutoResetEvent radioPacketReceived = new AutoResetEvent(false);
        /// <summary>
        /// Written by the workers and read across threads. Once true, later handshake steps and the
        /// page loop stop without sending.
        /// </summary>
        volatile bool lost_comms = false;
        /// <summary>
        /// Passed to every radio packet the form builds. It stays 0xFFFFFFFF until the companion
        /// reports its own code in a DONGLE_CODE packet.
        /// </summary>
        uint dongleCode = 0xFFFFFFFF;
        /// <summary>
        /// Type of the latest radio reply. Workers preset it to PKT_BW before waiting, so a
        /// flash-type value here means a flash reply arrived after the preset.
        /// </summary>
        RadioPackets.PacketType lastPacketReceived = RadioPackets.PacketType.PKT_DT_NONE;
        /// <summary>
        /// Page number of the most recent FLASH_PAGE_RESP. The read and write loops compare it with
        /// the page they asked for.
        /// </summary>
        uint last_page_rx = 0xFFFFFFFF;
        /// <summary>
        /// True when the last page reply was all 0xFF beyond page 10; this ends a full read.
        /// </summary>
        bool last_page_rx_is_blank = false;
        /// <summary>
        /// Companion voltage in volts. A value of 0 means none was reported, and it is then left
        /// out of the status text.
        /// </summary>
        double dongleVoltage = 0;
        byte SwVerMajor = 0;
        byte SwVerMinor = 0;
        #endregion
        #region model info
        public string modelName = "";
        /// <summary>
        /// Set when a SETTINGS_READ leaves its page loop through the limit check. It tells
        /// RunWorkerCompleted to load settings instead of flights, and it is cleared there.
        /// </summary>
        bool read_settings = false;
        #endregion
        /// <summary>
        /// Page number seen after each wait of a memory read, repeats and stale values included.
        /// </summary>
        List<UInt32> pages_rx = null;
        /// <summary>
        /// Page number seen after each wait of a settings write, appended on every attempt.
        /// </summary>
        List<UInt32> write_pkt_rx = new List<UInt32>();     // Write responses from timer
        #region logfile
        /// <summary>
        /// Writer for the CSV export, opened and closed inside ExportLogFileToCsv.
        /// </summary>
        public TextWriter LogFile;
        public double logFileStartTime;
        #endregion
        #region timers
        //Heartbeat timer stuff
        public bool dongleDetected = false;
        #endregion
        #region constructor
        /// <summary>
        /// Wires framing to HandleSerialPacket and fills the port submenu by calling its hover
        /// handler once. It also creates the altimeter and the model-name dialog that downloads and
        /// Set Model Name use later.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.fInfo = new FlashInfo();
            serialFramer.OnPacketFramed += this.packetFramedEventHandler;

            //Setup memory worker parameters
            backgroundWorkerMem.WorkerReportsProgress = true;
            backgroundWorkerMem.WorkerSupportsCancellation = true;
            myPersist = new TimerPersist.PersistData();
            // Called directly so the Choose Serial Port submenu lists the real ports before the
            // pointer ever hovers over it.
            configureSerialPortToolStripMenuItem_MouseHover(this, new EventArgs());

            // Calibration values reach this object later through UpdateCalTable, called from the
            // download worker, the serial handler and the file loaders.
            myAltimeter = new Altimeter(Altimeter.AltimeterType.MS5607);
            InitializeGraph();
            // Kept for the form's lifetime, so the last entered name is still there for the next
            // dialog and for the SET_NAME request.
            formSetModelName = new FormSetModelName();
        }

        #region MainForm_Load
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Builds three WPF servo editors, each inside an ElementHost added to panelServos.
            // Servo 0 starts enabled; the others stay disabled until their check boxes or
            // EnableUiButtons turn them on.
            for (int ii = 0; ii < 3; ii++)
            {
                servosInfo.Add(new ServoInfo(ii));
                ctrlHosts.Add(new System.Windows.Forms.Integration.ElementHost());
                ctrlHosts.Last().Dock = System.Windows.Forms.DockStyle.None;

                servoSettingsCtrls.Add(new ServoControl.ServoSettings(servosInfo.Last()));
                servoSettingsCtrls.Last().InitializeComponent();
                ctrlHosts.Last().Child = servoSettingsCtrls.Last();

                panelServos.Controls.Add(ctrlHosts.Last());
                // The height is taken once from panelServos at load time, 10 pixels shorter, and
                // the width is fixed at 250.
                ctrlHosts.Last().Height = this.panelServos.Height - 10; 
                ctrlHosts.Last().Width = 250;
                if (ii != 0)
                {
                    servoSettingsCtrls[ii].IsEnabled = false;
                }
            }
        }
        #endregion
        #region plotsetup
        /// <summary>
        /// Sets titles, grid and axis alignment for both graphs. Font scaling is switched off so
        /// labels keep one size when the control is resized.
        /// </summary>
        private void InitializeGraph()
        {
                    // Set the titles and axis labels            
            this.graphAlt.GraphPane.Title.Text = "Flight Altitude";
            this.graphAlt.GraphPane.XAxis.Title.Text = "Time (s)";
            this.graphAlt.GraphPane.YAxis.Title.Text = "Altitude (m)";
            this.graphAlt.GraphPane.XAxis.MajorGrid.IsVisible = true;
            this.graphAlt.GraphPane.IsFontsScaled = false; // Default in ZedGraph for font size is to scale with image size, this override turns off
            this.graphAlt.GraphPane.YAxis.Scale.Align = AlignP.Inside;

            this.graphAltSingle.GraphPane.Title.Text = "Flight Altitude";
            this.graphAltSingle.GraphPane.XAxis.Title.Text = "Time (s)";
            this.graphAltSingle.GraphPane.YAxis.Title.Text = "Altitude (m)";
            this.graphAltSingle.GraphPane.XAxis.MajorGrid.IsVisible = true;
            this.graphAltSingle.GraphPane.IsFontsScaled = false; // Default in ZedGraph for font size is to scale with image size, this override turns off
            this.graphAltSingle.GraphPane.YAxis.Scale.Align = AlignP.Inside;
        }
        #endregion
        /// <summary>
        /// Forwards each framed packet. The framer is fed from serialPort_DataReceived, so this
        /// runs off the UI thread.
        /// </summary>
        public void packetFramedEventHandler(object sender, SerialFramer.PacketFramedEventArgs e)
        {
            HandleSerialPacket(e.Packet);
        }
        #region ui
        /// <summary>
        /// Enables the connected-state controls once the companion answers a ping or a file is
        /// loaded. It also brings servos 2 and 3 in line with their check boxes. servoSettingsCtrls
        /// must already hold three entries from MainForm_Load.
        /// </summary>
        private void EnableUiButtons()
        {
            buttonGetData.Enabled = true;
            buttonEraseLog.Enabled = true;
            buttonViewAll.Enabled = true;
                buttonViewNone.Enabled = true;
            buttonShowHidden.Enabled = true;
            buttonReadSettings.Enabled = true;
            buttonSendSettings.Enabled = true;
            if (checkBoxEnableServo2.Checked)
            {
                servoSettingsCtrls[1].IsEnabled = true;
            }
            else
            {
                servoSettingsCtrls[1].IsEnabled = false;
            }
            if (checkBoxEnableServo3.Checked)
            {
                servoSettingsCtrls[2].IsEnabled = true;
            }
            else
            {
                servoSettingsCtrls[2].IsEnabled = false;
            }
        }
        /// <summary>
        /// Used when the port is closed; the servo editors keep their enabled state.
        /// </summary>
        private void DisableUiButtons()
        {
            buttonGetData.Enabled = false;
            buttonEraseLog.Enabled = false;
            buttonViewAll.Enabled = false;
            buttonViewNone.Enabled = false;
            buttonShowHidden.Enabled = false;
            buttonReadSettings.Enabled = false;
            buttonSendSettings.Enabled = false;
        }
        /// <summary>
        /// Keeps the menu text, status colour and labels in step with serialPort.IsOpen. Port
        /// choice is locked while the port is open. Closing resets the companion and model labels
        /// and disables the buttons.
        /// </summary>
        private void updateSerialPortInfo()
        {
            if (serialPort.IsOpen)
            {
                openSerialPortToolStripMenuItem.Text = "Close Serial Port";
                toolStripSerialStatusLabel.Text = serialPort.PortName + ": Open";
                toolStripSerialStatusLabel.BackColor = System.Drawing.Color.PaleGreen;
                configureSerialPortToolStripMenuItem.Enabled = false;
            }
            else
            {
                openSerialPortToolStripMenuItem.Text = "Open Serial Port";
                toolStripSerialStatusLabel.Text = serialPort.PortName + ": Closed";
                toolStripSerialStatusLabel.BackColor = System.Drawing.Color.LightCoral;
                toolStripLabelDongleCode.Text = "No USB Dongle Detected";
                toolStripModelName.Text = "Model: No Model";

                configureSerialPortToolStripMenuItem.Enabled = true;
                DisableUiButtons();
            }
        }
        #endregion
        #region serial port
        /// <summary>
        /// Toggles the port. After a successful open, timerPing starts polling for the companion
        /// every 200 ms, and the UI buttons stay disabled until that poll sees a reply. Any failure
        /// to open stops the ping and shows a message.
        /// </summary>
        private void openSerialPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen == false)
            {
                try
                {
                    serialPort.Open();
                    // A write that blocks longer than 2.5 s throws, and SendSerial turns that into
                    // closing the port.
                    serialPort.WriteTimeout = 2500;
                    timerPing.Enabled = true;
                }
                catch
                {
                    MessageBox.Show("Serial port error. Please choose another port.", "Serial Port Error");
                    timerPing.Enabled = false;
                }
            }
            else
            {
                try
                {
                    serialPort.Close();
                    timerPing.Enabled = false;
                }
                catch
                {
                    MessageBox.Show("Failed to close serial port. Check that the companion is still attached.", "Serial Port Error");
                }
            }
            updateSerialPortInfo();
        }
        #endregion
        /// <summary>
        /// Appends text to the hidden settings text box through BeginInvoke, so workers and the
        /// serial thread can call it. Lines appear in the order the UI thread runs the queued
        /// calls.
        /// </summary>
        public void Log(string str)
        {
            this.textBoxSettings.BeginInvoke(new EventHandler(delegate
            {
                textBoxSettings.AppendText(str);
            }));
        }
        #region send serial
        /// <summary>
        /// Returns false on any write exception. Before that it closes the port, queues a status
        /// refresh on the UI thread and shows a message; callers then skip their logging.
        /// </summary>
        private bool SendSerial(byte[] b)
        {
            bool success = false;
            try
            {
                serialPort.Write(b, 0, b.Length);
                success = true;
            }
            catch
            {
                serialPort.Close();
                this.BeginInvoke(new EventHandler(delegate { updateSerialPortInfo(); }));
                MessageBox.Show("Serial Port Error. Please choose another port.", "Serial Port Error");
            }
            return success;
        }

        /// <summary>
        /// Sends a companion-level packet as it is. Because of the short-circuit, a closed port
        /// means no write and no log line.
        /// </summary>
        private void SendSerialPacket(byte[] b)
        {
            if (serialPort.IsOpen && SendSerial(b))
            {
                Log("SER TX: " + BitConverter.ToString(b, 0, b.Length) + "\n");
            }
        }

        /// <summary>
        /// Wraps a radio packet for the companion. The log shows the inner radio bytes, not the
        /// wrapped frame.
        /// </summary>
        private void SendRfPacket(RadioPackets.RadioPacketBase radio_pkt)
        {
            byte[] b = serialFramer.WrapRfPacket(radio_pkt);
            if (serialPort.IsOpen && SendSerial(b))
            {
                byte[] serialized_pkt = radio_pkt.Serialize();
                Log("TX: " + BitConverter.ToString(serialized_pkt, 0, serialized_pkt.Length) + "\n");
            }
        }
        #endregion

        /// <summary>
        /// Starts a FULL_READ on backgroundWorkerMem, or cancels it when the button reads Cancel.
        /// Pinging stops for the download, and RunWorkerCompleted does not start it again.
        /// </summary>
        private void buttonGetData_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                if (backgroundWorkerMem.IsBusy && buttonGetData.Text == "Cancel")
                {
                    backgroundWorkerMem.CancelAsync();
                    // Wakes the worker from its WaitOne so it sees CancellationPending without
                    // waiting out the 100 ms timeout.
                    radioPacketReceived.Set();
                    return;
                }
                // Read Settings runs on the same worker; Get Data starts only once it is done.
                if (backgroundWorkerMem.IsBusy)
                {
                    return;
                }
                // Example: a Ctrl+click sets this true, so pages past 10 are copied without the
                // blank check and the loop asks for all NumPages pages.
                downloadEntireFlash = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

                buttonGetData.Text = "Cancel";
                timerPing.Enabled = false;
                this.backgroundWorkerMem.RunWorkerAsync(MemWorkType.FULL_READ);
            }
            else
            {
                MessageOpenSerialPort();
            }
        }


        #region GetEEInfo
        /// <summary>
        /// Sends one flash-info request without waiting; the reply updates fInfo in
        /// HandleSerialPacket.
        /// </summary>
        private void buttonGetEeInfo_Click(object sender, EventArgs e)
        {
            // send request for data download
            RadioPackets.FlashInfoRequest pkt = new RadioPackets.FlashInfoRequest(dongleCode);
            SendRfPacket(pkt);
        }
        #endregion
        #region Serial recieve callback
        /// <summary>
        /// Reads the bytes buffered at this moment and passes them to serialFramer.Process. It runs
        /// on the serial port's event thread, not the UI thread.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int bytesRead = serialPort.BytesToRead;

            byte[] received_bytes = new byte[bytesRead];

            serialPort.Read(received_bytes, 0, bytesRead);

            serialFramer.Process(received_bytes);
        }
        #endregion
        #region DT control
        /// <summary>
        /// Sends a DT_NOW command byte to the timer without waiting for a reply.
        /// </summary>
        private void buttonDT_Click(object sender, EventArgs e)
        {
            RadioPackets.RadioPacketBase pkt = new RadioPackets.RadioPacketBase(dongleCode, (byte)DTCommand.DT_NOW);
            SendRfPacket(pkt);
        }
        #endregion
        #region DataDl
        /// <summary>
        /// First handshakes in three steps, each repeated until some radio reply arrives or retries
        /// run out: a name request, a flash-info request and a calibration request. Then pages from
        /// 0 upward are requested one at a time into myFlashRead, and a page is retried until its
        /// reply number matches. Any failure sets lost_comms, and every later step then falls
        /// straight through.
        /// </summary>
        private void backgroundWorkerMem_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get magic bytes first, to identify timer
            Array.Clear(myFlashRead, 0, myFlashRead.Length);
            BackgroundWorker worker = sender as BackgroundWorker;
            Int32 count = 0;
            // Reset here so a failure left from an earlier run does not end this one.
            lost_comms = false;
            bool packet_found = false;
            // Drops any signal left from a previous exchange, so the first wait really waits for
            // this request.
            radioPacketReceived.Reset();
            // Any radio reply ends this loop; the packet type is not checked here.
            while (!packet_found)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                RadioPackets.FlashNameReq pkt = new RadioPackets.FlashNameReq(dongleCode);
                SendRfPacket(pkt);
                count++;
                // True as soon as HandleSerialPacket sets the event, false after 100 ms.
                packet_found = radioPacketReceived.WaitOne(pkt_wait_time);
                if (count > max_retries)
                {
                    MessageBox.Show("No timer found.\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "No Timer Found");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
            }

            packet_found = false;
            count = 0;
            // The reply fills fInfo, which the page loop needs for NumPages and PageSize.
            while (!packet_found)
            {
                if (worker.CancellationPending || lost_comms)
                {
                    e.Cancel = true;
                    break;
                }
                RadioPackets.FlashInfoRequest pkt = new RadioPackets.FlashInfoRequest(dongleCode);
                SendRfPacket(pkt);
                count++;
                packet_found = radioPacketReceived.WaitOne(pkt_wait_time);
                if (count > max_retries)
                {
                    MessageBox.Show("Timer Comms Lost!\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "Timer Communications Lost");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
            }

            packet_found = false;
            count = 0;
            // We need to put something in the caltable for the rest to work properly....
            myAltimeter.UpdateCalTable(new UInt16[7] { 0, 0, 0, 0, 0, 0, 0 });

            // The table was zeroed just before this loop. If it is still all zero afterwards, no
            // CalResponse filled it.
            while (!packet_found)
            {
                if (worker.CancellationPending || lost_comms)
                {
                    e.Cancel = true;
                    break;
                }
                RadioPackets.CalRequest pkt = new RadioPackets.CalRequest(dongleCode);
                SendRfPacket(pkt);
                count++;
                packet_found = radioPacketReceived.WaitOne(pkt_wait_time);
                if (count > max_retries)
                {
                    MessageBox.Show("Timer Comms Lost!\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "Timer Communications Lost");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
            }

            // Only a full read requires an altimeter; a settings read continues even with an
            // all-zero calibration table.
            if ((MemWorkType)e.Argument == MemWorkType.FULL_READ && !e.Cancel)
            {
                bool rvalid = false;
                // Example: seven zero values leave rvalid false and cancel the read; a single
                // nonzero value is enough to continue.
                for (Int32 ii = 0; ii < 7; ii++)
                {
                    if (myAltimeter.GetCalValue(ii) != 0)
                    {
                        rvalid = true;
                    }
                }
                if (!rvalid)
                {
                    MessageBox.Show("This timer does not have altimeter.\n\nDownload and modify timer settings on the settings tab.", "Timer does not have altimeter");
                    e.Cancel = true;
                    // Setting lost_comms as well makes the page loop break before its first
                    // request.
                    lost_comms = true;
                }
            }
            
            // Get pages
            last_page_rx = 0xFFFFFFFF;
            // With last_page_rx at 0xFFFFFFFF, which no page index equals, and the blank flag
            // cleared, an earlier reply cannot pass for page 0.
            last_page_rx_is_blank = false;
            count = 0;
            // The list is created on the first read and reused afterwards.
            if (pages_rx == null)
            {
                pages_rx = new List<uint>();
            }
            else
            {
                pages_rx.Clear();
            }
            // Cleared again so a signal raised by a late handshake reply does not count as the
            // answer for page 0.
            radioPacketReceived.Reset();
            for (Int32 ii = 0; ii < fInfo.NumPages; ii++)
            {
                // The loop ends on cancel, on a blank page, after page 8 of a settings read, or on
                // lost comms. The second of these breaks sets read_settings for a settings read,
                // whichever condition fired.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                // Hit a blank page, we are done...
                if (last_page_rx_is_blank || (MemWorkType)e.Argument == MemWorkType.SETTINGS_READ && ii > 8 || lost_comms)
                {
                    // Example: a SETTINGS_READ requests pages 0 through 8 and arrives here at ii =
                    // 9 with read_settings true.
                    read_settings = (MemWorkType)e.Argument == MemWorkType.SETTINGS_READ;
                    break;
                }
                RadioPackets.FlashPageRequest pkt = new RadioPackets.FlashPageRequest(dongleCode);
                pkt.pageNum = (UInt16)ii;
                // Every request asks for a whole page from offset 0.
                pkt.pageOffset = 0;
                SendRfPacket(pkt);

                count++;
                bool page_found = radioPacketReceived.WaitOne(pkt_wait_time);
                // Records whatever was last heard, even a stale or missing page number.
                pages_rx.Add(last_page_rx);

                // A timeout or a reply for another page repeats the same page: ii steps back and
                // the loop's ii++ restores it. Example: asking for page 5 and hearing page 4 sets
                // ii to 4, so page 5 is asked again. At page 0, ii becomes -1 and returns to 0.
                if (page_found == false || last_page_rx != ii)
                {
                    ii--;
                    // Keeps ii in range; -1 makes the next pass ask for page 0.
                    if (ii > fInfo.NumPages || ii < 0)
                    {
                        ii = -1;
                    }
                }
                else
                {
                    // Computer double division to compute the percentage complete
                    Int32 prcnt_comp = (Int32)((100 * (double)ii) / fInfo.NumPages);
                    // Progress is the share of pages done; for example, page 8 of 32 gives 25. A
                    // blank page reports 100 because reading stops there.
                    if (last_page_rx_is_blank)
                    {
                        prcnt_comp = 100;
                    }
                    worker.ReportProgress(prcnt_comp);
                    // The retry counter counts consecutive misses, so it starts over after every
                    // good page.
                    count = 0;
                }
                // Example: 21 misses in a row with no good page between them end the download.
                if (count > max_retries)
                {
                    MessageBox.Show("Timer Comms Lost!\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "Timer Communications Lost");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
            }
            if (!e.Cancel)
            {
                // Also reported when the loop ended early on a blank page or at the settings
                // limit.
                worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Decodes each framed packet on the serial thread and updates shared fields. RECEIVE
        /// carries a radio reply: its type goes into lastPacketReceived, flash replies update
        /// fInfo, myFlashRead or modelName, and radioPacketReceived is set for every radio reply
        /// whatever its type. DONGLE_CODE and BATTERY_VOLT come from the companion and refresh the
        /// status bar through BeginInvoke.
        /// </summary>
        private void HandleSerialPacket(SerialPacketBase pkt)
        {
            SerialFramer.SerialPacketIds serialPacketId = (SerialFramer.SerialPacketIds)pkt.id;
            // This runs on the serial port's thread, so the status bar is updated through
            // BeginInvoke.
            switch (serialPacketId)
            {
                case SerialFramer.SerialPacketIds.RECEIVE:
                    Log("RX: " + BitConverter.ToString(pkt.data, 0, pkt.data.Length) + "\n");
                    RadioPackets.RadioPacketBase radio_pkt = new RadioPackets.RadioPacketBase(pkt.data);
                    // Set before the event is signalled below, so a worker woken by that signal
                    // reads this reply's type.
                    lastPacketReceived = (RadioPackets.PacketType)radio_pkt.pktId;
                    switch (lastPacketReceived)
                    {
                        // The calibration values go straight into myAltimeter, and the download
                        // worker checks them after its calibration loop.
                        case RadioPackets.PacketType.PKT_ALT_CAL_RESP:
                            RadioPackets.CalResponse cal_resp = new RadioPackets.CalResponse(pkt.data);
                            myAltimeter.UpdateCalTable(cal_resp.calTable);
                            break;
                        case RadioPackets.PacketType.PKT_FLASH:
                            // The packet is first read as a flash request only to get its xid,
                            // which selects the layout used to decode the reply.
                            RadioPackets.FlashInfoRequest flashInfoReq = new RadioPackets.FlashInfoRequest(pkt.data);
                            if (flashInfoReq.xid == (byte)RadioPackets.FlashPktType.FLASH_INFO_RESP)
                            {
                                RadioPackets.FlashInfo info = new RadioPackets.FlashInfo(pkt.data);
                                fInfo.NumPages = info.numPages;
                                fInfo.PageSize = info.pageSize;
                                fInfo.LogBase = info.logBaseAddr;
                            }
                            else if (flashInfoReq.xid == (byte)RadioPackets.FlashPktType.FLASH_PAGE_RESP)
                            {
                                RadioPackets.FlashData flash_data_pkt = new RadioPackets.FlashData(pkt.data);
                                UInt32 page_num = flash_data_pkt.pageNum;
                                UInt32 page_offset = flash_data_pkt.pageOffset;
                                last_page_rx = page_num;
                                // A page is assumed blank until a byte other than 0xFF is found.
                                // Pages 0 to 10, and all pages of a full download, are never
                                // marked blank.
                                last_page_rx_is_blank = true;
                                // Check to see if we are past the initial few pages & the page is blank
                                if (page_num > 10 && downloadEntireFlash == false)
                                {
                                    // Scans whichever is shorter, PageSize or the received data.
                                    for (Int32 zz = 0; zz < fInfo.PageSize && zz < flash_data_pkt.pageData.Length; zz++)
                                    {
                                        if (flash_data_pkt.pageData[zz] != 0xFF)
                                        {
                                            last_page_rx_is_blank = false;
                                        }
                                    }
                                }
                                else
                                {
                                    last_page_rx_is_blank = false;
                                }
                                // Example: page 3 with PageSize 256 and offset 0 is copied to
                                // index 768. A page whose end would pass 8192 bytes is not copied,
                                // though its number is still recorded for the loop.
                                long dest_index = (long)page_num * fInfo.PageSize + page_offset;
                                if (dest_index >= 0 && dest_index + flash_data_pkt.pageData.Length <= myFlashRead.Length)
                                {
                                    Array.Copy(flash_data_pkt.pageData, 0, myFlashRead, dest_index, flash_data_pkt.pageData.Length);
                                }
                            }
                            else if (flashInfoReq.xid == (byte)RadioPackets.FlashPktType.FLASH_MODEL_NAME)
                            {
                                RadioPackets.FlashModelName flash_name = new RadioPackets.FlashModelName(pkt.data);
                                // The name from the timer also updates the dialog and status bar,
                                // through BeginInvoke on the UI thread.
                                modelName = new string(flash_name.modelName);
                                this.BeginInvoke(new EventHandler(delegate { UpdateModelName(modelName); }));
                            }
                            else if (flashInfoReq.xid == (byte)RadioPackets.FlashPktType.FLASH_LOG_ERASE_ACK)
                            {
                                RadioPackets.FlashEraseAck erase_ack = new RadioPackets.FlashEraseAck(pkt.data);
                            }
                            break;
                            case RadioPackets.PacketType.PKT_BW:
                            break;
                        default:
                            break;
                    }
                    // Signals after every RECEIVE packet, PKT_BW and unknown types included.
                    // Workers that need a flash reply check lastPacketReceived themselves.
                    radioPacketReceived.Set();
                    break;
                case SerialFramer.SerialPacketIds.DONGLE_CODE:
                    CodePacket code_pkt = new CodePacket(pkt.data);
                    Log("SER RX: Dongle Code 0x" + code_pkt.code.ToString("X8") + "\r\n");
                    // Radio packets built after this point carry the companion's code.
                    dongleCode = code_pkt.code;
                    // Read and cleared by timerPing_Tick; when that tick sees it true, it stops
                    // pinging and enables the UI.
                    dongleDetected = true;
                    this.BeginInvoke(new EventHandler(delegate { UpdateDongleText(); }));
                    break;
                case SerialFramer.SerialPacketIds.BATTERY_VOLT:
                    VoltagePacket voltage_pkt = new VoltagePacket(pkt.data);
                    Log("SER RX: Battery Voltage " + voltage_pkt.voltage.ToString());
                    // Example: a reading of 3700 becomes 3.70 and is shown as 3.70V.
                    dongleVoltage = voltage_pkt.voltage/1000.0;
                    SwVerMajor = voltage_pkt.SwVerMaj;
                    SwVerMinor = voltage_pkt.SwVerMin;
                    this.BeginInvoke(new EventHandler(delegate { UpdateDongleText(); }));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the companion code as four characters when every byte is at least 48, the
        /// character code of '0', and as hex otherwise. Voltage and version follow when known.
        /// Example: code 0x34333231 gives the bytes 31, 32, 33, 34 on a little-endian machine and
        /// shows as 1234.
        /// </summary>
        private void UpdateDongleText()
        {
            if (dongleDetected)
            {
                byte[] codeBytes = BitConverter.GetBytes(dongleCode);
                string voltageText ="";
                string versionText = "";
                if (dongleVoltage != 0)
                {
                    voltageText = " - "+dongleVoltage.ToString("F2") + "V";
                }
                // A version of 0.0 counts as not reported.
                if (SwVerMajor != 0 || SwVerMinor != 0)
                {
                    versionText = " - Ver: " + SwVerMajor.ToString() + "." + SwVerMinor.ToString();
                    
                }
                if (codeBytes[0] < 48 || codeBytes[1] < 48 || codeBytes[2] < 48 || codeBytes[3] < 48)
                {
                    toolStripLabelDongleCode.Text = "Companion Found: 0x" + dongleCode.ToString("X8") + voltageText + versionText;
                }
                else
                {
                    string txCode = "";
                    txCode += ((char)codeBytes[0]).ToString();
                    txCode += ((char)codeBytes[1]).ToString();
                    txCode += ((char)codeBytes[2]).ToString();
                    txCode += ((char)codeBytes[3]).ToString();
                    toolStripLabelDongleCode.Text = "Companion Found: " + txCode + voltageText + versionText;
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread because it sets the status label; the serial handler reaches
        /// it through BeginInvoke.
        /// </summary>
        private void UpdateModelName(string name)
        {
            modelName = name;
            formSetModelName.ModelName = name;
            toolStripModelName.Text = "Model: " + name;
        }
        #endregion
        /// <summary>
        /// Sends a DT_EXT command byte without waiting for a reply.
        /// </summary>
        private void buttonExt_Click(object sender, EventArgs e)
        {
            RadioPackets.RadioPacketBase b = new RadioPackets.RadioPacketBase(dongleCode, (byte)DTCommand.DT_EXT);
            SendRfPacket(b);
        }

        /// <summary>
        /// Copies the string's UTF-16 code units raw, two bytes per char; for example, "AB" gives 4
        /// bytes.
        /// </summary>
        private static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Inverse of GetBytes: each pair of bytes becomes one char.
        /// </summary>
        private static string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }


        /// <summary>
        /// Runs on the UI thread. Values outside the bar's range are ignored instead of throwing.
        /// </summary>
        private void backgroundWorkerMem_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage >= progressBarMem.Minimum && e.ProgressPercentage <= progressBarMem.Maximum)
            {
                progressBarMem.Value = e.ProgressPercentage;
            }
        }


        /// <summary>
        /// Restores both button captions, then acts on the outcome. A full read with flights offers
        /// to keep them; accepting copies myFlashRead into myFlash, reads settings from the start
        /// of the image and redraws the plots. A settings read only updates myPersist and the
        /// controls. Cancelled or failed runs leave altFile and myFlash as they were.
        /// </summary>
        private void backgroundWorkerMem_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonGetData.Text = "Get Data";
            buttonReadSettings.Text = "Read Settings";
            if (lost_comms == false && read_settings == false && e.Cancelled == false)
            {
                AltFile localAltFile = new AltFile();
                // This AltFile is kept only if the user presses OK, so declining leaves the plots
                // on the earlier data.
                localAltFile.Populate(myFlashRead); 
                // A nextFlightNum of 0 is treated as no flights recorded since the last erase.
                if (localAltFile.fTab.nextFlightNum == 0)
                {
                    MessageBox.Show("No flight data was found on the timer.\n\nTimer last erased: " + TimeUtils.ConvertFromUnixTimestamp(localAltFile.fTab.eraseTime).ToString("dddd, MM/dd/yy @ h:mm:ss tt") + " local time.", "No Flight Data Found");
                }
                else
                {
                    // Example: 3 flights with nextFlightNum 7 are described as flights numbered 5
                    // - 7.
                    DialogResult result = MessageBox.Show("Downloaded data from " + localAltFile.allFlights.Count.ToString() + " flights numbered " + (localAltFile.fTab.nextFlightNum - localAltFile.allFlights.Count + 1).ToString() + " - " + localAltFile.fTab.nextFlightNum.ToString() +
                                "\nTimer last erased: " + TimeUtils.ConvertFromUnixTimestamp(localAltFile.fTab.eraseTime).ToString("dddd, MM/dd/yy @ h:mm:ss tt") + " local time." +
                                "\n\nPress OK to save the flight data to a file, or Cancel to return to the application.",
                        "Flight Data Found", MessageBoxButtons.OKCancel);

                    if (result == DialogResult.OK)
                    {
                        int persistSize = TimerPersist.PersistData.Size();
                        if (persist0 == null)
                        {
                            persist0 = new byte[persistSize];
                        }
                        if (altFile == null)
                        {
                            altFile = new AltFile();
                        }
                        // myFlash keeps a copy, so the next download, which clears and refills
                        // myFlashRead, leaves the saved image as it is.
                        myFlash = (byte[])myFlashRead.Clone();
                        // Settings sit at the start of the image, so its first PersistData.Size()
                        // bytes are deserialized into myPersist.
                        Array.Copy(myFlash, 0, persist0, 0, persistSize);
                        myPersist.Deserialize(persist0);
                        altFile = localAltFile;
                        UpdatePlots();
                    }
                }
            }
            else if (lost_comms == false && (read_settings == true))
            {
                int persistSize = TimerPersist.PersistData.Size();
                if (persist0 == null)
                {
                    persist0 = new byte[persistSize];
                }
                // For a settings read the image itself is not kept; only its settings reach the
                // controls.
                Array.Copy(myFlashRead, 0, persist0, 0, persistSize);
                myPersist.Deserialize(persist0);
                UpdateFieldsFromPersistObject();
            }
            // Reset these values
            read_settings = false;
        }

        /// <summary>
        /// Pushes myPersist into the three servo models and the check boxes. Setting the check
        /// boxes fires their handlers. Example: if myPersist enables both the flasher and servo 3,
        /// servo 3 wins, because it is set last and its handler clears the flasher.
        /// </summary>
        private void UpdateFieldsFromPersistObject()
        {
            for (Int32 ii = 0; ii < 3; ii++)
            {
                servosInfo[ii].UpdateValues(myPersist.GetServoPositions(ii), myPersist.GetServoTimes(ii));
            }

            checkBoxFlasher.Checked = myPersist.FlasherEnabled();
            checkBoxRingBlink.Checked = myPersist.RingBlinkEnabled();
            checkBoxSounds.Checked = myPersist.SoundsEnabled();

            checkBoxEnableServo2.Checked = myPersist.ServoEnabled(1);
            checkBoxEnableServo3.Checked = myPersist.ServoEnabled(2);
        }

        /// <summary>
        /// Rebuilds the submenu from the system port list, sorted by name, each time the pointer
        /// hovers. When no port exists, a single placeholder entry is shown instead.
        /// </summary>
        private void configureSerialPortToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            string[] ports = SerialPort.GetPortNames();
            Array.Sort(ports);
            configureSerialPortToolStripMenuItem.DropDownItems.Clear();
            if (ports.Length > 0)
            {
                foreach (string dev in ports)
                {
                    configureSerialPortToolStripMenuItem.DropDownItems.Add(dev);
                }
            }
            else
            {
                configureSerialPortToolStripMenuItem.DropDownItems.Add("No Serial Port Found");
            }
        }

        /// <summary>
        /// Picking a port while the port is closed applies the name and opens it at once. The
        /// placeholder entry does nothing, because no ports exist when it is shown.
        /// </summary>
        private void configureSerialPortToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (serialPort.IsOpen == false && SerialPort.GetPortNames().Length > 0)
            {
                serialPort.PortName = e.ClickedItem.Text;
                openSerialPortToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Asks for confirmation, then runs ERASE_EEP on backgroundWorkerMisc. A click while that
        /// worker is busy is dropped without a message.
        /// </summary>
        private void buttonEraseLog_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                DialogResult result = MessageBox.Show("This operation will erase ALL flight data on the timer.  Do you want to continue?" +
                    "\n\nTimer light will turn orange " +
                    "for 3 seconds to confirm erase.", "Confirm Flight Data Delete", MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (!this.backgroundWorkerMisc.IsBusy)
                {
                    this.backgroundWorkerMisc.RunWorkerAsync(MiscWorkType.ERASE_EEP);
                }
            }
            else
            {
                MessageOpenSerialPort();
            }
        }

        public void MessageOpenSerialPort()
        {
            MessageBox.Show("Please Open Serial Port", "Serial Port Error");
        }

        #region Graph display checkbox
        // Event Handler that responds to the CheckChanged event for any of the flight checkboxes and radio buttons
        // Sets the visibility for the graph curves, or selects the flight shown on the data tab
        private void CheckedChanged(object sender, EventArgs e)
        {
            // On the graph tab, every check box state is copied into its flight and its curve's
            // visibility before a redraw. On the data tab only radio buttons count: the flight
            // whose button is now checked becomes the selected one and fills the table and comment
            // box, and all others are deselected. On the settings tab nothing happens.
            if (tabControl1.SelectedIndex == 0) //Graph tab active
            {
                foreach (FlightPlot flp in flightPlots)
                {
                    flp.flight.isChecked = flp.displayCheckBox.Checked;
                    if (flp.displayCheckBox.Checked)
                    {

                        flp.graphCurve.IsVisible = true;
                    }
                    else
                    {

                        flp.graphCurve.IsVisible = false;
                    }
                }
                graphAlt.AxisChange();
                graphAlt.Invalidate();

            }
            else if (tabControl1.SelectedIndex == 1) // Data tab active
            {
                if (sender is RadioButton)
                {
                    foreach (FlightPlot flp in flightPlots)
                    {
                        // Detached while the comment box is filled, so the loaded text is not
                        // written back into flights through textBoxFlightComments_TextChanged.
                        textBoxFlightComments.TextChanged -= textBoxFlightComments_TextChanged;
                        if ((sender as RadioButton).Text == flp.displayRadioButton.Text && (sender as RadioButton).Checked)
                        {
                            flp.flight.isDataSelected = true;
                            PopulateDataTable(flp);
                            textBoxFlightComments.Text = flp.flight.fComments;
                        }
                        else
                        {
                            flp.flight.isDataSelected = false;
                        }
                        textBoxFlightComments.TextChanged += textBoxFlightComments_TextChanged;
                    }
                }
            }
        }
        #endregion
        #region Graph Plotting

        /// <summary>
        /// Rebuilds every curve, check box and radio button from altFile, which must be set.
        /// Flights are sorted by number and hidden ones skipped. Each curve is shifted so the
        /// flight's starting altitude plots as 1. Check and selection states come from the flight
        /// objects, so they survive the rebuild.
        /// </summary>
        public void UpdatePlots()
        {
            Color[] colors = { Color.Red, Color.Green, Color.Blue, Color.Black, Color.Brown, Color.Cyan, Color.Pink, Color.DarkBlue, Color.DarkGray, Color.DarkOliveGreen };
            flightPlots.Clear();
            graphAlt.GraphPane.CurveList.Clear();
            // Old controls are removed so each rebuild starts with empty panels.
            flowPanel.Controls.Clear();
            flowPanelData.Controls.Clear();

            // Update graph titles
            System.String eraseUpdateString = TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime).ToString("dddd, dd MMM, yyyy @ h:mm:ss tt");
            // The graph title shows the last erase time from the flight table.
            graphAlt.GraphPane.Title.Text = "Flights After: " + eraseUpdateString;
            // Sorting by flight number keeps colours, labels and panel order stable between
            // rebuilds.
            altFile.allFlights = altFile.allFlights.OrderBy(o => o.fInfo.flightNum).ToList();

            // Plot flight data
            foreach (AltFile.Flight flight_in in altFile.allFlights)
            {
                // Ends the whole pass, not only this flight, at the first null flight or one
                // without samples.
                if (flight_in == null || flight_in.dataSamples == null)
                {
                    break;
                }
                if (flight_in.isVisible == false)
                {
                    continue;
                }

                // Labels are one-based: stored flight number 0 shows as Flight 1.
                String lineLabel = "Flight " + (flight_in.fInfo.flightNum + 1).ToString();
                flightPlots.Add(new FlightPlot(lineLabel));
                // Colour follows the flight number modulo ten; for example, flight number 12 gets
                // colors[2], blue. The curve is built on this plot's graphPoints, so the points
                // added to it are what PopulateDataTable reads back.
                flightPlots.Last().graphCurve = graphAlt.GraphPane.AddCurve(lineLabel, flightPlots.Last().graphPoints, colors[flight_in.fInfo.flightNum % colors.Length], SymbolType.Circle);
                var lst = flightPlots.Last();
                lst.flight = flight_in;
                lst.displayCheckBox.Text = lineLabel;
                lst.displayRadioButton.Text = lineLabel;
                if (lst.flight != null && lst.flight.isChecked)
                {
                    lst.displayCheckBox.Checked = true;
                }
                else
                {
                    lst.displayCheckBox.Checked = false;
                }
                if (lst.flight != null && lst.flight.isDataSelected)
                {
                    lst.displayRadioButton.Checked = true;
                }
                else
                {
                    lst.displayRadioButton.Checked = false;
                }

                // Fixed widths let the controls line up in the narrow flow panels.
                lst.displayCheckBox.Width = 73;
                lst.displayRadioButton.Width = 77;
                // Both controls share one handler, which tells them apart by the active tab and
                // the sender's type.
                lst.displayCheckBox.CheckedChanged += CheckedChanged;
                lst.displayRadioButton.CheckedChanged += CheckedChanged;

                // The Hide Flight item carries the flight in Tag, so hideFlight_Click can find it
                // by reference.
                ContextMenu appContextMenu = new ContextMenu();
                MenuItem appMenuItem = new MenuItem();
                appMenuItem.Text = "Hide Flight";
                appMenuItem.Click += this.hideFlight_Click;
                appMenuItem.Tag = flight_in;
                appContextMenu.MenuItems.Add(appMenuItem);
                flightPlots.Last().displayCheckBox.ContextMenu = appContextMenu;
                flightPlots.Last().displayRadioButton.ContextMenu = appContextMenu;

                flowPanel.Controls.Add(flightPlots.Last().displayCheckBox);
                
                flowPanelData.Controls.Add(flightPlots.Last().displayRadioButton);

                // The starting pressure and temperature set the altimeter type and the reference
                // altitude for this flight.
                myAltimeter.updateRawValues(flight_in.fInfo.startingPressure, flight_in.fInfo.startingTemp);
                myAltimeter.SetAltimeterTypeFromBaseAlt();
                Double altOffset = myAltimeter.getCorrectedAltitude();
                // Example: a starting altitude of 120.0 gives a baseAlt of 119.0, so the first
                // point plots at 1.0 and a later 135.5 plots at 16.5.
                Double baseAlt = altOffset - 1;
                myAltimeter.getTemperature();
                Double flyTime = 0;

                flightPlots.Last().graphCurve.AddPoint(flyTime, altOffset - baseAlt);

                foreach (AltFile.DataSample data_point in flight_in.dataSamples)
                {
                    // A null sample ends this flight's points.
                    if (data_point == null)
                    {
                        break;
                    }

                    // Each sample stores pressure and temperature as signed 18-bit offsets from the
                    // flight's starting values, as AltFile.DataSample decodes them.
                    int timerPressure = (Int32)flight_in.fInfo.startingPressure + data_point.pressureOffset;
                    // Example: a startingPressure of 80000 with a pressureOffset of -250 gives a
                    // raw pressure of 79750 for this sample.
                    int timerTemp = (Int32)flight_in.fInfo.startingTemp + data_point.temperatureOffset;

                    myAltimeter.updateRawValues((UInt32)timerPressure, (UInt32)timerTemp);
                    double closeAlt = myAltimeter.getCorrectedAltitude();
                    // Example: a stored flightTime of 8 becomes 2.00 on the time axis.
                    flyTime = (Double)data_point.flightTime * 25 / 100;
                    Double currentAlt = (closeAlt - baseAlt);
                    PointPair pp = new PointPair(flyTime, currentAlt);
                    // The tag holds the point's time and altitude as text with two decimals.
                    pp.Tag = String.Format("{0:F2}, {1:F2}", flyTime, currentAlt);
                    flightPlots.Last().graphCurve.AddPoint(pp);
                }
            }

            // Make sure the Y axis is rescaled to accommodate actual data
            graphAlt.AxisChange();
            // Force a redraw
            graphAlt.Invalidate();
        }

        /// <summary>
        /// Marks the flight matching the menu item's Tag as hidden, unchecked and unselected, then
        /// rebuilds. Show Hidden brings it back.
        /// </summary>
        private void hideFlight_Click(object sender, EventArgs e)
        {
            foreach (AltFile.Flight flight_in in altFile.allFlights)
            {
                if (flight_in == (sender as MenuItem).Tag)
                {
                    flight_in.isVisible = false;
                    flight_in.isChecked = false;
                    flight_in.isDataSelected = false;
                }
            }
            UpdatePlots();
        }

        /// <summary>
        /// Writes a header, then for each flight a block of rows giving time, temperature and
        /// altitude, with the same sample decoding as UpdatePlots. Altitudes here are the corrected
        /// values themselves, not shifted to start at 1. The loop stops at the first null flight or
        /// one without samples.
        /// </summary>
        public void ExportLogFileToCsv()
        {
            if (altFile == null || altFile.fTab ==null)
            {
                MessageBox.Show("No flight data to export. Please download data from the timer before exporting.", "Error Exporting Data");
                return;
            }
            String defaultFilename ="" ;
            DateTime timestamp = TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime);
            String dateString = timestamp.ToString("yyyy-MM-dd_HHmmss");
            // A name of eight NUL characters counts as no name and gives the -Simplicity suffix.
            if (modelName != "" && modelName != "\0\0\0\0\0\0\0\0")
            {
                defaultFilename = dateString + "-" + modelName;
            }
            else
            {
                defaultFilename = dateString + "-Simplicity";
            }

            // The default name is the erase time as yyyy-MM-dd_HHmmss, a dash and the model name,
            // trimmed, with .csv added.
            defaultFilename = defaultFilename.Trim();
            defaultFilename += ".csv";
            this.saveFileDialog.FileName = defaultFilename;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FileMode.Create replaces any existing file of that name.
                FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);

                LogFile = new StreamWriter(fs);

                if (LogFile != null)
                {
                    LogFile.WriteLine("Simplicity Altimeter Log");
                    LogFile.WriteLine("Model Name:, " + modelName);
                    LogFile.WriteLine("Last Erase Time:," + TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime).ToString());

                    foreach (AltFile.Flight flight_in in altFile.allFlights)
                    {
                        if (flight_in == null || flight_in.dataSamples == null)
                        {
                            break;
                        }
                        Int32 flightNum = flight_in.fInfo.flightNum + 1;
                        LogFile.WriteLine("\r\n\r\nFlight Number:, " + flightNum.ToString());
                        // Each flight block starts with its one-based number and its starting
                        // voltage to two decimals.
                        LogFile.WriteLine("Starting Voltage:, " + (flight_in.fInfo.Voltage()).ToString("F2") + "\r\n");
                        LogFile.WriteLine("Time (s), Temperature (C), Altitude (m)");

                        myAltimeter.updateRawValues(flight_in.fInfo.startingPressure, flight_in.fInfo.startingTemp);
                        myAltimeter.SetAltimeterTypeFromBaseAlt();
                        Double altOffset = myAltimeter.getCorrectedAltitude();
                        // The starting altitude is handed to the altimeter before the flight's
                        // samples are converted.
                        myAltimeter.AltimeterPressureOffset(altOffset);
                        Double temp = myAltimeter.getTemperature();
                        Double flyTime = 0;
                        LogFile.WriteLine(flyTime.ToString("F2") + ", " + temp.ToString("F2") + ", " + altOffset.ToString("F2"));
                        foreach (AltFile.DataSample data_point in flight_in.dataSamples)
                        {
                            if (data_point == null)
                            {
                                break;
                            }

                            int timerPressure = (Int32)flight_in.fInfo.startingPressure + data_point.pressureOffset;
                            int timerTemp = (Int32)flight_in.fInfo.startingTemp + data_point.temperatureOffset;
                            myAltimeter.updateRawValues((UInt32)timerPressure, (UInt32)timerTemp);
                            altOffset = myAltimeter.getCorrectedAltitude();
                            temp = myAltimeter.getTemperature();
                            flyTime = (Double)data_point.flightTime * 25 / 100;
                            LogFile.WriteLine(flyTime.ToString("F2") + ", " + temp.ToString("F2") + ", " + altOffset.ToString("F2"));
                        }
                    }
                    LogFile.Close();
                    fs.Close();
                }
            }
        }
        #endregion

        #region serial port logic

        /// <summary>
        /// Sends a SET_BW companion packet serialized with argument 1; CommandLowBandwidth sends
        /// the same packet with 0.
        /// </summary>
        private void CommandHighBandwidth(object sender, EventArgs e)
        {
            BwPacket bwPacket = new BwPacket(SerialFramer.SerialPacketIds.SET_BW, new byte[1]);
            byte[] b = bwPacket.Serialize(1);
            SendSerialPacket(b);
        }

        private void CommandLowBandwidth(object sender, EventArgs e)
        {
            BwPacket bwPacket = new BwPacket(SerialFramer.SerialPacketIds.SET_BW, new byte[1]);
            byte[] b = bwPacket.Serialize(0);
            SendSerialPacket(b);
        }

        /// <summary>
        /// Every 200 ms while the port is open, asks the companion for its code. If a DONGLE_CODE
        /// reply has arrived since the previous tick, pinging stops and the UI is enabled.
        /// </summary>
        private void timerPing_Tick(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                CodePacket pkt = new CodePacket(new byte[11]);
                byte[] b = pkt.Serialize(0);
                SendSerialPacket(b);
                if (dongleDetected)
                {
                    timerPing.Enabled = false;
                    EnableUiButtons();
                }
                // Cleared after the check, so a reply counts only on the tick that follows it.
                dongleDetected = false;
            }
        }
        #endregion

        #region menuStrip functions
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Loads a SavedData XML log with DTD processing prohibited and no XML resolver.
        /// Calibration, flash image, flash info and model name are restored. An exception while
        /// reading shows Invalid Log File, and any fields already assigned keep their new values.
        /// </summary>
        private void openLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "(*.xml)|*.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream fs = new FileStream((openFileDialog.FileName), FileMode.Open, FileAccess.Read);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SavedData));
                try
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    XmlReader xmlReader = XmlReader.Create(fs, readerSettings);
                    SavedData loadData = (SavedData)xmlSerializer.Deserialize(xmlReader);
                    myAltimeter.UpdateCalTable(loadData.calTable);
                    myFlash = loadData.flash;
                    fInfo = loadData.flashInfo;
                    modelName = loadData.modelName;
                    UpdateModelName(modelName);
                    // A stored AltFile is used only for the current file version; otherwise
                    // flights and settings are rebuilt from the saved flash image.
                    if (loadData.altFile != null && loadData.fileVersion == currentXmlFileVersion)
                    {
                        altFile = loadData.altFile;
                    }
                    else
                    {
                        if (altFile != null)
                        {
                            altFile.allFlights.Clear();
                        }
                        altFile = new AltFile();
                        altFile.Populate(myFlash);
                        myPersist.Deserialize(myFlash);
                    }
                    // Switches to the graph tab and its check box panel, so the rebuilt plots are
                    // what the user sees.
                    tabControl1.SelectedIndex = 0;
                    flowPanel.Visible = true;
                    flowPanelData.Visible = false;
                    UpdatePlots();
                    EnableUiButtons();
                }
                catch
                {
                    MessageBox.Show("Invalid Log File", "Invalid Log File");
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Saves calibration, flash image, flash info, model name and flights as XML. The default
        /// name is the erase time as yyyy-MM-dd_HHmmss plus the model name or -Simplicity. Without
        /// loaded flights it only shows a warning.
        /// </summary>
        private void SaveXmlFile()
        {
            if (altFile != null)
            {
                SavedData saveData;
                saveData.calTable = myAltimeter.GetCalTable();
                saveData.flash = myFlash;
                saveData.flashInfo = fInfo;
                saveData.modelName = modelName;
                saveData.altFile = altFile;
                saveData.fileVersion = currentXmlFileVersion;
                // Eight NUL characters are stored as an empty name.
                if (saveData.modelName == "\0\0\0\0\0\0\0\0")
                {
                    saveData.modelName = "";
                }
                DateTime timestamp = TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime);
                String dateString = timestamp.ToString("yyyy-MM-dd_HHmmss");
                if (modelName != "" && modelName != "\0\0\0\0\0\0\0\0")
                {
                    this.saveFileDialog.FileName = dateString + "-" + modelName;
                }
                else
                {
                    this.saveFileDialog.FileName = dateString + "-Simplicity";
                }
                this.saveFileDialog.FileName = saveFileDialog.FileName.Trim();
                this.saveFileDialog.FileName += ".xml";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {

                    FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SavedData));
                    xmlSerializer.Serialize(fs, saveData);
                    fs.Close();
                }
            }
            else
            {
                MessageBox.Show("No flight data to save. Please download data from the timer before saving.", "Error Saving Data");
            }
        }

        private void saveLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveXmlFile();
        }
        /// <summary>
        /// Root object of the XML log; XmlSerializer writes each public field.
        /// </summary>
        [Serializable]
        public struct SavedData
        {
            public UInt16[] calTable;
            public Byte[] flash;
            public FlashInfo flashInfo;
            public String modelName;
            public AltFile altFile;
            public Int32 fileVersion;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fullVersion =this.ProductVersion;
            string[] versionSubstrings = fullVersion.Split('.');
            string text = "©2013-2014 Example Flight Labs. All rights reserved.";
            text += "\n\n";
            text += "Version: " + versionSubstrings[0] + "." + versionSubstrings[1] + "." + versionSubstrings[2] + " build " + versionSubstrings[3] ;
            MessageBox.Show(text);
        }
        #endregion

        /// <summary>
        /// Swaps the flight panels to match the tab. The graph tab reapplies the check box states.
        /// The data tab shows the flight whose radio button is checked, the last one if several
        /// are, or clears the table and the single graph.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                flowPanelData.Visible = false;
                flowPanel.Visible = true;
                // Called with the form as sender, so only the graph-tab branch of the handler
                // acts.
                CheckedChanged(this, new EventArgs());
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                flowPanelData.Visible = true;
                flowPanel.Visible = false;
                FlightPlot selectedPlot = null;
                foreach (FlightPlot flp in flightPlots)
                {
                    if (flp.displayRadioButton.Checked)
                    {
                        selectedPlot = flp;
                    }
                }
                if (selectedPlot != null)
                {
                    PopulateDataTable(selectedPlot);
                }
                else
                {
                    listView1.Items.Clear();
                    graphAltSingle.GraphPane.CurveList.Clear();
                }
            }
        }

        FormSetModelName formSetModelName;

        /// <summary>
        /// Updates the stored name and the dialog's value, but not the status label as
        /// UpdateModelName does.
        /// </summary>
        public void setModelName(String name)
        {
            this.modelName = name;
            this.formSetModelName.ModelName = name;
        }

        /// <summary>
        /// The SET_NAME worker reads the name from this dialog, so it must still hold the entered
        /// name when that worker runs.
        /// </summary>
        private void setModelNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formSetModelName.ShowDialog();
            if (formSetModelName.DialogResult == DialogResult.OK)
            {
                if (serialPort.IsOpen)
                {
                    if (!this.backgroundWorkerMisc.IsBusy)
                    {
                        this.backgroundWorkerMisc.RunWorkerAsync(MiscWorkType.SET_NAME);
                    }
                }
                else
                {
                    MessageBox.Show("Serial port is not open. Please open Companion serial port", "Serial Port Error");
                }
            }
        }

        /// <summary>
        /// Flight isChecked values follow through the CheckedChanged handler that each box fires.
        /// </summary>
        private void buttonCheckAll_Click(object sender, EventArgs e)
        {
            foreach (FlightPlot f in flightPlots)
            {
                f.displayCheckBox.Checked = true;
            }
        }

        private void buttonViewNone_Click(object sender, EventArgs e)
        {
            foreach (FlightPlot f in flightPlots)
            {
                f.displayCheckBox.Checked = false;
                // Unlike Check All, this writes isChecked directly as well.
                f.flight.isChecked = f.displayCheckBox.Checked;
            }
        }

        /// <summary>
        /// Fills listView1 and the single graph for one flight. Each row after the first gets a
        /// sink rate from the previous point. From the third row on, a falling curve also gets a
        /// projected landing time, where the line through the last two points reaches zero.
        /// Example: points (10, 50) then (12, 46) give a slope of -2, a sink rate of 2.00 and a
        /// landing time of 12 - 46 / -2 = 35.
        /// </summary>
        private void PopulateDataTable(FlightPlot fp)
        {
            listView1.Items.Clear();
            graphAltSingle.GraphPane.CurveList.Clear();

            String lineLabel = fp.displayCheckBox.Text;
            String eraseUpdateString = TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime).ToString("dddd, dd MMM, yyyy @ h:mm:ss tt");
            graphAltSingle.GraphPane.Title.Text = fp.displayCheckBox.Text + " after " + eraseUpdateString;

            // The single graph draws the same point list as the flight's main curve, in red and
            // without a legend entry.
            LineItem lineItem = graphAltSingle.GraphPane.AddCurve(lineLabel, fp.graphPoints, Color.Red, SymbolType.Circle);
            lineItem.Label.IsVisible = false;

            for (int j = 0; j < fp.graphPoints.Count; j++)
            {
                double time = fp.graphPoints[j].X;
                double altitude = fp.graphPoints[j].Y;
                double slope = 0;
                String speed = "0.0";
                double landTime = 300;
                String landTimeString = "";
                if (j > 0)
                {
                    slope = (altitude - fp.graphPoints[j - 1].Y) / (time - fp.graphPoints[j - 1].X);
                    double negSpeed = -1 * slope;
                    speed = negSpeed.ToString("F2");
                }
                // The second row never gets a landing time; the first has no slope at all.
                if (j > 1)
                {
                    if (slope < 0)
                    {
                        landTime = time - (altitude / slope);
                        landTimeString = landTime.ToString("F0");
                    }
                }

                string[] row = { altitude.ToString("F2"), speed, landTimeString };
                listView1.Items.Add(time.ToString("F2")).SubItems.AddRange(row);
            }
            // Rescales the axes for this flight's points and redraws.
            graphAltSingle.AxisChange();
            graphAltSingle.Invalidate();
        }

        /// <summary>
        /// Repeats SET_NAME, GET_NAME or ERASE_EEP every 100 ms until a PKT_FLASH reply arrives or
        /// 21 attempts have been sent. Running out of attempts on an erase shows no message; the
        /// other requests show one.
        /// </summary>
        private void backgroundWorkerMisc_DoWork(object sender, DoWorkEventArgs e)
        {
            Int32 count = 0;
            lost_comms = false;
            bool packet_found = false;
            bool correct_response = false;
            radioPacketReceived.WaitOne(pkt_wait_time); // Eats any old unprocessed packets
            while (!correct_response)
            {
                // Preset before each send, so a reply of another type, or none, cannot read as
                // PKT_FLASH.
                lastPacketReceived = RadioPackets.PacketType.PKT_BW;
                switch ((MiscWorkType)e.Argument)
                {
                    case MiscWorkType.SET_NAME:
                        // The name comes from the dialog, not from modelName.
                        RadioPackets.FlashModelName name_pkt = new RadioPackets.FlashModelName(dongleCode, formSetModelName.ModelName);
                        SendRfPacket(name_pkt);
                        break;
                    case MiscWorkType.GET_NAME:
                        RadioPackets.FlashNameReq pkt = new RadioPackets.FlashNameReq(dongleCode);
                        SendRfPacket(pkt);
                        break;
                    case MiscWorkType.ERASE_EEP:
                        RadioPackets.FlashEraseLog eraseLog_pkt = new RadioPackets.FlashEraseLog(dongleCode);
                        // The erase request carries TimeUtils' Unix timestamp for the current
                        // local time.
                        eraseLog_pkt.unixTime = (uint)TimeUtils.ConvertToUnixTimestamp(DateTime.Now);
                        SendRfPacket(eraseLog_pkt);
                        break;
                    default:
                        break;
                }
                count++;
                packet_found = radioPacketReceived.WaitOne(pkt_wait_time);
                if (count > max_retries)
                {
                    if ((MiscWorkType)e.Argument != MiscWorkType.ERASE_EEP)
                    {
                        MessageBox.Show("No timer found.\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "No Timer Found");
                    }
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
                if (packet_found)
                {
                    // Only a flash-type reply ends the loop; any other packet leads to another
                    // request.
                    correct_response = lastPacketReceived == RadioPackets.PacketType.PKT_FLASH;
                }
            }
        }

        /// <summary>
        /// Runs GET_NAME; the name in the reply reaches the status bar through HandleSerialPacket.
        /// </summary>
        private void getModelInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                if (!this.backgroundWorkerMisc.IsBusy)
                {
                    this.backgroundWorkerMisc.RunWorkerAsync(MiscWorkType.GET_NAME);
                }
            }
            else
            {
                MessageBox.Show("Serial port is not open. Please open Companion serial port", "Serial Port Error");
            }
        }

        private void exportDataTocsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportLogFileToCsv();
        }

        /// <summary>
        /// Makes every flight visible again and rebuilds the plots; does nothing when no flights
        /// are loaded.
        /// </summary>
        private void buttonShowHidden_Click(object sender, EventArgs e)
        {
            if (altFile == null || altFile.allFlights == null)
            {
                return;
            }

            foreach (AltFile.Flight flight_in in altFile.allFlights)
            {
                flight_in.isVisible = true;
            }

            UpdatePlots();
        }

        /// <summary>
        /// Copies the text into every flight marked isDataSelected. CheckedChanged detaches this
        /// handler while it loads a flight's comment.
        /// </summary>
        private void textBoxFlightComments_TextChanged(object sender, EventArgs e)
        {
            if (altFile == null || altFile.allFlights == null)
            {
                return;
            }
            foreach (AltFile.Flight flight_in in altFile.allFlights)
            {
                if (flight_in.isDataSelected)
                {
                    flight_in.fComments = textBoxFlightComments.Text;
                }
            }
        }

        /// <summary>
        /// Reads up to 8192 bytes of a raw image into myFlash. It then loads a fixed calibration
        /// table and rebuilds flights and settings from the image, as the XML loader does for other
        /// versions.
        /// </summary>
        private void importFlashImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "(*.bin)|*.bin";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream fs = new FileStream((openFileDialog.FileName), FileMode.Open, FileAccess.Read);
                BinaryReader binReader = new BinaryReader(fs);
                binReader.Read(myFlash, 0, flashSize);
                binReader.Close();
                fs.Close();
                if (altFile != null)
                {
                    altFile.allFlights.Clear();
                }
                altFile = new AltFile();
                UInt16[] localCalTable = new UInt16[8];
                localCalTable[0] = 0;
                localCalTable[1] = 45872;
                localCalTable[2] = 41330;
                localCalTable[3] = 29510;
                localCalTable[4] = 26872;
                localCalTable[5] = 31498;
                localCalTable[6] = 28925;
                localCalTable[7] = 0;
                // The file carries no calibration, so these fixed values are used for every
                // imported image.
                myAltimeter.UpdateCalTable(localCalTable);
                altFile.Populate(myFlash);
                myPersist.Deserialize(myFlash);
                tabControl1.SelectedIndex = 0;
                flowPanel.Visible = true;
                flowPanelData.Visible = false;
                UpdatePlots();
                EnableUiButtons();
            }
        }

        /// <summary>
        /// Writes myFlash unchanged, using a file name built as in SaveXmlFile but ending in .bin.
        /// </summary>
        private void exportToBinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (altFile != null)
            {
                DateTime timestamp = TimeUtils.ConvertFromUnixTimestamp(altFile.fTab.eraseTime);
                String dateString = timestamp.ToString("yyyy-MM-dd_HHmmss");
                if (modelName != "" && modelName != "\0\0\0\0\0\0\0\0")
                {
                    this.saveFileDialog.FileName = dateString + "-" + modelName;
                }
                else
                {
                    this.saveFileDialog.FileName = dateString + "-Simplicity";
                }
                this.saveFileDialog.FileName = saveFileDialog.FileName.Trim();
                this.saveFileDialog.FileName += ".bin";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fs);
                    binWriter.Write(myFlash);
                    binWriter.Close();
                    fs.Close();
                }
            }
            else
            {
                MessageBox.Show("No flight data to save. Please download data from the timer before saving.", "Error Saving Data");
            }
        }

        /// <summary>
        /// Opens the manual page with the system's default handler for web links.
        /// </summary>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.timer-maker.example/technical-info/category/simpicity-timer");
        }

        /// <summary>
        /// Copies the controls into myPersist and starts backgroundWorkerSend, or cancels it when
        /// the button reads Cancel. When the port is closed, nothing happens and no message is
        /// shown.
        /// </summary>
        private void buttonSendSettings_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                if (backgroundWorkerSend.IsBusy && buttonSendSettings.Text == "Cancel")
                {
                    backgroundWorkerSend.CancelAsync();
                    radioPacketReceived.Set();
                    return;
                }

                // Runs on the UI thread before the worker starts, because the worker serializes
                // myPersist.
                UpdatePersistFromServoInfos();
                buttonSendSettings.Text = "Cancel";
                progressBarMem.Value = 0;
                backgroundWorkerSend.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Copies servo positions and times, the three feature flags, the companion code and the
        /// servo 2 and 3 enables into myPersist. It is used before sending and before saving a .dat
        /// file.
        /// </summary>
        private void UpdatePersistFromServoInfos()
        {
            for (Int32 ii = 0; ii < 3; ii++)
            {
                myPersist.SetServoPositions(ii, servosInfo[ii].GetPositions());
                myPersist.SetServoTimes(ii, servosInfo[ii].GetTimes());
            }
            myPersist.EnableFlasher(checkBoxFlasher.Checked);
            myPersist.EnableRingBlink(checkBoxRingBlink.Checked);
            myPersist.EnableSounds(checkBoxSounds.Checked);
            myPersist.RadioCodeInt = dongleCode;

            myPersist.EnableServo(1, checkBoxEnableServo2.Checked);
            myPersist.EnableServo(2, checkBoxEnableServo3.Checked);
        }

        /// <summary>
        /// Runs a SETTINGS_READ on the same worker as Get Data. Ctrl has no effect here, because
        /// downloadEntireFlash is forced off.
        /// </summary>
        private void buttonReadSettings_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
            {
                if (backgroundWorkerMem.IsBusy && buttonReadSettings.Text == "Cancel")
                {
                    backgroundWorkerMem.CancelAsync();
                    radioPacketReceived.Set();
                    return;
                }
                downloadEntireFlash = false;
                if (!backgroundWorkerMem.IsBusy)
                {
                    buttonReadSettings.Text = "Cancel";
                    timerPing.Enabled = false;
                    this.backgroundWorkerMem.RunWorkerAsync(MemWorkType.SETTINGS_READ);
                }
            }
            else
            {
                MessageOpenSerialPort();
            }
        }

        #region Send Settings
        /// <summary>
        /// Confirms a timer is listening by repeating a name request until a PKT_FLASH reply. It
        /// then serializes myPersist with the current model name and writes it in 32-byte chunks,
        /// chunk n sent as page n at offset 0. A chunk is retried until last_page_rx equals its
        /// number. The success message appears only if nothing cancelled the run.
        /// </summary>
        private void backgroundWorkerSend_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get magic bytes first, to identify timer
            BackgroundWorker worker = sender as BackgroundWorker;
            Int32 count = 0;

            lost_comms = false;
            bool packet_found = false;
            radioPacketReceived.Reset();
            // Preset so the check after each wait can tell a fresh flash reply from an older type.
            lastPacketReceived = RadioPackets.PacketType.PKT_BW;
            while (!packet_found)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                RadioPackets.FlashNameReq pkt = new RadioPackets.FlashNameReq(dongleCode);
                SendRfPacket(pkt);
                count++;
                packet_found = radioPacketReceived.WaitOne(pkt_wait_time);
                if (count > max_retries)
                {
                    MessageBox.Show("No timer found.\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "No Timer Found");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
                // A reply counts only if it is a flash-type packet.
                packet_found = packet_found && (lastPacketReceived == RadioPackets.PacketType.PKT_FLASH);
            }

            // The model name goes into the settings as UTF-8 bytes before serializing.
            myPersist.SetModelName(Encoding.UTF8.GetBytes(modelName));
            
            persist0 = myPersist.Serialize();
  
            packet_found = false;
            count = 0;
            Int32 progCnt = 0;

            // Cleared so a signal left from the handshake does not count as the first chunk's
            // reply.
            radioPacketReceived.Reset();
            // Write data 32 bytes at a time
            for (progCnt = 0; progCnt < (persist0.Length / 32) +1; progCnt++)
            {
                // Example: a 100-byte image gives 100 / 32 + 1 = 4 chunks, three of 32 bytes and a
                // last one of 100 % 32 = 4 bytes.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                
                Int32 bytesLeft = 32;
                if (((progCnt + 1) * 32) > persist0.Length)
                {
                    bytesLeft = persist0.Length % 32;
                }
                byte[] copyToBytes = new byte[bytesLeft];
                Array.Copy(persist0, progCnt * 32, copyToBytes, 0, bytesLeft);

                // The chunk index goes in the page-number field and the offset is 0.
                RadioPackets.FlashData flashDataPkt = new RadioPackets.FlashData(dongleCode, (UInt32)progCnt, 0,copyToBytes);
                SendRfPacket(flashDataPkt);

                count++;
                // Waits 200 ms for each write reply, twice the read wait.
                bool page_found = radioPacketReceived.WaitOne(200);
                write_pkt_rx.Add(last_page_rx);

                // A miss, or a reply for another chunk, repeats the chunk through the same
                // step-back as the page read loop; below 0 it is pulled back to -1 so chunk 0 is
                // retried.
                if (page_found == false || last_page_rx != progCnt)
                {
                    progCnt--;
                    if (progCnt > persist0.Length / 32 || progCnt < 0)
                    {
                        progCnt = -1;
                    }
                }
                if (count > max_retries)
                {
                    MessageBox.Show("No timer found.\n\nPlease ensure timer is in download mode by holding \"Launch\" while pressing \"Wake\".", "No Timer Found");
                    e.Cancel = true;
                    lost_comms = true;
                    break;
                }
              }
            // The message is shown from the worker thread, before RunWorkerCompleted resets the
            // buttons.
            if (!e.Cancel)
            {
                MessageBox.Show("Settings were programmed successfully.", "Settings Successful");
            }

            }

        /// <summary>
        /// Restores the caption and buttons and fills the progress bar, whether the run succeeded,
        /// failed or was cancelled.
        /// </summary>
        private void backgroundWorkerSend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonSendSettings.Text = "Send To Timer";
            buttonSendSettings.Enabled = true;
            buttonReadSettings.Enabled = true;
            buttonGetData.Enabled = true;
            progressBarMem.Value = 100;
        }
        #endregion

        /// <summary>
        /// Resets the three servo models and the check boxes to fixed defaults: sound on, and
        /// flasher, ring blink and servos 2 and 3 off. Nothing is sent until Send to Timer.
        /// </summary>
        private void buttonSetDefaults_Click(object sender, EventArgs e)
        {
            for (Int32 ii = 0; ii < 3; ii++)
            {
                servosInfo[ii].SetDefaults();
            }

            checkBoxFlasher.Checked = false;
            checkBoxRingBlink.Checked = false;
            checkBoxSounds.Checked = true;

            checkBoxEnableServo2.Checked = false;
            checkBoxEnableServo3.Checked = false;
        }

        /// <summary>
        ///  These MouseEnter handlers just allow the mousewheel to scoll up & down when cursor is in control area
        /// </summary>
        private void flowPanelData_MouseEnter(object sender, EventArgs e)
        {
            flowPanelData.Focus();
        }

        private void flowPanel_MouseEnter(object sender, EventArgs e)
        {
            flowPanel.Focus();
        }

        /// <summary>
        /// Only enables or disables the editor; the value reaches myPersist in
        /// UpdatePersistFromServoInfos.
        /// </summary>
        private void checkBoxEnableServo2_CheckedChanged(object sender, EventArgs e)
        {
            servoSettingsCtrls[1].IsEnabled = checkBoxEnableServo2.Checked;
        }

        /// <summary>
        /// Servo 3 and the flasher exclude each other: checking servo 3 clears the flasher, and
        /// checkBoxFlasher_CheckedChanged does the reverse.
        /// </summary>
        private void checkBoxEnableServo3_CheckedChanged(object sender, EventArgs e)
        {
            servoSettingsCtrls[2].IsEnabled = checkBoxEnableServo3.Checked;
            if (checkBoxEnableServo3.Checked) 
            {
                checkBoxFlasher.Checked = false;
            }
        }

        #region Settings File
        private void openSettingsFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "(*.dat)|*.dat";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream fs = new FileStream((openFileDialog.FileName), FileMode.Open, FileAccess.Read);
                try
                {
                    // The whole file is read as one settings image; a file that fails to parse is
                    // reported and the current settings stay.
                    byte[] settingsBytes = new byte[fs.Length];
                    fs.Read(settingsBytes, 0, settingsBytes.Length);
                    TimerPersist.PersistData loadedPersist = new TimerPersist.PersistData();
                    loadedPersist.Deserialize(settingsBytes);
                    myPersist = loadedPersist;
                    UpdateFieldsFromPersistObject();
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid Settings File", "Invalid Settings File");
                }
                fs.Close();
            }
        }

        [Serializable] 
        public struct SettingsData
        {
            public TimerPersist.PersistData savedPersist;
            public Int32 fileVersion;
        }

        /// <summary>
        /// Copies the controls into myPersist first, so the file matches the screen, then writes
        /// the raw serialized bytes. If writing fails, a message is shown and the file created by
        /// FileMode.Create remains.
        /// </summary>
        private void saveSettingsFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdatePersistFromServoInfos();
            saveFileDialog.FileName = "Settings.dat";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {

                FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                try
                {
                    byte[] settingsBytes = myPersist.Serialize();
                    fs.Write(settingsBytes, 0, settingsBytes.Length);
                }
                catch (Exception)
                {
                    MessageBox.Show("The settings file could not be saved.", "Error Saving Settings");
                }
                fs.Close();
            }
        }
        #endregion

        /// <summary>
        /// Checking the flasher clears servo 3, mirroring checkBoxEnableServo3_CheckedChanged.
        /// </summary>
        private void checkBoxFlasher_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFlasher.Checked)
            {
                this.checkBoxEnableServo3.Checked = false;
            }
        }

        #endregion

    }
}
