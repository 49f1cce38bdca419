/*
 * A store item panel that re-raises its button's click as the OnClicked event and toggles whether
 * the button can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace PelsaDex.UndercoverID
{
    public class ItemPanel : MonoBehaviour
    {
        public delegate void ClickAction();
        public event ClickAction OnClicked;

        public Button itemButton;
        public TextMeshProUGUI itemButtonTxt;
        public TextMeshProUGUI itemDescriptionTxt;

        public void OnButtonClicked()
        {
            // An event with no subscribers is null, so invoking it without this check would throw.
            if (OnClicked != null)
            {
                OnClicked();
            }
        }

        public void EnableItem()
        {
            itemButton.interactable = true;
        }

        public void DisableItem()
        {
            itemButton.interactable = false;
        }
    }
}
