/*
 * Drives GameSession directly, with no board view, through the calls the table makes: Reset,
 * PlaceOrb, CanPush followed by UpdateMove, DidTapOrb followed by RotateSquare or ChangeOrbColor,
 * Rewind and FinishGame. Animations are stood in for by Events, which advances the model ten
 * seconds and drains its event queue. Many assertions rely on that call, because a blasted ball
 * still shows until its events are released. The tutorial modes give the same board each time.
 * Classic play runs on the engine's Random after a fresh Play.EmptyWorld.
 */
using System;
using System.Collections.Generic;
using BlastBall;
using UnityEngine;
using Xunit;

// the game model through GameSession's public members, called as TableScript calls them.
// The tutorial boards are fixed; the classic game is played on the engine's seeded Random.
public class ModelTests {
	/// <summary>
	/// xUnit builds a new instance for each fact, so this runs before every test.
	/// </summary>
	public ModelTests() {
		// The model alone: no board view for the blocked-slide hint.
		TableScript.Default = null;
	}

	static GameSession Game(GameMode mode) {
		GameSession game = new GameSession();
		// No boosts and no missions delegate.
		game.Reset(mode, null, null);
		return game;
	}

	static GameSession Classic() {
		Play.EmptyWorld();
		GameSession game = new GameSession();
		// All six boost slots hold -1. TheLastBallEndsTheGame puts 6 (Extra Balls) in the first
		// slot, which raises the turns from 25 to 35.
		game.Reset(GameMode.Classic, new int[] { -1, -1, -1, -1, -1, -1 }, null);
		return game;
	}

	// The events released within the next ten seconds.
	static List<AppEvent> Events(GameSession game) {
		List<AppEvent> events = new List<AppEvent>();
		// Ten seconds brings every pending event due, and the loop then takes events until
		// GetEvent gives null; board changes such as a blast's emptied slots appear only after
		// this.
		game.Update(10f);
		for(AppEvent evt = game.GetEvent(); evt != null; evt = game.GetEvent())
			events.Add(evt);
		return events;
	}

	static void Slide(GameSession game, int line, int column, int newLine, int newColumn) {
		// CanPush gives the number of squares the push moves, 0 for a push onto the same cell, and
		// a negative number when the move is refused.
		Assert.True(game.CanPush(line, column, newLine, newColumn) > 0);
		Assert.True(game.UpdateMove());
		game.ClearMoves();
	}

	static string Shown(GameSession game, int line, int column) {
		Orb orb = game.GetOrb(line, column);
		// "." for an empty slot; otherwise the type, with "special " in front for a special, as in
		// "special White".
		return orb.IsEmpty ? "." : (orb.IsSpecial ? "special " : "") + orb.Type;
	}

	// A turn of a player who does not look: the first empty slot, the first slide that goes. A
	// game over starts the next game.
	static void Turn(GameSession game) {
		// The restart lets the loops that wait for a screw, a bomb or a bomb ending keep turning
		// for as long as they need.
		if(game.IsOver)
			game.Reset(GameMode.Classic, null, null);
		// cell walks the 8 by 8 slots in line order (line cell / 8, column cell % 8); skipping
		// null and filled slots, the loop stops once a placement moves the phase on.
		for(int cell = 0; game.phase == GameSession.Phase.PlaceOrb; cell++) {
			Orb orb = game.GetOrb(cell / 8, cell % 8);
			if(orb != null && orb.IsEmpty)
				Assert.True(game.PlaceOrb(cell / 8, cell % 8));
		}
		// Squares are indexed the same way on the 4 by 4 grid (cell / 4, cell % 4); the first pair
		// CanPush accepts is applied, and IsOver stops the search when the placement ended the
		// game.
		for(int from = 0; from < 16 && !game.IsOver && game.phase == GameSession.Phase.SlideSquare; from++)
			for(int to = 0; to < 16; to++)
				if(game.CanPush(from / 4, from % 4, to / 4, to % 4) > 0) {
					Assert.True(game.UpdateMove());
					break;
				}
		// Releasing the turn's events leaves a settled board for the next turn.
		Events(game);
	}

	static Position Find(GameSession game, Predicate<Orb> match) {
		// The first match in line order, or null if no slot matches.
		for(int cell = 0; cell < 64; cell++) {
			Orb orb = game.GetOrb(cell / 8, cell % 8);
			if(orb != null && match(orb))
				return new Position(cell / 8, cell % 8);
		}
		return null;
	}

