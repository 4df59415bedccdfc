/*
 * Step offset: Matrix.TryMove adds horizontalMove to the row and verticalMove to the column.
 */
using UnityEngine;

public class MoveType
{
    public int horizontalMove;
    public int verticalMove;

    public MoveType(int horizontalMove, int verticalMove)
    {
        this.horizontalMove = horizontalMove;
        this.verticalMove = verticalMove;
    }
}
