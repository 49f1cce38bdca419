/*
 * Shows a device camera feed on this object's renderer and saves square snapshots as PNG files.
 * Start creates the SnapPicture folder under persistentDataPath, keeps the name of the last
 * front-facing device found, and binds a new camera texture requested at 1280x720 to the material.
 * If no front camera exists, the name stays empty, which makes Unity use its default device.
 * OpenCamera and CloseCamera start and stop the feed, and TakeSnapshot copies the current frame,
 * so the feed should be playing when it is called.
 */
using UnityEngine;
using PelsaDex.Extensions;
using System.IO;

namespace PelsaDex.UndercoverID
{
    public class WebCamTextureController : MonoBehaviour
    {
        private WebCamTexture mCamera;
        private string _SavePath;
        /// <summary>
        /// Appended to each file name so shots taken within the same second still get distinct
        /// names.
        /// </summary>
        private int _CaptureCounter = 0;

        // Use this for initialization
        void Start()
        {
            _SavePath = Application.persistentDataPath + "/SnapPicture/";
            if (!Directory.Exists(Application.persistentDataPath + "/SnapPicture"))
                Directory.CreateDirectory(Application.persistentDataPath + "/SnapPicture");

            string camName = string.Empty;
            WebCamDevice[] devices = WebCamTexture.devices;
            // Does not stop at the first match, so with several front-facing cameras the last one
            // listed wins.
            foreach (var device in devices)
            {
                if (device.isFrontFacing)
                {
                    camName = device.name;
                }

            }
            mCamera = new WebCamTexture(camName, 1280, 720);

            GetComponent<Renderer>().material.mainTexture = mCamera;
        }

        public void OpenCamera()
        {
            mCamera.Play();
        }

        public void CloseCamera()
        {
            mCamera.Stop();
        }

        public string TakeSnapshot()
        {

            // Copies the current camera frame into a new texture sized to the feed's current width
            // and height.
            Texture2D snap = new Texture2D(mCamera.width, mCamera.height);
            snap.SetPixels(mCamera.GetPixels());
            snap.Apply();

            // Resamples and crops to 500x500, then rotates counterclockwise. Each intermediate
            // texture is destroyed once the next exists, because runtime-created textures are not
            // freed by garbage collection.
            var snap2 = snap.ResampleAndCrop(500, 500);
            Destroy(snap);
            
            var resampled = snap2;
            snap2 = snap2.RotateTexture(TextureTools.RotationDirection.CCW);
            Destroy(resampled);


            // Builds a file name from local time. The slash and colon characters the date string
            // may contain are invalid in file names, so both are replaced with dashes.
            System.DateTime dt = System.DateTime.Now;
            string dtString = dt.ToString();
            dtString = dtString.Replace('/', '-');
            dtString = dtString.Replace(':', '-');

            string fileName = "Capt_" + dtString + "_" + _CaptureCounter.ToString();
            string filePath = _SavePath + fileName + ".png";

            System.IO.File.WriteAllBytes(filePath, snap2.EncodeToPNG());
            Destroy(snap2);

            Debug.Log("File saved in: " + filePath);

            _CaptureCounter++;

            // Returns the full path of the saved PNG so the caller can load it again.
            return filePath;
        }
    }
}