	[Fact]
	public void BallGoesOnlyIntoAnEmptySlotAndARowOfFiveLeavesASpecialAtItsCentre() {
		GameSession game = Game(GameMode.ClassicTutorial1);
		Assert.Equal(GameSession.Phase.PlaceOrb, game.phase);
		Assert.False(game.PlaceOrb(0, 0));
		Assert.False(game.PlaceOrb(4, 2));	// no square there

		Assert.True(game.PlaceOrb(1, 1));	// completes (1,1)-(1,5), all Black
		Assert.Equal(GameSession.Phase.SlideSquare, game.phase);
		// Turns counts slides, not placements, so it stays 0 until a square moves.
		Assert.Equal(0, game.Turns);
		Assert.Equal(1, game.Rows);
		// A second ball in the same turn is refused.
		Assert.False(game.PlaceOrb(3, 4));

		Assert.Equal("Black", Shown(game, 1, 2));	// shown until the blast plays
		List<AppEvent> events = Events(game);
		// The five-ball row gives four RemoveOrb events and one UpgradeOrb event, since its centre
		// slot stays as the special, and MultiplierFly carries the new multiplier, 2.
		Assert.Equal(4, events.FindAll(e => e.Type == AppEventType.RemoveOrb).Count);
		Assert.Single(events.FindAll(e => e.Type == AppEventType.UpgradeOrb));
		Assert.Equal(2, events.Find(e => e.Type == AppEventType.MultiplierFly).Info);
		Assert.Equal(". . special White . .", string.Join(" ", Shown(game, 1, 1), Shown(game, 1, 2), Shown(game, 1, 3), Shown(game, 1, 4), Shown(game, 1, 5)));
		Assert.Equal(50, game.Score);
	}

	[Fact]
	public void SquaresPushEachOtherButNotOverTheEdgeNorStraightBack() {
		GameSession game = Game(GameMode.ClassicTutorial1);
		Assert.True(game.PlaceOrb(1, 1));
		Assert.True(game.CanPush(2, 0, 2, 1) == 1);
		Assert.True(game.UpdateMove());
		Assert.Equal(1, game.Turns);
		Assert.Equal(GameSession.Phase.PlaceOrb, game.phase);
		// GetSquareId maps a cell to the id of the square on it, and gives -1 for an empty cell.
		Assert.Equal(new Position(2, 1), game.GetSquare(game.GetSquareId(2, 1)).position);
		Assert.Null(game.GetSquare(new Position(2, 0)));
		Assert.Equal(-1, game.GetSquareId(2, 0));

		Assert.True(game.CanPush(3, 0, 3, 1) < 0);	// placing comes first
		Assert.True(game.PlaceOrb(5, 6));
		Assert.True(game.CanPush(2, 1, 2, 0) < 0);	// straight back the next turn
		Assert.True(game.CanPush(3, 0, 3, 2) < 0);	// would push a square off the board
		Assert.True(game.CanPush(3, 0, 4, 0) < 0);
		// A push onto its own cell neither moves nor is refused: 0.
		Assert.Equal(0, game.CanPush(3, 0, 3, 0));

		int bottomLeft = game.GetSquareId(3, 0);
		Assert.Equal(3, game.CanPush(3, 0, 3, 1));	// the whole bottom row
		// One entry for each pushed square in push order, the last flagged endOfMove and null
		// after it.
		SquareMove[] moves = game.GetSquareMoves();
		Assert.True(moves[0].direction.IsSameAs(Direction.Right) && moves[0].squareId == bottomLeft && !moves[0].endOfMove);
		Assert.True(moves[2].endOfMove && moves[3] == null);
		Assert.True(game.UpdateMove());
		Assert.Equal(new Position(3, 1), game.GetSquare(bottomLeft).position);
		Assert.NotNull(game.GetSquare(new Position(3, 3)));
		Assert.True(game.CanPush(2, 1, 2, 0) < 0);	// placing again first
		Assert.True(game.PlaceOrb(2, 1));
		Assert.True(game.CanPush(2, 1, 2, 0) > 0);	// a turn later it may go back
	}

