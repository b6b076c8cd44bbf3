/*
 * Holds one servo's settings, target positions Pos1 to Pos11 and durations Time1 to Time7, as Pos
 * and Time properties whose setters raise PropertyChanged on every assignment, even when the value
 * is unchanged. The constructor marks servo 0 as the DtEnabled one and then loads defaults, and
 * SetDefaults picks one of two default sets by that flag. GetPositions and GetTimes turn the
 * values into fixed-point integers, positions in tenths and times in hundredths, and UpdateValues
 * converts such arrays back. Any listener, such as ServoSettings, therefore sees every default
 * load and every update one property at a time.
 */
using System.ComponentModel;

namespace Simplicity_Dashboard
{
    public class ServoInfo : INotifyPropertyChanged
    {
        #region Default Values
        /// <summary>
        /// Used as Time7 in both default sets; ServoSettings shows it as 3 minutes and 1 second.
        /// </summary>
        private const double DEFAULT_DT_TIME = 181;

        #endregion
        /// <summary>
        /// Set to true for controller 0, which handles drag
        /// chute deployment
        /// </summary>
        private bool dtEnabled;

        /// <summary>
        /// Zero-based index; 0 also turns on dtEnabled in the constructor, and DisplayNumber adds
        /// one.
        /// </summary>
        private int number;
        private double pos1;
        private double pos2;
        private double pos3;
        private double pos4;
        private double pos5;
        private double pos6;
        private double pos7;
        private double pos8;
        private double pos9;
        private double pos10;
        private double pos11;
        private double time1;
        private double time2;
        private double time3;
        private double time4;
        private double time5;
        private double time6;
        private double time7;

        /// <summary>
        /// dtEnabled must be set before SetDefaults, which branches on it. Setting Number here
        /// raises PropertyChanged, but no listener can be attached yet.
        /// </summary>
        public ServoInfo(int num)
        {
            Number = num;
            dtEnabled = (num == 0);
            SetDefaults();
        }

        /// <summary>
        /// Gets or sets the dtEnabled.
        /// </summary>
        /// <value>The dtEnabled.</value>	
        public bool DtEnabled
        {
            get { return dtEnabled; }
            // Changing this alone neither reloads defaults nor raises PropertyChanged; call
            // SetDefaults afterwards to get the matching set.
            set { dtEnabled = value; }
        }
        
        /// <summary>
        /// Goes through the Time7 setter, so listeners are told of the change.
        /// </summary>
        public void SetDtTime(double dt_time)
        {
            Time7 = dt_time;
        }

        /// <summary>
        /// Each assignment raises its own PropertyChanged event. The non-DtEnabled branch leaves
        /// Pos10 and Pos11 as they were, which is 0 on a new instance.
        /// </summary>
        public void SetDefaults()
        {
            if (dtEnabled)
            {
                // These defaults are for the Drag Chute and Brake Deploy
                // system.
                Pos1 = 22;
                Pos2 = 37;
                Pos3 = 52;
                Pos4 = 67;
                Pos5 = 0;
                Pos6 = 0;
                Pos7 = 82;
                Pos8 = 22;
                Pos9 = 7;
                Pos10 = 7;
                Pos11 = 82;
                Time1 = 0.2;
                Time2 = 4.5;
                Time3 = 34;
                Time4 = 35;
                Time5 = 0;
                Time6 = 0;
                Time7 = DEFAULT_DT_TIME;
            }
            else
            {
                // These defaults are for the control surfaces
                Pos1 = 0;
                Time1 = 0;

                Pos2 = 0;
                Time2 = 0;

                Pos3 = 0;
                Time3 = 0;

                Pos4 = 0;
                Time4 = 0;

                Pos5 = 0;
                Time5 = 0;

                Pos6 = 0;
                Time6 = 0;

                Pos7 = 90;
                Time7 = DEFAULT_DT_TIME;

                Pos8 = 0.1;
                Pos9 = 0.1;
            }
        }

        /// <summary>
        /// Returns 12 values: index 0 is always 0, so index i holds Pos i. Each position is
        /// multiplied by 10 and the cast drops the fraction, so 22.37 becomes 223 and 0.1 becomes
        /// 1.
        /// </summary>
        public ushort[] GetPositions()
        {
            ushort[] positions = { 0, (ushort)(Pos1 * 10), (ushort)(Pos2 * 10), (ushort)(Pos3 * 10), (ushort)(Pos4 * 10),
                (ushort)(Pos5 * 10), (ushort)(Pos6 * 10), (ushort)(Pos7 * 10), (ushort)(Pos8 * 10), (ushort)(Pos9 * 10), (ushort)(Pos10 * 10),
                (ushort)(Pos11 * 10) };
            return positions;
        }

