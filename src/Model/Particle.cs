/*
 * Models one particle: each Update moves it by a random whole multiple of its velocity on each
 * axis and adds one to its life, using its own Random seeded from one shared static source.
 */
using System;

namespace GestureMagic.Model {
    public class Particle {
        private const int SWAY = 2;
        private SerialisablePoint position;
        private SerialisablePoint velocity;
        private int life;
        private Random rand;
        // One source of seeds, so particles made within the same clock tick do not move alike
        private static Random seeds = new Random();
        public Particle(SerialisablePoint position, SerialisablePoint velocity, int life) {
            this.position = position;
            this.velocity = velocity;
            this.life = life;
            rand = new Random(seeds.Next());
        }

        public void Update() {
            // Next excludes its upper bound, so each factor is -2, -1, 0 or 1; a new point
            // replaces the old one rather than changing it.
            position = new SerialisablePoint(position.X + rand.Next(-SWAY, SWAY) * velocity.X,
                position.Y + rand.Next(-SWAY, SWAY) * velocity.Y);
            life++;
        }

        public SerialisablePoint Position {
            get {
                return position;
            }
        }

        public int Life {
            get {
                return life;
            }
        }
    }
}
