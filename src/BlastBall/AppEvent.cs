/*
 * Describes a game event as a fixed type plus two ints, info and position, which the properties
 * pack in different layouts: board line and column, square plus orb index, square move, orb info
 * or a plain modifier. Reading a view other than the one last written reinterprets the same
 * numbers. One static handler is shared by all events.
 */
namespace BlastBall
{
	public class AppEvent
	{
		private readonly AppEventType type;
		
		protected int info;
		protected int position;
		
		private static IAppEventHandler eventHandler;
		
		public AppEvent (AppEventType type)
		{
			this.type = type;
		}
		
		public Position Position
		{
			// Packs line*16+column: (2,3) becomes 35, then 35/16=2 and 35%16=3; columns must stay
			// below 16 to round-trip.
			get {return new Position(position/16, position%16); }
			set { position = value.line*16+value.column; }
		}
		
		public void SetPosition(int squareId, int orbIndex)
		{
			// Square 5 with orb 2 gives 29; OrbSquare reads 29%12=5 and OrbIndex reads 29/12=2.
			position = orbIndex * 12 + squareId;
		}
		
		public int OrbSquare
		{
			get { return position % 12; }
			// The setter replaces the whole position, so OrbIndex becomes value/12.
			set { position = value; }
		}

		public int OrbIndex
		{
			get { return position / 12; }
		}
			
		public OrbInfo OrbInfo
		{
			get { return new OrbInfo(info); }
			set { info = value.GetInfo(); }
		}

		public int SquareId
		{
			get { return info; }
			set { info = value; }
		}

		public SquareMove Move
		{
			get { 
				// Direction 3 with distance 4 is stored as 23: 23%5=3 and 23/5=4; the square id
				// lives in info.
				int direction = position % 5;
				int distance = position / 5;
				return new SquareMove(info, new Direction(direction), distance); 
			}
			set { 
				info = value.squareId;
				position = value.distance * 5 + value.direction.GetValue();
			}
		}
		
		public int Modifier
		{
			get { return position; }
			set { position = value; }
		}
		

		
		public AppEventType Type
		{
			get { return type; }
		}
		
		public int Info
		{
			get { return info; }
			set { info = value; }
		}
		
		public static void RegisterEventHandler(IAppEventHandler eventHandler)
		{
			AppEvent.eventHandler = eventHandler;
		}
		
		public static IAppEventHandler Handler
		{
			get { return eventHandler; }
		}
		
		public override string ToString()
		{
			return string.Format("{0} - ({1}, {2}) @ {3},{4} / ({5}, {6})", Type, OrbInfo.Type, OrbInfo.Feature, OrbSquare, OrbIndex, Position.line, Position.column);
		}
		
		public bool IsPlayerEvent
		{
			get { return (type == AppEventType.PlaceOrb || type == AppEventType.MoveSquare || type == AppEventType.UseSpecial || type == AppEventType.DefuseBomb || type == AppEventType.UnscrewOrb); }
		}
		
		public bool IsOrbEvent
		{
			get { return (type == AppEventType.RemoveOrb || type == AppEventType.PassOrb || type == AppEventType.UpgradeOrb || type == AppEventType.UpgradeOrb2 || type == AppEventType.UberUpgradeOrb || type == AppEventType.UseSpecial || type == AppEventType.ChangeOrbType || type == AppEventType.DefuseBomb || type == AppEventType.UnscrewOrb); }
		}
	}
}
