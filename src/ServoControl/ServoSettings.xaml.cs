/*
 * Edits one ServoInfo through a WPF panel of position and time boxes, keeping the two in step in
 * both directions. The constructor resets the servo to its defaults, then listens to its
 * PropertyChanged events so that later model changes are copied into the matching box. When an
 * input loses focus, every box is read back into the model with the listener detached, so the
 * writes do not echo back into the boxes. Time7 is shown as separate minute and second boxes,
 * which appear only for a servo with DtEnabled.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WpfTools;

namespace Simplicity_Dashboard.ServoControl
{
    /// <summary>
    /// Interaction logic for ServoSettings.xaml
    /// </summary>
    public partial class ServoSettings : UserControl
    {
        private ServoInfo s;
        public ServoSettings(ServoInfo servo)
        {
            s = servo;
            this.DataContext = s;
            // Defaults are applied before the handler is attached and before InitializeComponent,
            // so no change event reaches s_PropertyChanged while the boxes do not yet exist; this
            // also overwrites any values the servo already held.
            s.SetDefaults();
            s.PropertyChanged += new PropertyChangedEventHandler(s_PropertyChanged);
            InitializeComponent();
            // Time7 has no binding, as it is split over two boxes, so its default is pushed here.
            s_PropertyChanged(s, new PropertyChangedEventArgs("Time7"));
            // Hidden, unlike Collapsed, still reserves the boxes' layout space.
            if (s.DtEnabled)
            {
                this.command7Mins.Visibility = Visibility.Visible;
                this.command7Secs.Visibility = Visibility.Visible;
                this.DtText1.Visibility = Visibility.Visible;
                this.DtText2.Visibility = Visibility.Visible;
                this.DtText3.Visibility = Visibility.Visible;
            }
            else
            {
                this.command7Mins.Visibility = Visibility.Hidden;
                this.command7Secs.Visibility = Visibility.Hidden;
                this.DtText1.Visibility = Visibility.Hidden;
                this.DtText2.Visibility = Visibility.Hidden;
                this.DtText3.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// One-based for display, so servo 0 shows as 1.
        /// </summary>
        public int DisplayNumber()
        {
            return s.Number + 1;
        }

        void s_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Pos1":
                    this.command1Position.Value = s.Pos1;
                    break;
                case "Pos2":
                    this.command2Position.Value = s.Pos2;
                    break;
                case "Pos3":
                    this.command3Position.Value = s.Pos3;
                    break;
                case "Pos4":
                    this.command4Position.Value = s.Pos4;
                    break;
                case "Pos5":
                    this.command5Position.Value = s.Pos5;
                    break;
                case "Pos6":
                    this.command6Position.Value = s.Pos6;
                    break;
                case "Pos7":
                    this.command7Position.Value = s.Pos7;
                    break;
                case "Pos8":
                    this.command8Position.Value = s.Pos8;
                    break;
                case "Pos9":
                    this.command9Position.Value = s.Pos9;
                    break;
                case "Time1":
                    this.command1Time.Value = s.Time1;
                    break;
                case "Time2":
                    this.command2Time.Value = s.Time2;
                    break;
                case "Time3":
                    this.command3Time.Value = s.Time3;
                    break;
                case "Time4":
                    this.command4Time.Value = s.Time4;
                    break;
                case "Time5":
                    this.command5Time.Value = s.Time5;
                    break;
                case "Time6":
                    this.command6Time.Value = s.Time6;
                    break;
                case "Time7":
                    // The cast truncates any fraction before the split, so 181.5 seconds shows as
                    // 3 minutes and 1 second.
                    this.command7Mins.Value = (uint)s.Time7 / 60;
                    this.command7Secs.Value = (uint)s.Time7 % 60;
                    break;
            }
            return;
        }

        private void input_LostFocus(object sender, RoutedEventArgs e)
        {
            // Without detaching, each setter below would echo back through s_PropertyChanged; for
            // Time7 that rewrites the minute and second boxes mid-copy, so 0 min 90 s would become
            // 1 min 30 s. Removing a new delegate works because delegates compare by target and
            // method.
            s.PropertyChanged -= new PropertyChangedEventHandler(s_PropertyChanged);
            s.Time1 = command1Time.Value;
            s.Time2 = command2Time.Value;
            s.Time3 = command3Time.Value;
            s.Time4 = command4Time.Value;
            s.Time5 = command5Time.Value;
            s.Time6 = command6Time.Value;
            // Minutes and seconds recombine into total seconds, so 3 and 1 give 181.
            s.Time7 = command7Mins.Value * 60U + command7Secs.Value;
            s.Pos1 = command1Position.Value;
            s.Pos2 = command2Position.Value;
            s.Pos3 = command3Position.Value;
            s.Pos4 = command4Position.Value;
            s.Pos5 = command5Position.Value;
            s.Pos6 = command6Position.Value;
            s.Pos7 = command7Position.Value;
            s.Pos8 = command8Position.Value;
            s.Pos9 = command9Position.Value;
            s.PropertyChanged += new PropertyChangedEventHandler(s_PropertyChanged);
        }
    }
}
