using System.Windows;
using System.Windows.Controls;

namespace WpfTools
{
    /// <summary>
    /// A TextBox that edits a number: Value is shown as the text, and typed text that parses as
    /// a number becomes Value. Text that does not parse leaves Value as it was.
    /// </summary>
    public class TextBoxTemplate : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(TextBoxTemplate), new PropertyMetadata(0.0, OnValueChanged));

        public TextBoxTemplate()
        {
            Text = Value.ToString();
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxTemplate box = (TextBoxTemplate)d;
            double shown;
            // Text that already reads as the value is left alone, so typing "1." is not cut back
            // to "1".
            if (!double.TryParse(box.Text, out shown) || shown != box.Value)
            {
                box.Text = box.Value.ToString();
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            double typed;
            if (double.TryParse(Text, out typed))
            {
                Value = typed;
            }
        }
    }
}
