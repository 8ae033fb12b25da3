/*
 * Holds a ball's type, feature and counter, plus a modified flag that the setters raise and
 * DidUpdate clears. It converts among three forms: a single character, a packed integer and the
 * fields themselves. The counter matters only for bombs, because GetCounter and the comparisons
 * report 0 for every other feature. Static helpers swap Black and White and decide whether two
 * types match.
 */
using UnityEngine;

namespace BlastBall
{
	public class OrbInfo
	{
		public OrbType type;
		public OrbFeature feature;
		/// <summary>
		/// Read through GetCounter, which returns it only when the feature is Bomb.
		/// </summary>
		protected int counter;
		protected bool modified;

		public OrbInfo()
		{
			Reset();
		}

		public OrbInfo(OrbType type, OrbFeature feature)
		{
			this.type = type;
			this.feature = feature;

			this.counter = 0;
			this.modified = true;
		}
		
		public OrbInfo(OrbType type, OrbFeature feature, int counter)
		{
			this.type = type;
			this.feature = feature;

			this.counter = counter;
			this.modified = true;
		}

		public OrbInfo(char orbChar)
		{
			Set(orbChar);
		}

		public OrbInfo(int orbInfo)
		{
			Set(orbInfo);
		}

		/// <summary>
		/// 'A' to 'G' give Black bombs with counters 1 to 7, so 'C' is 67 and 67 - 65 + 1 = 3; 'a'
		/// to 'g' give White bombs in the same way, and any unlisted character empties the orb.
		/// </summary>
		public void Set(char orbChar)
		{
			switch(orbChar)
			{
			case '0':
				Reset();
				break;
			case '1':
				Set(OrbType.Black, OrbFeature.None, 0);
				break;
			case '2':
				Set(OrbType.White, OrbFeature.None, 0);
				break;
			case '3':
				Set(OrbType.Gray, OrbFeature.None, 0);
				break;
			case 'S':
				Set(OrbType.Black, OrbFeature.Special, 0);
				break;
			case 's':
				Set(OrbType.White, OrbFeature.Special, 0);
				break;
			case 'W':
				Set(OrbType.Black, OrbFeature.Screw, 0);
				break;
			case 'w':
				Set(OrbType.White, OrbFeature.Screw, 0);
				break;
			default:
				if('A' <= orbChar && orbChar <= 'G')
				{
					Set(OrbType.Black, OrbFeature.Bomb, (int)orbChar - 65 + 1);
				}
				else if('a' <= orbChar && orbChar <= 'g')
				{
					Set(OrbType.White, OrbFeature.Bomb, (int)orbChar - 97 + 1);
				}
				else
				{
					Reset();
				}
				break;
			}
		}

		protected void Set(OrbType type, OrbFeature feature, int counter)
		{
			this.type = type;
			this.feature = feature;
			this.counter = counter;
			modified = true;
		}

		/// <summary>
		/// Packs the value as featurePart * 4 + type, where a bomb's featurePart is 7 + counter, so
		/// a bomb with counter 3 gives 10 * 4 + (int)type; it round-trips through Set(int) only
		/// while (int)type stays below 4 and other features stay below 7.
		/// </summary>
		public int GetInfo()
		{
			int _feature = (feature == OrbFeature.Bomb)
				? 7 + counter : (int)feature;
			return _feature * 4 + (int)type;
		}

		/// <summary>
		/// Reverses GetInfo: a quotient of 7 or more means Bomb with counter quotient - 7. It
		/// leaves modified alone, so an OrbInfo built from an int starts with modified false.
		/// </summary>
		protected void Set(int orbInfo)
		{
			int _feature = orbInfo / 4;
			type = (OrbType)(orbInfo % 4);
			if(_feature >= 7)
			{
				feature = OrbFeature.Bomb;
				counter = _feature - 7;
			}
			else
			{
				feature = (OrbFeature)_feature;
				counter = 0;
			}
		}

		public void Reset()
		{
			Set(OrbType.None, OrbFeature.None, 0);
		}

		public bool WasModified {
			get { return modified; }
		}

		public void DidUpdate()
		{
			modified = false;
		}

		public void DidRotate()
		{
			modified = true;
		}

		public OrbType Type {
			get { return type; }
		}

		public OrbFeature Feature {
			get { return feature; }
		}

		public int GetCounter()
		{
			return (feature == OrbFeature.Bomb) ? counter : 0;
		}

		public bool IsNormal {
			get { return (feature == OrbFeature.None); }
		}

		public bool IsSpecial {
			get
			{ 
				return (feature == OrbFeature.Special)
					|| (feature == OrbFeature.OrbChanger)
					|| (feature == OrbFeature.SquareRotator)
					|| (feature == OrbFeature.TimeBooster);
			}
		}

		public bool HasBomb {
			get { return (feature == OrbFeature.Bomb); }
		}

		public bool IsScrewed {
			get { return (feature == OrbFeature.Screw); }
		}

		public bool IsEmpty {
			get { return (type == OrbType.None); }
		}
		
		public bool IsGray {
			get { return (type == OrbType.Gray); }
		}

		/// <summary>
		/// Gray and None map to themselves; OppositeOf below returns the same results.
		/// </summary>
		public static OrbType OppositeType(OrbType type)
		{
			return (type == OrbType.Black) ? OrbType.White
				: ((type == OrbType.White) ? OrbType.Black : type);
		}

		public bool IsTheSameAs(OrbInfo orbInfo)
		{
			return ((type == orbInfo.type)
			        && (feature == orbInfo.feature)
					&& (GetCounter() == orbInfo.GetCounter()));
		}

		/// <summary>
		/// Because GetCounter is 0 for every feature except Bomb, this can be true only for two
		/// bombs of the same type whose counters differ.
		/// </summary>
		public bool OnlyDiffersByCounter(OrbInfo orbInfo)
		{
			return ((GetCounter() != orbInfo.GetCounter())
			        && (type == orbInfo.type)
					&& (feature == orbInfo.feature));
		}

		public static OrbType OppositeOf(OrbType orbType)
		{
			return (orbType == OrbType.Black) ? OrbType.White
				: ((orbType == OrbType.White)
					? OrbType.Black : orbType);
			
		}

		public static bool IsSpecialFeature(OrbFeature feature)
		{
			return (feature == OrbFeature.Special)
				|| (feature == OrbFeature.OrbChanger)
					|| (feature == OrbFeature.SquareRotator)
					|| (feature == OrbFeature.TimeBooster);
		}

		/// <summary>
		/// Gray matches any type except None, and None matches only None, so Gray with White is
		/// true and Gray with None is false.
		/// </summary>
		public static bool TypesMatch(OrbType type1, OrbType type2)
		{
			return ((type1 == type2)
			        || ((type1 == OrbType.Gray) && (type2 != OrbType.None))
			        || ((type1 != OrbType.None) && (type2 == OrbType.Gray)));
		}


		public override string ToString ()
		{
			return string.Format("[OrbInfo: Type={0}, Feature={1}, Counter={2}]",
			                     Type, Feature, GetCounter());
		}
	}
}
