/*
 * Whether a player is still in the round or out.
 */
using UnityEngine;

namespace PelsaDex.UndercoverID
{
    public enum PlayerStatus
    {
        playing,
        lose
    }
}
