/*
 * Shows a small always-on-top dialog that asks for a gesture's name and returns it through
 * GestureName.
 */
using System;
using System.Windows.Forms;

namespace GestureMagic.Forms
{
    /// <summary>
    /// Asks for the name of a newly trained gesture.
    /// </summary>
    public class NameForm: Form
    {
        private TextBox nameBox;
        private Button okButton;
        private Button cancelButton;
        private Label nameLabel;

        public NameForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text typed into the name box; never null.
        /// </summary>
        public string GestureName
        {
            get
            {
                return nameBox.Text;
            }
        }

        /// <summary>
        /// OK and Cancel close the modal dialog with their DialogResult, and Enter and Escape map
        /// to them.
        /// </summary>
        private void InitializeComponent() {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Text = "Gesture name:";
            this.nameBox.Location = new System.Drawing.Point(110, 12);
            this.nameBox.Size = new System.Drawing.Size(200, 20);
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(154, 45);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(235, 45);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 80);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NameForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Name the gesture";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
