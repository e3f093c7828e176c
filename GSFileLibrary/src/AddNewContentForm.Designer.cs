namespace GSFileLibrary
{
    partial class AddNewContentForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewContentForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelChunkType = new System.Windows.Forms.Label();
            this.labelFileType = new System.Windows.Forms.Label();
            this.labelFileNameAndPath = new System.Windows.Forms.Label();
            this.labelLocalFile = new System.Windows.Forms.Label();
            this.comboBoxChunkType = new System.Windows.Forms.ComboBox();
            this.textBoxFileNameAndPath = new System.Windows.Forms.TextBox();
            this.textBoxLocalFile = new System.Windows.Forms.TextBox();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(379, 121);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(298, 121);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // labelChunkType
            // 
            this.labelChunkType.AutoSize = true;
            this.labelChunkType.Location = new System.Drawing.Point(12, 15);
            this.labelChunkType.Name = "labelChunkType";
            this.labelChunkType.Size = new System.Drawing.Size(61, 13);
            this.labelChunkType.TabIndex = 5;
            this.labelChunkType.Text = "Chunk type";
            // 
            // labelFileType
            // 
            this.labelFileType.AutoSize = true;
            this.labelFileType.Location = new System.Drawing.Point(12, 42);
            this.labelFileType.Name = "labelFileType";
            this.labelFileType.Size = new System.Drawing.Size(46, 13);
            this.labelFileType.TabIndex = 6;
            this.labelFileType.Text = "File type";
            // 
            // labelFileNameAndPath
            // 
            this.labelFileNameAndPath.AutoSize = true;
            this.labelFileNameAndPath.Location = new System.Drawing.Point(12, 95);
            this.labelFileNameAndPath.Name = "labelFileNameAndPath";
            this.labelFileNameAndPath.Size = new System.Drawing.Size(97, 13);
            this.labelFileNameAndPath.TabIndex = 7;
            this.labelFileNameAndPath.Text = "File name and path";
            // 
            // labelLocalFile
            // 
            this.labelLocalFile.AutoSize = true;
            this.labelLocalFile.Location = new System.Drawing.Point(12, 69);
            this.labelLocalFile.Name = "labelLocalFile";
            this.labelLocalFile.Size = new System.Drawing.Size(49, 13);
            this.labelLocalFile.TabIndex = 8;
            this.labelLocalFile.Text = "Local file";
            // 
            // comboBoxChunkType
            // 
            this.comboBoxChunkType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxChunkType.FormattingEnabled = true;
            this.comboBoxChunkType.Location = new System.Drawing.Point(115, 12);
            this.comboBoxChunkType.Name = "comboBoxChunkType";
            this.comboBoxChunkType.Size = new System.Drawing.Size(339, 21);
            this.comboBoxChunkType.TabIndex = 0;
            // 
            // textBoxFileNameAndPath
            // 
            this.textBoxFileNameAndPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileNameAndPath.Location = new System.Drawing.Point(115, 92);
            this.textBoxFileNameAndPath.Name = "textBoxFileNameAndPath";
            this.textBoxFileNameAndPath.Size = new System.Drawing.Size(339, 20);
            this.textBoxFileNameAndPath.TabIndex = 4;
            // 
            // textBoxLocalFile
            // 
            this.textBoxLocalFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocalFile.Location = new System.Drawing.Point(115, 66);
            this.textBoxLocalFile.Name = "textBoxLocalFile";
            this.textBoxLocalFile.Size = new System.Drawing.Size(306, 20);
            this.textBoxLocalFile.TabIndex = 2;
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectFile.Location = new System.Drawing.Point(427, 66);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(27, 20);
            this.buttonSelectFile.TabIndex = 3;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // comboBoxFileType
            // 
            this.comboBoxFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(115, 39);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(339, 21);
            this.comboBoxFileType.TabIndex = 1;
            // 
            // AddNewContentForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(466, 156);
            this.Controls.Add(this.comboBoxFileType);
            this.Controls.Add(this.buttonSelectFile);
            this.Controls.Add(this.textBoxLocalFile);
            this.Controls.Add(this.textBoxFileNameAndPath);
            this.Controls.Add(this.comboBoxChunkType);
            this.Controls.Add(this.labelLocalFile);
            this.Controls.Add(this.labelFileNameAndPath);
            this.Controls.Add(this.labelFileType);
            this.Controls.Add(this.labelChunkType);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewContentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add new content...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewContentForm_FormClosing);
            this.Load += new System.EventHandler(this.AddNewContentForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelChunkType;
        private System.Windows.Forms.Label labelFileType;
        private System.Windows.Forms.Label labelFileNameAndPath;
        private System.Windows.Forms.Label labelLocalFile;
        private System.Windows.Forms.ComboBox comboBoxChunkType;
        private System.Windows.Forms.TextBox textBoxFileNameAndPath;
        private System.Windows.Forms.TextBox textBoxLocalFile;
        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.ComboBox comboBoxFileType;
    }
}
