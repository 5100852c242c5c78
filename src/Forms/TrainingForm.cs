using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GestureMagic.Model;
using GestureMagic.Engine;
using GestureMagic.Persistance;
using System.Collections;

namespace GestureMagic.Forms
{
    public class TrainingForm: Form
    {
        private bool startTraining;
		private Graphics g;
		private GestureSet trainingGesture = new GestureSet();
		private ArrayList strokes = new ArrayList();
		private System.ComponentModel.IContainer components;

        public TrainingForm()
        {
            InitializeComponent();
            // The form covers the whole primary screen so a trail can be drawn anywhere.
            // TrainingForm_Move keeps it pinned at the origin.
            this.SetDesktopBounds(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			g = this.CreateGraphics();
		}
		
		private void TrainingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is cancelled and the form hidden, so the same instance can be shown again.
			e.Cancel = true;
			this.Hide();
		}

        private void TrainingForm_MouseMove(object sender, MouseEventArgs e)
        {
			if(startTraining && g != null){
				SerialisablePoint point = MainForm.DoMovement(g);
				if(point != null){
					// Only non-null points from DoMovement are recorded.
					strokes.Add(point);
				}
			}
        }

        private void TrainingForm_MouseClick(object sender, MouseEventArgs e)
		{
            // The first click starts recording and the second stops it. Each click resets the
            // particles.
            ParticleEngine.ResetParticleEngine();
            ParticleEngine.UpdaterStatus = true;
            startTraining = !startTraining;
            if (!startTraining)
            {
                ParticleEngine.UpdaterStatus = false;
								
				this.Hide();
				MainForm.StopSound();
				
				// All recorded points go in as one stroke. They are normalised exactly as MatchSet
				// normalises drawn strokes.
				// Each training makes a new gesture, so a stored one is not changed
				trainingGesture = new GestureSet();
				trainingGesture.Add(strokes);
				// Add copies the points, so the next training starts with no strokes
				strokes.Clear();
				GestureEngine.NormalizeSize(trainingGesture);
				GestureEngine.NormalizeSpacing(trainingGesture);
				GestureEngine.NormalizeCentre(trainingGesture);
				
				NameForm form = new NameForm();
				DialogResult r = form.ShowDialog();
				
				//Display an error message if they gesture name already exists
				//Stored names are "name (executable arguments)", so they are matched on "name ("
				while(GestureStorage.ListOfGestures.Exists(gesture => gesture.Name.StartsWith(form.GestureName + " (", StringComparison.Ordinal))){
					MessageBox.Show("There is already a gesture with this name - please choose another", "Gesture name already used", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					//So they can choose another name...
					form = new NameForm();
					r = form.ShowDialog();
				}
				
				//And if they clicked ok, try to complete the save process!
				if(r == DialogResult.OK){
					trainingGesture.Name = form.GestureName;
					ExecutableForm eform = new ExecutableForm();
					r = eform.ShowDialog();
					
					//Let them cancel this bit also if they want - not as important
					if(r == DialogResult.OK){
						trainingGesture.Executable = eform.ExecutablePath;
						trainingGesture.Arguments = eform.Arguments;
						StringBuilder builder = new StringBuilder(form.GestureName);
						builder.Append(" (");
						builder.Append(eform.ExecutablePath);
						if(eform.Arguments.Trim().Length > 0){
							builder.Append(" ");
							builder.Append(eform.Arguments);
						}
						builder.Append(")");
						// The stored name includes the executable and its arguments. For example,
						// "open", "app.exe" and "-n" give "open (app.exe -n)". Arguments that are
						// only whitespace are left out.
						trainingGesture.Name = builder.ToString();
						GestureStorage.AddGesture(trainingGesture);
					}
					eform.Dispose();
				}
				form.Dispose();
				g.Dispose();
				// A new Graphics lets the same form, shown again, draw the next training
				g = this.CreateGraphics();
            }
        }

        private void TrainingForm_Move(object sender, EventArgs e) {
            Location = new Point(0, 0);
        }
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 478);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrainingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gesture Training - Click once to start, click again to stop";
            this.TopMost = true;
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrainingForm_MouseClick);
            this.Move += new System.EventHandler(this.TrainingForm_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrainingForm_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TrainingForm_MouseMove);
            this.ResumeLayout(false);

        }
    }
}
