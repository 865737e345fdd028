/*
 * On first use, plays a sound, reports the interaction, scores the game manager's mails and
 * employees into the player's data, and loads the attic scene two seconds later.
 */
using System.Collections;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public class PictureOfChild : MonoBehaviour, IInteractable
    {
        private AudioSource audioSource;
        private bool isUsed;
        
        private void Start()
        {
            if (!TryGetComponent(out audioSource))
            {
                Debug.LogError("AudioSource not found on Picture object!");
            }
        }
        public void Interact()
        {
            // The run is scored once; a repeat use, as during the wait for the attic, does nothing.
            if (isUsed)
                return;
            isUsed = true;
            var playerObject = GameObject.Find("PlayerObject");
            audioSource.Play();
            playerObject.GetComponent<PlayerControllerScript>().NotifyObjectInteraction("Picture of Child");
            PointCalculator.CalculatePointsAndPenaltyForMails(GameManager.Instance.Mails);
            PointCalculator.CalculatePointsAndPenaltyForEmployees(GameManager.Instance.Employees, GameManager.Instance.Applicants);
            // The coroutine is static but still runs on this component, so it stops if this object
            // is destroyed or deactivated before the two seconds pass.
            StartCoroutine(LoadScene());
            // The Attic area notice is sent right away, two seconds before the scene actually
            // changes.
            playerObject.GetComponent<PlayerControllerScript>().NotifyAreaEnter("Attic");
        }

        /// <summary>
        /// Waits two seconds, then loads the attic.
        /// </summary>
        private static IEnumerator LoadScene()
        {
            yield return new WaitForSeconds(2);
            SceneManager.LoadScene("Scenes/Attic");
        }
    }
}
