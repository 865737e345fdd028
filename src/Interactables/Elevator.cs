/*
 * Ends the office run. On first use it plays a sound, reports the interaction, scores the game
 * manager's mails and employees into the player's data, and shows the credits object two seconds
 * later.
 */
using System.Collections;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public class Elevator : MonoBehaviour, IInteractable
    {
        public GameObject credits;
        private AudioSource audioSource;
        private bool isUsed;
        
        private void Start()
        {
            if (!TryGetComponent(out audioSource))
            {
                Debug.LogError("AudioSource not found on Elevator object!");
            }
        }
        public void Interact()
        {
            // The run is scored once; a repeat use, as during the wait for the credits, does nothing.
            if (isUsed)
                return;
            isUsed = true;
            var playerObject = GameObject.Find("PlayerObject");
            audioSource.Play();
            playerObject.GetComponent<PlayerControllerScript>().NotifyObjectInteraction("Elevator");
            // Mails are scored before employees; both calls add to the same player data, so the
            // totals accumulate across them.
            PointCalculator.CalculatePointsAndPenaltyForMails(GameManager.Instance.Mails);
            PointCalculator.CalculatePointsAndPenaltyForEmployees(GameManager.Instance.Employees, GameManager.Instance.Applicants);
            StartCoroutine(StartCredits());
        }

        private IEnumerator StartCredits()
        {
            // The delay uses scaled time, so it lasts longer if the time scale is lowered and
            // never ends at zero.
            yield return new WaitForSeconds(2);
            credits.SetActive(true);
        }
    }
}
