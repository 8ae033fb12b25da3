/*
 * Precomputes, for each cell of an 8 by 8 grid, which straight lines from a fixed table pass
 * through that cell, and keeps one shared list of line indices waiting to be checked. The static
 * constructor walks each line from its start cell to its end cell and records the line's index in
 * every cell along the way, then seeds the check list. Callers clear the list with ResetCheckList,
 * add the lines through changed cells with AddToCheckList, and read the result from ToCheck. All
 * state is static, so every caller shares the same list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BlastBall
{
	public class Rows
	{
		/// <summary>
		/// forPosition[l, c, 0] counts the lines through cell (l, c), and slots 1 up to that count
		/// hold their indices, so each cell can store at most 39.
		/// </summary>
		private static int[,,] forPosition;
		/// <summary>
		/// Each entry gives a start line and column, followed by an end line and column.
		/// </summary>
		private static int[,] list;

		//rows to be checked for combo blasts
		private static List<int> toCheck;

		/// <summary>
		/// All data is static, so instances carry no state.
		/// </summary>
		public Rows()
		{
		}

		static Rows ()
		{
			// An entry's position in this table is its index, which is what the check list stores,
			// so reordering or inserting entries changes the indices callers see.
			list = new int[,]
			{
				{0, 0,            0, 4},
				{0, 0,            0, 5},
				{0, 0,            0, 6},
				{0, 0,            0, 7},
				{0, 1,            0, 5},
				{0, 1,            0, 6},
				{0, 1,            0, 7},
				{0, 2,            0, 6},
				{0, 2,            0, 7},
				{0, 3,            0, 7},
				{1, 0,            1, 4},
				{1, 0,            1, 5},
				{1, 0,            1, 6},
				{1, 0,            1, 7},
				{1, 1,            1, 5},
				{1, 1,            1, 6},
				{1, 1,            1, 7},
				{1, 2,            1, 6},
				{1, 2,            1, 7},
				{1, 3,            1, 7},
				{2, 0,            2, 4},
				{2, 0,            2, 5},
				{2, 0,            2, 6},
				{2, 0,            2, 7},
				{2, 1,            2, 5},
				{2, 1,            2, 6},
				{2, 1,            2, 7},
				{2, 2,            2, 6},
				{2, 2,            2, 7},
				{2, 3,            2, 7},
				{3, 0,            3, 4},
				{3, 0,            3, 5},
				{3, 0,            3, 6},
				{3, 0,            3, 7},
				{3, 1,            3, 5},
				{3, 1,            3, 6},
				{3, 1,            3, 7},
				{3, 2,            3, 6},
				{3, 2,            3, 7},
				{3, 3,            3, 7},
				{4, 0,            4, 4},
				{4, 0,            4, 5},
				{4, 0,            4, 6},
				{4, 0,            4, 7},
				{4, 1,            4, 5},
				{4, 1,            4, 6},
				{4, 1,            4, 7},
				{4, 2,            4, 6},
				{4, 2,            4, 7},
				{4, 3,            4, 7},
				{5, 0,            5, 4},
				{5, 0,            5, 5},
				{5, 0,            5, 6},
				{5, 0,            5, 7},
				{5, 1,            5, 5},
				{5, 1,            5, 6},
				{5, 1,            5, 7},
				{5, 2,            5, 6},
				{5, 2,            5, 7},
				{5, 3,            5, 7},
				{6, 0,            6, 4},
				{6, 0,            6, 5},
				{6, 0,            6, 6},
				{6, 0,            6, 7},
				{6, 1,            6, 5},
				{6, 1,            6, 6},
				{6, 1,            6, 7},
				{6, 2,            6, 6},
				{6, 2,            6, 7},
				{6, 3,            6, 7},
				{7, 0,            7, 4},
				{7, 0,            7, 5},
				{7, 0,            7, 6},
				{7, 0,            7, 7},
				{7, 1,            7, 5},
				{7, 1,            7, 6},
				{7, 1,            7, 7},
				{7, 2,            7, 6},
				{7, 2,            7, 7},
				{7, 3,            7, 7},
				{0, 0,            4, 0},
				{0, 0,            5, 0},
				{0, 0,            6, 0},
				{0, 0,            7, 0},
				{1, 0,            5, 0},
				{1, 0,            6, 0},
				{1, 0,            7, 0},
				{2, 0,            6, 0},
				{2, 0,            7, 0},
				{3, 0,            7, 0},
				{0, 1,            4, 1},
				{0, 1,            5, 1},
				{0, 1,            6, 1},
				{0, 1,            7, 1},
				{1, 1,            5, 1},
				{1, 1,            6, 1},
				{1, 1,            7, 1},
				{2, 1,            6, 1},
				{2, 1,            7, 1},
				{3, 1,            7, 1},
				{0, 2,            4, 2},
				{0, 2,            5, 2},
				{0, 2,            6, 2},
				{0, 2,            7, 2},
				{1, 2,            5, 2},
				{1, 2,            6, 2},
				{1, 2,            7, 2},
				{2, 2,            6, 2},
				{2, 2,            7, 2},
				{3, 2,            7, 2},
				{0, 3,            4, 3},
				{0, 3,            5, 3},
				{0, 3,            6, 3},
				{0, 3,            7, 3},
				{1, 3,            5, 3},
				{1, 3,            6, 3},
				{1, 3,            7, 3},
				{2, 3,            6, 3},
				{2, 3,            7, 3},
				{3, 3,            7, 3},
				{0, 4,            4, 4},
				{0, 4,            5, 4},
				{0, 4,            6, 4},
				{0, 4,            7, 4},
				{1, 4,            5, 4},
				{1, 4,            6, 4},
				{1, 4,            7, 4},
				{2, 4,            6, 4},
				{2, 4,            7, 4},
				{3, 4,            7, 4},
				{0, 5,            4, 5},
				{0, 5,            5, 5},
				{0, 5,            6, 5},
				{0, 5,            7, 5},
				{1, 5,            5, 5},
				{1, 5,            6, 5},
				{1, 5,            7, 5},
				{2, 5,            6, 5},
				{2, 5,            7, 5},
				{3, 5,            7, 5},
				{0, 6,            4, 6},
				{0, 6,            5, 6},
				{0, 6,            6, 6},
				{0, 6,            7, 6},
				{1, 6,            5, 6},
				{1, 6,            6, 6},
				{1, 6,            7, 6},
				{2, 6,            6, 6},
				{2, 6,            7, 6},
				{3, 6,            7, 6},
				{0, 7,            4, 7},
				{0, 7,            5, 7},
				{0, 7,            6, 7},
				{0, 7,            7, 7},
				{1, 7,            5, 7},
				{1, 7,            6, 7},
				{1, 7,            7, 7},
				{2, 7,            6, 7},
				{2, 7,            7, 7},
				{3, 7,            7, 7},
				{3, 0,            7, 4},
				{2, 0,            6, 4},
				{2, 0,            7, 5},
				{3, 1,            7, 5},
				{1, 0,            5, 4},
				{1, 0,            6, 5},
				{1, 0,            7, 6},
				{2, 1,            6, 5},
				{2, 1,            7, 6},
				{3, 2,            7, 6},
				{0, 0,            4, 4},
				{0, 0,            5, 5},
				{0, 0,            6, 6},
				{0, 0,            7, 7},
				{1, 1,            5, 5},
				{1, 1,            6, 6},
				{1, 1,            7, 7},
				{2, 2,            6, 6},
				{2, 2,            7, 7},
				{3, 3,            7, 7},
				{0, 1,            4, 5},
				{0, 1,            5, 6},
				{0, 1,            6, 7},
				{1, 2,            5, 6},
				{1, 2,            6, 7},
				{2, 3,            6, 7},
				{0, 2,            4, 6},
				{0, 2,            5, 7},
				{1, 3,            5, 7},
				{0, 3,            4, 7},
				{4, 0,            0, 4},
				{5, 0,            1, 4},
				{5, 0,            0, 5},
				{4, 1,            0, 5},
				{6, 0,            2, 4},
				{6, 0,            1, 5},
				{6, 0,            0, 6},
				{5, 1,            1, 5},
				{5, 1,            0, 6},
				{4, 2,            0, 6},
				{7, 0,            3, 4},
				{7, 0,            2, 5},
				{7, 0,            1, 6},
				{7, 0,            0, 7},
				{6, 1,            2, 5},
				{6, 1,            1, 6},
				{6, 1,            0, 7},
				{5, 2,            1, 6},
				{5, 2,            0, 7},
				{4, 3,            0, 7},
				{7, 1,            3, 5},
				{7, 1,            2, 6},
				{7, 1,            1, 7},
				{6, 2,            2, 6},
				{6, 2,            1, 7},
				{5, 3,            1, 7},
				{7, 2,            3, 6},
				{7, 2,            2, 7},
				{6, 3,            2, 7},
				{7, 3,            3, 7}
			};

			// Must run before the seeding calls below, because it creates the list they add to.
			ResetCheckList();

			forPosition = new int[8, 8, 40];
			// Only entries 0 to 219 are read.
			for(int i = 0; i < 220; i++)
			{
				// The walk below stops only when it lands exactly on the end cell, so each entry's
				// end must be reachable from its start by whole steps of this direction.
				Direction dir = Direction.GetDirectionBetween(new Position(
					list[i, 0], list[i, 1]), new Position(list[i, 2], list[i, 3]));
				int l = list[i, 0];
				int c = list[i, 1];
				// The count goes up first and is then used as the slot, so indices fill slots 1,
				// 2, 3 and so on and never overwrite slot 0. Recording the start cell before the
				// loop covers the cells from start to end inclusive, so entry 0, from (0, 0) to
				// (0, 4), stores 0 at (0, 0), at each cell it steps through and at (0, 4).
				forPosition[l, c, 0]++;
				forPosition[l, c, (forPosition[l, c, 0])] = i;

				while((l != list[i, 2]) || (c != list[i, 3]))
				{
					l += dir.Step.line;
					c += dir.Step.column;
					forPosition[l, c, 0]++;
					forPosition[l, c, (forPosition[l, c, 0])] = i;
				}
			}
			// The list starts with every line through these four cells, with duplicates dropped.
			AddToCheckList(0, 0);
			AddToCheckList(0, 1);
			AddToCheckList(1, 0);
			AddToCheckList(1, 1);

			// Writes to the Unity console once the tables are built.
			Debug.Log("Done");
		}

		public static void ResetCheckList()
		{
			// Creates the list on first use and reuses the same object afterward, so a reference
			// taken from ToCheck stays valid and sees later resets.
			if (toCheck == null) {
				toCheck = new List<int> ();
			}
			toCheck.Clear ();
		}

		/// <summary>
		/// Appends each line through (line, column) that is not already listed, in first-seen
		/// order; Contains scans the whole list for each candidate, and coordinates outside 0 to 7
		/// throw IndexOutOfRangeException.
		/// </summary>
		public static void AddToCheckList(int line, int column)
		{
			for(int j = 1; j <= forPosition[line, column, 0]; j++)
			{
				if(!toCheck.Contains(forPosition[line, column, j]))
				{
					toCheck.Add(forPosition[line, column, j]);
				}
			}
		}

		/// <summary>
		/// Returns the shared list itself, so changes a caller makes alter what every later reader
		/// sees.
		/// </summary>
		public static List<int> ToCheck {
			get { return toCheck; }
		}
	}
}
