using System.Globalization;
using System.Linq;
using BlastBall;
using UnityEngine;
using Xunit;

// Playing on the board through the app scene and the typed commands; the model is only read, to
// choose where to drag.
public class BoardTests {
	const string NextBall = "0.3 -6.9";

	static GameSession Game { get { return TableScript.Default.game; } }

	// A returning player (English, the tutorials done) starts a classic game from the menus.
	static void StartClassicGame() {
		Play.Start(Play.Prefs());
		Play.ToMainMenu();
		Play.StartGame();
		Assert.Equal(TableScript.TablePhase.OrbPick, TableScript.Default.Phase);
	}

	static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	static string At(Vector3 p) { return F(p.x) + " " + F(p.y); }

	// As show lists a sprite.
	static string Sprite(Vector3 p, string name) { return "sprite (" + F(p.x) + ", " + F(p.y) + ")  " + name; }

	static Vector3 Ball(Position cell) { return TableScript.GetOrbPos(cell.line, cell.column); }

	static Vector3 Cell(Position cell) { return TableScript.GetSquarePos(cell.line, cell.column); }

	static string Look(Orb orb) {
		return (orb.Type == OrbType.Black ? "ball_black" : "ball_white") + (orb.IsSpecial ? "_special" : "");
	}

	// An empty ball slot where the next ball completes a row (if blast and there is one) or not.
	static Position FreeSlot(bool blast) {
		Position free = null;
		for(int line = 0; line < 8; line++)
			for(int column = 0; column < 8; column++) {
				Orb orb = Game.GetOrb(line, column);
				if(orb == null || !orb.IsEmpty)
					continue;
				bool row = false;
				foreach(int[] d in new[] { new[] { 0, 1 }, new[] { 1, 0 }, new[] { 1, 1 }, new[] { 1, -1 } })
					row |= 1 + Run(line, column, d[0], d[1]) + Run(line, column, -d[0], -d[1]) >= 5;
				if(row == blast)
					return new Position(line, column);
				free = free ?? new Position(line, column);
			}
		return free;
	}

	// Balls of the next ball's colour (or gray) in a line from a cell, not counting it.
	static int Run(int line, int column, int dl, int dc) {
		int n = 0;
		for(int l = line + dl, c = column + dc; l >= 0 && l < 8 && c >= 0 && c < 8; l += dl, c += dc, n++) {
			Orb orb = Game.GetOrb(l, c);
			if(orb == null || orb.IsEmpty || !OrbInfo.TypesMatch(orb.Type, Game.currentOrb.Type))
				break;
		}
		return n;
	}

	// A square that may slide into a free cell beside it, and that cell.
	static Position[] Slide() {
		for(int line = 0; line < 4; line++)
			for(int column = 0; column < 4; column++)
				foreach(Direction d in new[] { Direction.Up, Direction.Right, Direction.Down, Direction.Left }) {
					Position to = new Position(line, column) + d.Step;
					if(Game.GetSquare(new Position(line, column)) == null || to.line < 0 || to.line > 3 || to.column < 0 || to.column > 3 || Game.GetSquare(to) != null)
						continue;
					int push = Game.CanPush(line, column, to.line, to.column);
					Game.ClearMoves();
					if(push > 0)
						return new[] { new Position(line, column), to };
				}
		return null;
	}

	// The info panel of a first screw or bomb holds the board until its continue button.
	static void ClosePanel() {
		TutorialPhase phase = TutorialController.Default.GetCurrentPhase();
		if(phase == TutorialPhase.ScrewInfo || phase == TutorialPhase.BombInfo)
			Play.Do("tap InfoContinue", "wait 1");
	}

	static void PlayTurn() {
		ClosePanel();
		Play.Do("drag " + NextBall + " " + At(Ball(FreeSlot(true))), "wait 1.5");
		Position[] slide = Slide();
		if(slide != null)
			Play.Do("drag " + At(Cell(slide[0])) + " " + At(Cell(slide[1])), "wait 1.5");
	}

	// Touch 0 at a world point, for one frame.
	static void Touch(Vector3 p, TouchPhase phase) {
		Vector3 screen = Camera.main.WorldToScreenPoint(p);
		EngineHost.SetTouch(new Vector2(screen.x, screen.y), phase);
		EngineHost.Step();
	}

	// The square view drawn nearest to a cell.
	static Transform SquareAt(Vector3 p) {
		Transform found = null;
		foreach(GameObject go in EngineHost.ActiveObjects())
			if(go.GetComponent<SquareScript>() != null && (found == null || Vector3.Distance(go.transform.position, p) < Vector3.Distance(found.position, p)))
				found = go.transform;
		return found;
	}

	[Fact]
	public void ADraggedBallLandsInItsSlotAndASlideMovesTheSquare() {
		StartClassicGame();
		Position slot = FreeSlot(false);
		string look = Look(Game.currentOrb);
		string placed = Play.Do("drag " + NextBall + " " + At(Ball(slot)), "wait 1", "show");
		Assert.Contains(Sprite(Ball(slot), look), placed);
		Assert.Equal(TableScript.TablePhase.SquareSelect, TableScript.Default.Phase);

		Position[] slide = Slide();
		Square square = Game.GetSquare(slide[0]);
		Assert.Null(Game.GetSquare(slide[1]));
		Assert.DoesNotContain(Sprite(Cell(slide[1]), "square"), placed);
		string slid = Play.Do("drag " + At(Cell(slide[0])) + " " + At(Cell(slide[1])), "wait 1", "show");
		Assert.Contains(Sprite(Cell(slide[1]), "square"), slid);
		Assert.Equal(slide[1], square.position);
		Assert.Equal(TableScript.TablePhase.OrbPick, TableScript.Default.Phase);
	}

