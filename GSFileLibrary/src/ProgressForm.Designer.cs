namespace GSFileLibrary
{
    partial class ProgressForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelMain = new System.Windows.Forms.Label();
            this.progressBarMain = new System.Windows.Forms.ProgressBar();
            this.labelSub = new System.Windows.Forms.Label();
            this.progressBarSub = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelMain
            // 
            this.labelMain.AutoEllipsis = true;
            this.labelMain.Location = new System.Drawing.Point(12, 9);
            this.labelMain.Name = "labelMain";
            this.labelMain.Size = new System.Drawing.Size(442, 13);
            this.labelMain.TabIndex = 0;
            // 
            // progressBarMain
            // 
            this.progressBarMain.Location = new System.Drawing.Point(12, 25);
            this.progressBarMain.Name = "progressBarMain";
            this.progressBarMain.Size = new System.Drawing.Size(442, 23);
            this.progressBarMain.TabIndex = 1;
            // 
            // labelSub
            // 
            this.labelSub.AutoEllipsis = true;
            this.labelSub.Location = new System.Drawing.Point(12, 57);
            this.labelSub.Name = "labelSub";
            this.labelSub.Size = new System.Drawing.Size(442, 13);
            this.labelSub.TabIndex = 2;
            // 
            // progressBarSub
            // 
            this.progressBarSub.Location = new System.Drawing.Point(12, 73);
            this.progressBarSub.Name = "progressBarSub";
            this.progressBarSub.Size = new System.Drawing.Size(442, 23);
            this.progressBarSub.TabIndex = 3;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 128);
            this.ControlBox = false;
            this.Controls.Add(this.progressBarSub);
            this.Controls.Add(this.labelSub);
            this.Controls.Add(this.progressBarMain);
            this.Controls.Add(this.labelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait...";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelMain;
        private System.Windows.Forms.ProgressBar progressBarMain;
        private System.Windows.Forms.Label labelSub;
        private System.Windows.Forms.ProgressBar progressBarSub;
    }
}