        /// <summary>
        /// Returns 7 values with no placeholder, so index 0 holds Time1. Each time is multiplied by
        /// 100 and truncated, so 4.5 becomes 450 and the default 181 becomes 18100.
        /// </summary>
        public uint[] GetTimes()
        {
            uint[] times = { (uint)(Time1 * 100), (uint)(Time2 * 100), (uint)(Time3 * 100), (uint)(Time4 * 100),
                (uint)(Time5 * 100), (uint)(Time6 * 100), (uint)(Time7 * 100)  };
            return times;
        }

        /// <summary>
        /// Reverses GetPositions and GetTimes, so 223 becomes 22.3 and 18100 becomes 181. It reads
        /// positions[1] to [9] and times[0] to [6], so the arrays need at least 10 and 7 elements
        /// or an IndexOutOfRangeException is thrown; positions[0], positions[10], positions[11],
        /// Pos10 and Pos11 are not touched.
        /// </summary>
        public void UpdateValues(ushort[] positions, uint[] times)
        {
            Pos1 = positions[1] / 10.0;
            Pos2 = positions[2] / 10.0;
            Pos3 = positions[3] / 10.0;
            Pos4 = positions[4] / 10.0;
            Pos5 = positions[5] / 10.0;
            Pos6 = positions[6] / 10.0;
            Pos7 = positions[7] / 10.0;
            Pos8 = positions[8] / 10.0;
            Pos9 = positions[9] / 10.0;

            Time1 = times[0] / 100.0;
            Time2 = times[1] / 100.0;
            Time3 = times[2] / 100.0;
            Time4 = times[3] / 100.0;
            Time5 = times[4] / 100.0;
            Time6 = times[5] / 100.0;
            Time7 = times[6] / 100.0;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local first means a listener removed on another thread between
        /// the null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                // Only Number is announced; no event is raised for DisplayNumber, though it
                // depends on Number.
                OnPropertyChanged("Number");
            }
        }

        public int DisplayNumber
        {
            get { return Number + 1; }
            // Assignments are ignored, so the value is always Number plus one.
            set { }
        }

        /// <summary>
        /// Each setter below stores the value and then raises PropertyChanged with its own property
        /// name, which is the name ServoSettings switches on.
        /// </summary>
        public double Pos1
        {
            get { return pos1; }
            set
            {
                pos1 = value;
                OnPropertyChanged("Pos1");
            }
        }

        public double Pos2
        {
            get { return pos2; }
            set
            {
                pos2 = value;
                OnPropertyChanged("Pos2");
            }
        }

        public double Pos3
        {
            get { return pos3; }
            set
            {
                pos3 = value;
                OnPropertyChanged("Pos3");
            }
        }

        public double Pos4
        {
            get { return pos4; }
            set
            {
                pos4 = value;
                OnPropertyChanged("Pos4");
            }
        }

        public double Pos5
        {
            get { return pos5; }
            set
            {
                pos5 = value;
                OnPropertyChanged("Pos5");
            }
        }

        public double Pos6
        {
            get { return pos6; }
            set
            {
                pos6 = value;
                OnPropertyChanged("Pos6");
            }
        }

        public double Pos7
        {
            get { return pos7; }
            set
            {
                pos7 = value;
                OnPropertyChanged("Pos7");
            }
        }

        public double Pos8
        {
            get { return pos8; }
            set
            {
                pos8 = value;
                OnPropertyChanged("Pos8");
            }
        }

        public double Pos9
        {
            get { return pos9; }
            set
            {
                pos9 = value;
                OnPropertyChanged("Pos9");
            }
        }

        public double Pos10
        {
            get { return pos10; }
            set
            {
                pos10 = value;
                OnPropertyChanged("Pos10");
            }
        }

        public double Pos11
        {
            get { return pos11; }
            set
            {
                pos11 = value;
                OnPropertyChanged("Pos11");
            }
        }

        public double Time1
        {
            get { return time1; }
            set
            {
                time1 = value;
                OnPropertyChanged("Time1");
            }
        }

        public double Time2
        {
            get { return time2; }
            set
            {
                time2 = value;
                OnPropertyChanged("Time2");
            }
        }

        public double Time3
        {
            get { return time3; }
            set
            {
                time3 = value;
                OnPropertyChanged("Time3");
            }
        }

        public double Time4
        {
            get { return time4; }
            set
            {
                time4 = value;
                OnPropertyChanged("Time4");
            }
        }

        public double Time5
        {
            get { return time5; }
            set
            {
                time5 = value;
                OnPropertyChanged("Time5");
            }
        }

        public double Time6
        {
            get { return time6; }
            set
            {
                time6 = value;
                OnPropertyChanged("Time6");
            }
        }

        public double Time7
        {
            get { return time7; }
            set
            {
                time7 = value;
                OnPropertyChanged("Time7");
            }
        }
    }
}
