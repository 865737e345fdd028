/*
 * Runs the main menu. Two buttons choose the difficulty by setting a multiplier on
 * DifficultyManager and highlighting the chosen button, and public methods start the game or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Runtime.Calvivik.HeroesFacade.UI
{
    public class MainMenu : MonoBehaviour
    {
        public Button EasyButton;
        public Button NormalButton;
        public Color HighlightedColor = Color.yellow;
        public Color NormalColor = Color.white;

        private void Start()
        {
            // The buttons are looked up by object name at start, replacing anything assigned in
            // the inspector.
            EasyButton = GameObject.Find("DifficultyEasy").GetComponent<Button>();
            NormalButton = GameObject.Find("DifficultyNormal").GetComponent<Button>();
            EasyButton.onClick.AddListener(SetEasyButton);
            NormalButton.onClick.AddListener(SetNormalButton);
            // Easy, with multiplier 1, is the default each time the menu starts.
            SetEasyButton();
        }

        private void SetEasyButton()
        {
            Core.DifficultyManager.Instance.SetDifficultyMultiplier(1);
            EasyButton.image.color = HighlightedColor;
            NormalButton.image.color = NormalColor;
        }

        private void SetNormalButton()
        {
            Core.DifficultyManager.Instance.SetDifficultyMultiplier(1.5f);
            EasyButton.image.color = NormalColor;
            NormalButton.image.color = HighlightedColor;
        }

        public void PlayGame()
        {
            SceneManager.LoadScene("Scenes/Attic");
        }

        public void QuitGame()
        {
            Debug.Log("Quit");
            // Application.Quit has no effect in the editor, so the log shows that the call
            // happened.
            Application.Quit();
        }
    }
}
