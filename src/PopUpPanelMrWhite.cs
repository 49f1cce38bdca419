/*
 * Asks an eliminated Mr. White to guess the civilians' word, then tells whether it was right.
 */
using TMPro;
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class PopUpPanelMrWhite : MonoBehaviour
    {
        public TextMeshProUGUI titleTxt;
        public TMP_InputField guessInput;
        public TextMeshProUGUI resultTxt;

        /// <summary>
        /// Kept from ShowMrWhiteGuessPanel so GuessButtonClicked hands the same player back; null
        /// before the panel is first shown.
        /// </summary>
        private Player mrWhite;

        public void ShowMrWhiteGuessPanel(Player player)
        {
            mrWhite = player;
            gameObject.SetActive(true);
            titleTxt.text = player.Name + " adalah Tn. Misterius! Tebak kata Warga Sipil";
            // The previous guess is cleared and any earlier result hidden, so a reused panel
            // always opens at the input stage.
            guessInput.text = string.Empty;
            guessInput.gameObject.SetActive(true);
            resultTxt.gameObject.SetActive(false);
        }

        public void GuessButtonClicked()
        {
            // The raw input text goes to the controller, which judges the guess.
            GameController.Instance.MrWhiteHasGuessed(guessInput.text, mrWhite);
        }

        public void ShowMrWhiteGuessResultPanel(bool correct)
        {
            // The input is swapped for the result text; the panel stays open until
            // CloseButtonClicked.
            guessInput.gameObject.SetActive(false);
            resultTxt.gameObject.SetActive(true);
            resultTxt.text = correct ? "Tebakan benar! Tn. Misterius menang!" : "Tebakan salah! Tn. Misterius tersingkir.";
        }

        public void CloseButtonClicked()
        {
            // Closing goes through the same PlayerNotificationClose as the notification panel.
            GameController.Instance.PlayerNotificationClose();
        }
    }
}
