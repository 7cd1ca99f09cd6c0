/*
 * Loads one sound for each eSoundEffect value from the title's content files when it is
 * constructed, and plays them by key unless Mute is set. The static TheSoundEffectManager is how
 * the game's objects reach the instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace DoggyDash.Classes
{
    /// <summary>
    /// Plays the game's sound effects; the most recently constructed instance becomes
    /// TheSoundEffectManager.
    /// </summary>
    public class SoundEffectManager
    {
        private Dictionary<eSoundEffect, SoundEffect> _soundEffects = new Dictionary<eSoundEffect, SoundEffect>();

        public static SoundEffectManager TheSoundEffectManager { get; private set; }

        public bool Mute { get; set; }

        /// <summary>
        /// Loads Content/Sounds/(name).wav for every eSoundEffect.
        /// </summary>
        public SoundEffectManager()
        {
            TheSoundEffectManager = this;
            foreach (eSoundEffect effect in Enum.GetValues(typeof(eSoundEffect)))
            {
                // The file name is the enum value's name, so SuperDogMove is read from
                // Content/Sounds/SuperDogMove.wav. The stream is disposed once FromStream has
                // built the effect.
                using (var stream = TitleContainer.OpenStream("Content/Sounds/" + effect + ".wav"))
                {
                    _soundEffects[effect] = SoundEffect.FromStream(stream);
                }
            }
        }

        public void Play(eSoundEffect effect)
        {
            if (!Mute)
            {
                _soundEffects[effect].Play();
            }
        }
    }
}
