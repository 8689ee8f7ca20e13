/*
 * Plays sound effects and music through static entry points that all route to
 * AudioManager.Instance.AudioPlayer. One-shot effects go to two shared sources: one stays at
 * normal pitch, and the other has its pitch rewritten per call. Looped effects come from two pools
 * keyed by clip name. One pool keeps a single reference-counted source per clip, and the other
 * spawns a new source per request. Music uses one source: AudioData loads a track and hands it to
 * PlayStreamingMusicClip, which fades it in with a DOTween tween that StopAllMusic can replace
 * with a fade-out. Initialize must run before any of this, since it creates the sources, the
 * same-frame tracker and both pools.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace AudioSystem
{
    /// <summary>
    /// Main class to play audio clips
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        /// <summary>
        /// The music source volume is the stored music volume times this factor, e.g. MusicVolume
        /// 0.8 gives a source volume of 0.2. Effects use a factor of 1.
        /// </summary>
        private const float MUSIC_VOLUME_MULTIPLIER = 0.25f;
        private const float SOUND_VOLUME_MULTIPLIER = 1f;

        /// <summary>
        /// These bounds are passed to the float Random.Range in the PlaySoundRandomPitch overloads.
        /// </summary>
        private const float PITCH_LOW_LIMIT = 0.7f;
        private const float PITCH_HIGH_LIMIT = 1.3f;
        /// <summary>
        /// Seconds for both the fade-in of a new track and the fade-out in StopAllMusic.
        /// </summary>
        private const float FADE_DURATION = 0.5f;

        /// <summary>
        /// Stored volumes are unscaled; the multipliers are applied only when a value is written to
        /// an AudioSource.
        /// </summary>
        float m_MusicVolume = 1.0f;

        float m_SfxVolume = 1.0f;

        AudioSource m_SourceSFX;
        AudioSource m_SourceMusic;
        /// <summary>
        /// Kept apart from m_SourceSFX because PlayClip rewrites this source's pitch on every
        /// randomized call, while the plain source keeps its default pitch.
        /// </summary>
        AudioSource m_SourceRandomPitchSFX;

        [SerializeField]
        AudioSourcesPool m_LoopSourcesPool;

        [SerializeField]
        AudioSourcesIndexedPool m_LoopSourcesSinglePool;

        IEnumerator m_CurrentCallbackCoroutine;

        AudioManager m_AudioManager;
        Coroutine m_WaitForMusicEndsCoroutine;

        /// <summary>
        /// Built on first use by GetRandomMusicTrack.
        /// </summary>
        ChancedList<eMusic> m_RandomMusicCollection;
        /// <summary>
        /// Static, so the no-repeat check in GetRandomMusicTrack is shared by all instances. It
        /// holds the int value of the last random pick and starts at 0.
        /// </summary>
        static int m_LastPlayedMusicFromList = 0;
        SameSoundsTracker m_SameSoundTracker;

        /// <summary>
        /// PlayMusicLooped compares against this to avoid restarting the track already looping. It
        /// is set before the clip has finished loading.
        /// </summary>
        eMusic m_CurrentLoopedMusic;
        /// <summary>
        /// The track PlayMusicRandom plays. It changes only when a random pick is requested;
        /// otherwise it holds the previous pick or the enum's zero value.
        /// </summary>
        eMusic currentPlayedMusic;
        /// <summary>
        /// The fade currently running. It is killed before any new fade starts, so two tweens never
        /// drive SourceMusic.volume at once.
        /// </summary>
        Tweener musicFadeTweener;

        /// <summary>
        /// Set when a track starts and cleared by StopAllMusic; WaitMusicEnd reads it.
        /// </summary>
        bool replayMusic;

        #region Properties

        public AudioSource SourceSFX
        {
            get { return m_SourceSFX; }
            set { m_SourceSFX = value; }
        }

        public AudioSource SourceMusic
        {
            get { return m_SourceMusic; }
            set { m_SourceMusic = value; }
        }

        public AudioSource SourceRandomPitchSFX
        {
            get { return m_SourceRandomPitchSFX; }
            set { m_SourceRandomPitchSFX = value; }
        }

        public float MusicVolume
        {
            get
            {
                return m_MusicVolume;
            }
            set
            {
                m_MusicVolume = value;
                // The setter writes the scaled value to the music source and saves the unscaled
                // one, so SourceMusic and m_AudioManager must already be assigned.
                SourceMusic.volume = m_MusicVolume * MUSIC_VOLUME_MULTIPLIER;

                m_AudioManager.SaveMusicVolume(m_MusicVolume);
            }
        }

        public float SfxVolume
        {
            get
            {
                return m_SfxVolume;
            }
            set
            {
                m_SfxVolume = value;
                // Only the two shared one-shot sources are updated here; looped pool sources keep
                // the volume they were given when spawned.
                SourceSFX.volume = m_SfxVolume * SOUND_VOLUME_MULTIPLIER;
                SourceRandomPitchSFX.volume = m_SfxVolume * SOUND_VOLUME_MULTIPLIER;

                m_AudioManager.SaveSoundVolume(m_SfxVolume);
            }
        }

        public AudioManager AudioManager
        {
            get { return m_AudioManager; }
            set { m_AudioManager = value; }
        }
        #endregion


        public void Initialize()
        {
            // Three separate sources on this object, for plain effects, random-pitch effects and
            // music.
            m_SourceSFX = gameObject.AddComponent<AudioSource>();
            m_SourceRandomPitchSFX = gameObject.AddComponent<AudioSource>();
            m_SourceMusic = gameObject.AddComponent<AudioSource>();

            m_SameSoundTracker = gameObject.AddComponent<SameSoundsTracker>();

            // The listener goes on the same object as the sources.
            gameObject.AddComponent<AudioListener>();

            // Fresh pool components replace whatever was assigned in the Inspector.
            m_LoopSourcesPool = gameObject.AddComponent<AudioSourcesPool>();
            m_LoopSourcesSinglePool = gameObject.AddComponent<AudioSourcesIndexedPool>();
        }


        #region OneShotClipSound

        /// <summary>
        /// Returns before any lookup when effects are disabled. The clip is resolved now but played
        /// after delay seconds by a coroutine on the shared player, with pitch 1 so it goes to the
        /// plain source.
        /// </summary>
        public static void PlaySound(string clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            // An unknown name yields no clip, and nothing is queued.
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, 1f, delay));
            }
        }

        // Sound files names for API
        public static void PlaySound(eSoundsM3 clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            // The enum overloads pass the enum straight to GetClip, whereas the stop methods
            // further down search the pools by the enum's ToString name.
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, 1f, delay));
            }
        }

        // Sound files names for API
        public static void PlaySound(eSoundsUI clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, 1f, delay));
            }
        }

        // Sound files names for API
        public static void PlaySound(eSoundsWorld clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, 1f, delay));
            }
        }

        public static void PlaySoundRandomPitch(string clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                // Example: a result of 1.12 plays the clip 12 percent higher on the random-pitch
                // source.
                float randomPitch = Random.Range(PITCH_LOW_LIMIT, PITCH_HIGH_LIMIT);
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, randomPitch, delay));
            }
        }

        // Sound files names for API
        public static void PlaySoundRandomPitch(eSoundsM3 clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                float randomPitch = Random.Range(PITCH_LOW_LIMIT, PITCH_HIGH_LIMIT);
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, randomPitch, delay));
            }
        }

        // Sound files names for API
        public static void PlaySoundRandomPitch(eSoundsUI clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                float randomPitch = Random.Range(PITCH_LOW_LIMIT, PITCH_HIGH_LIMIT);
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, randomPitch, delay));
            }
        }

        // Sound files names for API
        public static void PlaySoundRandomPitch(eSoundsWorld clipName, float delay = 0f)
        {
            if (!AudioManager.IsSFXEnabled)
                return;

            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                float randomPitch = Random.Range(PITCH_LOW_LIMIT, PITCH_HIGH_LIMIT);
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClip(clip, randomPitch, delay));
            }
        }

        /// <summary>
        /// Shared by every one-shot overload. It runs on the player instance, so pending plays are
        /// dropped if that GameObject is deactivated or destroyed.
        /// </summary>
        private IEnumerator PlayClip(AudioClip clip, float pitch = 1f, float delay = 0f)
        {
            yield return new WaitForSeconds(delay);
            // Checked again after the wait because the clip may have been destroyed meanwhile, and
            // Unity's null comparison is true for destroyed objects.
            if (clip != null)
            {
                // The tracker admits each clip name once until its next LateUpdate, so a second
                // request for the same clip in that window is dropped silently.
                if (m_SameSoundTracker.IsNotPlayed(clip.name))
                {
                    // Only a pitch of exactly 1 counts as plain, so a random draw of exactly 1
                    // goes to SourceSFX, which stays at its default pitch of 1 and sounds the
                    // same.
                    if (pitch != 1f) //Playing a sound WITH random pitch
                    {
                        SourceRandomPitchSFX.pitch = pitch;
                        SourceRandomPitchSFX.PlayOneShot(clip, SfxVolume * SOUND_VOLUME_MULTIPLIER);
                    }
                    else //Playing a sound WITHOUT random pitch
                    {
                        SourceSFX.PlayOneShot(clip, SfxVolume * SOUND_VOLUME_MULTIPLIER);
                    }
                }
            }
            else
            {
                Debug.LogError("Trying to play audio clip that does not exists! skip.");
            }
        }
        #endregion

        //############################################################################
        //Looped audio source
        //############################################################################

        #region Single Looped Sound

        public static void PlayLoopedSingleSound(string clipName, float delay = 0f)
        {
            // Unlike PlaySound there is no enabled check here; PlayClipLoopedSingle makes it after
            // the delay.
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLoopedSingle(clip, delay));
            }
        }

        // Sound files names for API
        public static void PlayLoopedSingleSound(eSoundsM3 clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLoopedSingle(clip, delay));
            }
        }

        // Sound files names for API
        public static void PlayLoopedSingleSound(eSoundsUI clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLoopedSingle(clip, delay));
            }
        }

        // Sound files names for API
        public static void PlayLoopedSingleSound(eSoundsWorld clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLoopedSingle(clip, delay));
            }
        }

        /// <summary>
        /// The pool is keyed by clip.name, so a stop finds the source only when the given name
        /// equals the clip's asset name. The enum overloads rely on the enum name matching it.
        /// </summary>
        public static void StopLoopedSingleSound(string clipName)
        {
            AudioSourceIndexed loopedSource = AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.Find(clipName);
            TryStopLoopedSingleSound(loopedSource);
        }

        // Sound files names for API
        public static void StopLoopedSingleSound(eSoundsM3 clipName)
        {
            AudioSourceIndexed loopedSource = AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.Find(clipName.ToString());
            TryStopLoopedSingleSound(loopedSource);
        }

        // Sound files names for API
        public static void StopLoopedSingleSound(eSoundsUI clipName)
        {
            AudioSourceIndexed loopedSource = AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.Find(clipName.ToString());
            TryStopLoopedSingleSound(loopedSource);
        }

        // Sound files names for API
        public static void StopLoopedSingleSound(eSoundsWorld clipName)
        {
            AudioSourceIndexed loopedSource = AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.Find(clipName.ToString());
            TryStopLoopedSingleSound(loopedSource);
        }

        /// <summary>
        /// Each play must be matched by a stop: after three plays of one clip, the source is
        /// despawned only on the third stop. If no source is found, nothing happens.
        /// </summary>
        private static void TryStopLoopedSingleSound(AudioSourceIndexed loopedSource)
        {
            if (loopedSource != null)
            {
                bool isStopped = loopedSource.StopIndexed();
                if (isStopped)
                {
                    // The source returns to the idle list only after the count reaches zero and
                    // StopIndexed has stopped playback.
                    AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.Despawn(loopedSource);
                }
            }
        }

        private IEnumerator PlayClipLoopedSingle(AudioClip clip, float delay = 0f)
        {
            // With a zero delay nothing is yielded, so the body runs at once inside the caller's
            // StartCoroutine call.
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }

            if (clip != null)
            {
                // The enabled check happens when the clip is about to play, not when it was
                // requested, so toggling effects during the delay decides the outcome.
                if (m_LoopSourcesSinglePool != null && AudioManager.IsSFXEnabled == true)
                {
                    // At most one pooled source exists per clip name; a repeated request only
                    // raises its count.
                    AudioSourceIndexed currentSource = m_LoopSourcesSinglePool.Find(clip.name);
                    if(currentSource == null)
                    {
                        // Clip, volume and loop are set only when a source is spawned. A reused
                        // idle component gets the new clip here, while an already playing one
                        // keeps its earlier volume.
                        currentSource = m_LoopSourcesSinglePool.Spawn(clip.name);
                        currentSource.AudioSource.clip = clip;
                        currentSource.AudioSource.volume = SfxVolume * SOUND_VOLUME_MULTIPLIER;
                        currentSource.AudioSource.loop = true;
                    }

                    // Starts playback only when the count moves from 0 to 1.
                    currentSource.PlayIndexed();
                }
            }
            else
            {
                Debug.LogError("Trying to play audio clip that does not exists! skip.");
            }

            yield return null;
        }

        #endregion

        #region Multiply Looped Sound

        /// <summary>
        /// Each call can add another looping source for the same clip, so overlapping copies are
        /// possible.
        /// </summary>
        public static void PlayLoopedSound(string clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLooped(clip, delay));
            }

        }

        // Sound files names for API
        public static void PlayLoopedSound(eSoundsM3 clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLooped(clip, delay));
            }

        }

        // Sound files names for API
        public static void PlayLoopedSound(eSoundsUI clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLooped(clip, delay));
            }

        }

        // Sound files names for API
        public static void PlayLoopedSound(eSoundsWorld clipName, float delay = 0f)
        {
            AudioClip clip = AudioManager.Instance.AudioData.GetClip(clipName);
            if (clip != null)
            {
                AudioManager.Instance.AudioPlayer.StartCoroutine(AudioManager.Instance.AudioPlayer.PlayClipLooped(clip, delay));
            }

        }

        /// <summary>
        /// Removes one source per call: the first one spawned under that name that is still in use.
        /// Two plays therefore need two stops.
        /// </summary>
        public static void StopLoopedSound(string clipName)
        {
            AudioSource source = AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Find(clipName);
            if (source != null)
            {
                // Despawn disables the component and moves it to the idle list; it is not
                // destroyed.
                AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Despawn(source);
            }
        }

        // Sound files names for API
        public static void StopLoopedSound(eSoundsM3 clipName)
        {
            AudioSource source = AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Find(clipName.ToString());
            if (source != null)
            {
                AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Despawn(source);
            }
        }

        // Sound files names for API
        public static void StopLoopedSound(eSoundsUI clipName)
        {
            AudioSource source = AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Find(clipName.ToString());
            if (source != null)
            {
                AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Despawn(source);
            }
        }

        // Sound files names for API
        public static void StopLoopedSound(eSoundsWorld clipName)
        {
            AudioSource source = AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Find(clipName.ToString());
            if (source != null)
            {
                AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.Despawn(source);
            }
        }

        private IEnumerator PlayClipLooped(AudioClip clip, float delay = 0f)
        {
            // This waits even for a zero delay, unlike PlayClipLoopedSingle.
            yield return new WaitForSeconds(delay);

            if (clip != null)
            {
                // Two requests for the same clip before the tracker clears produce one source, so
                // the matching second stop finds nothing.
                if (m_SameSoundTracker.IsNotPlayed(clip.name))
                {
                    // A reused idle source may still hold an old clip, so clip, loop and volume
                    // are overwritten before Play.
                    AudioSource newLoopedSource = m_LoopSourcesPool.Spawn(clip.name);
                    newLoopedSource.clip = clip;
                    newLoopedSource.loop = true;
                    newLoopedSource.volume = SfxVolume * SOUND_VOLUME_MULTIPLIER;
                    newLoopedSource.Play();
                }
            }
            else
            {
                Debug.LogError("Trying to play audio clip that does not exists! skip.");
            }
        }
        #endregion

        //############################################################################
        //Music looping
        //############################################################################

        #region MusicManagement

        // Music files names for API
        public static void PlayMusicLooped(eMusic trackName, bool restartMusic = false)
        {
            // Does nothing while music is disabled, and m_CurrentLoopedMusic is left unchanged.
            if (!AudioManager.IsMusicEnabled)
                return;

            // Restarts when forced, when nothing is playing, or when a different track is asked
            // for. Asking again for the track already playing does nothing.
            if (restartMusic 
                || !AudioManager.Instance.AudioPlayer.SourceMusic.isPlaying
                || AudioManager.Instance.AudioPlayer.m_CurrentLoopedMusic != trackName)
            {
                // Recorded before the load finishes, so the next call already compares against the
                // new track.
                AudioManager.Instance.AudioPlayer.m_CurrentLoopedMusic = trackName;
                AudioManager.Instance.AudioPlayer.PlayMusicStreaming(trackName);
            }
        }


        /// <summary>
        /// Music from files for API
        /// </summary>
        public static void PlayMusicRandom(bool needRandomMusic = false)
        {
            // Unlike PlayMusicLooped, this always restarts playback, even of the current track.
            if (!AudioManager.IsMusicEnabled) return;

            if (needRandomMusic)
            {
                // Stored so that a later call with false replays the same pick.
                AudioManager.Instance.AudioPlayer.currentPlayedMusic = GetRandomMusicTrack();
            }

            AudioManager.Instance.AudioPlayer.m_CurrentLoopedMusic = AudioManager.Instance.AudioPlayer.currentPlayedMusic;

            AudioManager.Instance.AudioPlayer.PlayMusicStreaming(AudioManager.Instance.AudioPlayer.currentPlayedMusic);
        }

        // Main playing method for music
        void PlayMusicStreaming(eMusic trackName)
        {
            // AudioData does the loading and passes the finished clip to PlayStreamingMusicClip;
            // nothing plays until that callback runs.
            this.AudioManager.AudioData.StartLoadingStreamingMusicClip
            (
                trackName, 
                PlayStreamingMusicClip
            );
        }

        // This method will call when music file will
        // be completly loaded
        void PlayStreamingMusicClip(AudioClip clip)
        {
            // Killed without completing, so a fade-out started by StopAllMusic never reaches its
            // OnComplete and cannot stop the new track.
            if (musicFadeTweener != null)
            {
                musicFadeTweener.Kill(false);
            }

            SourceMusic.Stop();
            SourceMusic.clip = clip;
            // The track starts silent and fades up to the scaled volume, e.g. MusicVolume 1 fades
            // from 0 to 0.25 over half a second.
            SourceMusic.volume = 0;
            SourceMusic.loop = true;
            SourceMusic.Play();

            replayMusic = true;

            musicFadeTweener =
                SourceMusic.DOFade(MusicVolume * MUSIC_VOLUME_MULTIPLIER, FADE_DURATION);
        }
        IEnumerator WaitMusicEnd()
        {
            while (true)
            {
                if (replayMusic)
                {
                    if (!SourceMusic.isPlaying)
                    {
                        if (SourceMusic.clip == null || SourceMusic.clip.length <= 0.1f)
                        {
                            if(GameManager.Instance.LocatioinManager != null && GameManager.Instance.LocatioinManager.gameObject.activeSelf == false)
                            {
                                if(SceneManager.GetActiveScene().name == Match3Manager.MATCH3_SCENE_NAME)
                                {
                                    Debug.LogError("||||||||||||------------------");
                                    yield return new WaitForEndOfFrame();
                                    continue;
                                }
                            }
                            Debug.LogError("||||||||||||------------------");
                        }
                    }
                }
                yield return new WaitForEndOfFrame();
            }

        }
        #endregion

        #region Stop

        /// <summary>
        /// Clears replayMusic and kills any running fade without completing it. It then either
        /// fades SourceMusic to 0 and stops it when the fade ends, or stops it at once.
        /// </summary>
        public void StopAllMusic(bool isFaded = true)
        {
            if (m_CurrentCallbackCoroutine != null)
            {
                StopCoroutine(m_CurrentCallbackCoroutine);
            }

            replayMusic = false;

            //stop fade when it fade to stop
            if (musicFadeTweener != null)
            {
                musicFadeTweener.Kill(false);
            }

            //Stop current play if need;
            if (isFaded)
            {
                // The source is left at volume 0, which does not mute later music because
                // PlayStreamingMusicClip sets the volume again when a track starts.
                musicFadeTweener =
                   SourceMusic.DOFade(0.0f, FADE_DURATION)
                   .OnComplete(() =>
                   {
                       SourceMusic.Stop();
                   });
            }
            else
            {
                SourceMusic.Stop();
            }
        }

        /// <summary>
        /// Stops the two shared one-shot sources and destroys every pooled looped source, used or
        /// idle. Later looped requests create new components.
        /// </summary>
        public static void StopAllSounds()
        {
            AudioManager.Instance.AudioPlayer.SourceSFX.Stop();
            AudioManager.Instance.AudioPlayer.SourceRandomPitchSFX.Stop();

            if (AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool != null)
            {
                // Destroying each AudioSourceIndexed also destroys its AudioSource through that
                // class's OnDestroy.
                AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool.ClearPool();
            }

            if (AudioManager.Instance.AudioPlayer.m_LoopSourcesSinglePool != null)
            {
                AudioManager.Instance.AudioPlayer.m_LoopSourcesPool.ClearPool();
            }
        }
        #endregion

        /// <summary>
        /// Writes source volumes directly, without changing or saving the stored volumes, so
        /// passing true restores the scaled settings. Pooled looped sources are not touched.
        /// </summary>
        public static void OnOffMusicAndSoundVolume(bool value)
        {
            if (value)
            {
                AudioManager.Instance.AudioPlayer.SourceSFX.volume = AudioManager.Instance.AudioPlayer.SfxVolume * SOUND_VOLUME_MULTIPLIER;
                AudioManager.Instance.AudioPlayer.SourceRandomPitchSFX.volume = AudioManager.Instance.AudioPlayer.SfxVolume * SOUND_VOLUME_MULTIPLIER;
                AudioManager.Instance.AudioPlayer.SourceMusic.volume = AudioManager.Instance.AudioPlayer.MusicVolume * MUSIC_VOLUME_MULTIPLIER;
            }
            else
            {
                AudioManager.Instance.AudioPlayer.SourceSFX.volume = 0;
                AudioManager.Instance.AudioPlayer.SourceRandomPitchSFX.volume = 0;
                AudioManager.Instance.AudioPlayer.SourceMusic.volume = 0;
            }
        }

        #region Helpers

        /// <summary>
        /// On first use this builds a collection of three tracks, each added with weight 1. It
        /// draws from it and, when there is more than one entry, draws again while the result
        /// equals the last pick.
        /// </summary>
        static eMusic GetRandomMusicTrack()
        {
            if (AudioManager.Instance.AudioPlayer.m_RandomMusicCollection == null)
            {
                AudioManager.Instance.AudioPlayer.m_RandomMusicCollection = new ChancedList<eMusic>();
                AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.Add(eMusic.TA_M3_Main_Theme_Music_01, 1f);
                AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.Add(eMusic.TA_M3_Main_Theme_Music_02, 1f);
                AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.Add(eMusic.TA_M3_Main_Theme_Music_03, 1f);
            }

            eMusic newMusic = AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.GetItemWithChance();

            if (AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.Count > 1)
            {
                // Caps the re-draws: the counter drops before each one and the loop exits once it
                // is below zero, allowing at most 301 re-draws. If every re-draw repeats, the
                // repeated track is accepted.
                int generateFreeWhile = 300;
                // Cycle, because we want to play different music
                while (m_LastPlayedMusicFromList == (int)newMusic)
                {
                    generateFreeWhile--;
                    newMusic = AudioManager.Instance.AudioPlayer.m_RandomMusicCollection.GetItemWithChance();

                    if (generateFreeWhile < 0)
                    {
                        break;
                    }
                }

                // Recorded only when there is a choice; with a single entry the last pick is never
                // updated.
                m_LastPlayedMusicFromList = (int)newMusic;
            }

            return newMusic;
        }
        #endregion

    }
}
