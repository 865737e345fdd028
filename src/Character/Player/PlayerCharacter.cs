/*
 * Adds jump force and interaction range to the character base, both read from the shared
 * properties asset viewed as the player-specific asset type.
 */
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.Player
{
    public abstract class PlayerCharacter : Character
    {
        /// <summary>
        /// The as-cast yields null when the assigned asset is not of that player type, so both
        /// getters then throw a NullReferenceException.
        /// </summary>
        private PlayerCharacterPropertiesScriptableObject PlayerProperties =>
            properties as PlayerCharacterPropertiesScriptableObject;

        public float GetJumpForce()
        {
            Debug.Log("Jump force: " + PlayerProperties.jumpForce);
            return PlayerProperties.jumpForce;
        }

        public float GetInteractionRange()
        {
            return PlayerProperties.interactionRange;
        }
    }
}
