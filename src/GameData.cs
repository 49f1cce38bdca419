/*
 * A plain container for the state of one match: the two words dealt, the role composition, the
 * player who opens the current round and the round number. GameController replaces it at the start
 * of every match, so values never carry over from the previous one.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public class GameData
    {
        private Word civilianWord;
        private Word undercoverWord;

        /// <summary>
        /// GameController reads totalPlayer from this when sizing and scoring; the role counts on
        /// it are used up during dealing.
        /// </summary>
        private NumberOfPlayers playerComposition;

        /// <summary>
        /// Drawn again at the start of every round and named in the round announcement and banner.
        /// </summary>
        private Player startingPlayer;

        /// <summary>
        /// Starts at 0 and is incremented before each round's announcement, so the first round is
        /// shown as 1.
        /// </summary>
        private int currentRound;

        public GameData()
        {

        }

        public Word CivilianWord
        {
            get
            {
                return civilianWord;
            }
            set
            {
                civilianWord = value;
            }
        }

        public Word UndercoverWord
        {
            get
            {
                return undercoverWord;
            }
            set
            {
                undercoverWord = value;
            }
        }

        public NumberOfPlayers PlayerComposition
        {
            get
            {
                return playerComposition;
            }
            set
            {
                playerComposition = value;
            }
        }

        public Player StartingPlayer
        {
            get
            {
                return startingPlayer;
            }
            set
            {
                startingPlayer = value;
            }
        }

        public int CurrentRound
        {
            get
            {
                return currentRound;
            }
            set
            {
                currentRound = value;
            }
        }
    }
}
