/*
 * Shows a fixed, always-on-top dialog in which the user types the program a gesture launches and
 * its arguments. The caller reads ExecutablePath and Arguments straight from the two text boxes.
 */
using System;
using System.Windows.Forms;

namespace GestureMagic.Forms
{
    /// <summary>
    /// Asks for the program a gesture launches and the arguments it is given.
    /// </summary>
    public class ExecutableForm: Form
    {
        private TextBox pathBox;
        private TextBox argumentsBox;
        private Button okButton;
        private Button cancelButton;
        private Label pathLabel;
        private Label argumentsLabel;

        public ExecutableForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text typed into the executable box; never null.
        /// </summary>
        public string ExecutablePath
        {
            get
            {
                return pathBox.Text;
            }
        }

        /// <summary>
        /// The text typed into the arguments box; never null.
        /// </summary>
        public string Arguments
        {
            get
            {
                return argumentsBox.Text;
            }
        }

        /// <summary>
        /// OK and Cancel carry their own DialogResult, so clicking either closes a modal dialog
        /// with that result. AcceptButton and CancelButton map Enter and Escape to the same two
        /// buttons.
        /// </summary>
        private void InitializeComponent() {
            this.pathLabel = new System.Windows.Forms.Label();
            this.pathBox = new System.Windows.Forms.TextBox();
            this.argumentsLabel = new System.Windows.Forms.Label();
            this.argumentsBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(12, 15);
            this.pathLabel.Text = "Executable:";
            this.pathBox.Location = new System.Drawing.Point(110, 12);
            this.pathBox.Size = new System.Drawing.Size(200, 20);
            this.argumentsLabel.AutoSize = true;
            this.argumentsLabel.Location = new System.Drawing.Point(12, 41);
            this.argumentsLabel.Text = "Arguments:";
            this.argumentsBox.Location = new System.Drawing.Point(110, 38);
            this.argumentsBox.Size = new System.Drawing.Size(200, 20);
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(154, 71);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(235, 71);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 106);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.pathBox);
            this.Controls.Add(this.argumentsLabel);
            this.Controls.Add(this.argumentsBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExecutableForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Program to launch";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
