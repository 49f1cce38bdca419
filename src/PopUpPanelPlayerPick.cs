/*
 * Shown when a player picks a card. A new player enters a name, with a photo if wanted, before
 * the secret word shows; a named player sees the word straight away.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PelsaDex.UndercoverID
{
    public class PopUpPanelPlayerPick : MonoBehaviour
    {
        public TextMeshProUGUI titleTxt;
        public TMP_InputField nameInput;
        public Image playerPictureImg;
        public TextMeshProUGUI secretWordTxt;
        public WebCamTextureController webCamTextureController;

        private Sprite playerPicture;

        public string CardSecretWord { get; set; }

        public void PlayerEnterName()
        {
            gameObject.SetActive(true);
            titleTxt.text = "Masukkan nama Anda";
            nameInput.text = string.Empty;
            nameInput.gameObject.SetActive(true);
            secretWordTxt.gameObject.SetActive(false);
            playerPicture = null;
            playerPictureImg.sprite = null;

            webCamTextureController.OpenCamera();
        }

        public void TakePhotoButtonClicked()
        {
            string filePath = webCamTextureController.TakeSnapshot();

            Texture2D picture = new Texture2D(2, 2);
            picture.LoadImage(File.ReadAllBytes(filePath));
            playerPicture = Sprite.Create(picture, new Rect(0, 0, picture.width, picture.height), new Vector2(0.5f, 0.5f));
            playerPictureImg.sprite = playerPicture;
        }

        public void SubmitNameButtonClicked()
        {
            // Refuses an empty name too: a player who has not entered one yet holds it.
            if (GameController.Instance.GetPlayerWithName(nameInput.text) != null)
            {
                titleTxt.text = "Nama kosong atau sudah dipakai";
                return;
            }

            GameController.Instance.SetPlayerName(nameInput.text, playerPicture);
            webCamTextureController.CloseCamera();
            ShowSecretWord();
        }

        public void ShowSecretWord()
        {
            gameObject.SetActive(true);
            titleTxt.text = "Kata rahasia Anda";
            nameInput.gameObject.SetActive(false);
            secretWordTxt.gameObject.SetActive(true);
            secretWordTxt.text = CardSecretWord;
        }

        public void DoneButtonClicked()
        {
            GameController.Instance.PlayerFinishedPick();
        }
    }
}
