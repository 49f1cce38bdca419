/*
 * Roles a player can be dealt in a round.
 */
using UnityEngine;

public enum PlayerRole
{
    civilian,
    undercover,
    mrWhite
}
