using GestureMagic.Forms;
using GestureMagic.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace GestureMagic.Engine
{
    /// <summary>
    /// Drives a pointer-following particle plume on a background thread; the particle list and
    /// thread state are static, so every instance shares them.
    /// </summary>
    public class ParticleEngine
    {
        #region Fields & Properties

        //** Fields
        // Default values
        private const int DEFAULT_NUM_PARTICLES = 50;
        private const int UPDATE_PARTICLES_SLEEP_TIME = 6;
        public const int MATCH_SLEEP_TIME = 5;
        public const int VIEW_SLEEP_TIME = 50;
        /// <summary>
        /// Upper bound is exclusive in Random.Next, so the per-axis speed multiplier is 1, 2 or 3.
        /// </summary>
        private const int RANDOM_MIN = 1, RANDOM_MAX = 4;        

        // Ref to form
        public MainForm form;

        // Engine
        private Random random;
        /// <summary>
        /// Shared by the updater thread and the drawing code; Update, Draw, Replay and
        /// ResetParticleEngine guard it by locking the list itself.
        /// </summary>
        private static IList particles;
        
        // Particle values
        public SerialisablePoint centerPoint;        
        private int maxLife;  
        private int maxSize;
        private int alphaPercentage;
        private Color plumeColor, invertedColor;
        private bool invertPlume;

        // Cursor
        private static int lastX, lastY; // Global so can access from within the Thread
        private static Thread updater;            
        private static ThreadStart ts;
        private static bool runningUpdater;

        #endregion Fields & Properties

        #region Constructor

        public ParticleEngine(MainForm form)
        {
            // Form
            this.form = form;

            // Engine
            random = new Random();
            // Static, so constructing a second engine resets the values the first one set.
            lastX = 0;
            lastY = 0;
            particles = new ArrayList();
            
            // Center's the plume's 'spawn' location using the current cursor position
            centerPoint = new SerialisablePoint(Cursor.Position.X, Cursor.Position.Y);

            // Particle
            maxLife = 40;
            maxSize = 90;
            alphaPercentage = 40;
            plumeColor = Color.FromArgb(255, 128, 0); // Bright orange
            invertedColor = Color.Black;
            invertPlume = true;
                        
            // Engine
            ts = new ThreadStart(UpdateParticles);
            // Created but not started here; setting UpdaterStatus to true starts a thread.
            updater = new Thread(ts);            
        }
        #endregion Constructor

        #region Methods

        /// <summary> 
        /// Generates a new particle from previous settings/randomised
        /// </summary>
        /// <returns> a New Particle randomly-placed on cursor </returns>
        protected Particle GenerateParticle()
        {
            // Create a random velocity in random directions
            var velx = (float)random.NextDouble() * random.Next(RANDOM_MIN, RANDOM_MAX);
            // NextDouble is never negative; the direction comes from Particle.Update, which
            // multiplies each component by -2 to 1 at every step.
            var vely = (float)random.NextDouble() * random.Next(RANDOM_MIN, RANDOM_MAX);
            
            // Starting life is random in [0, maxLife), so particles begin at different ages and do
            // not all expire together.
            return new Particle(centerPoint, new SerialisablePoint(velx, vely), random.Next(maxLife));
        }

        /// <summary> 
        /// Handles life updates nad generates more particles as necessary 
        /// </summary>
        private void Update()
        {
            // Called repeatedly by UpdateParticles; each call adds at most one particle, so after
            // a clear the plume takes DEFAULT_NUM_PARTICLES calls (about 50 × 6 ms) to refill.
            Particle p;

            lock (particles)
            {
                for (int i = 0; i < particles.Count; i++)
                {
                    
                    p = (Particle)particles[i];
                    p.Update();

                    // ** Update lifetime/starting size of the plume                
                    // If it has outlived its lifetime, remove this particle                
                    if (p.Life > maxLife)
                    {
                        // Stepping i back after RemoveAt keeps the element that moved into slot i
                        // from being skipped.
                        particles.RemoveAt(i);
                        i--;
                    }
                }

                // Will attmept generate new particles ('regenerate' those removed above)
                if (particles.Count < DEFAULT_NUM_PARTICLES)
                {
                    particles.Add(GenerateParticle());
                }
            }
        }

        /// <summary>
        /// Updates the particles while the updater is running
        /// </summary>
        private void UpdateParticles()
        {
            // Reads runningUpdater without a lock, so clearing it stops the loop only after the
            // current sleep ends.
            while (runningUpdater)
            {
                // Update the Positions of Particles 
                Update();
                
                // Sleep before the next update
                Thread.Sleep(UPDATE_PARTICLES_SLEEP_TIME);
            }
        }

        #region Mouse Cursor Methods

        /// <summary>
        /// Determines whether the particle engine thread can be updated.
        /// </summary>
        public static bool UpdaterStatus
        {
            set
            {                
                // Locks on the current thread object, which is replaced inside the block, so later
                // callers lock a different object.
                lock (updater)
                {
                    runningUpdater = value;
                
                    // A finished thread cannot be restarted, so a fresh one is built from the same
                    // ThreadStart.
                    if (runningUpdater == true && !updater.IsAlive)
                    {
                        updater = new Thread(ts);
                        updater.Start();
                    }
                }
            }
            get
            {
                return runningUpdater;
            }
        }

        /// <summary>
        /// Draws the particles effect using the current mouse cursor's position
        /// </summary>
        /// <param name="g">The graphics obtained from the picture box</param>
        public SerialisablePoint DrawParticles(Graphics g)
        {
            // Cursor.Current can be null, for example when no cursor is shown; callers must handle
            // the null return.
            if (Cursor.Current == null)
            {
                return null;
            }

            // Get Point and Set last-known position values
            Point pt = Cursor.Position;
                        
            // Offsets by half the cursor size so the plume sits on the cursor's centre, not its
            // top-left corner.
            lastX = pt.X - (Cursor.Current.Size.Width / 2);
            lastY = Cursor.Position.Y - (Cursor.Current.Size.Height / 2);

            // Set the Centre Point to the cursor position of where the mouse WAS, not where it currently is (Also useful for replaying captures)            
            centerPoint = new SerialisablePoint(lastX, lastY);

            // Draw
            Draw(g, plumeColor);

            // Useful for collating the replay data
            return centerPoint;
        }
        #endregion

        /// <summary> 
        /// Locks the particle list and draws each particle that is still alive
        /// </summary>
        /// <param name="gr">The Graphics to draw onto</param>
        private void Draw(Graphics gr, Color plumeCol)
        {
            SolidBrush br = new SolidBrush(Color.Black);
            double percent;
            Particle p;            
            lock (particles)
            {
                for (int i = 0; i < particles.Count; i++)
                {
                    p = (Particle)particles[i];

                    // Check to see if particle is still alive at all
                    if (p.Life < maxLife)
                    {
                        // The percentage that has not died
                        percent = (double)p.Life / maxLife;

                        // Alpha and colour scale by life fraction: with maxLife 40 and Life 20,
                        // percent is 0.5, so alpha 40 becomes 20 and orange (255,128,0) becomes
                        // (128,64,0).
                        var alpha = (int)(alphaPercentage * percent);
                        var red = (int)Math.Round(percent * plumeCol.R);
                        var green = (int)Math.Round(percent * plumeCol.G);
                        var blue = (int)Math.Round(percent * plumeCol.B);

                        // (transparency, R, G, B). Decrement alpha by percentage
                        br.Color = Color.FromArgb(alpha, red, green, blue);

                        // Integer arithmetic: with maxSize 90, Life 20 and maxLife 40, size is 90
                        // × 20 / 40 = 45.
                        var size = maxSize * p.Life / maxLife;
                        
                        // Draw the particle at its current position
                        gr.FillEllipse(br, p.Position.X, p.Position.Y, size, size);
                    }
                }
            }
            br.Dispose();
        }
        /// <summary>
        /// REplays the captured strokes (data FROM file)
        /// </summary>
        /// <param name="replayStrokes"></param>
        /// <param name="replayDelay"></param>
        /// <param name="g"></param>
        public void Replay(IList replayStrokes, int replayDelay, Graphics g)
        {
            // Free up some memory
            lock (particles)
            {
                particles.Clear();
            }
            
            // Used only when invertPlume is false; otherwise replaced by the inverted plume
            // colour.
            var pc = Color.SpringGreen; 

            // Determine whether to which colour for the replay
            if (invertPlume)
            {
                pc = InvertColor(plumeColor);    
            }
            
            // Replays 
            foreach (var sp in replayStrokes)
            {                
                // Each element must be a SerialisablePoint or the cast throws. Only the spawn
                // point moves here; particles are not generated or advanced by this loop.
                centerPoint = (SerialisablePoint) sp;                

                // Draws once then sleeps (to avoid the initial 'jump'
                Draw(g, pc);
                // Blocks the calling thread for replayDelay ms per point, so a replay takes about
                // count × replayDelay ms.
                Thread.Sleep(replayDelay);
            }
        }

        /// <summary>
        /// Inverts the provided colour
        /// </summary>
        /// <param name="input">The Colour to Invert</param>
        /// <returns>The inverted colour</returns>
        public static Color InvertColor(Color input)
        {
            byte red = (byte)~input.R;
            byte green = (byte)~input.G;
            byte blue = (byte)~input.B;

            // Raises any channel below 128 up to exactly 128, keeping the replay colour at least
            // mid-bright. Orange (255,128,0) inverts to (0,127,255) and ends as (128,128,255).
            if (red < 128)
                red = (byte)(red + (128 - red));
            if (green < 128)
                green = (byte)(green + (128 - green));
            if (blue < 128)
                blue = (byte)(blue + (128 - blue));

            return Color.FromArgb(red, green, blue);
        }

        /// <summary> 
        /// Reset the particle engine
        /// </summary>
        public static void ResetParticleEngine()
        {
            // Throws a NullReferenceException if no engine has been constructed, since the static
            // list is created only in the constructor.
            if (particles.Count == 0)
            {
                return;
            }

            // Clear all existing particles, ready to start fresh
            lock (particles)
            {
                particles.Clear();
            }
        }

        #endregion Methods

        #region Properties
        //* Properties
        public Color PlumeColor
        {
            set
            {
                plumeColor = value;
            }
            get
            {
                return plumeColor;
            }
        }
        public int MaxLife
        {
            set
            {
                maxLife = value;
            }
            get
            {
                return maxLife;
            }
        }
        public int MaxSize
        {
            set
            {
                maxSize = value;
            }
            get
            {
                return maxSize;
            }
        }
        public int AlphaPercentage
        {
            set
            {
                alphaPercentage = value;                
            }
            get
            {
                return alphaPercentage;
            }
        }
        public bool InvertPlume
        {
            set
            {
                invertPlume = value;
            }
            get
            {
                return invertPlume;
            }
        }
        #endregion Properties
    }
}
