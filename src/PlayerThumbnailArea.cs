/*
 * The deck on the game table: child i of playerThumbnails is the frame of card i. Frames are
 * copied from the thumbnailFrame template as the deck needs them.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class PlayerThumbnailArea : MonoBehaviour
    {
        public GameObject playerThumbnails;
        public PlayerThumbnailFrame thumbnailFrame;

        public void SetDeck()
        {
            int totalPlayer = GameManager.Instance.GetNumberOfPlayers().totalPlayer;
            thumbnailFrame.gameObject.SetActive(false);

            while (playerThumbnails.transform.childCount < totalPlayer)
            {
                Instantiate(thumbnailFrame, playerThumbnails.transform);
            }

            for (int i = 0; i < playerThumbnails.transform.childCount; i++)
            {
                PlayerThumbnailFrame frame = playerThumbnails.transform.GetChild(i).GetComponent<PlayerThumbnailFrame>();
                frame.gameObject.SetActive(i < totalPlayer);
                frame.ResetFrame();
            }
        }
    }
}
