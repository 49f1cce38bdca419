/*
 * The pop-up that holds the notification, player pick and Mr. White panels. Hidden at start.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class PopUpPanel : MonoBehaviour
    {
        public PopUpPanelNotification popUpPanelNotification;
        public PopUpPanelPlayerPick popUpPanelPlayerPick;
        public PopUpPanelMrWhite popUpPanelMrWhite;

        private void Awake()
        {
            Hide();
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
