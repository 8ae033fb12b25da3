/*
 * Tracks a ball in one slot of a square and keeps two views of it. The inherited fields hold the
 * applied state, and currentState, which normally points at the object itself, can point at a
 * predicted OrbInfo instead. SetNextState builds a prediction and counts a pending event,
 * UpdateState() makes that prediction visible, and UpdateState(eventType) applies the event to the
 * fields and counts it off. Once no events are pending, currentState points back at the object.
 * Properties such as Type and IsSpecial read currentState, while the Get methods read the applied
 * fields.
 */
using UnityEngine;

namespace BlastBall
{
	public class Orb : OrbInfo
	{
		public const float TimeDelay = 0.2f;
		public const float ChangeDelay = 0.05f;
		public const float UpgradeDelay = 0.4f;
		public const float ScoreDelay = 0.1f;

		protected Square square;
		protected int orbIndex;
		private OrbInfo currentState;
		private OrbInfo nextState;
		/// <summary>
		/// Only SetNextState raises it and only UpdateState(eventType) lowers it, with a clamp at 0
		/// so surplus updates cannot make it negative.
		/// </summary>
		public int eventsCount;

		/// <summary>
		/// Starts empty; the two-argument Set leaves counter at -1, which GetCounter hides unless
		/// the feature becomes Bomb.
		/// </summary>
		public Orb(Square square, int positionInSquare) {
			this.square = square;
			this.orbIndex = positionInSquare;
			Set(OrbType.None, OrbFeature.None);
			currentState = this;
			nextState = null;
		}

		public Orb(Square square, int positionInSquare,
		           OrbType type, OrbFeature feature) : base(type, feature)
		{
			this.square = square;
			this.orbIndex = positionInSquare;
			currentState = this;
			nextState = null;
		}
		
		public Orb(Square square, int positionInSquare, OrbType type,
		           OrbFeature feature, int counter) : base(type, feature, counter)
		{
			this.square = square;
			this.orbIndex = positionInSquare;
			currentState = this;
			nextState = null;
		}

		public Orb(Square square, int positionInSquare, char orbChar) : base(orbChar)
		{
			this.square = square;
			this.orbIndex = positionInSquare;
			currentState = this;
			nextState = null;
		}

		/// <summary>
		/// Declared with new, so code that holds this object as an OrbInfo reads the base property
		/// and sees the applied fields, not the prediction.
		/// </summary>
		public new OrbType Type {
			get { return currentState.type; }
		}

		public OrbType GetOrbType()
		{
			return base.type;
		}

		public new OrbFeature Feature {
			get { return currentState.feature; }
		}

		public OrbFeature GetFeature()
		{
			return base.feature;
		}

		public int Counter {
			get { return currentState.GetCounter(); }
		}

		public bool IsNormal {
			get { return (currentState.feature == OrbFeature.None); }
		}

		public bool GetIsNormal()
		{
			return (base.feature == OrbFeature.None);
		}
		
		public bool IsSpecial {
			get
			{ 
				return (currentState.feature == OrbFeature.Special)
					|| (currentState.feature == OrbFeature.OrbChanger)
						|| (currentState.feature == OrbFeature.SquareRotator)
						|| (currentState.feature == OrbFeature.TimeBooster);
			}
		}

		public bool GetIsSpecial()
		{
			return (base.feature == OrbFeature.Special)
				|| (base.feature == OrbFeature.OrbChanger)
					|| (base.feature == OrbFeature.SquareRotator)
					|| (base.feature == OrbFeature.TimeBooster);
		}

		public bool HasBomb {
			get { return (currentState.feature == OrbFeature.Bomb); }
		}

		public bool IsScrewed {
			get { return (currentState.feature == OrbFeature.Screw); }
		}

		public bool IsEmpty {
			get { return (currentState.type == OrbType.None); }
		}

		public bool IsGray {
			get { return (currentState.type == OrbType.Gray); }
		}

		/// <summary>
		/// Changes counter whatever the feature is and clamps it at 0, so 2 with modifier -5 gives
		/// 0, and it always returns true.
		/// </summary>
		public bool UpdateCounter(int modifier)
		{
			counter += modifier;
			if(counter < 0)
			{
				counter = 0;
			}
			return true;
		}