	[Fact]
	public void RowsBlastOnceAtTheirFullLengthAndSpecialsChain() {
		// Tutorial 1 as its pointers show it, then three more rows of free play.
		GameSession game = Game(GameMode.ClassicTutorial1);
		Assert.True(game.PlaceOrb(1, 1));
		Slide(game, 2, 0, 2, 1);
		Assert.True(game.PlaceOrb(5, 6));
		Slide(game, 3, 0, 3, 1);
		Assert.True(game.PlaceOrb(2, 1));
		Slide(game, 1, 0, 1, 1);
		Assert.Equal(3, game.Turns);
		// Four rows after three turns: slides complete rows as well as placements.
		Assert.Equal(4, game.Rows);
		Assert.True(game.PlaceOrb(0, 4));
		Assert.Equal(5, game.Rows);
		Slide(game, 0, 2, 0, 3);
		Events(game);
		Assert.True(game.PlaceOrb(4, 6));	// (4,2)-(4,7), six White
		Assert.Equal(6, game.Rows);
		List<AppEvent> events = Events(game);
		// The six-long row scores once, as one bubble, not as two overlapping rows of five.
		Assert.Single(events.FindAll(e => e.Type == AppEventType.ScoreBubble));
		// The six-long row runs over columns 2 to 7, so it has two centres, 4 and 5, and each
		// becomes a special.
		Assert.Equal("special Black special Black", Shown(game, 4, 4) + " " + Shown(game, 4, 5));
		Slide(game, 2, 1, 2, 0);
		Assert.True(game.PlaceOrb(3, 4));
		Assert.Equal(7, game.Rows);

		// Tutorial 2's board: a row whose centre is a special turns it über (gray), and the gray
		// ball completes a second row.
		game = Game(GameMode.ClassicTutorial2);
		Assert.True(game.PlaceOrb(5, 4));
		Slide(game, 1, 0, 1, 2);
		Assert.Equal(2, game.Rows);
		events = Events(game);
		// ComboFly carries 2, matching the two rows this move completed.
		Assert.Equal(2, events.Find(e => e.Type == AppEventType.ComboFly).Info);
		Assert.Contains(events, e => e.Type == AppEventType.UberUpgradeOrb);
		Assert.True(game.GetOrb(4, 5).IsGray);
	}

	[Fact]
	public void WhiteSpecialRotatesASquareAndBlackSpecialChangesARegularBall() {
		// Tutorial 2 as its script runs.
		GameSession game = Game(GameMode.ClassicTutorial2);
		Assert.True(game.PlaceOrb(1, 1));
		Events(game);
		Assert.False(game.DidTapOrb(1, 2));	// not a special
		Assert.True(game.DidTapOrb(1, 3));
		AppEvent use = Events(game).Find(e => e.Type == AppEventType.UseSpecial);
		Assert.Equal(OrbType.White, use.OrbInfo.Type);
		Assert.Equal(new Position(1, 3), use.Position);
		// Once tapped, the special shows as a plain White ball: using it spends it.
		Assert.Equal("White", Shown(game, 1, 3));

		game.RotateSquare(game.GetSquareId(2, 2), 3);	// counter-clockwise
		Assert.Equal("special Black special Black White", Shown(game, 4, 4) + " " + Shown(game, 4, 5) + " " + Shown(game, 5, 4));
		Assert.True(game.DidTapOrb(4, 4));
		Assert.Equal(OrbType.Black, Events(game).Find(e => e.Type == AppEventType.UseSpecial).OrbInfo.Type);
		Assert.False(game.ChangeOrbColor(4, 5));	// a special keeps its colour
		Assert.True(game.ChangeOrbColor(4, 3));	// White to Black completes a row around it
		// Shown Black until Events releases the blast; then the centre of the new row is a
		// special.
		Assert.Equal("Black", Shown(game, 4, 3));
		Events(game);
		Assert.Equal("special White", Shown(game, 4, 3));
		// Using a special does not end the turn: the slide is still due.
		Assert.Equal(GameSession.Phase.SlideSquare, game.phase);

		Assert.True(game.DidTapOrb(4, 3));
		game.RotateSquare(game.GetSquareId(1, 2), 1);	// clockwise: blasts a row
		Assert.Equal(3, game.Rows);
		Slide(game, 3, 1, 2, 1);	// pushes the square above into the gap
		Assert.True(game.DidTapOrb(4, 5));
		Assert.True(game.ChangeOrbColor(4, 6));
		Assert.Equal(4, game.Rows);

		// Two calls still give one EndGame event, and afterwards every slot is empty.
		game.FinishGame(true, false);
		game.FinishGame(false, false);
		Assert.True(game.IsOver);
		Assert.Single(Events(game).FindAll(e => e.Type == AppEventType.EndGame));
		Assert.Null(Find(game, orb => !orb.IsEmpty));
	}

