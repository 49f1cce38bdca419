/*
 * Xunit tests that play the game through the host's text commands, with no Unity present. Each
 * test builds a scene with Host.Start, sends commands through Host.Execute, and checks the
 * returned text and the static game objects such as GameController.Instance, GameManager.Instance
 * and WordManagement. The engine, the singletons, the data folder and the ad answer are all static
 * and shared, so the assembly turns off parallel runs. HostTest's constructor resets that shared
 * state before each test, so earlier tests do not leak into later ones. The helpers send fixed
 * sequences of commands, such as naming every player or eliminating a player of a given role.
 */
using System;
using System.IO;
using System.Linq;
using PelsaDex.UndercoverID;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelsaDex.UndercoverID.Tests
{
    /// <summary>Each test plays through the example's host, with its own data folder.</summary>
    public abstract class HostTest
    {
        /// <summary>
        /// A new temporary folder for each test gives PlayerPrefs an empty store, because the stub
        /// rereads its file whenever the path changes. Engine.quit is static and would stay true
        /// after a quitting test. A Failed ad answer keeps a test from unlocking the words unless
        /// it sets another answer itself.
        /// </summary>
        protected HostTest()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
            Engine.quit = false;
            Advertisement.answer = ShowResult.Failed;
        }

        /// <summary>
        /// The returned string is the text that the assertions search for labels and messages; the
        /// tests call it the screen.
        /// </summary>
        protected static string Run(string command) => Host.Execute(command);

        /// <summary>
        /// Goes through FindObjectOfType, so only components on objects active in the hierarchy
        /// count, and the cast gives null when there is no match.
        /// </summary>
        protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

        protected static GameController Game => GameController.Instance;

        /// <summary>
        /// The four counts are total, civilians, undercovers and Mr White, for example (4, 3, 1,
        /// 0). The composition is stored on GameManager before the game scene is started, and the
        /// text of the first screen is returned.
        /// </summary>
        protected static string StartGame(int total, int civilian, int undercover, int mrWhite)
        {
            GameManager.Instance.SetNumberOfPlayers(new NumberOfPlayers(total, civilian, undercover, mrWhite));
            return Host.Start(SceneName.game);
        }

        /// <summary>Player i picks card i, then the round 1 notification is closed.</summary>
        protected static void PickAll(params string[] names)
        {
            // A click count of 1 is a single tap, which opens the pick panel. Naming and Done then
            // hand the turn to the next player, so names[i] ends up on card i.
            for (int i = 0; i < names.Length; i++)
            {
                Run("PlayerThumbnailFrame#" + i + ".OnPointerClick 1");
                Run("PopUpPanelPlayerPick.nameInput.text " + names[i]);
                Run("PopUpPanelPlayerPick.SubmitNameButtonClicked");
                Run("PopUpPanelPlayerPick.DoneButtonClicked");
            }
            // After the last pick, round 1 opens with a notification, which has to be closed
            // before any elimination.
            Run("PopUpPanelNotification.CloseButtonClicked");
        }

        /// <summary>Double taps the card of a playing player with that role (card i is player i's).</summary>
        protected static string Eliminate(PlayerRole role)
        {
            // Takes the first player who is still playing with that role. The index doubles as the
            // card index only because PickAll gives card i to player i. The click count of 2 is
            // the double tap that eliminates.
            int index = Array.FindIndex(Game.PlayerArray, p => p.Status == PlayerStatus.playing && p.PlayerCard.PlayerRole == role);
            return Run("PlayerThumbnailFrame#" + index + ".OnPointerClick 2");
        }
    }

    public class MenuTests : HostTest
    {
        [Fact]
        public void SlidesAndAsksBeforeQuitting()
        {
            // The camera animator is read once, because the same component stays in place while
            // the menu scene is live.
            Host.Start(SceneName.menu);
            Animator camera = Find<MenuController>().cameraAnim;

            Run("MenuController.GoToRightWindow");
            Assert.True(camera.GetBool("RightWindowAnim"));
            // The first Escape only slides back from the right window: the animator bool turns
            // false and no quit question appears.
            string screen = Run("key Escape");
            Assert.False(camera.GetBool("RightWindowAnim"));
            Assert.DoesNotContain("Mau keluar aplikasi?", screen);

            // A second Escape, from the main window, asks before quitting. button2 declines and
            // leaves Engine.quit false, while button1 sets it through Application.Quit.
            Assert.Contains("question: Mau keluar aplikasi?", Run("key Escape"));
            Assert.DoesNotContain("Mau keluar", Run("ModalPanel.button2.onClick.Invoke"));
            Assert.False(Engine.quit);

            Run("key Escape");
            Run("ModalPanel.button1.onClick.Invoke");
            Assert.True(Engine.quit);
        }

        [Fact]
        public void ButtonsOpenTheirScenes()
        {
            // Each pair is a MenuController method and the display name of the scene it should
            // load.
            foreach (var button in new[] { ("GoToGame", "Game"), ("GoToWordStore", "Word Store"), ("GoToTutorial", "Tutorial") })
            {
                // The menu is rebuilt on each pass, because the previous button has already left
                // it.
                Host.Start(SceneName.menu);
                Run("MenuController." + button.Item1);
                Assert.Equal(button.Item2, SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void SetupKeepsUndercoverWithinBoundsAndStoresTheComposition()
        {
            // A fresh menu shows 3 civilians, 1 undercover and no Mr White.
            AssertRoles(Host.Start(SceneName.menu), 3, 1, 0);
            // Setting the slider value does not run the handler, so the test calls it next; with 6
            // players the split becomes 4/1/1.
            Run("PanelGameSetting.totalPlayerSlider.value 6");
            AssertRoles(Run("PanelGameSetting.OnTotalPlayerValueChanged"), 4, 1, 1);

            // Two plus clicks end at 3/2/1, so the second click is held at the upper bound. Two
            // minus clicks then end at 4/1/1, held at one undercover. Each undercover is taken
            // from or given back to the civilians.
            Run("PanelGameSetting.OnUndercoverPlusButtonClicked");
            AssertRoles(Run("PanelGameSetting.OnUndercoverPlusButtonClicked"), 3, 2, 1);
            Run("PanelGameSetting.OnUndercoverMinusButtonClicked");
            AssertRoles(Run("PanelGameSetting.OnUndercoverMinusButtonClicked"), 4, 1, 1);

            // Turning Mr White off gives his slot to the civilians: 4/1/1 becomes 5/1/0.
            Run("PanelGameSetting.mrWhiteTgl.isOn False");
            AssertRoles(Run("PanelGameSetting.OnMrWhiteToggleChanged"), 5, 1, 0);

            Run("PanelGameSetting.OnStartButtonClicked");
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            // Start stores exactly the composition on screen, (6, 5, 1, 0), before the game scene
            // opens.
            NumberOfPlayers stored = GameManager.Instance.GetNumberOfPlayers();
            Assert.Equal((6, 5, 1, 0), (stored.totalPlayer, stored.civilianCount, stored.undercoverCount, stored.mrWhiteCount));
        }

        private static void AssertRoles(string screen, int civilian, int undercover, int mrWhite)
        {
            Assert.Contains("civilianTxt: " + civilian + " Warga Sipil", screen);
            Assert.Contains("undercoverTxt: " + undercover + " Agen Rahasia", screen);
            Assert.Contains("mrWhiteTxt: " + mrWhite + " Tn. Misterius", screen);
        }
    }

    public class GameTests : HostTest
    {
        [Fact]
        public void DealGivesTheCompositionAndAMatchedPairOfWords()
        {
            // Six players split 4/1/1, so all three roles are present.
            StartGame(6, 4, 1, 1);
            PickAll("Ani", "Budi", "Citra", "Dedi", "Eka", "Fajar");

            Card[] cards = Game.PlayerArray.Select(p => p.PlayerCard).ToArray();
            Word civilian = Game.CurrentGameData.CivilianWord, undercover = Game.CurrentGameData.UndercoverWord;
            // Every civilian card carries the civilian word and the one undercover card carries
            // the other word. Mr White's card text names his role instead of a word.
            Assert.Equal(4, cards.Count(c => c.PlayerRole == PlayerRole.civilian && c.SecretWord == civilian.Text));
            Assert.Equal(1, cards.Count(c => c.PlayerRole == PlayerRole.undercover && c.SecretWord == undercover.Text));
            Assert.Contains("Tn. Misterius", cards.Single(c => c.PlayerRole == PlayerRole.mrWhite).SecretWord);
            // Both words come from one pair, sharing Matchingwordid but with different ids.
            Assert.Equal(civilian.Matchingwordid, undercover.Matchingwordid);
            Assert.NotEqual(civilian.Id, undercover.Id);
        }

        [Fact]
        public void EachPlayerPicksAndNamesAreChecked()
        {
            Assert.Contains("titleTxt: Pemain 1", StartGame(4, 3, 1, 0));
            // Player 1 may take any card, here card 2, and an empty name is refused.
            Assert.Contains("titleTxt: Masukkan nama Anda", Run("PlayerThumbnailFrame#2.OnPointerClick 1"));
            Assert.Contains("Nama kosong atau sudah dipakai", Run("PopUpPanelPlayerPick.SubmitNameButtonClicked"));
            Run("PopUpPanelPlayerPick.nameInput.text Ani");
            Assert.Contains("secretWordTxt: ", Run("PopUpPanelPlayerPick.SubmitNameButtonClicked"));
            string screen = Run("PopUpPanelPlayerPick.DoneButtonClicked");
            // Done puts the name on frame 2 and moves the title on to player 2.
            Assert.Contains("thumbnailFrame#2/playerName: Ani", screen);
            Assert.Contains("titleTxt: Pemain 2", screen);

            // A card that is already taken does not open the pick panel again.
            Assert.DoesNotContain("popUpPanelPlayerPick", Run("PlayerThumbnailFrame#2.OnPointerClick 1"));
            Run("PlayerThumbnailFrame#0.OnPointerClick 1");
            // "ANI" is refused after "Ani", so names are compared without regard to case.
            Run("PopUpPanelPlayerPick.nameInput.text ANI");
            Assert.Contains("Nama kosong atau sudah dipakai", Run("PopUpPanelPlayerPick.SubmitNameButtonClicked"));
            Run("PopUpPanelPlayerPick.nameInput.text Budi");
            Run("PopUpPanelPlayerPick.SubmitNameButtonClicked");
            Run("PopUpPanelPlayerPick.DoneButtonClicked");
            // With i = 1 and then i = 3, the loop takes the last two free cards, so four players
            // are named.
            for (int i = 1; i <= 3; i += 2)
            {
                Run("PlayerThumbnailFrame#" + i + ".OnPointerClick 1");
                Run("PopUpPanelPlayerPick.nameInput.text P" + i);
                Run("PopUpPanelPlayerPick.SubmitNameButtonClicked");
                screen = Run("PopUpPanelPlayerPick.DoneButtonClicked");
            }

            // Once every card is picked, round 1 begins and waits for an elimination. The player
            // who starts is never Mr White.
            Assert.Contains("Ronde 1", screen);
            Assert.Equal(GameState.waitToEliminate, Game.GameState);
            Assert.NotEqual(PlayerRole.mrWhite, Game.CurrentGameData.StartingPlayer.PlayerCard.PlayerRole);
        }

        [Fact]
        public void SnapshotBecomesThePlayersPicture()
        {
            StartGame(4, 3, 1, 0);
            Run("PlayerThumbnailFrame#0.OnPointerClick 1");
            Run("PopUpPanelPlayerPick.TakePhotoButtonClicked");
            Run("PopUpPanelPlayerPick.nameInput.text Ani");
            Run("PopUpPanelPlayerPick.SubmitNameButtonClicked");
            Run("PopUpPanelPlayerPick.DoneButtonClicked");

            // The snapshot is saved as exactly one PNG under SnapPicture. Loading it into a 2×2
            // texture resizes that texture, so the test reads the real size of 500×500.
            string file = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "SnapPicture"), "*.png").Single();
            var saved = new Texture2D(2, 2);
            saved.LoadImage(File.ReadAllBytes(file));
            Assert.Equal((500, 500), (saved.width, saved.height));
            Sprite picture = Game.PlayerArray[0].PlayerPicture;
            Assert.Equal((500, 500), (picture.texture.width, picture.texture.height));
            // The player's picture and the thumbnail icon are the same sprite object, not two
            // copies.
            Assert.Same(picture, Find<PlayerThumbnailFrame>().playerIcon.sprite);
        }

        [Fact]
        public void EliminationGoesOnWithAPointEachOrEndsTheMatch()
        {
            StartGame(4, 3, 1, 0);
            PickAll("Ani", "Budi", "Citra", "Dedi");

            // A single tap on a card does not eliminate; the player stays in play.
            int civilian = Array.FindIndex(Game.PlayerArray, p => p.PlayerCard.PlayerRole == PlayerRole.civilian);
            Run("PlayerThumbnailFrame#" + civilian + ".OnPointerClick 1");
            Assert.Equal(PlayerStatus.playing, Game.PlayerArray[civilian].Status);
            // Eliminating a civilian is a mistake, and closing the message opens round 2.
            Assert.Contains("Tidak! Anda membunuh orang yang salah!", Eliminate(PlayerRole.civilian));
            Assert.Contains("Ronde 2", Run("PopUpPanelNotification.CloseButtonClicked"));
            // Everyone except the eliminated civilian gets one point; a civilian at index 2, for
            // example, gives {1, 1, 0, 1}.
            Assert.Equal(new[] { 1, 1, 1, 1 }.Select((one, i) => i == civilian ? 0 : one), Game.PlayerScoreThisMatch);
            // A double tap on a player who is already out leaves the game waiting for an
            // elimination.
            Run("PlayerThumbnailFrame#" + civilian + ".OnPointerClick 2");
            Assert.Equal(GameState.waitToEliminate, Game.GameState);

            Run("PopUpPanelNotification.CloseButtonClicked");
            // With the only undercover gone, the civilians win the match.
            Assert.Contains("Yeah! Kamu mendapatkan Agen Rahasia!", Eliminate(PlayerRole.undercover));
            Assert.Contains("winnerTxt: Pemenang: Warga Sipil", Run("PopUpPanelNotification.CloseButtonClicked"));
        }

        [Fact]
        public void MrWhiteWinsByGuessingTheCiviliansWord()
        {
            // The 2/1/1 split keeps the match running while Mr White guesses.
            StartGame(4, 2, 1, 1);
            PickAll("Ani", "Budi", "Citra", "Dedi");
            Assert.Contains("Tebak kata Warga Sipil", Eliminate(PlayerRole.mrWhite));
            // The guess is upper-cased and still counts, so the comparison ignores case.
            Run("PopUpPanelMrWhite.guessInput.text " + Game.CurrentGameData.CivilianWord.Text.ToUpper());
            Assert.Contains("Tebakan benar!", Run("PopUpPanelMrWhite.GuessButtonClicked"));
            Assert.Contains("winnerTxt: Pemenang: Tn. Misterius", Run("PopUpPanelMrWhite.CloseButtonClicked"));
        }

        [Fact]
        public void MrWhiteIsOutAfterAWrongGuess()
        {
            StartGame(4, 2, 1, 1);
            PickAll("Ani", "Budi", "Citra", "Dedi");
            Eliminate(PlayerRole.mrWhite);
            Run("PopUpPanelMrWhite.guessInput.text bukan-kata");
            Assert.Contains("Tebakan salah!", Run("PopUpPanelMrWhite.GuessButtonClicked"));
            Assert.Contains("Ronde 2", Run("PopUpPanelMrWhite.CloseButtonClicked"));
            // After a wrong guess Mr White is marked lose and the match moves on to round 2.
            Assert.Equal(PlayerStatus.lose, Game.PlayerArray.Single(p => p.PlayerCard.PlayerRole == PlayerRole.mrWhite).Status);
        }

        [Fact]
        public void ResultShowsPointsAndTheNextMatchShiftsTheOrder()
        {
            StartGame(4, 3, 1, 0);
            PickAll("Ani", "Budi", "Citra", "Dedi");
            Eliminate(PlayerRole.undercover);
            string screen = Run("PopUpPanelNotification.CloseButtonClicked");
            Assert.Contains("wordTxt: Kata Warga Sipil: " + Game.CurrentGameData.CivilianWord.Text, screen);
            Player winner = Game.PlayerArray.First(p => p.PlayerCard.PlayerRole == PlayerRole.civilian);
            // Each civilian winner shows +1 for the match and a total of 1.
            Assert.Contains(winner.Name + " (Warga Sipil): +1, total 1", screen);
            Assert.Contains("highestScoreTxt: Skor tertinggi: ", screen);

            // Copied before closing, because the next match reorders PlayerArray.
            Player[] before = Game.PlayerArray.ToArray();
            screen = Run("UIGameResultPanel.CloseButtonClicked");
            Assert.DoesNotContain("winnerTxt", screen);
            Assert.Contains("titleTxt: Budi", screen);
            // The order shifts left by one, for example Ani, Budi, Citra, Dedi becomes Budi,
            // Citra, Dedi, Ani, so Budi picks first. All players are back in play, and the round
            // and the match scores are reset to zero.
            Assert.Equal(before.Skip(1).Append(before[0]), Game.PlayerArray);
            Assert.All(Game.PlayerArray, p => Assert.Equal(PlayerStatus.playing, p.Status));
            Assert.DoesNotContain("tersingkir", screen);
            Assert.Equal(0, Game.CurrentGameData.CurrentRound);
            Assert.All(Game.PlayerScoreThisMatch, points => Assert.Equal(0, points));

            // In the next match a pick shows the secret word straight away, without asking for the
            // name again.
            screen = Run("PlayerThumbnailFrame#3.OnPointerClick 1");
            Assert.Contains("secretWordTxt: ", screen);
            Assert.DoesNotContain("nameInput", screen);
        }

        [Fact]
        public void RestartAndBackToMenuAskFirst()
        {
            StartGame(4, 3, 1, 0);
            PickAll("Ani", "Budi", "Citra", "Dedi");
            // Declining with button2 keeps the names and the round already under way.
            Run("GameController.Restart");
            Run("ModalPanel.button2.onClick.Invoke");
            Assert.Equal("Ani", Game.PlayerArray[0].Name);
            Assert.Equal(GameState.waitToEliminate, Game.GameState);

            // Confirming with button1 clears every name and goes back to card picking, with player
            // 1 to pick first.
            Run("GameController.Restart");
            string screen = Run("ModalPanel.button1.onClick.Invoke");
            Assert.Contains("titleTxt: Pemain 1", screen);
            Assert.All(Game.PlayerArray, p => Assert.Equal(string.Empty, p.Name));
            Assert.Equal(GameState.chosingCard, Game.GameState);

            // Going back to the menu also asks first, and button1 then loads the Menu scene.
            Assert.Contains("question: Kembali ke menu utama?", Run("CanvasGame.BackToMainMenu"));
            Run("ModalPanel.button1.onClick.Invoke");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WinnerRules()
        {
            // Three compositions, in turn. With 3/1/0, two civilians are eliminated, which leaves
            // one civilian and one undercover, and the undercover wins.
            StartGame(4, 3, 1, 0);
            PickAll("A", "B", "C", "D");
            Eliminate(PlayerRole.civilian);
            Run("PopUpPanelNotification.CloseButtonClicked");
            Run("PopUpPanelNotification.CloseButtonClicked");
            Eliminate(PlayerRole.civilian);
            Assert.Contains("Pemenang: Agen Rahasia", Run("PopUpPanelNotification.CloseButtonClicked"));

            // With 2/1/1, one civilian out leaves one civilian against an undercover and Mr White,
            // who win together.
            StartGame(4, 2, 1, 1);
            PickAll("A", "B", "C", "D");
            Eliminate(PlayerRole.civilian);
            Assert.Contains("Pemenang: Agen Rahasia Tn. Misterius", Run("PopUpPanelNotification.CloseButtonClicked"));

            // With 2/1/1, the undercover is out first and then a civilian, which leaves Mr White
            // alone as the winner, worth +5.
            StartGame(4, 2, 1, 1);
            PickAll("A", "B", "C", "D");
            Eliminate(PlayerRole.undercover);
            Assert.Contains("Ronde 2", Run("PopUpPanelNotification.CloseButtonClicked"));
            Run("PopUpPanelNotification.CloseButtonClicked");
            Eliminate(PlayerRole.civilian);
            string screen = Run("PopUpPanelNotification.CloseButtonClicked");
            Assert.Contains("Pemenang: Tn. Misterius", screen);
            Assert.Contains("(Tn. Misterius): +5, total 5", screen);
        }
    }

    public class WordStoreTests : HostTest
    {
        [Fact]
        public void ShowsTheLockStateAndCloses()
        {
            // While the words are locked, the basic headline shows and the item button can be
            // pressed.
            string screen = Host.Start(SceneName.wordStore);
            Assert.Contains("headline/basicTxt", screen);
            Assert.DoesNotContain("(tidak bisa ditekan)", screen);

            WordManagement.UnlockAllWord();
            // The scene is built again so that it reads the unlocked state: the basic headline
            // goes, the button is marked as not pressable, and the timer counts down from just
            // under 24 hours.
            screen = Host.Start(SceneName.wordStore);
            Assert.DoesNotContain("headline/basicTxt", screen);
            Assert.Contains("itemButton (tidak bisa ditekan)", screen);
            Assert.Matches(@"timerTxt: Waktu Tersisa: 23:59:\d\d", screen);

            Run("CanvasWordStore.Close");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TimerStopsAtZeroOnceTheLockTimePasses()
        {
            WordManagement.UnlockAllWord();
            Host.Start(SceneName.wordStore);
            // With the lock time 5 seconds in the past, the timer stops at zero and does not show
            // a negative time.
            SetAutoLockTime(DateTime.Now.AddSeconds(-5));
            Assert.Contains("timerTxt: Waktu Tersisa: 00:00:00", Run("Headline.ShowExtraHeadline"));
        }

        [Theory]
        [InlineData(ShowResult.Failed)]
        [InlineData(ShowResult.Skipped)]
        public void AnUnfinishedAdLeavesTheWordsLockedAndTheButtonUsable(ShowResult answer)
        {
            Host.Start(SceneName.wordStore);
            Advertisement.answer = answer;
            // A Failed or Skipped answer both leave the words locked and the button usable.
            string screen = Run("ItemPanel.OnButtonClicked");
            Assert.False(WordManagement.IsAllWordUnlocked());
            Assert.Contains("headline/basicTxt", screen);
            Assert.DoesNotContain("(tidak bisa ditekan)", screen);
        }

        [Fact]
        public void AFinishedAdUnlocksAllWordsForADay()
        {
            Host.Start(SceneName.wordStore);
            Advertisement.answer = ShowResult.Finished;
            string screen = Run("ItemPanel.OnButtonClicked");
            Assert.True(WordManagement.IsAllWordUnlocked());
            Assert.Contains("itemButton (tidak bisa ditekan)", screen);
            Assert.Contains("timerTxt: Waktu Tersisa: 23:59:", screen);
            // A finished ad unlocks the words for about a day: between 23.9 and 24 hours remain.
            Assert.InRange(WordManagement.GetTimeLeftUntilWordLocked(), TimeSpan.FromHours(23.9), TimeSpan.FromDays(1));
        }

        [Fact]
        public void ExtraWordsAreDealtOnlyWhileUnlocked()
        {
            // While the words are locked, 200 deals only give ids 1 to 6.
            Assert.All(Enumerable.Range(0, 200).Select(i => Deal()), id => Assert.InRange(id, 1, 6));

            WordManagement.UnlockAllWord();
            // After unlocking, at least one of 200 deals must give an id above 6, so this check
            // depends on chance.
            Assert.Contains(Enumerable.Range(0, 200).Select(i => Deal()), id => id > 6);

            // Moving the lock time into the past locks the words again without a store visit, and
            // deals drop back to ids 1 to 6.
            SetAutoLockTime(DateTime.Now.AddSeconds(-1));
            Assert.False(WordManagement.IsAllWordUnlocked());
            Assert.All(Enumerable.Range(0, 200).Select(i => Deal()), id => Assert.InRange(id, 1, 6));
        }

        private static int Deal()
        {
            // Both words of one deal must share Matchingwordid; the first word's id stands for the
            // whole pair.
            WordManagement.GetPairOfWords(out Word first, out Word second);
            Assert.Equal(first.Matchingwordid, second.Matchingwordid);
            return first.Id;
        }

        // The lock time passing, as a clock would move it: the cached value WordManagement reads.
        private static void SetAutoLockTime(DateTime time) =>
            typeof(WordManagement).GetField("allWordAutoLockTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, time);
    }
}
