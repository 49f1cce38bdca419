/*
 * Lives across scenes and keeps the player composition chosen in the menu.
 */
namespace PelsaDex.UndercoverID
{
    public class GameManager
    {
        private static GameManager gameManager;

        private NumberOfPlayers numberOfPlayers = new NumberOfPlayers();

        public static GameManager Instance
        {
            get
            {
                if (gameManager == null)
                {
                    gameManager = new GameManager();
                }

                return gameManager;
            }
        }

        public void SetNumberOfPlayers(NumberOfPlayers numberOfPlayers)
        {
            this.numberOfPlayers = numberOfPlayers;
        }

        /// <summary>
        /// Returns a copy, because GameController.PopulateCard counts its fields down to zero.
        /// </summary>
        public NumberOfPlayers GetNumberOfPlayers()
        {
            return new NumberOfPlayers(numberOfPlayers.totalPlayer, numberOfPlayers.civilianCount, numberOfPlayers.undercoverCount, numberOfPlayers.mrWhiteCount);
        }
    }
}