	[Fact]
	public void PowerSquaresPayEachTurnAndRewindTakesBackTheLastAction() {
		// Tutorial 1 starts with three squares of four alike.
		GameSession game = Game(GameMode.ClassicTutorial1);
		Assert.True(game.HasPowerSquares);
		Orb next = game.currentOrb;
		Assert.Equal(OrbType.Black, next.Type);
		Assert.True(game.PlaceOrb(3, 4));
		Assert.True(game.CanPush(0, 2, 0, 3) > 0);
		Assert.True(game.UpdateMove());
		List<AppEvent> ticks = Events(game).FindAll(e => e.Type == AppEventType.PowerSquareTick);
		Assert.Equal(3, ticks.Count);
		// Three power squares tick for 30 each: 3 × 30 = 90, the score.
		Assert.All(ticks, e => Assert.Equal(30, e.Modifier));
		Assert.Equal(90, game.Score);
		Assert.Equal(OrbType.Black, game.currentOrb.Type);	// the script's second ball

		// The rewind restores the state from before the slide, down to the very Orb instance in
		// hand, as Assert.Same checks.
		game.Rewind(false);
		Assert.Equal(GameSession.Phase.SlideSquare, game.phase);
		Assert.Equal(0, game.Turns);
		Assert.Equal(0, game.Score);
		Assert.NotNull(game.GetSquare(new Position(0, 2)));
		Assert.Null(game.GetSquare(new Position(0, 3)));
		Assert.Same(next, game.currentOrb);
		Assert.Equal(OrbType.Black, game.currentOrb.Type);
		Assert.Equal("Black", Shown(game, 3, 4));

		game.Rewind(false);	// one level only
		Assert.Equal(GameSession.Phase.SlideSquare, game.phase);
		Slide(game, 0, 2, 0, 3);
		// Redoing the slide pays the same 90 again.
		Assert.Equal(90, game.Score);

		// In the classic game the ball comes back to be placed again.
		game = Classic();
		Position slot = Find(game, orb => orb.IsEmpty);
		// GetInfo is compared as a number, so the same kind of ball must come back.
		int ball = game.currentOrb.GetInfo();
		Assert.True(game.PlaceOrb(slot.line, slot.column));
		game.Rewind(false);
		Assert.Equal(".", Shown(game, slot.line, slot.column));
		Assert.Equal(GameSession.Phase.PlaceOrb, game.phase);
		Assert.Equal(ball, game.currentOrb.GetInfo());

		// A row's multiplier goes back too, reported with no board origin.
		game = Game(GameMode.ClassicTutorial1);
		Assert.True(game.PlaceOrb(1, 1));
		Events(game);
		game.Rewind(false);
		AppEvent fly = Events(game).Find(e => e.Type == AppEventType.MultiplierFly);
		// The multiplier drops back from 2 to 1.
		Assert.Equal(1, fly.Info);
		Assert.Equal(new Position(-1, -1), fly.Position);
	}

	[Fact]
	public void ScrewsHoldSquaresAndBombsEndTheGameUnlessDefused() {
		GameSession game = Classic();
		while(!game.currentOrb.IsScrewed)
			Turn(game);
		// The first empty slot takes the screwed ball.
		Position screw = Find(game, orb => orb.IsEmpty);
		Assert.True(game.PlaceOrb(screw.line, screw.column));
		// A ball slot lies in the square found by halving both coordinates: slot (5,2) is in
		// square (2,1).
		Position cell = new Position(screw.line / 2, screw.column / 2);
		int screwed = game.GetSquareId(cell.line, cell.column);
		Assert.True(game.HasScrews && game.IsScrewed(screwed) && game.GetSquare(screwed).IsScrewed);
		List<int> before = new List<int>();
		// i encodes a from cell and a to cell on the 4 by 4 grid: from (i / 64, i / 16 % 4), to (i
		// / 4 % 4, i % 4). For example, i = 77 is (1,0) to (3,1).
		for(int i = 0; i < 256; i++)
			if(game.CanPush(i / 64, i / 16 % 4, i / 4 % 4, i % 4) > 0)
				before.Add(i);
		Assert.True(game.Unscrew(screw.line, screw.column));
		Assert.False(game.HasScrews);
		int freed = 0;
		for(int i = 0; i < 256; i++)
			if(game.CanPush(i / 64, i / 16 % 4, i / 4 % 4, i % 4) > 0 && !before.Contains(i)) {
				freed++;
				Assert.Contains(game.GetSquareMoves(), move => move != null && move.squareId == screwed);
			}
		Assert.True(freed > 0);

		// The first bomb is defused, the next one left to go off.
		while(!game.HasBomb || game.IsOver)
			Turn(game);
		// Reached once a bomb is on the board of a live game.
		Position bomb = Find(game, orb => orb.HasBomb);
		// The screw's old slot holds no bomb, so defusing it is refused.
		Assert.False(game.Defuse(screw.line, screw.column));
		Assert.True(game.Defuse(bomb.line, bomb.column));
		Assert.False(game.HasBomb);
		// Defusing keeps the ball in its slot without the bomb.
		Assert.False(game.GetOrb(bomb.line, bomb.column).HasBomb || game.GetOrb(bomb.line, bomb.column).IsEmpty);

		// Bombs are no longer defused, so the game runs until one's counter reaches 0.
		while(game.GetEndType() != EndType.Bomb)
			Turn(game);
		Assert.Equal(EndType.Bomb, game.GetEndType());
		Position exploding = game.GetBombPos();
		Assert.Equal(0, game.GetOrb(exploding.line, exploding.column).Counter);
		game.FinishGame(false, true);
		// After FinishGame, RemoveBomb empties the exploding slot.
		game.RemoveBomb(exploding);
		Assert.Single(Events(game).FindAll(e => e.Type == AppEventType.EndGame));
		Assert.True(game.GetOrb(exploding.line, exploding.column).IsEmpty);
	}

