using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;


namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    /// <summary>
    /// This class represents a Computer object in the game. Implements IInteractable so that player can interact with it. 
    /// </summary>
    public class Computer : MonoBehaviour, IInteractable
    {
        /// <summary>
        /// Overwritten in Start by a name lookup, so the Inspector value is not used.
        /// </summary>
        [SerializeField]
        private GameObject computerUI;
        private AudioSource audioSource;

        private void Start()
        {
            computerUI = GameObject.Find("ComputerUI");
            // Without an AudioSource only an error is logged, and Interact will then fail when it
            // plays the sound.
            if (!TryGetComponent(out audioSource))
            {
                Debug.LogError("AudioSource not found on Computer object!");
            }

            var root = computerUI.GetComponent<UIDocument>().rootVisualElement; 
            // The UI is hidden through the root element's display style rather than by
            // deactivating the object, so its callbacks stay registered.
            root.style.display = DisplayStyle.None; // initially, computer UI is hidden
        }

        /// <summary>
        /// This method is called when the player interacts with the computer.
        /// Method notifies the player controller of the interaction, plays computer sound,
        /// and displays the computer UI.
        /// </summary>
        public void Interact()
        {
            // The player object must exist under this exact name, or Find returns null.
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            player.GetComponent<PlayerControllerScript>().NotifyObjectInteraction("Computer");
            audioSource.Play();
            var root = computerUI.GetComponent<UIDocument>().rootVisualElement;
            // Flex makes the UI visible again; hiding is done by the exit button in
            // ComputerMenuController.
            root.style.display = DisplayStyle.Flex; // display the computer UI
        }
    }

}
