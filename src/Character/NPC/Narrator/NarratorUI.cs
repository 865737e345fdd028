/*
 * Singleton subtitle display. SetSubtitle shows text and clears it after a delay, and a newer
 * subtitle cancels the pending clear of the previous one.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator
{
    public class NarratorUI : MonoBehaviour
    {
        public static NarratorUI Instance;
        
        [SerializeField]
        private TextMeshProUGUI subtitleText;
        private Coroutine clearCoroutine;
        
        private void Awake()
        {
            // The first instance to wake becomes Instance; any later one destroys its whole
            // GameObject.
            if (Instance == null)
            {
                Instance = this;
                Initialize();
            }
            else
            {
                Destroy(gameObject);
            }
        }
        
        private void Initialize()
        {
            // The subtitle starts empty until SetSubtitle is first called.
            ClearSubtitle();
        }
        
        public void SetSubtitle(string text, float delay)
        {
            subtitleText.text = text;
            // A new subtitle stops the earlier one's clear timer, so it stays for its own delay.
            if (clearCoroutine != null)
                StopCoroutine(clearCoroutine);
            clearCoroutine = StartCoroutine(ClearAfterSeconds(delay));
        }
        
        private void ClearSubtitle()
        {
            subtitleText.text = "";
        }
        
        private IEnumerator ClearAfterSeconds(float seconds)
        {
            // WaitForSeconds uses scaled time, so the clear is held back while timeScale is zero.
            yield return new WaitForSeconds(seconds);
            ClearSubtitle();
        }
    }
}
