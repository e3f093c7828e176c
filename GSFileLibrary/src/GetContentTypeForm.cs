using System.Windows.Forms;

namespace GSFileLibrary
{
    /// <summary>
    /// Dialog that asks for the content file type of a file.
    /// </summary>
    public partial class GetContentTypeForm : Form
    {

        #region Constructor and Destructor Handling

        public GetContentTypeForm(string fileName)
        {
            InitializeComponent();
            this.labelFileName.Text = fileName;
            // load the content file types from the gs file configuration
            foreach (string fileType in new GSConfiguration().ContentFileTypeList)
            {
                this.comboBoxFileType.Items.Add(fileType);
            }
            // Preselects the first type; this throws if the configuration lists no types.
            this.comboBoxFileType.SelectedIndex = 0;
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

        #region Properties

        /// <summary>
        /// Gets the chosen content file type.
        /// </summary>
        public string ChunkType
        {
            // Returns the combo box text. The box is editable, so a typed type that is not in the
            // list is returned as well.
            get { return this.comboBoxFileType.Text; }
        }
        #endregion
    }
}
