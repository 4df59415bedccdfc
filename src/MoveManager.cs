/*
 * Four unit steps, each changing one axis by one cell.
 */
using UnityEngine;

public static class MoveManager
{
    public static MoveType[] myMoves = new MoveType[]
    {
        new MoveType(-1,0),
        new MoveType(0,-1),
        new MoveType(0,1),
        new MoveType(1,0)
    };
}
