/*
 * Shows a notification with a title, text and optional picture, and hands closing on to
 * GameController. The shorter overloads fill in a null picture or an empty title.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PelsaDex.UndercoverID
{
    public class PopUpPanelNotification : MonoBehaviour
    {
        public TextMeshProUGUI titleTxt;
        public TextMeshProUGUI notificationTxt;
        public Image pictureImg;

        public void SetNotification(string title, string text, Sprite picture)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            notificationTxt.text = text;
            pictureImg.sprite = picture;
            // Set on every call, so a picture from an earlier notification is hidden again when
            // the new one has none.
            pictureImg.gameObject.SetActive(picture != null);
        }

        public void SetNotification(string title, string text)
        {
            SetNotification(title, text, null);
        }

        public void SetNotification(string text, Sprite picture)
        {
            SetNotification(string.Empty, text, picture);
        }

        public void CloseButtonClicked()
        {
            GameController.Instance.PlayerNotificationClose();
        }
    }
}
