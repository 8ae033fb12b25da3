/*
 * Tracks game counters for each AchievementType in an int array indexed by the enum, and compares
 * them with a target set to decide whether a goal is met. An instance starts empty, from an int
 * array or from a digit string, and its counters change through IncreaseValue and NextPhase.
 */
using UnityEngine;
using System;

namespace BlastBall
{
	public class Achievements
	{
		private int[] values;

		public Achievements()
		{
			values = new int[(int)AchievementType.Count];
		}

		public Achievements(int[] values)
		{
			this.values = new int[(int)AchievementType.Count];
			for (int i = 0; i < values.Length && i < this.values.Length; i++) 
			{
				this.values[i] = values[i];
			}
		}

		public Achievements(string achievs)
		{
			int index = 0;
			values = new int[(int)AchievementType.Count];

			for (int i = 0; i < (int)AchievementType.Count && index < achievs.Length; ++i) 
			{				
				int intVal = 0;

				for (; index < achievs.Length && Char.IsDigit(achievs[index]); index++)
				{
					intVal = intVal*10 + achievs[index]-'0';					
				}
				
				// Skips exactly one separator after each number, so "3,120,5" gives 3, 120, 5 and
				// "3,,5" gives 3, 0, 5; slots past the string's end stay zero.
				index++;

				values[i] = intVal;
			}
		}

		public enum Result
		{
			None,
			Completed,
			Failed
		}

		public enum AchievementType
		{
			PhaseCount,
			Score,
			TotalBonuses,
			LinesCreated,
			BlockedSquares,
			UberMarbles,
			BlackBonuses,
			BlackBonusesUsed,
			WhiteBonuses,
			WhiteBonusesUsed,
			Count
		}

		public int GetValue(AchievementType achievType)
		{
			return values[(int)achievType];
		}

		public void IncreaseValue(AchievementType achievType)
		{
			values[(int)achievType]++;
		}
		
		public void IncreaseValue(AchievementType achievType,int value)
		{
			values[(int)achievType]+=value;
		}

		public void NextPhase()
		{
			IncreaseValue(AchievementType.PhaseCount);
		}

		public Result CompareTo(Achievements target)
		{
			if (target==null) return Result.None;

			bool completed = true;
			// Starting at Score leaves PhaseCount out of completion; every other counter must
			// reach the target's.
			for (AchievementType achievType = AchievementType.Score; achievType < AchievementType.Count; achievType++) 
			{
				if (GetValue(achievType)<target.GetValue(achievType))
					completed = false;
			}

			if (completed) return Result.Completed;

			// Failed only when the target sets a phase limit and this run has reached it without
			// completing.
			if (target.GetValue(AchievementType.PhaseCount)>0 && 
			    GetValue(AchievementType.PhaseCount)>=target.GetValue(AchievementType.PhaseCount))
				return Result.Failed;

			return Result.None;
		}
	}
}