		/// <summary>
		/// Marks the orb modified even when the event fails; event types with no case change
		/// nothing but still count down and return true.
		/// </summary>
		public bool UpdateState(AppEventType eventType)
		{
			this.modified = true;
			bool wasSuccessful = true;
			switch(eventType)
			{
			case AppEventType.RemoveOrb:
				Set(OrbType.None, OrbFeature.None, 0);
				break;
			case AppEventType.PassOrb:
				this.counter = 0;
				if(feature == OrbFeature.Bomb || feature == OrbFeature.Screw)
				{
					feature = OrbFeature.None;
				}
				break;
			// OppositeType swaps Black and White but leaves Gray and None as they are, and the
			// two-argument Set puts counter at -1.
			case AppEventType.UpgradeOrb:
				Set(OrbInfo.OppositeType(type), OrbFeature.Special);
				break;
			case AppEventType.UpgradeOrb2:
				Set(OrbInfo.OppositeType(type), OrbFeature.None);
				break;
			case AppEventType.UberUpgradeOrb:
				Set(OrbType.Gray, OrbFeature.None);
				break;
			case AppEventType.UseSpecial:
				if(OrbInfo.IsSpecialFeature(feature))
				{
					feature = OrbFeature.None;
				}
				else
				{
					wasSuccessful = false;
				}
				break;
			// Fails on any orb that has a feature; a Gray or empty orb without one stays unchanged
			// but is still reported as a success.
			case AppEventType.ChangeOrbType:
				if(feature != OrbFeature.None)
				{
					wasSuccessful = false;
				}
				else if(type == OrbType.White)
				{
					Set(OrbType.Black, OrbFeature.None);
				}
				else if(type == OrbType.Black)
				{
					Set(OrbType.White, OrbFeature.None);
				}
				break;
			case AppEventType.DefuseBomb:
				if(feature != OrbFeature.Bomb)
				{
					wasSuccessful = false;
				}
				else
				{
					feature = OrbFeature.None;
					counter = 0;
				}
				break;
			case AppEventType.UnscrewOrb:
				if(feature != OrbFeature.Screw)
				{
					wasSuccessful = false;
				}
				else
				{
					feature = OrbFeature.None;
				}
				break;
			}
			// After two SetNextState calls the count is 2, so the first update still shows the
			// prediction at 1, and the second drops the count to 0 and shows the applied fields
			// again.
			eventsCount--;
			if(eventsCount <= 0)
			{
				eventsCount = 0;
				currentState = this;
			}
			return wasSuccessful;
		}

		/// <summary>
		/// Predicts from currentState, so chained calls build on earlier predictions, and predicted
		/// states always carry counter 0; a second call before UpdateState() replaces nextState but
		/// still adds to eventsCount.
		/// </summary>
		public void SetNextState(AppEventType eventType)
		{
			eventsCount++;
			switch(eventType)
			{
			case AppEventType.UpgradeOrb:
				nextState = new OrbInfo(OrbInfo.OppositeType(currentState.type),
				                        OrbFeature.Special);
				break;
			case AppEventType.UpgradeOrb2:
				nextState = new OrbInfo(OrbInfo.OppositeType(currentState.type),
				                        OrbFeature.None);
				break;
			case AppEventType.UberUpgradeOrb:
				nextState = new OrbInfo(OrbType.Gray, OrbFeature.None);
				break;
			case AppEventType.ChangeOrbType:
				nextState = new OrbInfo(OrbInfo.OppositeType(currentState.type),
				                        OrbFeature.None);
				break;
			case AppEventType.PassOrb:
				// As in UpdateState, only bombs and screws lose their feature.
				nextState = new OrbInfo(currentState.type, currentState.HasBomb || currentState.IsScrewed
				                        ? OrbFeature.None : currentState.feature);
				break;
			case AppEventType.UseSpecial:
			case AppEventType.UnscrewOrb:
			case AppEventType.DefuseBomb:
				nextState = new OrbInfo(currentState.type,
				                        OrbFeature.None);
				break;
			default:
				// Any other event, RemoveOrb included, predicts an empty orb.
				nextState = new OrbInfo();
				break;
			}
		}

		/// <summary>
		/// Does nothing unless a prediction is pending, so a second call in a row changes nothing.
		/// </summary>
		public void UpdateState()
		{
			if(nextState != null)
			{
				currentState = nextState;
				nextState = null;
			}
		}

		public void Set(OrbType type, OrbFeature feature)
		{
			this.type = type;
			this.feature = feature;
			this.counter = -1;
			modified = true;
		}

		/// <summary>
		/// Public and marked new, so outside code can set all three values through the protected
		/// base method of the same signature.
		/// </summary>
		public new void Set(OrbType type, OrbFeature feature, int counter)
		{
			this.type = type;
			this.feature = feature;
			this.counter = counter;
			modified = true;
		}

		public void SetFeature(OrbFeature feature)
		{
			this.feature = feature;
			modified = true;
		}


		/// <summary>
		/// Only a bomb keeps the source counter; every other feature gets 0 instead of the -1 that
		/// Set leaves.
		/// </summary>
		public void Copy(OrbInfo orb)
		{
			Set(orb.type, orb.feature);
			if(orb.feature == OrbFeature.Bomb)
			{
				counter = orb.GetCounter();
			}
			else
			{
				counter = 0;
			}
		}

		public int SquareId {
			get { return (square == null) ? -1 : square.id; }
		}

		public int Index {
			get { return orbIndex; }
		}
	}
}
