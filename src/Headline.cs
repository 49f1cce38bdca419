/*
 * Shows either the basic or the extra headline. In extra mode, Update rewrites the countdown every
 * frame from WordManagement.GetTimeLeftUntilWordLocked.
 */
using UnityEngine;
using TMPro;

namespace PelsaDex.UndercoverID
{
    public class Headline : MonoBehaviour
    {
        public enum HeadlineContent {
            basicWord,
            extraWord
        }

        public TextMeshProUGUI basicTxt;
        public TextMeshProUGUI extraTxt;
        public TextMeshProUGUI timerTxt;

        /// <summary>
        /// Defaults to basicWord, so the timer is not updated until ShowExtraHeadline runs.
        /// </summary>
        private HeadlineContent headlineContent;

        public void ShowBasicHeadline() {
            headlineContent = HeadlineContent.basicWord;

            basicTxt.gameObject.SetActive(true);
            extraTxt.gameObject.SetActive(false);
            timerTxt.gameObject.SetActive(false);
        }

        public void ShowExtraHeadline() {
            headlineContent = HeadlineContent.extraWord;

            basicTxt.gameObject.SetActive(false);
            extraTxt.gameObject.SetActive(true);
            timerTxt.gameObject.SetActive(true);
        }

        private void Update()
        {
            if (headlineContent == HeadlineContent.extraWord) {
                System.TimeSpan timeLeft = WordManagement.GetTimeLeftUntilWordLocked();
                // Reads as a clock, 1 h 5 min 3 s as "01:05:03", and stops at zero once the lock
                // time passes while this scene is open.
                if (timeLeft.Ticks < 0) timeLeft = System.TimeSpan.Zero;
                string paragraph = "Waktu Tersisa: " + timeLeft.ToString(@"hh\:mm\:ss");
                timerTxt.text = paragraph;
            }
        }
    }

}
