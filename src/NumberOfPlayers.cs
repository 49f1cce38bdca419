/*
 * A serializable record of the match size and its split into roles. The defaults describe four
 * players: three civilians, one undercover and no Mr White.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    [System.Serializable]
    public class NumberOfPlayers
    {
        public int totalPlayer = 4;
        public int civilianCount = 3;
        public int undercoverCount = 1;
        /// <summary>
        /// With no initializer, an int field starts at 0, so there is no Mr White by default.
        /// </summary>
        public int mrWhiteCount;

        public NumberOfPlayers()
        {
        }

        public NumberOfPlayers(int totalPlayer, int civilianCount, int undercoverCount, int mrWhiteCount)
        {
            this.totalPlayer = totalPlayer;
            this.civilianCount = civilianCount;
            this.undercoverCount = undercoverCount;
            this.mrWhiteCount = mrWhiteCount;
        }

        /// <summary>
        /// Returns one line per count, separated by newlines.
        /// </summary>
        public override string ToString()
        {
            return "Total Player: " + totalPlayer + "\nCivilian Count: " + civilianCount + "\nUndercover Count: " + undercoverCount + "\nMr. White Count: " + mrWhiteCount;
        }
    }
}
