/*
 * Shows the player's points and penalty as text. It updates through static PlayerData change
 * events while enabled and reads the current values once on enable.
 */
using Runtime.Calvivik.HeroesFacade.Character.Player;
using TMPro;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.UI
{
    public class PointsUi : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI pointsText;
        [SerializeField]
        private TextMeshProUGUI penaltyText;

        private void OnEnable()
        {
            PlayerData.OnPlayerDataPointsChange += SetPointsText;
            PlayerData.OnPlayerDataPenaltyChange += SetPenaltyText;


            var data = GameObject.Find("PlayerObject").GetComponent<Player>().GetData();
            // If the player has no data yet, the texts keep their previous content until the first
            // change event.
            if (data == null) return;
            SetPointsText(data.GetPoints());
            SetPenaltyText(data.GetPenalty());
        }

        private void OnDisable()
        {
            // Unsubscribing matters because the events are static and would otherwise keep calling
            // this component after it is disabled or destroyed.
            PlayerData.OnPlayerDataPointsChange -= SetPointsText;
            PlayerData.OnPlayerDataPenaltyChange -= SetPenaltyText;
        }

        private void SetPointsText(int points)
        {
            pointsText.text = "Points: " + points;
        }

        private void SetPenaltyText(int penalty)
        {
            penaltyText.text = "Penalty: " + penalty;
        }
    }
}
