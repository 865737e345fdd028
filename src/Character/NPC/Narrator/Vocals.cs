/*
 * Persistent singleton that plays narration clips on this object's AudioSource. It shows each
 * clip's subtitle for the clip's length and stops any clip already playing.
 */
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator
{
    public class Vocals : MonoBehaviour
    {
        public static  Vocals      Instance;
        private        AudioSource source;
        
        private void Start()
        {
            // Instance is set in Start, not Awake, so it is still null for callers that run before
            // this object's Start.
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Initialize();
            }
            else
            {
                Destroy(gameObject);
            }
        }
        
        private void Initialize()
        {
            source = gameObject.GetComponent<AudioSource>();
        }

        public void Say(AudioObject audioObject)
        {
            if (audioObject.clip == null)
                return;
            Debug.Log("Saying: " + audioObject.clip.name);

            if (source.isPlaying)
                source.Stop();

            source.PlayOneShot(audioObject.clip);

            // The subtitle lasts exactly as long as the clip, so the text clears when the audio
            // ends.
            NarratorUI.Instance.SetSubtitle(audioObject.subtitle, audioObject.clip.length);
        }
    }
}
