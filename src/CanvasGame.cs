/*
 * Holds the game screen's UI pieces and offers a few screen-level actions: laying out the card
 * deck, asking whether to go back to the main menu, and fading a dark overlay in and out.
 * GameController drives it both by calling these methods and by reaching straight into its public
 * fields. When shown, the black overlay tweens to a faint tint over a quarter second. When hidden,
 * it fades to fully clear before its object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections;
using PelsaDex.MivaFen.ModalWindow;

namespace PelsaDex.UndercoverID
{
    public class CanvasGame : MonoBehaviour
    {
        public PlayerThumbnailArea playerThumbnailArea;
        public PopUpPanel popUpPanel;
        public UIGameResultPanel gameResultPanel;
        public TopNotification topNotification;

        public Image blackOverlay;
        public Image transparentOverlay;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SetUpCardOnDeck()
        {
            playerThumbnailArea.SetDeck();
        }

        /// <summary>
        /// Opens the shared modal with two choices. "Ya" loads the menu scene; the "Tidak" action
        /// does nothing beyond what the modal does when any button is pressed.
        /// </summary>
        public void BackToMainMenu()
        {
            ModalPanelDetails details;

            details = new ModalPanelDetails()
            {
                question = "Kembali ke menu utama?",
                iconImage = ModalWindowIcon.QuestionIcon,
                button1Details = new EventButtonDetails()
                {
                    buttonTitle = "Ya",
                    action = () =>
                    {
                        SceneLoader.LoadSceneStatic(SceneName.menu);

                    }
                },
                button2Details = new EventButtonDetails()
                {
                    buttonTitle = "Tidak",
                    action = () =>
                    {
                        return;
                    }
                }
            };

            ModalPanel.Instance().Choice(details);
        }

        /// <summary>
        /// The object is activated before the tween starts so the fade runs on a visible image. The
        /// tween starts from whatever colour the image already has.
        /// </summary>
        public void ShowBlackOverlay()
        {
            blackOverlay.gameObject.SetActive(true);
            blackOverlay.DOColor(new Color(0f, 0f, 0f, 0.2f), 0.25f);
        }

        public void HideBlackOverlay()
        {
            StartCoroutine(HidingBlackOverlay());
        }

        /// <summary>
        /// Runs as a coroutine so the object can be switched off only after the fade ends.
        /// </summary>
        private IEnumerator HidingBlackOverlay()
        {
            blackOverlay.DOColor(new Color(0f, 0f, 0f, 0f), 0.25f);
            // Waits the same 0.25 seconds as the tween, measured in unscaled real time, before
            // deactivating the overlay.
            yield return new WaitForSecondsRealtime(0.25f);
            blackOverlay.gameObject.SetActive(false);
        }
    }
}
