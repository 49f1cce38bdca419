/*
 * The setup screen where the player chooses the match size and role split. Moving the slider
 * recomputes a default split, while the undercover buttons and the Mr White toggle move one player
 * at a time between a role and the civilians, so the total stays fixed. Every handler ends in
 * UpdateGUI, which rewrites the labels, syncs the toggle and hides a button whose next step would
 * pass a limit. Starting packs the counts into a NumberOfPlayers, hands it to GameManager and
 * switches to the game.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace PelsaDex.UndercoverID
{
    public class PanelGameSetting : MonoBehaviour
    {
        [Header("Total Player")]
        public TextMeshProUGUI totalPlayerTxt;
        public Slider totalPlayerSlider;
        protected int totalPlayer;

        [Header("Civilian")]
        public TextMeshProUGUI civilianTxt;
        protected int civilianCount;

        [Header("Undercover")]
        public TextMeshProUGUI undercoverTxt;
        public Button undercoverMinusBtn;
        public Button undercoverPlusBtn;
        protected int undercoverCount;
        /// <summary>
        /// The undercover count is kept between these two bounds. The minimum stays 1, and the
        /// maximum is recomputed whenever the total changes.
        /// </summary>
        private int undercoverMinCount;
        private int undercoverMaxCount;

        [Header("Mr White")]
        public TextMeshProUGUI mrWhiteTxt;
        public Toggle mrWhiteTgl;
        protected int mrWhiteCount;

        void Start()
        {

            InitialPlayerValue();

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Restores the four-player default, which matches the defaults of NumberOfPlayers.
        /// </summary>
        public void InitialPlayerValue()
        {
            totalPlayerSlider.value = 4;
            totalPlayer = 4;
            civilianCount = 3;
            undercoverCount = 1;
            undercoverMinCount = 1;
            undercoverMaxCount = 1;
            mrWhiteCount = 0;
            UpdateGUI();
        }

        public void OnTotalPlayerValueChanged()
        {
            totalPlayer = (int)totalPlayerSlider.value;

            // Keeps undercovers below half the table. For example, 7 players gives floor(3.5) - 1
            // = 2, and 4 players gives 1.
            undercoverMaxCount = Mathf.FloorToInt(totalPlayer / 2f) - 1;

            // Six or more players automatically add one Mr White, replacing any toggle choice made
            // before.
            if (totalPlayer >= 6)
            {
                mrWhiteCount = 1;
            }
            else
            {
                mrWhiteCount = 0;
            }

            // The default is one undercover per four players, raised to the minimum of 1. For
            // example, 9 players gives 2 undercover, 1 Mr White and 6 civilians.
            undercoverCount = Mathf.FloorToInt(totalPlayer / 4f);
            if (undercoverCount < undercoverMinCount)
                undercoverCount = undercoverMinCount;

            // Civilians take whatever remains, so the three counts always add up to the total.
            civilianCount = totalPlayer - mrWhiteCount - undercoverCount;

            UpdateGUI();
        }

        /// <summary>
        /// Moves one player from undercover to civilian, so the total stays the same.
        /// </summary>
        public void OnUndercoverMinusButtonClicked()
        {
            if (undercoverCount - 1 < undercoverMinCount)
            {
                return;
            }

            undercoverCount--;
            civilianCount++;
            UpdateGUI();
        }

        /// <summary>
        /// Moves one player from civilian to undercover, but refuses to pass the size-based
        /// maximum.
        /// </summary>
        public void OnUndercoverPlusButtonClicked()
        {
            if (undercoverCount + 1 > undercoverMaxCount)
            {
                return;
            }

            undercoverCount++;
            civilianCount--;
            UpdateGUI();
        }

        /// <summary>
        /// The count guards make this idempotent: UpdateGUI sets isOn itself, and changing isOn on
        /// a Toggle raises its value-changed event again, which must not trade another civilian.
        /// </summary>
        public void OnMrWhiteToggleChanged()
        {
            if (mrWhiteTgl.isOn && mrWhiteCount == 0)
            {
                mrWhiteCount = 1;
                civilianCount--;
            }

            else if (!mrWhiteTgl.isOn && mrWhiteCount == 1)
            {
                mrWhiteCount = 0;
                civilianCount++;
            }

            UpdateGUI();
        }

        public void UpdateGUI()
        {
            totalPlayerTxt.text = string.Empty + totalPlayer;
            civilianTxt.text = string.Empty + civilianCount + " Warga Sipil";
            undercoverTxt.text = string.Empty + undercoverCount + " Agen Rahasia";
            mrWhiteTxt.text = string.Empty + mrWhiteCount + " Tn. Misterius";

            if (mrWhiteCount == 0)
            {
                mrWhiteTgl.isOn = false;
            }
            else
            {
                mrWhiteTgl.isOn = true;
            }

            // Each button hides exactly when the count sits on its bound, since the next step
            // would be refused anyway.
            if (undercoverCount == undercoverMinCount)
            {
                undercoverMinusBtn.gameObject.SetActive(false);
            }
            else
            {
                undercoverMinusBtn.gameObject.SetActive(true);
            }

            if (undercoverCount == undercoverMaxCount)
            {
                undercoverPlusBtn.gameObject.SetActive(false);
            }
            else
            {
                undercoverPlusBtn.gameObject.SetActive(true);
            }
        }

        public void OnStartButtonClicked()
        {
            // The current counts become the composition that GameController later reads through
            // GameManager.
            NumberOfPlayers playerComposition = new NumberOfPlayers(totalPlayer, civilianCount, undercoverCount, mrWhiteCount);

            GameManager.Instance.SetNumberOfPlayers(playerComposition);
            MenuController.Instance.GoToGame();
        }
    }
}
