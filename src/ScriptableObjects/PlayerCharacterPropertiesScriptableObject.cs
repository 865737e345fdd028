using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    /// <summary>
    /// ScriptableObject representing the properties of the player character, including jump force and interaction range.
    /// Extends CharacterPropertiesScriptableObject.
    /// </summary>
    [CreateAssetMenu(fileName = "PlayerCharacterProperties", menuName = "ScriptableObjects/PlayerCharacterProperties")]
    public class PlayerCharacterPropertiesScriptableObject : CharacterPropertiesScriptableObject
    {
        /// <summary>
        /// The force applied to the player character when jumping.
        /// </summary>
        public float jumpForce;
        
        /// <summary>
        /// The range within which the player can interact with objects.
        /// </summary>
        public float interactionRange;
    }
}
