/*
 * Shows two progress bars with labels, one for the overall work and one for the current step. Work
 * running on the UI thread fills them through the progress handler interface. Each Init call
 * resets its bar to zero with a new maximum. Each Progress call keeps the maximum from the last
 * Init, so Init has to come first.
 */
using System.Windows.Forms;

namespace GSFileLibrary
{
    /// <summary>
    /// Window that shows the main and the sub progress of a work that runs on the same thread.
    /// </summary>
    public partial class ProgressForm : Form, ProgressHandlerInf
    {

        #region Constructor and Destructor Handling

        public ProgressForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ProgressHandlerInf Members

        public void MainInit(int maxMainProgress, string message)
        {
            this.ShowProgress(this.progressBarMain, this.labelMain, maxMainProgress, 0, message);
        }

        public void SubInit(long maxSubProgress, string message)
        {
            this.ShowProgress(this.progressBarSub, this.labelSub, (int)maxSubProgress, 0, message);
        }

        public void MainProgress(int mainProgresse, string message)
        {
            // Keeps the bar's current maximum, so a value above the last MainInit maximum makes
            // ProgressBar throw ArgumentOutOfRangeException.
            this.ShowProgress(this.progressBarMain, this.labelMain, this.progressBarMain.Maximum, mainProgresse, message);
        }

        public void SubProgress(int subProgress, string message)
        {
            this.ShowProgress(this.progressBarSub, this.labelSub, this.progressBarSub.Maximum, subProgress, message);
        }
        #endregion

        #region Private Functions

        // set the progress bar and its message, then repaint while the work goes on
        private void ShowProgress(ProgressBar progressBar, Label label, int maximum, int value, string message)
        {
            // Maximum is set before Value so that a new, larger maximum already holds when the
            // value is checked against it. For example, Init to 100 and then Progress 50 gives a
            // half-full bar.
            progressBar.Maximum = maximum;
            progressBar.Value = value;
            label.Text = message;
            this.Refresh();
        }
        #endregion
    }
}
