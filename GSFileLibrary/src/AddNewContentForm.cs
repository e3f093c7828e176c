/*
 * Collects the details of one new content entry for a GSFile and adds it when the dialog is closed
 * with OK. On load, the two combo boxes are filled from a fresh GSConfiguration. The browse button
 * fills the local file box, proposes the bare file name as the name inside the GSFile, and
 * remembers the choice in the shared Settings. Closing with OK runs every check, then either calls
 * AddContentFile or cancels the close and lists all problems at once.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace GSFileLibrary
{
    public partial class AddNewContentForm : Form
    {

        #region Constructor and Destructor Handling

        /// <summary>
        /// Both arguments are kept for the dialog's lifetime: settings receives the last imported
        /// file, and gsFile receives the new content once OK is accepted.
        /// </summary>
        public AddNewContentForm(Settings settings, GSFile gsFile)
        {
            InitializeComponent();
            this.settings = settings;
            this.gsFile = gsFile;
            // load gs file configuration
            this.gsConfiguration = new GSConfiguration();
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

        #region Data Load
        /// <summary>
        /// Runs from the Load handler, after InitializeComponent has created the combo boxes.
        /// Selecting index 0 needs each configuration list to hold at least one entry; on an empty
        /// list the assignment throws.
        /// </summary>
        private void LoadData()
        {
            foreach (long chunkType in gsConfiguration.ContentChunkTypeList)
            {
                this.comboBoxChunkType.Items.Add(chunkType);
            }
            comboBoxChunkType.SelectedIndex = 0;
            foreach (string fileType in gsConfiguration.ContentFileTypeList)
            {
                this.comboBoxFileType.Items.Add(fileType);
            }
            comboBoxFileType.SelectedIndex = 0;
        }
        #endregion

        #region GUI Events

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            Cursor.Current  = Cursors.WaitCursor;
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                // Diplay last imported file directory
                if (String.IsNullOrEmpty(this.textBoxLocalFile.Text))
                {
                    // Only consulted when the local file box is empty; a path already typed takes
                    // precedence, and its directory becomes the start folder.
                    if (settings.SettingsData.ContainsKey("LastImportedFile"))
                    {
                        dialog.FileName = settings.SettingsData["LastImportedFile"];
                        dialog.InitialDirectory = Path.GetDirectoryName(dialog.FileName);
                    }
                }
                else
                {
                    dialog.FileName = this.textBoxLocalFile.Text;
                    dialog.InitialDirectory = Path.GetDirectoryName(textBoxLocalFile.Text);
                }
                dialog.CheckFileExists = true;
                dialog.CheckPathExists = true;
                dialog.Filter = "All files|*.*";
                dialog.FilterIndex = 0;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxLocalFile.Text = dialog.FileName;
                    // store last inserted file name in settings
                    settings.SetValue("LastImportedFile", dialog.FileName);
                    // Only the file name part is proposed, so C:\data\logo.png yields logo.png,
                    // which the user may still edit before pressing OK.
                    this.textBoxFileNameAndPath.Text = Path.GetFileName(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                // Any failure is shown with its full exception text, and the cursor is still reset
                // below because nothing is rethrown.
                MessageBox.Show(exc.ToString(), "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            Cursor.Current = Cursors.Default;
        }

        private void AddNewContentForm_Load(object sender, EventArgs e)
        {
            this.LoadData();
        }

        private void AddNewContentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only OK is validated; any other DialogResult, such as Cancel from the button or
                // the window's close box, lets the dialog close without checks.
                if (this.DialogResult == DialogResult.OK)
                {
                    // check if data given is valid
                    StringBuilder stringBuilder = new StringBuilder();
                    // Fires only when the combo text is empty; typed text counts as a value even
                    // without a list selection.
                    if ((this.comboBoxChunkType.SelectedIndex <= 0) && (String.IsNullOrEmpty(this.comboBoxChunkType.Text)))
                    {
                        stringBuilder.AppendLine("Please select a content chunk type or set a value");
                        e.Cancel = true;
                    }
                    else
                    {
                        // check if number with all digits
                        try
                        {
                            // The value is parsed here only to reject bad input: "12" passes,
                            // "12a" throws FormatException and "3000000000" throws
                            // OverflowException, and both land in the catch below.
                            Convert.ToInt32(comboBoxChunkType.Text);
                        }
                        catch (Exception)
                        {
                            stringBuilder.AppendLine("The given chunk type is not a long value");
                            e.Cancel = true;
                        }
                    }
                    if ((this.comboBoxFileType.SelectedIndex <= 0) && (String.IsNullOrEmpty(this.comboBoxFileType.Text)))
                    {
                        stringBuilder.AppendLine("Please select a content file type or set a value");
                        e.Cancel = true;
                    }
                    // Checks do not stop at the first failure, so the message box can list several
                    // lines.
                    if (String.IsNullOrEmpty(this.textBoxLocalFile.Text))
                    {
                        stringBuilder.AppendLine("Please select a local file");
                        e.Cancel = true;
                    }
                    else if (!File.Exists(this.textBoxLocalFile.Text))
                    {
                        // Only tested once text is present; File.Exists also returns false for a
                        // directory path.
                        stringBuilder.AppendLine("Local file does not exist");
                        e.Cancel = true;
                    }
                    if (String.IsNullOrEmpty(this.textBoxFileNameAndPath.Text))
                    {
                        stringBuilder.AppendLine("Plase set a file name and path for the resource");
                        e.Cancel = true;
                    }
                    // if input data is not valid show error in MessageBox
                    if (!e.Cancel)
                    {
                        // Converts the chunk type again, which succeeds after the check above. An
                        // exception from AddContentFile is shown by the outer catch without
                        // setting Cancel, so the dialog still closes.
                        gsFile.AddContentFile(Convert.ToInt32(comboBoxChunkType.Text), comboBoxFileType.Text, textBoxFileNameAndPath.Text, textBoxLocalFile.Text);
                    }
                    else
                    {
                        MessageBox.Show(stringBuilder.ToString(), "Not all data are set or valid", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString(), "Exception occurred", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Private Variables

        private Settings settings;
        private GSFile gsFile;
        private GSConfiguration gsConfiguration;

        #endregion
    }
}