	[Fact]
	public void ADragEndingOffTheBoardReturnsTheBall() {
		StartClassicGame();
		string look = Look(Game.currentOrb);
		string back = Play.Do("drag " + NextBall + " 0 6.5", "wait 1", "show");
		Assert.Contains(Sprite(new Vector3(0.3f, -6.9f, 0f), look), back);
		Assert.Equal(TableScript.TablePhase.OrbPick, TableScript.Default.Phase);
		Assert.Equal(25, Game.TurnsLeftInt());
	}

	[Fact]
	public void AScrewedSquareDoesNotFollowTheFinger() {
		StartClassicGame();
		for(int turn = 0; turn < 20 && !Game.currentOrb.IsScrewed; turn++)
			PlayTurn();
		Assert.True(Game.currentOrb.IsScrewed);
		ClosePanel();
		Position slot = FreeSlot(false);
		Position cell = new Position(slot.line / 2, slot.column / 2);
		Play.Do("drag " + NextBall + " " + At(Ball(slot)), "wait 1.5");
		Assert.True(Game.GetSquare(cell).IsScrewed);

		// the finger goes two cells across the board and stays there
		Transform view = SquareAt(Cell(cell));
		Vector3 from = Cell(cell);
		Vector3 step = (cell.line < 2 ? Vector3.down : Vector3.up) * 0.48f;
		Touch(from, TouchPhase.Began);
		for(int i = 1; i <= 10; i++)
			Touch(from + step * i, TouchPhase.Moved);
		EngineHost.Run(0.5f);
		Assert.True(Vector3.Distance(view.position, from) < 0.25f);
		Touch(from + step * 10, TouchPhase.Ended);
		EngineHost.ClearTouch();
		EngineHost.Run(0.5f);
		Assert.Equal(cell, Game.GetSquare(cell).position);
		Assert.True(Vector3.Distance(view.position, from) < 0.01f);
		Assert.Equal(TableScript.TablePhase.SquareSelect, TableScript.Default.Phase);
	}

	[Fact]
	public void TappedSpecialsTurnASquareAndChangeABall() {
		// first start: the language, then the tutorial's first ball blasts a row with a yellow
		// special in its centre at (1,3)
		Play.Start();
		Play.Do("wait 8", "tap English", "wait 1", "tap LanguageOK", "wait 3", "tap OK", "wait 6");
		Play.Do("drag " + NextBall + " " + At(Ball(new Position(1, 1))), "wait 2", "drag -3.6 -1 -1.2 -1", "wait 2");
		Assert.True(Game.GetOrb(1, 3).IsSpecial);
		Play.Do("tap " + At(Ball(new Position(1, 3))), "wait 0.5");
		Assert.Equal(TableScript.TablePhase.RotationSelect, TableScript.Default.Phase);

		// a quarter turn clockwise of the square at (0,1): its bottom right ball goes bottom left
		string look = Look(Game.GetOrb(1, 3));
		string turned = Play.Do("drag " + At(Ball(new Position(1, 3))) + " " + At(Ball(new Position(1, 2))), "wait 1", "show");
		Assert.Contains(Sprite(Ball(new Position(1, 2)), look), turned);
		Assert.Equal(TableScript.TablePhase.OrbPick, TableScript.Default.Phase);

		// the purple special the slide blasted at (5,4): a colour change
		Assert.True(Game.GetOrb(5, 4).IsSpecial);
		Play.Do("tap " + At(Ball(new Position(5, 4))), "wait 0.5");
		Assert.Equal(TableScript.TablePhase.OrbChangeSelect, TableScript.Default.Phase);
		OrbType before = Game.GetOrb(7, 0).Type;
		Play.Do("tap " + At(Ball(new Position(7, 0))), "wait 1");
		Assert.Equal(OrbInfo.OppositeType(before), Game.GetOrb(7, 0).Type);
		Assert.Equal(TableScript.TablePhase.OrbPick, TableScript.Default.Phase);
	}

	// The second game places as many balls as the first: its count shows all the same.
	[Fact]
	public void TheEndScreenShowsTheBallsPlacedAndRowsBlastedOfEachGame() {
		StartClassicGame();
		for(int round = 0; round < 2; round++) {
			if(round > 0)
				Play.Do("tap EndPlay", "wait 5", "tap BoostPlay", "wait 2", "tap OK", "wait 6");
			for(int turn = 0; turn < 40 && !Game.IsOver; turn++)
				PlayTurn();
			Assert.True(Game.IsOver);
			Play.Do("wait 5", "tap MissionsContinue", "wait 8");
			Assert.True(Game.Rows > 0);
			Assert.Contains("menu    EndMenu", Play.Do("show"));
			Assert.Equal(Game.Rows.ToString(), EngineHost.ActiveObjects().First(go => go.name == "RowsBlasted").GetComponent<TextMesh>().text);
			Assert.Equal("25", EngineHost.ActiveObjects().First(go => go.name == "BallsPlaced").GetComponent<TextMesh>().text);
		}
	}
}
