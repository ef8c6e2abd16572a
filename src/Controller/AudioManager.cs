/*
 * Plays the game's music and sound effects from clips assigned in the Inspector. Background music
 * runs on this_audioSrc as a looping clip that the menu and gameplay methods swap. Most effects
 * are fired as one-off clips at the main camera's position through AudioSource.PlayClipAtPoint.
 * Every effect method except PlayCrowdSound stays silent unless the static GameController.MUTE is
 * 0; the music methods do not check it.
 */
using UnityEngine;

namespace Controller
{
    public class AudioManager : MonoBehaviour
    {
        public AudioClip mainMenuBG;
        public AudioClip gameplayBG;
        public AudioClip click;
        public AudioClip destruction;
        public AudioClip gameOverLowScore;
        public AudioClip gameOverHighScore;
        /// <summary>
        /// PlayHitSound picks one of these clips at random on each call, so the array needs at
        /// least one entry.
        /// </summary>
        public AudioClip[] hitSounds;
        /// <summary>
        /// This array and superSounds are indexed directly by the character number passed to
        /// PlayCharSound and PlaySuperSound, so each needs an entry for every character index.
        /// </summary>
        public AudioClip[] charSelSounds;
        public AudioClip[] superSounds;
        public AudioClip blockSound;
        public AudioClip whooshSound;

        /// <summary>
        /// The music source: the BG methods swap its clip, the game-over methods stop it, and
        /// SetVolume affects only this source.
        /// </summary>
        public AudioSource this_audioSrc;
        public AudioSource crowd_audioSrc;
        public AudioSource carSel_audioSrc;

        void Awake()
        {
        }

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetVolume(float vol)
        {
            this_audioSrc.volume = vol;
        }

        public void PlayCrowdSound()
        {
            // Play on a source that is already playing would restart it, so this check keeps
            // repeated calls from restarting the crowd sound.
            if (!crowd_audioSrc.isPlaying)
            {
                crowd_audioSrc.Play();
            }
        }

        public void PlayWhooshSound()
        {
            if (GameController.MUTE == 0)
            {
                // PlayClipAtPoint creates a temporary source for each call, so overlapping effects
                // stack rather than cut each other off.
                AudioSource.PlayClipAtPoint(whooshSound, Camera.main.transform.position);
            }
        }

        public void PlayBlockSound()
        {
            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(blockSound, Camera.main.transform.position);
            }
        }

        public void PlayHitSound()
        {
            if (GameController.MUTE == 0)
            {
                // Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1
                // or 2.
                AudioSource.PlayClipAtPoint(hitSounds[Random.Range(0, hitSounds.Length)], Camera.main.transform.position);
            }
        }

        public void PlayCharSound(int playerNo)
        {
            if (GameController.MUTE == 0)
            {
                // Stopping first cuts off the previous selection sound, so quick character changes
                // do not overlap on this source.
                carSel_audioSrc.Stop();
                carSel_audioSrc.PlayOneShot(charSelSounds[playerNo]);
            }
        }

        public void PlaySuperSound(int playerNo)
        {
            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(superSounds[playerNo], Camera.main.transform.position);
            }
        }

        public void ButtonClickSound()
        {
            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            }
        }

        public void PlayDestructionSound(Vector3 pos)
        {
            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(destruction, pos);
            }
        }

        public void PlayGameOverHighScoreSound()
        {
            // The music stops even when muted, so a muted game-over is silent.
            this_audioSrc.Stop();

            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(gameOverHighScore, Camera.main.transform.position);
            }
        }

        public void PlayGameOverLowScoreSound()
        {
            this_audioSrc.Stop();

            if (GameController.MUTE == 0)
            {
                AudioSource.PlayClipAtPoint(gameOverLowScore, Camera.main.transform.position);
            }
        }

        public void PlayMainMenuBGSound()
        {
            this_audioSrc.clip = mainMenuBG;
            // Loop is set on each call because both BG methods share the one source.
            this_audioSrc.loop = true;
            this_audioSrc.Play();
        }
        public void PlayGameplayBGSound()
        {
            this_audioSrc.clip = gameplayBG;
            this_audioSrc.loop = true;
            this_audioSrc.Play();
        }
    }
}
