/*
 * Pairs a PieceMove with a SquareMove, and ToString joins their two string forms.
 */
namespace BlastBall
{
	public class Move
	{
		private PieceMove piece;
		private SquareMove square;
		
		public Move(PieceMove piece, SquareMove square)
		{
			this.piece = piece;
			this.square = square;
		}
		
		public override string ToString ()
		{
			return	piece.ToString() + square.ToString();
		}
	}
}
