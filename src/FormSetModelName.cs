using System;
using System.Windows.Forms;

namespace Simplicity_Dashboard
{
    /// <summary>
    /// Dialog that edits the model name sent to the timer.
    /// </summary>
    public partial class FormSetModelName : Form
    {
        /// <summary>
        /// The name is kept here rather than read from the text box, because the misc worker
        /// reads it off the UI thread.
        /// </summary>
        private string modelName = "";

        public FormSetModelName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting it shows the name in the box when the dialog opens; getting it returns the
        /// name last set or accepted with OK.
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
            set { modelName = value; }
        }

        private void FormSetModelName_VisibleChanged(object sender, EventArgs e)
        {
            // Filled here, on the UI thread, since the name can be set from the serial thread.
            if (this.Visible)
            {
                textBoxModelName.Text = modelName;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            modelName = textBoxModelName.Text;
        }
    }
}
