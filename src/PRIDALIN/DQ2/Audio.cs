using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class Audio
    {
        /// <summary>
        /// Plays Resources/Sounds/&lt;type&gt; once, from the Game object's audio source.
        /// </summary>
        public static void PlaySound(SoundFXType sfx)
        {
            Game.instance.GetOrAddComponent<AudioSource>().PlayOneShot(Game.LoadRes<AudioClip>("Sounds/" + sfx));
        }
    }
}
