using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using GestureMagic.Engine;
using GestureMagic.Model;
using GestureMagic.Persistance;
using GestureMagic.Properties;

namespace GestureMagic.Forms
{
    /// <summary>
    /// Lists the stored gestures, trains, views and deletes them, holds the options, and performs a
    /// gesture drawn while the modifier key is held.
    /// </summary>
    public class MainForm: Form
    {
        // The program's one particle engine; static so DoMovement can reach it
        internal static ParticleEngine engine;
        // The plume sound is a silent placeholder shipped as an embedded resource
        private static SoundPlayer sound = new SoundPlayer(typeof(MainForm).Assembly.GetManifestResourceStream("GestureMagic.Resources.plume.wav"));
        private static bool soundPlaying;

        private bool performing;
        private Graphics screen;
        private ArrayList points = new ArrayList();
        private ListBox gestureList;
        private Button trainButton;
        private Button viewButton;
        private Button deleteButton;
        private PropertyGrid optionsGrid;
        private Timer matchTimer;
        private System.ComponentModel.IContainer components;

        public MainForm()
        {
            InitializeComponent();
            engine = new ParticleEngine(this);
            ApplySettings();
            Settings.Default.PropertyChanged += new PropertyChangedEventHandler(this.Settings_PropertyChanged);
            optionsGrid.SelectedObject = Settings.Default;
            RefreshGestures();
        }

        /// <summary>
        /// Copies the plume options onto the engine
        /// </summary>
        private static void ApplySettings()
        {
            engine.MaxSize = Settings.Default.maxSize;
            engine.AlphaPercentage = Settings.Default.alphaPercentage;
            engine.MaxLife = Settings.Default.maxLife;
            engine.PlumeColor = Settings.Default.plumeColor;
            engine.InvertPlume = Settings.Default.invertPlume;
        }

        /// <summary>
        /// Draws the plume at the cursor, with its sound when that is enabled
        /// </summary>
        /// <returns>The plume's centre, or null when there is no cursor</returns>
        public static SerialisablePoint DoMovement(Graphics g)
        {
            if (Settings.Default.soundEnabled && !soundPlaying)
            {
                sound.PlayLooping();
                soundPlaying = true;
            }
            return engine.DrawParticles(g);
        }

        public static void StopSound()
        {
            sound.Stop();
            soundPlaying = false;
        }

        /// <summary>
        /// Matches the drawn strokes against the stored gestures and launches the best one's
        /// program when the match reaches the precision setting.
        /// </summary>
        internal static void Recognise(IList strokes)
        {
            String name = null;
            if (GestureEngine.MatchSet(strokes, ref name) >= Settings.Default.precision)
            {
                GestureSet gesture = GestureStorage.GetGestureByName(name);
                Process.Start(gesture.Executable, gesture.Arguments);
            }
        }

        /// <summary>
        /// Replays a stored gesture across the whole primary screen
        /// </summary>
        internal static void View(GestureSet gesture, Graphics g)
        {
            IList replay = GestureEngine.ScaleToScreen(gesture, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            // Replay only moves the spawn point; the updater makes the particles
            ParticleEngine.UpdaterStatus = true;
            engine.Replay(replay, ParticleEngine.VIEW_SLEEP_TIME, g);
            ParticleEngine.UpdaterStatus = false;
        }

        private void RefreshGestures()
        {
            gestureList.Items.Clear();
            gestureList.Items.AddRange(GestureStorage.Names);
        }

        private void MatchTimer_Tick(object sender, EventArgs e)
        {
            Keys key = Settings.Default.modifierKey;
            // Keys.None means no key has been chosen, and gestures are off
            if (key != Keys.None && (Control.ModifierKeys & key) == key)
            {
                if (!performing)
                {
                    performing = true;
                    ParticleEngine.ResetParticleEngine();
                    ParticleEngine.UpdaterStatus = true;
                    screen = Graphics.FromHwnd(IntPtr.Zero);
                }
                SerialisablePoint point = DoMovement(screen);
                if (point != null)
                {
                    points.Add(point);
                }
            }
            else if (performing)
            {
                performing = false;
                ParticleEngine.UpdaterStatus = false;
                StopSound();
                screen.Dispose();
                if (points.Count > 0)
                {
                    Recognise(points);
                }
                points.Clear();
            }
        }

        private void TrainButton_Click(object sender, EventArgs e)
        {
            // Each training gets a new TrainingForm, disposed once its training is over.
            TrainingForm form = new TrainingForm();
            form.MouseClick += new MouseEventHandler(this.TrainingForm_MouseClick);
            form.Show();
        }

        private void TrainingForm_MouseClick(object sender, MouseEventArgs e)
        {
            // This runs after the TrainingForm's own click handler; once that has hidden the form,
            // the training and its dialogs are over.
            Form form = (Form)sender;
            if (!form.Visible)
            {
                RefreshGestures();
                BeginInvoke(new MethodInvoker(form.Dispose));
            }
        }

        private void ViewButton_Click(object sender, EventArgs e)
        {
            if (gestureList.SelectedItem != null)
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    View(GestureStorage.GetGestureByName((string)gestureList.SelectedItem), g);
                }
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (gestureList.SelectedItem != null)
            {
                GestureStorage.DeleteGesture((string)gestureList.SelectedItem);
                RefreshGestures();
            }
        }

        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono saves a value still at its default as blank, and a blank colour reads back as
            // empty; setting each value to itself saves it in full.
            foreach (SettingsPropertyValue value in Settings.Default.PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            Settings.Default.Save();
            ApplySettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(this.Settings_PropertyChanged);
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gestureList = new System.Windows.Forms.ListBox();
            this.trainButton = new System.Windows.Forms.Button();
            this.viewButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.optionsGrid = new System.Windows.Forms.PropertyGrid();
            this.matchTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.gestureList.Location = new System.Drawing.Point(12, 12);
            this.gestureList.Name = "gestureList";
            this.gestureList.Size = new System.Drawing.Size(260, 290);
            this.trainButton.Location = new System.Drawing.Point(12, 310);
            this.trainButton.Name = "trainButton";
            this.trainButton.Size = new System.Drawing.Size(80, 25);
            this.trainButton.Text = "Train...";
            this.trainButton.Click += new System.EventHandler(this.TrainButton_Click);
            this.viewButton.Location = new System.Drawing.Point(102, 310);
            this.viewButton.Name = "viewButton";
            this.viewButton.Size = new System.Drawing.Size(80, 25);
            this.viewButton.Text = "View";
            this.viewButton.Click += new System.EventHandler(this.ViewButton_Click);
            this.deleteButton.Location = new System.Drawing.Point(192, 310);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(80, 25);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            this.optionsGrid.Location = new System.Drawing.Point(284, 12);
            this.optionsGrid.Name = "optionsGrid";
            this.optionsGrid.Size = new System.Drawing.Size(300, 323);
            this.optionsGrid.ToolbarVisible = false;
            this.matchTimer.Enabled = true;
            this.matchTimer.Interval = ParticleEngine.MATCH_SLEEP_TIME;
            this.matchTimer.Tick += new System.EventHandler(this.MatchTimer_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 347);
            this.Controls.Add(this.gestureList);
            this.Controls.Add(this.trainButton);
            this.Controls.Add(this.viewButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.optionsGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "GestureMagic - hold the modifier key and draw to perform a gesture";
            this.ResumeLayout(false);
        }
    }
}
