/*
 * Runs the main menu. A camera Animator bool slides the view between the main window and a
 * right-hand window, and currentPosition records which one is showing so that Escape knows what to
 * do. On the main window, Escape opens a yes/no modal whose "Ya" button quits through SceneLoader.
 * On the right window, Escape slides the view back. The other buttons pass a SceneName constant to
 * SceneLoader, and a lazily found static Instance lets other scripts reach the menu.
 */
using UnityEngine;
using UnityEngine.Events;
using PelsaDex.MivaFen.ModalWindow;

namespace PelsaDex.UndercoverID
{
    /// <summary>
    /// Scene names that the menu and the word store pass to SceneLoader.LoadSceneStatic.
    /// </summary>
    public class SceneName
    {
        public const string menu = "Menu";
        public const string tutorial = "Tutorial";
        public const string game = "Game";
        public const string wordStore = "Word Store";
    }

    public class MenuController : MonoBehaviour
    {
        private static MenuController menuController;

        public enum WindowPosition
        {
            mainWindow = 0,
            rightWindow = 1,
        }

        public Animator cameraAnim;
        /// <summary>
        /// The hash is computed once so SetBool skips a string lookup on each call; it must match
        /// the bool parameter's name in the camera Animator.
        /// </summary>
        private int rightWindowAnimHash = Animator.StringToHash("RightWindowAnim");
        /// <summary>
        /// Starts at mainWindow (0), so the first Escape asks to quit; only GoToRightWindow and
        /// BackToMainWindow change it.
        /// </summary>
        private WindowPosition currentPosition;
        public static MenuController Instance
        {
            get
            {
                // Unity's bool test is false for a destroyed object as well as for null, so a
                // stale reference triggers a new scene search; if none is found, it logs an error
                // and returns null.
                if (!menuController)
                {
                    menuController = FindObjectOfType(typeof(MenuController)) as MenuController;

                    if (!menuController)
                    {
                        Debug.LogError("You need MenuController script in this scene");
                    }
                }

                return menuController;
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (currentPosition == WindowPosition.mainWindow) {
                    ModalPanelDetails modalPanelDetails = new ModalPanelDetails()
                    {
                        question = "Mau keluar aplikasi?",
                        iconImage = ModalWindowIcon.ExitIcon
                    };

                    modalPanelDetails.button1Details = new EventButtonDetails()
                    {
                        buttonTitle = "Ya",
                        action = SceneLoader.ExitApplicationStatic
                    };

                    modalPanelDetails.button2Details = new EventButtonDetails()
                    {
                        buttonTitle = "Tidak",
                        action = delegate
                        {
                            // A no-op action, so choosing "Tidak" leaves the app running.
                            return;
                        }
                    };

                    ModalPanel.Instance().Choice(modalPanelDetails);
                }
                else if (currentPosition == WindowPosition.rightWindow)
                {
                    BackToMainWindow();
                }
            }
        }

        private static UnityAction exitAction;
        private static UnityAction cancelAction;

        public void GoToRightWindow()
        {
            // The view and currentPosition change in the same call, so the Escape handling always
            // matches the window on screen.
            cameraAnim.SetBool(rightWindowAnimHash, true);
            currentPosition = WindowPosition.rightWindow;
        }

        public void BackToMainWindow()
        {
            cameraAnim.SetBool(rightWindowAnimHash, false);
            currentPosition = WindowPosition.mainWindow;
        }

        public void GoToWordStore() {
            SceneLoader.LoadSceneStatic(SceneName.wordStore);
        }

        public void GoToTutorial()
        {
            SceneLoader.LoadSceneStatic(SceneName.tutorial);
        }

        public void GoToGame()
        {
            SceneLoader.LoadSceneStatic(SceneName.game);
        }
    }
}
