/*
 * Runs one match of the social word game: it deals role cards, walks each player through picking a
 * card and entering a name, then repeats rounds of describing and eliminating until a side wins.
 * Control comes in through UI callbacks. While picking, CardClicked opens the pick window and
 * PlayerFinishedPick binds the card and advances playerToPick. Once everyone has a card, a double
 * tap eliminates that card's holder, and closing the result runs CheckGameResult, which either
 * scores the match and shows the result or starts another round. Delayed steps are scheduled with
 * Invoke by method name, and gameState decides which clicks have any effect.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PelsaDex.MivaFen.ModalWindow;

namespace PelsaDex.UndercoverID
{
    public class GameController : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Cached singleton, filled lazily by Instance.
        /// </summary>
        private static GameController gameController;

        /// <summary>
        /// Replaced by a fresh GameData at the start of every match in ResetVariable.
        /// </summary>
        private GameData currentGameData;

        public CanvasGame canvasGame;

        /// <summary>
        /// Indexed by seat order. playerToPick and playerScoresThisMatch use the same index, and
        /// ShiftPlayerOrder rotates this array between matches.
        /// </summary>
        [SerializeField]
        private Player[] player;

        /// <summary>
        /// Points earned in the current match, one slot per seat. Survivors gain 1 for each round
        /// that continues, winners gain a share at the end, and the whole array is then added to
        /// each player's Score.
        /// </summary>
        [SerializeField]
        private int[] playerScoresThisMatch;

        /// <summary>
        /// A card's index is also the child index of its thumbnail under playerThumbnails, not the
        /// index of the player who holds it.
        /// </summary>
        [SerializeField]
        private Card[] card;

        private bool winnerFound;

        /// <summary>
        /// Holds one role, or two when undercover and Mr White win together.
        /// </summary>
        private PlayerRole[] winner;

        private GameState gameState;

        /// <summary>
        /// Index of the player whose turn it is to pick. It also counts how many players have
        /// already picked.
        /// </summary>
        private int playerToPick;

        private Player lastEliminatedPlayer;

        /// <summary>
        /// Stays -1 until a card is clicked during picking.
        /// </summary>
        private int currentlyPickedCard;

        #endregion Fields

        #region Properties

        public static GameController Instance
        {
            get
            {
                // Unity's bool conversion also treats a destroyed object as false, so a destroyed
                // instance triggers a fresh scene search.
                if (!gameController)
                {
                    gameController = FindObjectOfType(typeof(GameController)) as GameController;

                    if (!gameController)
                    {
                        // Only logs; the getter still returns null in this case.
                        Debug.LogError("There is no GameController in the scene");
                    }
                }

                return gameController;
            }
        }

        public GameData CurrentGameData
        {
            get
            {
                return currentGameData;
            }
            private set
            {
                currentGameData = value;
            }
        }

        public Player[] PlayerArray
        {
            get
            {
                return player;
            }
        }

        public int[] PlayerScoreThisMatch
        {
            get
            {
                return playerScoresThisMatch;
            }
        }

        public GameState GameState
        {
            get { return gameState; }
        }

        public int PlayerTurn
        {
            get { return playerToPick; }
        }
        #endregion Properties

        #region UnityCallbacks

        // Start is called before the first frame update
        void Start()
        {
            // Init has to come first because the prompt reads the freshly created players.
            Init();

            // The transparent overlay stays active during the one-second delay and is switched off
            // once the pick prompt is on screen.
            canvasGame.transparentOverlay.gameObject.SetActive(true);
            // Invoke finds the method by its string name, so renaming PlayerPickCardNotification
            // silently stops this call.
            Invoke("PlayerPickCardNotification", 1f);
        }

        // Update is called once per frame
        void Update()
        {

        }

        #endregion UnityCallbacks

        #region GameFunctions

        #region InitFunctions

        /// <summary>
        /// Order matters: ResetVariable creates CurrentGameData and its composition, which
        /// ResetPlayer and PopulateCard read. The deck is laid out only after the cards exist.
        /// </summary>
        public void Init()
        {
            ResetVariable();

            ResetPlayer(CurrentGameData.PlayerComposition);
            PopulateCard(CurrentGameData.PlayerComposition);
            canvasGame.SetUpCardOnDeck();
        }

        /// <summary>
        /// Writes to the player whose turn it is, so it must be called before PlayerFinishedPick
        /// advances playerToPick.
        /// </summary>
        public void SetPlayerName(string name, Sprite playerPicture)
        {
            player[playerToPick].Name = name;
            player[playerToPick].PlayerPicture = playerPicture;
        }

        public void ShowPlayerPickWindow()
        {
            canvasGame.popUpPanel.popUpPanelNotification.gameObject.SetActive(false);
            canvasGame.popUpPanel.popUpPanelMrWhite.gameObject.SetActive(false);

            canvasGame.popUpPanel.Show();
            canvasGame.ShowBlackOverlay();

            // The drawn card's text is passed to the pick panel before either branch below decides
            // what the panel shows.
            canvasGame.popUpPanel.popUpPanelPlayerPick.CardSecretWord = card[currentlyPickedCard].SecretWord;

            // Names survive NextMatch, which keeps the Player objects, so from the second match on
            // this goes straight to the secret word. Restart and Init create new players instead.
            if (player[playerToPick].Name == string.Empty)//Name not entered
            {
                //Ask player to enter its name

                canvasGame.popUpPanel.popUpPanelPlayerPick.PlayerEnterName();
            }
            else
            {
                //Show secret word
                canvasGame.popUpPanel.popUpPanelPlayerPick.ShowSecretWord();
            }
        }

        /// <summary>
        /// Binds the drawn card to the current player and labels that card's thumbnail slot with
        /// the player's picture and name. The slot is picked by card index, so the thumbnail shows
        /// who drew it, not the seat order.
        /// </summary>
        public void PlayerFinishedPick()
        {
            player[playerToPick].PlayerCard = card[currentlyPickedCard];

            canvasGame.popUpPanel.Hide();
            canvasGame.HideBlackOverlay();

            canvasGame.playerThumbnailArea.playerThumbnails.transform.GetChild(currentlyPickedCard)
                .GetComponent<PlayerThumbnailFrame>().playerIcon.sprite
                = player[playerToPick].PlayerPicture;

            canvasGame.playerThumbnailArea.playerThumbnails.transform.GetChild(currentlyPickedCard)
                .GetComponent<PlayerThumbnailFrame>().playerName.text
                = player[playerToPick].Name;

            canvasGame.playerThumbnailArea.playerThumbnails.transform.GetChild(currentlyPickedCard)
                .GetComponent<PlayerThumbnailFrame>().isPicked = true;

            // Picking ends when the counter reaches the total player count from GameManager. For
            // example, with 4 players the state changes after the fourth pick, when playerToPick
            // becomes 4.
            playerToPick += 1;

            if (playerToPick == GameManager.Instance.GetNumberOfPlayers().totalPlayer)
            {
                // From here on a single tap does nothing and only a double tap eliminates a card's
                // holder.
                gameState = GameState.waitToEliminate;

                HideTopNotification();
                Invoke("PlayerStartDescribeWordNotification", 1f);
            }
            else
            {
                // Otherwise the next player is prompted after the same one-second delay used at
                // start.
                canvasGame.transparentOverlay.gameObject.SetActive(true);
                Invoke("PlayerPickCardNotification", 1f);

                HideTopNotification();
            }
        }

        /// <summary>
        /// Prompts the current player to pick a card. The other two sub-panels are hidden first so
        /// only the notification shows.
        /// </summary>
        private void PlayerPickCardNotification()
        {
            canvasGame.popUpPanel.popUpPanelPlayerPick.gameObject.SetActive(false);
            canvasGame.popUpPanel.popUpPanelMrWhite.gameObject.SetActive(false);

            // Falls back to a 1-based seat label, so playerToPick 0 is shown as "Pemain 1".
            string playerName = player[playerToPick].Name == string.Empty ? "Pemain " + (playerToPick + 1) : player[playerToPick].Name;
            string text = "tolong pilih satu kartu";

            // The picture overload is used only once a picture has been set for this player.
            if (player[playerToPick].PlayerPicture != null)
            {
                canvasGame.popUpPanel.popUpPanelNotification.SetNotification(playerName, text, player[playerToPick].PlayerPicture);
            }
            else
            {
                canvasGame.popUpPanel.popUpPanelNotification.SetNotification(playerName, text);
            }

            canvasGame.popUpPanel.Show();
            canvasGame.ShowBlackOverlay();
            canvasGame.transparentOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// The same close handler serves both kinds of prompt. After an elimination it evaluates
        /// the game, and otherwise it brings back the instruction banner half a second later.
        /// </summary>
        public void PlayerNotificationClose()
        {
            canvasGame.popUpPanel.Hide();
            canvasGame.HideBlackOverlay();

            if (gameState == GameState.someOneEliminated)
            {
                CheckGameResult();
            }
            else
            {
                Invoke("ShowTopNotification", 0.5f);
            }            
        }

        /// <summary>
        /// Announces a new round. The opening player is drawn again each round, and the round
        /// counter is bumped before the text is built, so the first round of a match reads 1
        /// because a fresh GameData starts at 0.
        /// </summary>
        private void PlayerStartDescribeWordNotification()
        {
            canvasGame.popUpPanel.popUpPanelPlayerPick.gameObject.SetActive(false);
            canvasGame.popUpPanel.popUpPanelMrWhite.gameObject.SetActive(false);

            CurrentGameData.StartingPlayer = GetStartingPlayer();

            CurrentGameData.CurrentRound++;

            string text1 = "Ronde " + CurrentGameData.CurrentRound + "\nDeskripsikan Kata Anda";
            string text2 = string.Empty + CurrentGameData.StartingPlayer.Name + ", tolong dimulai";

            canvasGame.popUpPanel.popUpPanelNotification.SetNotification(text1, text2, CurrentGameData.StartingPlayer.PlayerPicture);
            canvasGame.popUpPanel.Show();
            canvasGame.ShowBlackOverlay();
            canvasGame.transparentOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// Eliminating Mr White does not show the usual result. It opens the guess panel for that
        /// player instead.
        /// </summary>
        private void MrWhiteHasBeenFound(Player mrWhite)
        {
            canvasGame.popUpPanel.popUpPanelNotification.gameObject.SetActive(false);
            canvasGame.popUpPanel.popUpPanelPlayerPick.gameObject.SetActive(false);

            canvasGame.popUpPanel.popUpPanelMrWhite.ShowMrWhiteGuessPanel(mrWhite);
            canvasGame.popUpPanel.Show();
            canvasGame.ShowBlackOverlay();
            canvasGame.transparentOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// Compares the guess against every civilian card's word, ignoring case. A correct guess
        /// puts Mr White back to playing; EliminateResultNotification had just set lose.
        /// CheckGameResult then reads that playing status as a Mr White win.
        /// </summary>
        public void MrWhiteHasGuessed(string word, Player mrWhite)
        {
            bool correctGuess = false;
            foreach (var item in card)
            {
                if (item.PlayerRole == PlayerRole.civilian)
                {
                    if (item.SecretWord.ToLower() == word.ToLower())
                    {
                        correctGuess = true;
                        mrWhite.Status = PlayerStatus.playing;
                        break;
                    }
                }
            }

            if (!correctGuess)
            {
                mrWhite.Status = PlayerStatus.lose;
            }

            canvasGame.popUpPanel.popUpPanelMrWhite.ShowMrWhiteGuessResultPanel(correctGuess);
        }

        /// <summary>
        /// Marks the holder of the tapped card as lost and deactivates its thumbnail. The caller
        /// sets someOneEliminated after this returns, including on the Mr White branch that exits
        /// early.
        /// </summary>
        private void EliminateResultNotification(int cardIndex)
        {
            lastEliminatedPlayer = PlayerWhoHoldThisCard(card[cardIndex]);
            lastEliminatedPlayer.Status = PlayerStatus.lose;

            canvasGame.playerThumbnailArea.playerThumbnails.transform.GetChild(cardIndex)
                .GetComponent<PlayerThumbnailFrame>().SetCardInactive();

            canvasGame.popUpPanel.popUpPanelPlayerPick.gameObject.SetActive(false);
            //Show eliminating result
            string text = string.Empty;
            switch (card[cardIndex].PlayerRole)
            {
                case PlayerRole.civilian:
                    text = "Tidak! Anda membunuh orang yang salah!";
                    break;
                case PlayerRole.undercover:
                    text = "Yeah! Kamu mendapatkan Agen Rahasia!";
                    break;
                case PlayerRole.mrWhite:
                    MrWhiteHasBeenFound(PlayerWhoHoldThisCard(card[cardIndex]));
                    return;
            }

            // The picture is taken from the thumbnail at that slot, which PlayerFinishedPick set
            // to the holder's picture.
            Sprite image = canvasGame.playerThumbnailArea.playerThumbnails.transform.GetChild(cardIndex)
                .GetComponent<PlayerThumbnailFrame>().playerIcon.sprite;

            canvasGame.popUpPanel.popUpPanelNotification.SetNotification(text, image);
            canvasGame.popUpPanel.Show();
            canvasGame.ShowBlackOverlay();
            canvasGame.transparentOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// The banner text depends on the state. In someOneEliminated neither branch matches, so
        /// nothing is shown.
        /// </summary>
        public void ShowTopNotification()
        {
            if (gameState == GameState.chosingCard)
            {
                string playerName = player[playerToPick].Name == string.Empty ? "Pemain " + (playerToPick + 1) : player[playerToPick].Name;
                string text = "tolong pilih satu kartu";

                canvasGame.topNotification.Show(playerName, text);
            }
            else if (gameState == GameState.waitToEliminate)
            {
                string text = "Mulai dari <b>" + CurrentGameData.StartingPlayer.Name + "</b>, semua pemain mendeskripsikan kata rahasia masing-masing. Pilihlah pemain paling mencurigakan dan double tap untuk menunjukkan identitas.";

                canvasGame.topNotification.Show(text);
            }
        }

        public void HideTopNotification()
        {
            canvasGame.topNotification.Hide();
        }

        /// <summary>
        /// While picking, any click count opens the pick window for that card. While waiting to
        /// eliminate, only a click count of exactly 2 acts. In every other state clicks are
        /// ignored.
        /// </summary>
        public void CardClicked(int cardIndex, int clickCount)
        {
            if (gameState == GameState.chosingCard)
            {
                currentlyPickedCard = cardIndex;
                ShowPlayerPickWindow();
            }
            else if (gameState == GameState.waitToEliminate && clickCount == 2)
            {
                EliminateResultNotification(cardIndex);
                // Set after the notification is built, so closing it leads PlayerNotificationClose
                // into CheckGameResult.
                gameState = GameState.someOneEliminated;
            }
        }

        #endregion InitFunctions

        private void GetWordsOfRoles(out Word civilianWord, out Word undercoverWord)
        {
            WordManagement.GetPairOfWords(out civilianWord, out undercoverWord);
        }

        /// <summary>
        /// Creates one blank card per player, then assigns roles by drawing random cards without
        /// replacement. For example, with 4 players, 3 civilians and 1 undercover, three random
        /// slots get the civilian word and the last one gets the undercover word. The role counts
        /// on the passed composition object are counted down to zero, so afterwards only its
        /// totalPlayer still reflects the setup.
        /// </summary>
        private void PopulateCard(NumberOfPlayers numberOfPlayers)
        {
            card = new Card[numberOfPlayers.totalPlayer];
            Word civWord, unWord;
            GetWordsOfRoles(out civWord, out unWord);

            CurrentGameData.CivilianWord = civWord;
            CurrentGameData.UndercoverWord = unWord;

            List<Card> cardList = new List<Card>();

            for (int i = 0; i < numberOfPlayers.totalPlayer; i++)
            {
                card[i] = new Card();
                cardList.Add(card[i]);
            }

            while (numberOfPlayers.civilianCount > 0)
            {
                // The int overload of Random.Range excludes its upper bound, so index always falls
                // inside the shrinking list.
                int index = UnityEngine.Random.Range(0, cardList.Count);
                cardList[index].PlayerRole = PlayerRole.civilian;
                cardList[index].SecretWord = civWord.Text;
                cardList.RemoveAt(index);
                numberOfPlayers.civilianCount--;
            }

            while (numberOfPlayers.undercoverCount > 0)
            {
                int index = UnityEngine.Random.Range(0, cardList.Count);
                cardList[index].PlayerRole = PlayerRole.undercover;
                cardList[index].SecretWord = unWord.Text;
                cardList.RemoveAt(index);
                numberOfPlayers.undercoverCount--;
            }

            while (numberOfPlayers.mrWhiteCount > 0)
            {
                int index = UnityEngine.Random.Range(0, cardList.Count);
                cardList[index].PlayerRole = PlayerRole.mrWhite;

                // Mr White's card gets this fixed text instead of either word.
                cardList[index].SecretWord = "^^\n(Kamu adalah Tn. Misterius)";
                cardList.RemoveAt(index);
                numberOfPlayers.mrWhiteCount--;
            }
        }

        /// <summary>
        /// Counts surviving players by role, then tests the win rules in order; the first rule that
        /// matches decides the winner. If none matches, another round starts.
        /// </summary>
        private void CheckGameResult()
        {
            int civilianCount = 0;
            int undercoverCount = 0;
            int mrWhiteCount = 0;

            foreach (var item in player)
            {
                if (item.Status == PlayerStatus.playing)
                {
                    if (item.PlayerCard.PlayerRole == PlayerRole.civilian)
                    {
                        civilianCount++;
                    }
                    else if (item.PlayerCard.PlayerRole == PlayerRole.undercover)
                    {
                        undercoverCount++;
                    }
                    else if (item.PlayerCard.PlayerRole == PlayerRole.mrWhite)
                    {
                        mrWhiteCount++;
                    }
                    else
                    {
                        Debug.LogError("Unidentified player role found: " + item.PlayerCard.PlayerRole);
                    }
                }
            }

            winnerFound = false;

            // This check comes first so a correct guess by the eliminated Mr White wins even if
            // other rules would also match.
            if (lastEliminatedPlayer.PlayerCard.PlayerRole == PlayerRole.mrWhite && lastEliminatedPlayer.Status == PlayerStatus.playing)
            {
                winner = new PlayerRole[] { PlayerRole.mrWhite };
                winnerFound = true;
            }
            else if (undercoverCount == 0 && mrWhiteCount == 0)
            {
                // Civilians win only when no undercover and no Mr White remain.
                winner = new PlayerRole[1];
                winner[0] = PlayerRole.civilian;
                winnerFound = true;
            }
            else if (undercoverCount >= civilianCount && mrWhiteCount > 0)
            {
                // With Mr White still in play, undercover and Mr White share the win once
                // undercovers are at least as many as civilians. For example, 1 civilian, 1
                // undercover and 1 Mr White remaining ends here.
                winner = new PlayerRole[] { PlayerRole.undercover, PlayerRole.mrWhite };
                winnerFound = true;
            }
            else if (mrWhiteCount > 0 && lastEliminatedPlayer.PlayerCard.PlayerRole != PlayerRole.mrWhite
                    && GetPlayerWithRole(PlayerRole.mrWhite).Status == PlayerStatus.playing && civilianCount == 1)
            {
                // Mr White alone wins when a single civilian remains and no undercover does, for
                // example 1 civilian, 0 undercover and 1 Mr White, so the rule above does not
                // apply.
                winner = new PlayerRole[] { PlayerRole.mrWhite };
                winnerFound = true;
            }
            else if (undercoverCount >= civilianCount && mrWhiteCount == 0)
            {
                winner = new PlayerRole[] { PlayerRole.undercover };
                winnerFound = true;
            }

            if (winnerFound)
            {
                AddPointToAllPlayers(winner);
                ShowGameResult(winner);
            }
            else
            {
                ContinueRound();
            }
        }

        /// <summary>
        /// Collects surviving players of each winning role and splits the player total between them
        /// by integer division. For example, with 5 players and 2 surviving winners, each gets 5 /
        /// 2 = 2. It then adds every seat's match points, including the round survival points, into
        /// that player's running Score.
        /// </summary>
        private void AddPointToAllPlayers(PlayerRole[] winner)
        {
            Player[] winnerPlayer = GetPlayersWithRole(winner[0]);
            List<Player> winnerList = new List<Player>();

            foreach (var item in winnerPlayer)
            {
                if (item.Status == PlayerStatus.playing)
                {
                    winnerList.Add(item);
                }
            }

            if (winner.Length > 1)
            {
                Player[] winnerPlayer2 = GetPlayersWithRole(winner[1]);

                foreach (var item in winnerPlayer2)
                {
                    if (item.Status == PlayerStatus.playing)
                    {
                        winnerList.Add(item);
                    }
                }
            }

            // Any remainder from the division is dropped.
            int score = CurrentGameData.PlayerComposition.totalPlayer / winnerList.Count;

            foreach (var item in winnerList)
            {
                // Finds each winner's seat so their share lands in the matching slot of the
                // per-match array.
                int index = Array.IndexOf(player, item);
                playerScoresThisMatch[index] += score;
            }

            for (int i = 0; i < CurrentGameData.PlayerComposition.totalPlayer; i++)
            {
                player[i].Score += playerScoresThisMatch[i];
            }
        }

        private void ShowGameResult(PlayerRole[] winner)
        {
            canvasGame.gameResultPanel.OpenGameResult(winner);
        }

        /// <summary>
        /// The same handler is attached to the finished, failed and skipped events, so the next
        /// match starts however the ad ends.
        /// </summary>
        public void GameResultPanelClosed()
        {
            AdsManager.OnRewardedVideoAdsFinished += AdsFinished;
            AdsManager.OnRewardedVideoAdsFailed += AdsFinished;
            AdsManager.OnRewardedVideoAdsSkipped += AdsFinished;
            AdsManager.Instance.ShowRewardedVideo();
        }

        /// <summary>
        /// Detaches from all three events before moving on, so later result screens do not stack
        /// extra handlers.
        /// </summary>
        private void AdsFinished()
        {
            AdsManager.OnRewardedVideoAdsFinished -= AdsFinished;
            AdsManager.OnRewardedVideoAdsFailed -= AdsFinished;
            AdsManager.OnRewardedVideoAdsSkipped -= AdsFinished;

            NextMatch();
        }

        /// <summary>
        /// Each survivor gains one match point per round the game continues. Then the state returns
        /// to eliminating and the next round is announced after a second.
        /// </summary>
        private void ContinueRound()
        {
            for (int i = 0; i < CurrentGameData.PlayerComposition.totalPlayer; i++)
            {
                if (player[i].Status == PlayerStatus.playing)
                {
                    playerScoresThisMatch[i] += 1;
                }
            }

            gameState = GameState.waitToEliminate;

            Invoke("PlayerStartDescribeWordNotification", 1f);
        }

        #region Reset Function

        /// <summary>
        /// Discards the previous Player objects and everything they held, then marks every new
        /// player as playing. Init and Restart use this; NextMatch keeps the existing players
        /// instead.
        /// </summary>
        private void ResetPlayer(NumberOfPlayers numberOfPlayers)
        {
            player = new Player[numberOfPlayers.totalPlayer];

            for (int i = 0; i < numberOfPlayers.totalPlayer; i++)
            {
                player[i] = new Player();
                player[i].Status = PlayerStatus.playing;
            }
        }

        private void ResetPlayerStatus()
        {
            if (player.Length > 0)
            {
                foreach (var item in player)
                {
                    item.Status = PlayerStatus.playing;
                }
            }
        }

        /// <summary>
        /// Gives each player a new blank card so no card from the previous match stays attached
        /// before dealing.
        /// </summary>
        private void ResetPlayerCard()
        {
            if (player.Length > 0)
            {
                foreach (var item in player)
                {
                    item.PlayerCard = new Card();
                }
            }
        }

        /// <summary>
        /// Picks a random surviving player to open the round. While nobody has been eliminated,
        /// count stays 0 and the draw repeats until it lands on someone who is not Mr White. After
        /// any elimination, any survivor may start.
        /// </summary>
        private Player GetStartingPlayer()
        {
            int count = 0;
            List<Player> existingPlayers = new List<Player>();

            foreach (var plyr in player)
            {
                if (plyr.Status == PlayerStatus.playing)
                    existingPlayers.Add(plyr);
                else
                    count++;
            }

            int playerTurn;

            while (true)
            {
                playerTurn = UnityEngine.Random.Range(0, existingPlayers.Count);

                if (count == 0)
                {
                    if (existingPlayers[playerTurn].PlayerCard.PlayerRole != PlayerRole.mrWhite)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }

            return existingPlayers[playerTurn];
        }

        /// <summary>
        /// Starts every match from a new GameData, so the words, starting player and round counter
        /// are all fresh. It also zeroes the per-match scores, resets picking to the first seat and
        /// clears the selected card.
        /// </summary>
        private void ResetVariable()
        {
            CurrentGameData = new GameData();
            CurrentGameData.PlayerComposition = GameManager.Instance.GetNumberOfPlayers();
            playerScoresThisMatch = new int[CurrentGameData.PlayerComposition.totalPlayer];

            gameState = GameState.chosingCard;
            playerToPick = 0;
            currentlyPickedCard = -1;
        }

        /// <summary>
        /// After confirmation, rebuilds the match as Init does, with new players, and also hides
        /// the banner and schedules the first pick prompt. Unlike NextMatch, names and pictures are
        /// not kept.
        /// </summary>
        public void Restart()
        {
            ModalPanelDetails details;

            details = new ModalPanelDetails()
            {
                question = "Ingin mengulang permainan?",
                iconImage = ModalWindowIcon.QuestionIcon,
                button1Details = new EventButtonDetails()
                {
                    buttonTitle = "Ya",
                    action = () =>
                    {
                        ResetVariable();

                        ResetPlayer(CurrentGameData.PlayerComposition);
                        PopulateCard(CurrentGameData.PlayerComposition);
                        canvasGame.SetUpCardOnDeck();
                        canvasGame.topNotification.Hide();

                        canvasGame.transparentOverlay.gameObject.SetActive(true);
                        Invoke("PlayerPickCardNotification", 1f);

                    }
                },
                button2Details = new EventButtonDetails()
                {
                    buttonTitle = "Tidak",
                    action = () =>
                    {
                        return;
                    }
                }
            };

            ModalPanel.Instance().Choice(details);
        }

        #endregion Reset Function

        /// <summary>
        /// Rotates the array left in place, step times, one position per pass. For example, [A, B,
        /// C] with step 1 becomes [B, C, A].
        /// </summary>
        private static void ShiftPlayerOrder(Player[] players, int step)
        {
            for (int i = 0; i < step; i++)
            {
                Player temp = players[0];

                for (int j = 0; j < players.Length - 1; j++)
                {
                    players[j] = players[j + 1];
                }

                players[players.Length - 1] = temp;
            }
        }

        /// <summary>
        /// Keeps the same players, with their names, pictures and scores, but rotates their seats
        /// so a different player picks first. Their status and card are then reset and a fresh deck
        /// is dealt.
        /// </summary>
        public void NextMatch()
        {
            ResetVariable();

            // Rotating after ResetVariable is harmless because the per-match score array it just
            // created is all zeros.
            ShiftPlayerOrder(player, 1);

            ResetPlayerStatus();
            ResetPlayerCard();

            PopulateCard(CurrentGameData.PlayerComposition);
            canvasGame.SetUpCardOnDeck();
            canvasGame.topNotification.Hide();

            canvasGame.transparentOverlay.gameObject.SetActive(true);
            Invoke("PlayerPickCardNotification", 1f);
        }

        #region GetInfo

        /// <summary>
        /// Card does not override equality, so this matches the exact Card instance. It returns
        /// null if no player holds it.
        /// </summary>
        private Player PlayerWhoHoldThisCard(Card card)
        {
            foreach (var plyr in player)
            {
                if (plyr.PlayerCard == card)
                    return plyr;
            }

            return null;
        }

        /// <summary>
        /// Includes players of that role whether or not they have been eliminated;
        /// AddPointToAllPlayers filters by status itself.
        /// </summary>
        private Player[] GetPlayersWithRole(PlayerRole role)
        {
            List<Player> players = new List<Player>();

            foreach (var plyr in player)
            {
                if (plyr.PlayerCard.PlayerRole == role)
                {
                    players.Add(plyr);
                }
            }

            return players.ToArray();
        }

        /// <summary>
        /// Returns the first match in seat order, or null with a log message if nobody holds that
        /// role.
        /// </summary>
        private Player GetPlayerWithRole(PlayerRole role)
        {
            Debug.Log("Getting Player with role: " + role);
            foreach (var plyr in player)
            {
                if (plyr.PlayerCard.PlayerRole == role)
                {
                    return plyr;
                }
            }

            Debug.Log("Player with role: " + role + " not found");
            return null;
        }

        /// <summary>
        /// Case-insensitive match on the first player whose name equals the given one; null if
        /// none.
        /// </summary>
        public Player GetPlayerWithName(string name)
        {
            foreach (var plyr in player)
            {
                if (plyr.Name.ToLower() == name.ToLower())
                {
                    return plyr;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses a strict comparison, so a tie goes to the earliest player in the current seat
        /// order. An empty array throws on the first access.
        /// </summary>
        public Player GetHighestScorePlayer()
        {
            Player player = this.player[0];
            foreach (var item in this.player)
            {
                if (item.Score > player.Score)
                {
                    player = item;
                }
            }

            return player;
        }

        #endregion GetInfo

        #endregion GameFunctions
    }
}
