/*
 * Asset pairing an audio clip with its subtitle text, so a sound and its caption travel together.
 */
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    [CreateAssetMenu(fileName = "New Audio Object", menuName = "ScriptableObjects/New Audio Object")]
    public class AudioObject : ScriptableObject
    {
        public AudioClip clip;
        public string subtitle;
    }
}
