namespace BlastBall
{
	/// <summary>
	/// One of the twelve sliding squares: a cell of the 4x4 board holding 2x2 balls. The view shows
	/// orbs (slots 0-3: top left, top right, bottom left, bottom right), which follow the game's
	/// events; logic holds the balls as the rules see them, ahead of the view while events play out.
	/// The same objects serve every game.
	/// </summary>
	public class Square
	{
		public enum State
		{
			Normal,
			Selected
		}

		public int id;
		public Position position;
		public State state;
		public Orb[] orbs = new Orb[4];
		internal Orb[] logic = new Orb[4];

		public Square(int id)
		{
			this.id = id;
			position = new Position(id / 4, id % 4);
			for(int i = 0; i < 4; i++) {
				orbs[i] = new Orb(this, i);
				logic[i] = new Orb(this, i);
			}
		}

		/// <summary>
		/// A screw ball fixes the square: it neither slides, nor gets pushed, nor rotates.
		/// </summary>
		public bool IsScrewed {
			get {
				foreach(Orb orb in logic) {
					if(orb.feature == OrbFeature.Screw) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Selected while the player drags the square, Normal again on release.
		/// </summary>
		public void ChangeStateTo(State state)
		{
			this.state = state;
		}
	}
}
