/*
 * A banner that hides itself on Awake and reappears on each Show call, which sets both texts; the
 * one-argument Show leaves the title empty.
 */
using TMPro;
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class TopNotification : MonoBehaviour
    {
        public TextMeshProUGUI titleTxt;
        public TextMeshProUGUI notificationTxt;

        private void Awake()
        {
            Hide();
        }

        public void Show(string title, string text)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            notificationTxt.text = text;
        }

        public void Show(string text)
        {
            Show(string.Empty, text);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
