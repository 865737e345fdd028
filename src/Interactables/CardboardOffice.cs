/*
 * Using this object reports the interaction, loads the office scene, then reports entering the
 * Office area. Both notices go out before the switch, which LoadScene completes on the next frame.
 */
using Runtime.Calvivik.HeroesFacade.Character.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public class CardboardOffice : MonoBehaviour, IInteractable
    {
        public void Interact()
        {
            var playerObject = GameObject.Find("PlayerObject");
            playerObject.GetComponent<PlayerControllerScript>().NotifyObjectInteraction("Cardboard Office");
            SceneManager.LoadScene("Scenes/Office");
            playerObject.GetComponent<PlayerControllerScript>().NotifyAreaEnter("Office");
        }
    }
}
