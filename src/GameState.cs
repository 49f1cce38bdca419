/*
 * Phases of a game round, as described by each member's comment.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public enum GameState
    {
        chosingCard,    //waiting player to chose card
        waitToEliminate,    //waiting player to choose who to eliminate
        someOneEliminated    //skull window show who is been eliminated
    }
}