	[Fact]
	public void TheLastBallEndsTheGame() {
		GameSession game = Classic();
		// A classic game without boosts has 25 turns; GetEndType reads Quit while the game is
		// still running.
		Assert.Equal(25, game.TurnsLeftInt());
		Assert.Equal(EndType.Quit, game.GetEndType());
		while(!game.IsOver) {
			Position bomb = Find(game, orb => orb.HasBomb);
			// Defusing every bomb keeps the game going until its last ball.
			if(bomb != null)
				game.Defuse(bomb.line, bomb.column);
			Turn(game);
		}
		Assert.Equal(25, game.Turns);
		Assert.Equal(0, game.TurnsLeftInt());
		Assert.Equal(0f, game.TurnsLeft());
		Assert.Equal(EndType.NoMoreBalls, game.GetEndType());
		// No placement is allowed once the game is over.
		Assert.False(game.PlaceOrb(0, 0));
		game.FinishGame(false, false);
		// Finishing twice still gives one EndGame event and keeps the end type.
		game.FinishGame(false, false);
		Assert.Single(Events(game).FindAll(e => e.Type == AppEventType.EndGame));
		Assert.Equal(EndType.NoMoreBalls, game.GetEndType());

		game.Reset(GameMode.Classic, new int[] { 6, -1, -1, -1, -1, -1 }, null);	// Extra Balls
		// Extra Balls adds ten: 25 + 10 = 35.
		Assert.Equal(35, game.TurnsLeftInt());
		Assert.False(game.IsOver);
		// Reset also brings the multiplier back to 1.
		Assert.Equal(1, game.Multiplier);
	}

	// AppController as the model sees it: a count per mission, done at its goal.
	class Missions : MissionsDelegate {
		public List<string> reports = new List<string>();
		Dictionary<MissionType, int> counts = new Dictionary<MissionType, int>();
		public bool MissionCompleted(MissionType type) {
			int count;
			// A mission counts as done once its reports reach the goal that Missions.info holds
			// for its type.
			return counts.TryGetValue(type, out count) && count >= global::Missions.info[(int)type].goal;
		}
		public void DidCompleteMission(MissionType type, int info) {
			reports.Add(type + " " + info);
			// Each report counts toward its type's goal.
			counts[type] = (counts.ContainsKey(type) ? counts[type] : 0) + 1;
		}
	}

	[Fact]
	public void MissionIsReportedOnceForTheCurrentGroupOnly() {
		// AppController.Default and the level group are static, so they are saved here and
		// restored in finally for the other tests.
		AppController app = AppController.Default;
		int group = AccSession.CurrentStatus.levelGroup;
		try {
			new AppController();
			// Dividing the mission's index by 3 gives its group, with three missions in each
			// group.
			AccSession.CurrentStatus.levelGroup = (int)MissionType.EquipRewind / 3;
			Missions missions = new Missions();
			GameSession game = new GameSession();
			int[] boosts = { 3, 4, -1, -1, -1, -1 };	// Rewind (this group), Super Start (the next)
			game.Reset(GameMode.Classic, boosts, missions);
			// The same equip in a second classic game, and then a tutorial game, must leave the
			// single report from the first Reset.
			game.Reset(GameMode.Classic, boosts, missions);
			game.Reset(GameMode.ClassicTutorial1, null, missions);
			Assert.Equal(new List<string> { "EquipRewind 1" }, missions.reports);
		}
		finally {
			AccSession.CurrentStatus.levelGroup = group;
			AppController.Default = app;
		}
	}
}
