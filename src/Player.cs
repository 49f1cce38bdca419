/*
 * Serializable record of one player's name, card, status and score; those four fields carry
 * SerializeField, so Unity serialization keeps them, while the picture is left out.
 */
using System;
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    [Serializable]
    public class Player
    {
        [SerializeField]
        private string name = string.Empty;

        /// <summary>
        /// Starts as a new Card, so PlayerCard is not null until something assigns null to it.
        /// </summary>
        [SerializeField]
        private Card playerCard = new Card();

        [SerializeField]
        private PlayerStatus status;

        [SerializeField]
        private int score;

        /// <summary>
        /// Without SerializeField on a private field, Unity does not serialize the picture, so it
        /// lives only in memory.
        /// </summary>
        private Sprite playerPicture;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Sprite PlayerPicture
        {
            get { return playerPicture; }
            set { playerPicture = value; }
        }

        public Card PlayerCard
        {
            get { return playerCard; }
            set { playerCard = value; }
        }

        public PlayerStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }
    }
}
