using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    /// <summary>
    /// ScriptableObject representing the properties of a character, including movement force and maximum speed.
    /// </summary>
    [CreateAssetMenu(fileName = "CharacterProperties", menuName = "ScriptableObjects/CharacterProperties", order = 1)]
    public class CharacterPropertiesScriptableObject : ScriptableObject
    {
        /// <summary>
        /// The force applied to the character when moving.
        /// </summary>
        [Tooltip("The force applied to the character when moving")]
        public float movementForce = 1f;
        
        /// <summary>
        /// The maximum speed the character can move.
        /// </summary>
        [Tooltip("The maximum speed the character can move")]
        public float maxSpeed = 5f;
    }
}
