/*
 * Checks the helpers that gameplay depends on: score texts with dot thousands separators, the
 * brace-and-comma save strings and how they split back into parts, direction and position
 * arithmetic, and the static list of rows to check around a cell.
 */
using BlastBall;
using calvovo;
using Xunit;

// The first commit's code that the jobs rest on: score texts, the save strings, the row table.
public class BuildTests {
	[Fact]
	public void ScoresGetThousandsDots() {
		Assert.Equal("0", Functions.ValueToScore(0));
		Assert.Equal("999", Functions.ValueToScore(999));
		Assert.Equal("1.000", Functions.ValueToScore(1000));
		Assert.Equal("12.045", Functions.ValueToScore(12045));
		// Dots go in every three digits counted from the right, so 1000001 gets two.
		Assert.Equal("1.000.001", Functions.ValueToScore(1000001));
	}

	[Fact]
	public void SavedArraysReadBack() {
		string ints = Serialize.IntArray(new int[] { 3, 0, 12 });
		Assert.Equal("{3,0,12}", ints);
		Assert.Equal(new string[] { "3", "0", "12" }, Serialize.GetParts(ints, ','));
		string names = Serialize.StringArray(new string[] { "ann;5", "bob" });
		// With no separator given, GetParts also splits at the ';' inside "ann;5", so two saved
		// strings read back as three parts.
		Assert.Equal(new string[] { "ann", "5", "bob" }, Serialize.GetParts(names));
		Assert.Equal("{}", Serialize.StringArray(new string[0]));
		Assert.Equal("{1,0,1}", Serialize.BoolArray(new bool[] { true, false, true }));
		Assert.Equal("42", Serialize.GetValue("score:42"));
	}

	[Fact]
	public void DirectionsAndPositionsCombine() {
		Position from = new Position(2, 2);
		Assert.Equal("Right", from.GetDirectionTo(new Position(2, 5)).ToString());
		Direction upRight = from.GetDirectionTo(new Position(1, 3));
		Assert.Equal(5, upRight.GetValue());
		Assert.True((Direction.Up + Direction.Down).IsSameAs(Direction.None));
		Assert.True(Direction.Left.IsOppositeOf(Direction.Right));
		Assert.Equal(new Position(1, 2), from + Direction.Up.Step);
		Assert.Equal(new Position(2, 1), Position.PositionFromLinearIndex(9, 4));
		// (3,1) is not greater than (2,2) although its line is, so the comparison is not line
		// first.
		Assert.True(new Position(3, 3) > from && !(new Position(3, 1) > from));
	}

	[Fact]
	public void EveryRowThroughACellIsQueuedOnce() {
		// The check list is static, so it is emptied first and counts from earlier calls don't
		// carry over.
		Rows.ResetCheckList();
		Rows.AddToCheckList(0, 0);
		// through the corner: 4 rows along the top line, 4 down the first column, 4 on the diagonal
		Assert.Equal(12, Rows.ToCheck.Count);
		Assert.Contains(0, Rows.ToCheck);
		Assert.Contains(80, Rows.ToCheck);
		Rows.AddToCheckList(0, 0);
		Assert.Equal(12, Rows.ToCheck.Count);
		Rows.AddToCheckList(0, 4);
		Assert.Contains(9, Rows.ToCheck);
		Assert.DoesNotContain(10, Rows.ToCheck);
	}
}
