/*
 * A serializable pair of the role a player is dealt and the text shown to whoever draws it.
 * GameController fills both when dealing, and finds a card's holder by comparing Card references.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace PelsaDex.UndercoverID
{
    [Serializable]
	public class Card
	{
        [SerializeField]
        private PlayerRole playerRole;

        [SerializeField]
        private string secretWord;

		/// <summary>
		/// Leaves the role at its enum default and the word null until dealing assigns them.
		/// </summary>
		public Card()
		{
		}

        public PlayerRole PlayerRole
        {
            get
            {
                return playerRole;
            }
            set
            {
                playerRole = value;
            }
        }

        public string SecretWord
        {
            get
            {
                return secretWord;
            }
            set
            {
                secretWord = value;
            }
        }
    }
}
