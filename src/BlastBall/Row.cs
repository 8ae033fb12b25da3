/*
 * Declares a Row class holding only a private nested direction enum.
 */
using UnityEngine;

namespace BlastBall
{
    public class Row
    {
        private enum Direction
        {
            None,
            Up,
            Right,
            Down,
            Left
        }
    }
}
