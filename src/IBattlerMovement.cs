/*
 * Moves a battler to 2D positions by moving, warping, or MoveToPositionFixX with stuckOnLeft
 * defaulting false.
 */
using UnityEngine;

public interface IBattlerMovement
{
    void MoveToPosition(Vector2 newPosition);
    void WarpToPosition(Vector2 newPosition);
    void MoveToPositionFixX(Vector2 newPosition, bool stuckOnLeft = false);
}
