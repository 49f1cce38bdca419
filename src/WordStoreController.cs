/*
 * Entry point of the word store scene. On Start it picks the canvas state from the current unlock
 * status. After an ad reward it records the unlock and switches the canvas to the extra state.
 * Instance is found lazily in the scene and logs an error if missing.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class WordStoreController : MonoBehaviour
    {
        private static WordStoreController wordStoreController;

        public static WordStoreController Instance
        {
            get
            {
                if (!wordStoreController)
                {
                    wordStoreController = FindObjectOfType(typeof(WordStoreController)) as WordStoreController;

                    if (!wordStoreController)
                    {
                        Debug.LogError("There is no WordStoreController in the scene");
                    }
                }

                return wordStoreController;
            }
        }

        public CanvasWordStore canvasWordStore;

        private void Start()
        {
            if (WordManagement.IsAllWordUnlocked()) {
                canvasWordStore.OnExtraWord();
            }
            else {
                canvasWordStore.OnBasicWord();
            }
        }

        /// <summary>
        /// Deletes only the unlock flag and leaves the saved times, which is enough because
        /// IsAllWordUnlocked then reads the default 0.
        /// </summary>
        [ContextMenu("Delete player purchase")]
        public void ResetPlayerPurchase()
        {
            PlayerPrefs.DeleteKey(WordManagement.allWordUnlockedKey);
        }

        public void UnlockAllWord() {
            WordManagement.UnlockAllWord();
            // The unlock is saved before the canvas switches, so the headline timer reads the new
            // lock time.
            Instance.canvasWordStore.OnExtraWord();
        }
    }
}
