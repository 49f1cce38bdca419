/*
 * One card on the table. A tap passes its index and tap count to GameController. A picked card
 * can't be picked again, and an eliminated (inactive) card takes no tap.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelsaDex.UndercoverID
{
    public class PlayerThumbnailFrame : MonoBehaviour, IPointerClickHandler
    {
        public Image playerIcon;
        public TextMeshProUGUI playerName;
        public bool isPicked;

        private bool isInactive;

        public void ResetFrame()
        {
            isPicked = false;
            isInactive = false;
            playerIcon.sprite = null;
            playerIcon.color = Color.white;
            playerName.text = string.Empty;
        }

        public void SetCardInactive()
        {
            isInactive = true;
            playerIcon.color = Color.gray;
            playerName.text += " (tersingkir)";
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isInactive || (isPicked && GameController.Instance.GameState == GameState.chosingCard))
            {
                return;
            }

            GameController.Instance.CardClicked(transform.GetSiblingIndex(), eventData.clickCount);
        }
    }
}
