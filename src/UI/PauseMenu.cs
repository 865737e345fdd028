/*
 * Exposes a public quit action, which has no effect in the editor.
 */
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.UI
{
    public class PauseMenu : MonoBehaviour
    {
        public void QuitGame()
        {
            Application.Quit();
        }
    }
}
