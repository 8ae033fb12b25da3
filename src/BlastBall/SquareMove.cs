/*
 * Records a square id, a Direction, a distance and an end-of-move flag. Opposite builds a new
 * instance with the reversed direction and the same id, distance and flag. ToString ends with " |
 * " when the flag is set and " ~ " otherwise.
 */
using UnityEngine;

namespace BlastBall
{
	public class SquareMove
	{
		public int squareId;
		public Direction direction;
		public int distance;
		public bool endOfMove;

		public SquareMove(int id, Direction direction, int distance)
		{
			this.squareId = id;
			this.direction = direction;
			this.distance = distance;
			this.endOfMove = false;
		}

		public SquareMove(int id, Direction direction, int distance, bool endOfMove)
		{
			this.squareId = id;
			this.direction = direction;
			this.distance = distance;
			this.endOfMove = endOfMove;
		}

		public SquareMove Opposite()
		{
			return new SquareMove(this.squareId, this.direction.GetOpposite(), this.distance, this.endOfMove);
		}

		public override string ToString ()
		{
			return "(" + squareId + ") -" + direction + "-> " + distance + (endOfMove ? " | " : " ~ ");
		}
	}
}
