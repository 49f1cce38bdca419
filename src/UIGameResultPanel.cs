/*
 * The end of a match: the winning roles, both secret words, each player's points and the top
 * scorer. Closing it hands on to GameController for the next match.
 */
using TMPro;
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class UIGameResultPanel : MonoBehaviour
    {
        public TextMeshProUGUI winnerTxt;
        public TextMeshProUGUI wordTxt;
        public TextMeshProUGUI scoreTxt;
        public TextMeshProUGUI highestScoreTxt;

        /// <summary>
        /// Hidden at start, so the panel appears only through OpenGameResult.
        /// </summary>
        private void Awake()
        {
            gameObject.SetActive(false);
        }

        public void OpenGameResult(PlayerRole[] winner)
        {
            GameController gameController = GameController.Instance;
            gameObject.SetActive(true);

            winnerTxt.text = "Pemenang:";
            // Each winning role is added after a space: {civilian, undercover} gives "Pemenang:
            // Warga Sipil Agen Rahasia"; an empty array leaves only "Pemenang:".
            foreach (PlayerRole role in winner)
            {
                winnerTxt.text += " " + RoleName(role);
            }

            wordTxt.text = "Kata Warga Sipil: " + gameController.CurrentGameData.CivilianWord.Text
                + "\nKata Agen Rahasia: " + gameController.CurrentGameData.UndercoverWord.Text;

            scoreTxt.text = string.Empty;
            // PlayerArray and PlayerScoreThisMatch are read with the same index, so they must
            // match in length and order; each line reads like "X (Warga Sipil): +2, total 5".
            for (int i = 0; i < gameController.PlayerArray.Length; i++)
            {
                Player player = gameController.PlayerArray[i];
                scoreTxt.text += player.Name + " (" + RoleName(player.PlayerCard.PlayerRole) + "): +"
                    + gameController.PlayerScoreThisMatch[i] + ", total " + player.Score + "\n";
            }

            // Only the top player's name is shown; GetHighestScorePlayer chooses who that is.
            highestScoreTxt.text = "Skor tertinggi: " + gameController.GetHighestScorePlayer().Name;
        }

        public void CloseButtonClicked()
        {
            // Hidden before the controller is told, so the controller's handling already sees the
            // panel closed.
            gameObject.SetActive(false);
            GameController.Instance.GameResultPanelClosed();
        }

        private static string RoleName(PlayerRole role)
        {
            // Any role other than civilian or undercover is named Mr. White ("Tn. Misterius").
            return role == PlayerRole.civilian ? "Warga Sipil" : role == PlayerRole.undercover ? "Agen Rahasia" : "Tn. Misterius";
        }
    }
}
