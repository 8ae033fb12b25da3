/*
 * Holds a line and a column, both public and changeable after construction.
 */
namespace BlastBall
{
	public class PieceMove
	{
		public int line;
		public int column;

		public PieceMove(int line, int column)
		{
			this.line = line;
			this.column = column;
		}
	}
}
