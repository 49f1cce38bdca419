/*
 * Drives the word store canvas by switching the ad panel and the headline between the basic and
 * extra states. A click on the ad panel becomes a rewarded-video request, and the ad-finished
 * event unlocks all words through WordStoreController, while a skipped or failed ad returns to
 * the basic state. Handlers are added in OnEnable and removed
 * in OnDisable, so the static AdsManager event does not keep calling a disabled or destroyed
 * canvas.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class CanvasWordStore : MonoBehaviour
    {
        [SerializeField]
        private ItemPanel watchAdsForAllWordPanel;
        [SerializeField]
        private Headline headline;

        private void OnEnable()
        {
            watchAdsForAllWordPanel.OnClicked += WatchAdsClicked;
            AdsManager.OnRewardedVideoAdsFinished += AdsWatched;
            AdsManager.OnRewardedVideoAdsSkipped += OnBasicWord;
            AdsManager.OnRewardedVideoAdsFailed += OnBasicWord;
        }

        private void OnDisable()
        {
            watchAdsForAllWordPanel.OnClicked -= WatchAdsClicked;
            AdsManager.OnRewardedVideoAdsFinished -= AdsWatched;
            AdsManager.OnRewardedVideoAdsSkipped -= OnBasicWord;
            AdsManager.OnRewardedVideoAdsFailed -= OnBasicWord;
        }

        public void OnBasicWord() {
            watchAdsForAllWordPanel.EnableItem();
            headline.ShowBasicHeadline();
        }

        public void OnExtraWord() {
            watchAdsForAllWordPanel.DisableItem();
            headline.ShowExtraHeadline();
        }

        private void WatchAdsClicked()
        {
            // The button is disabled before the ad starts, so repeated clicks cannot request
            // another video; a skipped or failed ad brings it back through OnBasicWord.
            watchAdsForAllWordPanel.DisableItem();
            AdsManager.Instance.ShowRewardedVideo();
        }

        private void AdsWatched()
        {
            WordStoreController.Instance.UnlockAllWord();
        }

        public void Close()
        {
            SceneLoader.LoadSceneStatic(SceneName.menu);
        }
    }
}
