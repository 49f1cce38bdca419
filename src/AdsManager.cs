/*
 * Shows a rewarded video through the ad service and raises one static event for its result.
 */
using UnityEngine.Advertisements;

namespace PelsaDex.UndercoverID
{
    public class AdsManager
    {
        /// <summary>
        /// Each of the three static events below takes handlers of this type.
        /// </summary>
        public delegate void AdsAction();
        public static event AdsAction OnRewardedVideoAdsFinished;
        public static event AdsAction OnRewardedVideoAdsSkipped;
        public static event AdsAction OnRewardedVideoAdsFailed;

        private const string rewardedVideoPlacementId = "rewardedVideo";

        private static AdsManager adsManager;

        public static AdsManager Instance
        {
            get
            {
                // Created on first use; later calls return that same object.
                if (adsManager == null)
                {
                    adsManager = new AdsManager();
                }

                return adsManager;
            }
        }

        public void ShowRewardedVideo()
        {
            ShowOptions options = new ShowOptions();
            // The ad service calls this back with the result once the video ends.
            options.resultCallback = HandleShowResult;
            Advertisement.Show(rewardedVideoPlacementId, options);
        }

        private void HandleShowResult(ShowResult result)
        {
            // Finished and Skipped each pick their own event; any other result, such as Failed,
            // raises the Failed event.
            AdsAction handler = result == ShowResult.Finished ? OnRewardedVideoAdsFinished
                : result == ShowResult.Skipped ? OnRewardedVideoAdsSkipped : OnRewardedVideoAdsFailed;

            // An event with no subscribers is null, so it is raised only when at least one handler
            // is attached.
            if (handler != null)
            {
                handler();
            }
        }
    }
}
