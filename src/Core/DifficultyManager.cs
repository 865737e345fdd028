using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Core
{
    /// <summary>
    /// Persistent singleton that keeps the difficulty multiplier chosen in the main menu.
    /// </summary>
    public class DifficultyManager : MonoBehaviour
    {
        public static DifficultyManager Instance { get; private set; }
        private float difficultyMultiplier = 1;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void SetDifficultyMultiplier(float multiplier)
        {
            difficultyMultiplier = multiplier;
        }
    }
}
