/*
 * Replacement for the maker's modal window library (PelsaDex.MivaFen.ModalWindow), written for
 * this project from its callers: a yes/no panel with a question, an icon and two titled buttons.
 * Pressing a button hides the panel and runs its action. The icons are blank placeholders.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PelsaDex.MivaFen.ModalWindow
{
    public enum ModalWindowIcon { QuestionIcon, ExitIcon }

    public class EventButtonDetails
    {
        public string buttonTitle;
        public UnityAction action;
    }

    public class ModalPanelDetails
    {
        public string question;
        public ModalWindowIcon iconImage;
        public EventButtonDetails button1Details;
        public EventButtonDetails button2Details;
    }

    public class ModalPanel : MonoBehaviour
    {
        private static ModalPanel modalPanel;

        public TextMeshProUGUI question;
        public Image iconImage;
        public Button button1;
        public TextMeshProUGUI button1Text;
        public Button button2;
        public TextMeshProUGUI button2Text;

        private readonly Sprite[] icons = { new Sprite(), new Sprite() };

        // Found while the panel is still active in the freshly loaded scene; it then hides itself.
        public static ModalPanel Instance()
        {
            if (!modalPanel)
            {
                modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
            }

            return modalPanel;
        }

        private void Awake()
        {
            Instance();
            gameObject.SetActive(false);
        }

        public void Choice(ModalPanelDetails details)
        {
            question.text = details.question;
            iconImage.sprite = icons[(int)details.iconImage];
            SetUpButton(button1, button1Text, details.button1Details);
            SetUpButton(button2, button2Text, details.button2Details);
            gameObject.SetActive(true);
        }

        private void SetUpButton(Button button, TextMeshProUGUI title, EventButtonDetails buttonDetails)
        {
            title.text = buttonDetails.buttonTitle;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(ClosePanel);
            button.onClick.AddListener(buttonDetails.action);
        }

        private void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
