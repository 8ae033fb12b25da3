using System.Collections.Generic;
using UnityEngine;

namespace BlastBall
{
	/// <summary>
	/// One game of twelve squares on a 4x4 board, each holding 2x2 balls of the 8x8 ball grid. A
	/// turn is: place the next ball in an empty slot, then slide a square (Turns counts the slides).
	/// Rows of 5 to 8 balls of one colour (gray matching either) blast: two balls at each end go,
	/// the ones between turn into specials of the opposite colour, and what they complete blasts in
	/// turn (a combo). The rules are settled at once in each call; the view learns of them through
	/// AppEvents, released with their delays by Update and drained by GetEvent, and the balls it
	/// shows (Square.orbs) change as those events are released.
	/// </summary>
	public class GameSession
	{
		public enum Phase
		{
			PlaceOrb,
			SlideSquare
		}

		enum Act { Place, Slide, Rotate, Change }

		const int ClassicBalls = 25;
		const int StartBalls = 18;
		const int PowerPoints = 30;
		const int MegaPoints = 300;
		const float WaveTime = Orb.UpgradeDelay + Orb.TimeDelay;

		// Tutorial boards, one character a ball as OrbInfo reads it, '-' where no square stands.
		// Squares take their ids in reading order. The balls to place follow, one a turn, repeated.
		static readonly string[] tutorial1 = {
			"111102--",
			"201111--",
			"20--2221",
			"12--0112",
			"22--2212",
			"22--2221",
			"211211--",
			"122110--"
		};
		static readonly string tutorial1Balls = "112121";
		static readonly string[] tutorial2 = {
			"20021002",
			"20111121",
			"10--21--",
			"20--12--",
			"--222S22",
			"--100S01",
			"011120--",
			"202001--"
		};
		static readonly string tutorial2Balls = "12";

		static readonly MissionType[] scoreMissions = {
			MissionType.Score2000, MissionType.Score3500, MissionType.Score5000, MissionType.Score6500,
			MissionType.Score8000, MissionType.Score10000, MissionType.Score12000, MissionType.Score14000,
			MissionType.Score16000, MissionType.Score18000, MissionType.Score20000, MissionType.Score22000,
			MissionType.Score24000, MissionType.Score26000, MissionType.Score28000, MissionType.Score50000,
			MissionType.Score100000, MissionType.Score200000
		};
		static readonly int[] scoreGoals = {
			2000, 3500, 5000, 6500, 8000, 10000, 12000, 14000, 16000, 18000, 20000, 22000, 24000,
			26000, 28000, 50000, 100000, 200000
		};

		// The cells (line*8+column, in board order) of each row of BlastBall.Rows, by its index.
		static List<int[]> rowCells;

		// Everything Rewind brings back, besides the balls and the squares' cells.
		class GameState
		{
			public Phase phase;
			public int turns, rows, score, multiplier = 1, ballsLeft, nextBall, quietTurns;
			public int lastSquare = -1, lastDirection, bombCell = -1;
			public int specialsUsed, screwsPlaced;
			public bool rowsThisTurn, screwCleared, over;
			public EndType endType = EndType.None;
			public int[] held = new int[12];

			public GameState Clone()
			{
				GameState copy = (GameState)MemberwiseClone();
				copy.held = (int[])held.Clone();
				return copy;
			}
		}

		class Scheduled
		{
			public float time;
			public AppEvent evt;
			public Orb shown;
		}

		public Orb currentOrb = new Orb(null, 0);
		public GameMode gameMode;

		Square[] squares = new Square[12];
		Square[,] grid = new Square[4, 4];
		SquareMove[] moves = new SquareMove[4];
		GameState state = new GameState();
		GameState undo;
		int[] undoBalls = new int[49];
		int[] undoCells = new int[12];

		List<Scheduled> scheduled = new List<Scheduled>();
		Queue<AppEvent> ready = new Queue<AppEvent>();
		float clock;

		MissionsDelegate missions;
		int levelGroup;
		int[] boosts;
		int totalBalls = ClassicBalls;
		int maxMultiplier = 5;
		int cooldown = 1;
		bool finished;
		bool blockReported;

		public GameSession()
		{
			for(int i = 0; i < squares.Length; i++) {
				squares[i] = new Square(i);
			}
			RebuildGrid();

			if(rowCells == null) {
				// Rows keeps its table private: asking it for the rows through each cell in turn
				// gives every row's cells.
				List<List<int>> lists = new List<List<int>>();
				for(int cell = 0; cell < 64; cell++) {
					BlastBall.Rows.ResetCheckList();
					BlastBall.Rows.AddToCheckList(cell / 8, cell % 8);
					foreach(int row in BlastBall.Rows.ToCheck) {
						while(lists.Count <= row) {
							lists.Add(new List<int>());
						}
						lists[row].Add(cell);
					}
				}
				BlastBall.Rows.ResetCheckList();
				rowCells = lists.ConvertAll(cells => cells.ToArray());
			}
		}

		/// <summary>
		/// A new game on the same squares and next ball. boosts holds boost ids, negative for an
		/// empty slot. Missions are reported only in the classic game, for the current level group.
		/// </summary>
		public void Reset(GameMode gameMode, int[] boosts, MissionsDelegate missions)
		{
			this.gameMode = gameMode;
			this.boosts = boosts;
			this.missions = (gameMode == GameMode.Classic) ? missions : null;
			levelGroup = (this.missions != null) ? AppController.Default.LevelGroup : -1;

			Release(float.MaxValue);
			ready.Clear();
			clock = 0f;
			ClearMoves();
			state = new GameState();
			undo = null;
			finished = false;
			blockReported = false;

			totalBalls = Has(BoostType.ExtraBalls) ? ClassicBalls + 10 : ClassicBalls;
			maxMultiplier = Has(BoostType.Multiplier6x) ? 6 : 5;
			cooldown = Has(BoostType.MultiplierCooldown) ? 2 : 1;
			state.ballsLeft = totalBalls;

			foreach(Square square in squares) {
				foreach(Orb ball in square.logic) {
					ball.Reset();
				}
			}
			if(gameMode == GameMode.Classic) {
				LayOutClassic();
			}
			else {
				LayOut(gameMode == GameMode.ClassicTutorial1 ? tutorial1 : tutorial2);
			}
			BlastBall.Rows.ResetCheckList();

			foreach(Square square in squares) {
				square.state = Square.State.Normal;
				for(int i = 0; i < 4; i++) {
					square.orbs[i].Copy(square.logic[i]);
				}
			}
			NextBall();

			int equipped = 0;
			if(boosts != null) {
				foreach(int boost in boosts) {
					if(boost >= 0) {
						equipped++;
						ReportBoost((BoostType)boost);
					}
				}
			}
			Mission(MissionType.Equip3Boosts, equipped >= 3);
		}

		#region Events

		public void Update(float deltaTime)
		{
			clock += deltaTime;
			Release(clock);
		}

		/// <summary>
		/// The next released event, or null.
		/// </summary>
		public AppEvent GetEvent()
		{
			return (ready.Count > 0) ? ready.Dequeue() : null;
		}

		/// <summary>
		/// True while events are waiting, released or not.
		/// </summary>
		public bool HasEvents()
		{
			return ready.Count > 0 || scheduled.Count > 0;
		}

		/// <summary>
		/// Seconds until the last scheduled event is released.
		/// </summary>
		public float GetHighestDelay()
		{
			return (scheduled.Count > 0) ? System.Math.Max(0f, scheduled[scheduled.Count - 1].time - clock) : 0f;
		}

		// shown: the view's ball that takes the event's change when it is released.
		void Add(AppEvent evt, float delay, Orb shown = null)
		{
			Scheduled item = new Scheduled { time = clock + delay, evt = evt, shown = shown };
			int i = scheduled.Count;
			while(i > 0 && scheduled[i - 1].time > item.time) {
				i--;
			}
			scheduled.Insert(i, item);
		}

		void Release(float until)
		{
			while(scheduled.Count > 0 && scheduled[0].time <= until) {
				Scheduled item = scheduled[0];
				scheduled.RemoveAt(0);
				if(item.shown != null) {
					item.shown.UpdateState(item.evt.Type);
				}
				ready.Enqueue(item.evt);
			}
		}

		static AppEvent At(AppEventType type, Position cell)
		{
			AppEvent evt = new AppEvent(type);
			evt.Position = cell;
			return evt;
		}

		static AppEvent OnSquare(AppEventType type, Orb ball)
		{
			AppEvent evt = new AppEvent(type);
			evt.SetPosition(ball.SquareId, ball.Index);
			return evt;
		}

		#endregion

		#region Board

		public Square GetSquare(int squareId)
		{
			return squares[squareId];
		}

		/// <summary>
		/// The square at a cell of the 4x4 board, or null.
		/// </summary>
		public Square GetSquare(Position cell)
		{
			return OnBoard(cell.line, cell.column) ? grid[cell.line, cell.column] : null;
		}

		/// <summary>
		/// The id of the square at a cell of the 4x4 board, or -1.
		/// </summary>
		public int GetSquareId(int line, int column)
		{
			Square square = GetSquare(new Position(line, column));
			return (square == null) ? -1 : square.id;
		}

		/// <summary>
		/// The ball the view shows at a cell of the 8x8 grid, or null where no square stands.
		/// </summary>
		public Orb GetOrb(int line, int column)
		{
			Orb ball = Ball(line, column);
			return (ball == null) ? null : Shown(ball);
		}

		public bool HasOrbs(int squareId)
		{
			return squareId >= 0 && System.Array.Exists(squares[squareId].logic, ball => !ball.IsEmpty);
		}

		public bool IsScrewed(int squareId)
		{
			return squareId >= 0 && squares[squareId].IsScrewed;
		}

		public SquareMove[] GetSquareMoves()
		{
			return moves;
		}

		public void ClearMoves()
		{
			System.Array.Clear(moves, 0, moves.Length);
		}

		static bool OnBoard(int line, int column)
		{
			return line >= 0 && line < 4 && column >= 0 && column < 4;
		}

		void RebuildGrid()
		{
			System.Array.Clear(grid, 0, grid.Length);
			foreach(Square square in squares) {
				grid[square.position.line, square.position.column] = square;
			}
		}

		// The ball of the rules at a cell of the 8x8 grid, or null where no square stands.
		Orb Ball(int line, int column)
		{
			Square square = grid[line / 2, column / 2];
			return (square == null) ? null : square.logic[(line % 2) * 2 + column % 2];
		}

		Orb Ball(int cell)
		{
			return Ball(cell / 8, cell % 8);
		}

		Orb Shown(Orb ball)
		{
			return squares[ball.SquareId].orbs[ball.Index];
		}

		int CellOf(Orb ball)
		{
			Position cell = squares[ball.SquareId].position;
			return (cell.line * 2 + ball.Index / 2) * 8 + cell.column * 2 + ball.Index % 2;
		}

		static Position Cell(int cell)
		{
			return new Position(cell / 8, cell % 8);
		}

		IEnumerable<Orb> Balls()
		{
			foreach(Square square in squares) {
				foreach(Orb ball in square.logic) {
					yield return ball;
				}
			}
		}

		void LayOut(string[] board)
		{
			int id = 0;
			for(int cell = 0; cell < 16; cell++) {
				int line = cell / 4;
				int column = cell % 4;
				if(board[line * 2][column * 2] == '-') {
					continue;
				}
				Square square = squares[id++];
				square.position = new Position(line, column);
				for(int i = 0; i < 4; i++) {
					square.logic[i].Copy(new OrbInfo(board[line * 2 + i / 2][column * 2 + i % 2]));
				}
			}
			RebuildGrid();
		}

		// Squares on 12 random cells, then random balls that complete no row; Super Start adds a
		// special of each colour.
		void LayOutClassic()
		{
			List<int> cells = new List<int>();
			for(int cell = 0; cell < 16; cell++) {
				cells.Add(cell);
			}
			for(int i = 0; i < 4; i++) {
				cells.RemoveAt(Random.Range(0, cells.Count));
			}
			for(int i = 0; i < squares.Length; i++) {
				squares[i].position = new Position(cells[i] / 4, cells[i] % 4);
			}
			RebuildGrid();

			AddBalls(StartBalls, OrbType.None, OrbFeature.None);
			if(Has(BoostType.SuperStart)) {
				AddBalls(1, OrbType.Black, OrbFeature.Special);
				AddBalls(1, OrbType.White, OrbFeature.Special);
			}
		}

		// type None: a random colour for each ball.
		void AddBalls(int count, OrbType type, OrbFeature feature)
		{
			for(int tries = 0; count > 0 && tries < 1000; tries++) {
				Orb ball = squares[Random.Range(0, 12)].logic[Random.Range(0, 4)];
				if(!ball.IsEmpty) {
					continue;
				}
				ball.Set((type != OrbType.None) ? type : RandomColour(), feature, 0);
				BlastBall.Rows.AddToCheckList(CellOf(ball) / 8, CellOf(ball) % 8);
				if(FindRows().Count == 0) {
					count--;
				}
				else {
					ball.Reset();
				}
			}
		}

		static OrbType RandomColour()
		{
			return (Random.Range(0, 2) == 0) ? OrbType.Black : OrbType.White;
		}

		// Tutorials take their scripted balls; the classic game a random colour, now and then a
		// screw (from the fourth turn) or a bomb (from the seventh), one of each on the board at a
		// time. With one screwed square at most, some slide always remains.
		void NextBall()
		{
			string script = (gameMode == GameMode.ClassicTutorial1) ? tutorial1Balls
				: ((gameMode == GameMode.ClassicTutorial2) ? tutorial2Balls : null);
			if(script != null) {
				currentOrb.Copy(new OrbInfo(script[state.nextBall++ % script.Length]));
				return;
			}
			OrbType type = RandomColour();
			int roll = Random.Range(0, 100);
			if(state.turns >= 3 && roll < 6 && !HasScrews) {
				currentOrb.Set(type, OrbFeature.Screw, 0);
			}
			else if(state.turns >= 6 && roll >= 95 && !HasBomb) {
				currentOrb.Set(type, OrbFeature.Bomb, Random.Range(5, 8));
			}
			else {
				currentOrb.Set(type, OrbFeature.None, 0);
			}
		}

		#endregion

		#region Player actions

		/// <summary>
		/// Drops the next ball into an empty slot; the square slide must follow.
		/// </summary>
		public bool PlaceOrb(int line, int column)
		{
			Orb ball = Ball(line, column);
			if(state.over || state.phase != Phase.PlaceOrb || ball == null || !ball.IsEmpty) {
				return false;
			}
			Save();
			ball.Copy(currentOrb);
			Shown(ball).Copy(currentOrb);
			AppEvent evt = At(AppEventType.PlaceOrb, new Position(line, column));
			evt.OrbInfo = currentOrb;
			Add(evt, 0f);

			if(gameMode == GameMode.Classic) {
				state.ballsLeft--;
			}
			if(ball.IsScrewed) {
				state.screwsPlaced++;
			}
			state.phase = Phase.SlideSquare;
			BlastBall.Rows.AddToCheckList(line, column);
			Blast(Act.Place);
			return true;
		}

		/// <summary>
		/// Prepares the slide of the square at (line, column) to (newLine, newColumn), pushing the
		/// squares in its way. Returns how many squares move, 0 for no move at all, or -1 when it
		/// cannot be done: off the board or not straight, a screw, a push over the edge, or the
		/// square sliding straight back the turn after it came.
		/// </summary>
		public int CanPush(int line, int column, int newLine, int newColumn)
		{
			ClearMoves();
			Square mover = GetSquare(new Position(line, column));
			if(state.over || state.phase != Phase.SlideSquare || mover == null || mover.IsScrewed
			   || !OnBoard(newLine, newColumn) || (line != newLine && column != newColumn)) {
				return -1;
			}
			if(line == newLine && column == newColumn) {
				return 0;
			}
			Direction direction = Direction.GetDirectionBetween(new Position(line, column), new Position(newLine, newColumn));
			if(mover.id == state.lastSquare && direction.GetValue() == Direction.OppositeDirection[state.lastDirection]) {
				if(!blockReported && TableScript.Default != null) {
					blockReported = true;
					TableScript.Default.DidBlockSquare();
				}
				return -1;
			}

			int distance = System.Math.Abs(newLine - line) + System.Math.Abs(newColumn - column);
			moves[0] = new SquareMove(mover.id, direction, distance);
			int count = 1;
			// end: where the last square of the chain lands; every square up to there is pushed
			// to just ahead of the one behind it.
			for(int step = 1, end = distance; step <= end; step++) {
				Position cell = mover.position + direction.Step * step;
				if(!OnBoard(cell.line, cell.column)) {
					ClearMoves();
					return -1;
				}
				Square pushed = grid[cell.line, cell.column];
				if(pushed == null) {
					continue;
				}
				if(pushed.IsScrewed) {
					ClearMoves();
					return -1;
				}
				end++;
				moves[count++] = new SquareMove(pushed.id, direction, end - step);
			}
			moves[count - 1].endOfMove = true;
			return count;
		}

		/// <summary>
		/// Carries out the prepared slide and ends the turn.
		/// </summary>
		public bool UpdateMove()
		{
			SquareMove first = moves[0];
			if(first == null) {
				return false;
			}
			Save();
			int moved = 0;
			foreach(SquareMove move in moves) {
				if(move != null) {
					Square square = squares[move.squareId];
					square.position = square.position + move.direction.Step * move.distance;
					moved++;
				}
			}
			RebuildGrid();
			AppEvent evt = new AppEvent(AppEventType.MoveSquare);
			evt.Move = first;
			Add(evt, 0f);

			foreach(SquareMove move in moves) {
				if(move != null) {
					foreach(Orb ball in squares[move.squareId].logic) {
						BlastBall.Rows.AddToCheckList(CellOf(ball) / 8, CellOf(ball) % 8);
					}
				}
			}
			ClearMoves();
			if(moved >= 3) {
				Mission(MissionType.Slide3Squares);
			}
			Blast(Act.Slide);
			EndTurn(first);
			return true;
		}

		/// <summary>
		/// A tap on a special uses it: UseSpecial tells the view to let the player rotate a square
		/// (White) or change a ball's colour (Black). The ball stays, a plain one.
		/// </summary>
		public bool DidTapOrb(int line, int column)
		{
			Orb ball = Ball(line, column);
			if(state.over || ball == null || !ball.GetIsSpecial()) {
				return false;
			}
			Save();
			OrbType type = ball.type;
			Change(ball, AppEventType.UseSpecial, line, column);
			state.specialsUsed++;
			Mission(MissionType.Use3YellowSpecials, type == OrbType.White);
			Mission(MissionType.Use3PurpleSpecials, type == OrbType.Black);
			Mission(MissionType.Use10PurpleSpecials, type == OrbType.Black);
			return true;
		}

		/// <summary>
		/// After a White special: turns the square's balls by quarter turns, 1 clockwise, 3 counter
		/// clockwise.
		/// </summary>
		public void RotateSquare(int squareId, int direction)
		{
			Square square = squares[squareId];
			// The shown balls catch up first, since their pending changes name slots.
			Release(float.MaxValue);
			for(int turn = (direction % 4 + 4) % 4; turn > 0; turn--) {
				OrbInfo topLeft = new OrbInfo(square.logic[0].GetInfo());
				square.logic[0].Copy(square.logic[2]);
				square.logic[2].Copy(square.logic[3]);
				square.logic[3].Copy(square.logic[1]);
				square.logic[1].Copy(topLeft);
			}
			for(int i = 0; i < 4; i++) {
				square.orbs[i].Copy(square.logic[i]);
				BlastBall.Rows.AddToCheckList(CellOf(square.logic[i]) / 8, CellOf(square.logic[i]) % 8);
			}
			Blast(Act.Rotate);
		}

		/// <summary>
		/// After a Black special: a regular ball takes the other colour. Specials, bombs, screws
		/// and gray balls refuse.
		/// </summary>
		public bool ChangeOrbColor(int line, int column)
		{
			Orb ball = Ball(line, column);
			if(state.over || ball == null || !ball.GetIsNormal() || ball.IsGray || ball.IsEmpty) {
				return false;
			}
			Change(ball, AppEventType.ChangeOrbType, line, column);
			BlastBall.Rows.AddToCheckList(line, column);
			Blast(Act.Change);
			return true;
		}

		/// <summary>
		/// The Unscrew boost: the screw ball stays as a plain ball.
		/// </summary>
		public bool Unscrew(int line, int column)
		{
			Orb ball = Ball(line, column);
			if(state.over || ball == null || !ball.IsScrewed) {
				return false;
			}
			Save();
			Change(ball, AppEventType.UnscrewOrb, line, column);
			state.screwCleared = true;
			Mission(MissionType.UseUnscrew);
			Mission(MissionType.Use5Unscrews);
			Mission(MissionType.UseDefuseAndUnscrew, true, 12);
			Achieve(GameCenterController.AchievementType.UnscrewScrewBall);
			return true;
		}

		/// <summary>
		/// The Defuse boost: the bomb ball stays as a plain ball.
		/// </summary>
		public bool Defuse(int line, int column)
		{
			Orb ball = Ball(line, column);
			if(state.over || ball == null || !ball.HasBomb) {
				return false;
			}
			Save();
			int counter = ball.GetCounter();
			Change(ball, AppEventType.DefuseBomb, line, column);
			Mission(MissionType.UseDefuse);
			Mission(MissionType.UseDefuseAndUnscrew, true, 11);
			Achieve(GameCenterController.AchievementType.DefuseABomb);
			Achieve(GameCenterController.AchievementType.DefuseBombWithOneMoreTurnOnTimer, counter == 1);
			return true;
		}

		/// <summary>
		/// Undoes the last player action (a placement, a slide, a special with what it did, an
		/// unscrew or a defuse), once. fromBomb: the undo may also take back a bomb that went off,
		/// as long as the game has not been finished.
		/// </summary>
		public void Rewind(bool fromBomb)
		{
			if(undo == null || finished || (state.over && !(fromBomb && state.endType == EndType.Bomb))) {
				return;
			}
			Release(float.MaxValue);
			ready.Clear();
			ClearMoves();
			int multiplier = state.multiplier;
			state = undo;
			undo = null;
			if(state.multiplier != multiplier) {
				AppEvent fly = At(AppEventType.MultiplierFly, new Position(-1, -1));
				fly.Info = state.multiplier;
				Add(fly, 0f);
			}
			int k = 0;
			foreach(Square square in squares) {
				square.position = new Position(undoCells[square.id] / 4, undoCells[square.id] % 4);
				for(int i = 0; i < 4; i++) {
					square.logic[i].Copy(new OrbInfo(undoBalls[k++]));
					square.orbs[i].Copy(square.logic[i]);
				}
			}
			currentOrb.Copy(new OrbInfo(undoBalls[48]));
			RebuildGrid();
		}

		void Save()
		{
			undo = state.Clone();
			int k = 0;
			foreach(Square square in squares) {
				undoCells[square.id] = square.position.line * 4 + square.position.column;
				foreach(Orb ball in square.logic) {
					undoBalls[k++] = ball.GetInfo();
				}
			}
			undoBalls[48] = currentOrb.GetInfo();
		}

		// A change the player makes to one ball: the shown balls catch up, then it shows at once.
		void Change(Orb ball, AppEventType change, int line, int column)
		{
			Release(float.MaxValue);
			AppEvent evt = At(change, new Position(line, column));
			evt.OrbInfo = ball;
			Add(evt, 0f);
			ball.UpdateState(change);
			Shown(ball).UpdateState(change);
		}

		#endregion

		#region Rows

		// Finds the rows through the cells on Rows' check list and blasts them, and then the rows
		// that the new specials complete, wave after wave.
		void Blast(Act act)
		{
			ScoreInfo total = ScoreInfo.zero;
			int wave = 0;
			List<int> rows;
			while((rows = FindRows()).Count > 0) {
				float start = wave * WaveTime;
				wave++;
				int[] effect = new int[64];	// 1: removed, 2: centre (a centre in any row stays)
				foreach(int row in rows) {
					int[] cells = rowCells[row];
					total += BlastRow(cells, wave, act, start);
					for(int i = 0; i < cells.Length; i++) {
						effect[cells[i]] = System.Math.Max(effect[cells[i]], (i < 2 || i >= cells.Length - 2) ? 1 : 2);
					}
				}
				float delay = start;
				for(int cell = 0; cell < 64; cell++) {
					if(effect[cell] == 0) {
						continue;
					}
					Orb ball = Ball(cell);
					if(ball.IsScrewed) {
						state.screwCleared = true;
					}
					if(effect[cell] == 1) {
						AppEvent explosion = At(ball.IsGray ? AppEventType.UberExplosion : AppEventType.OrbExplosion, Cell(cell));
						explosion.OrbInfo = ball;
						Add(explosion, delay);
						Add(OnSquare(AppEventType.RemoveOrb, ball), delay, Shown(ball));
						ball.UpdateState(AppEventType.RemoveOrb);
						delay += Orb.ChangeDelay;
						continue;
					}
					// A centre ball turns special of the other colour; a special turns über (gray);
					// a gray one stays.
					AppEventType change = ball.IsGray ? AppEventType.PassOrb
						: (ball.GetIsSpecial() ? AppEventType.UberUpgradeOrb : AppEventType.UpgradeOrb);
					Add(OnSquare(change, ball), start + Orb.UpgradeDelay, Shown(ball));
					Add(At(AppEventType.CircleEffect, Cell(cell)), start + Orb.UpgradeDelay);
					if(change == AppEventType.UberUpgradeOrb) {
						Add(new AppEvent(AppEventType.NewUberBall), start + Orb.UpgradeDelay);
					}
					ball.UpdateState(change);
					if(change != AppEventType.PassOrb) {
						BlastBall.Rows.AddToCheckList(cell / 8, cell % 8);
					}
				}
			}
			if(wave == 0) {
				return;
			}

			state.rows += total.rows;
			state.rowsThisTurn = true;
			state.quietTurns = 0;
			AddScore(total.score);
			float end = wave * WaveTime;
			int multiplier = (Has(BoostType.MultiplierMaximiser) && System.Array.IndexOf(total.sizes, 8) >= 0)
				? maxMultiplier : System.Math.Min(state.multiplier + 1, maxMultiplier);
			if(multiplier > state.multiplier) {
				SetMultiplier(multiplier, total.rowCenters[0], end);
			}
			if(wave > 1) {
				AppEvent combo = new AppEvent(AppEventType.ComboFly);
				combo.Info = wave;
				Add(combo, end);
				Mission(MissionType.Combo2);
				Mission(MissionType.Combo3, wave >= 3);
				Mission(MissionType.TwoCombo3, wave >= 3);
				Mission(MissionType.Combo4, wave >= 4);
				Mission(MissionType.ComboAtMultiplier6, state.multiplier == 6);
			}
		}

		// Scores one row, shows its bubble and reports what it was. Points: 50 for five balls,
		// doubled for each further ball and for each special in it, times the multiplier and the
		// wave of the combo.
		ScoreInfo BlastRow(int[] cells, int wave, Act act, float start)
		{
			int n = cells.Length;
			int specials = 0;
			bool bomb = false, bombOnOne = false, screw = false, gray = false, centreSpecial = false;
			OrbType colour = OrbType.Gray;
			for(int i = 0; i < n; i++) {
				Orb ball = Ball(cells[i]);
				if(ball.GetIsSpecial()) {
					specials++;
					centreSpecial |= (i >= 2 && i < n - 2);
				}
				bomb |= ball.HasBomb;
				bombOnOne |= ball.HasBomb && ball.GetCounter() == 1;
				screw |= ball.IsScrewed;
				if(ball.IsGray) {
					gray = true;
				}
				else {
					colour = ball.type;
				}
			}
			Position first = Cell(cells[0]);
			Position last = Cell(cells[n - 1]);
			Position doubledCentre = first + last;
			int points = (50 << (n - 5) << specials) * state.multiplier * wave;

			AppEvent bubble = At(AppEventType.ScoreBubble, Cell(cells[n / 2]));
			bubble.Info = points * 10 + System.Math.Min(n - 5, 2);
			Add(bubble, start + Orb.ScoreDelay);
			if(gray) {
				Add(At(AppEventType.UberEffect, doubledCentre), start);
			}
			if(centreSpecial) {
				Add(At(AppEventType.ElectricUberEffect, doubledCentre), start + Orb.UpgradeDelay);
			}

			bool diagonal = first.line != last.line && first.column != last.column;
			bool all = specials == n;
			bool white = colour == OrbType.White;
			bool black = colour == OrbType.Black;
			Mission(first.line == last.line ? MissionType.BlastHorizontalRow
				: (diagonal ? MissionType.BlastDiagonalRow : MissionType.BlastVerticalRow));
			Mission(MissionType.Blast10Rows);
			Mission(MissionType.Blast10RowsOf6, n >= 6);
			Mission(MissionType.BlastRowWithBomb, bomb);
			Mission(MissionType.BlastRowWithScrew, screw);
			Mission(MissionType.BlastRowWithBombAndScrew, bomb && screw);
			Mission(MissionType.BlastBombOnOne, bombOnOne);
			Mission(MissionType.BlastRowBySliding, act == Act.Slide);
			Mission(MissionType.BlastRowByChangingColor, act == Act.Change);
			Mission(MissionType.BlastRowByRotating, act == Act.Rotate);
			Mission(MissionType.BlastRowOf6Yellow, white && n >= 6);
			Mission(MissionType.Blast3RowsOf6Yellow, white && n >= 6);
			Mission(MissionType.BlastRowOf7Yellow, white && n >= 7);
			Mission(MissionType.BlastRowOf8Yellow, white && n == 8);
			Mission(MissionType.BlastRowOfYellowSpecials, white && all);
			Mission(MissionType.BlastRowOf6Purple, black && n >= 6);
			Mission(MissionType.Blast3RowsOf6Purple, black && n >= 6);
			Mission(MissionType.BlastRowOf7Purple, black && n >= 7);
			Mission(MissionType.BlastRowOf8Purple, black && n == 8);
			Mission(MissionType.BlastRowOfPurpleSpecials, black && all);
			Mission(MissionType.BlastRowOf6Specials, all && n >= 6);
			Mission(MissionType.BlastRowOf7Specials, all && n >= 7);
			Mission(MissionType.BlastRowOf8Specials, all && n == 8);
			Mission(MissionType.BlastDiagonalRowOf8, diagonal && n == 8);
			Mission(MissionType.BlastDiagonalRowOf8Specials, diagonal && all && n == 8);
			Achieve(GameCenterController.AchievementType.BlastRowRotatingSquare, act == Act.Rotate);
			Achieve(GameCenterController.AchievementType.CreateDiagonal8InARow, diagonal && n == 8);
			Achieve(GameCenterController.AchievementType.CreateVertOrHor8InARow, !diagonal && n == 8);
			Achieve(GameCenterController.AchievementType.CreateVertOrHor8InARowOnlySpecials, !diagonal && all && n == 8);
			return new ScoreInfo(1, specials, points, new Position[] { doubledCentre }, new int[] { n });
		}

		// The rows on the check list made of one colour, gray matching either, leaving out those
		// inside a longer one. Empties the check list.
		List<int> FindRows()
		{
			List<int> matched = BlastBall.Rows.ToCheck.FindAll(Matches);
			BlastBall.Rows.ResetCheckList();
			return matched.FindAll(row => !matched.Exists(other => Contains(other, row)));
		}

		bool Matches(int row)
		{
			OrbType colour = OrbType.Gray;
			foreach(int cell in rowCells[row]) {
				Orb ball = Ball(cell);
				if(ball == null || ball.IsEmpty || (!ball.IsGray && colour != OrbType.Gray && ball.type != colour)) {
					return false;
				}
				if(!ball.IsGray) {
					colour = ball.type;
				}
			}
			return true;
		}

		static bool Contains(int outer, int inner)
		{
			return rowCells[outer].Length > rowCells[inner].Length
				&& System.Array.TrueForAll(rowCells[inner], cell => System.Array.IndexOf(rowCells[outer], cell) >= 0);
		}

		#endregion

		#region Turns and the end

		// After the slide: power squares pay, bombs count down, the multiplier drops after quiet
		// turns, and the game ends on a bomb at 0, the last ball or a full board.
		void EndTurn(SquareMove move)
		{
			state.turns++;
			state.phase = Phase.PlaceOrb;
			state.lastSquare = move.squareId;
			state.lastDirection = move.direction.GetValue();
			blockReported = false;
			float delay = GetHighestDelay() + Orb.TimeDelay;

			bool white = false, black = false;
			foreach(Square square in squares) {
				int points = PowerSquarePoints(square);
				if(points == 0) {
					state.held[square.id] = 0;
					continue;
				}
				AppEvent tick = new AppEvent(AppEventType.PowerSquareTick);
				tick.SquareId = square.id;
				tick.Modifier = points;
				Add(tick, delay);
				AddScore(points);

				OrbType type = square.logic[0].type;
				white |= type == OrbType.White;
				black |= type == OrbType.Black;
				Mission(MissionType.YellowPowerSquare, type == OrbType.White);
				Mission(MissionType.PurplePowerSquare, type == OrbType.Black);
				Mission(MissionType.YellowSpecialsPowerSquare, type == OrbType.White && points == MegaPoints);
				Mission(MissionType.PurpleSpecialsPowerSquare, type == OrbType.Black && points == MegaPoints);
				Mission(MissionType.UberPowerSquare, type == OrbType.Gray);
				Mission(MissionType.HoldPowerSquare3Turns, ++state.held[square.id] >= 3);
				Achieve(GameCenterController.AchievementType.CreateSpecialPowerSquare, type != OrbType.Gray && points == MegaPoints);
				Achieve(GameCenterController.AchievementType.CreateUberPowerSquare, type == OrbType.Gray);
			}
			Mission(MissionType.PurpleAndYellowPowerSquares, white && black);

			foreach(Square square in squares) {
				for(int i = 0; i < 4; i++) {
					if(square.logic[i].HasBomb) {
						square.logic[i].UpdateCounter(-1);
						square.orbs[i].UpdateCounter(-1);
						if(square.logic[i].GetCounter() == 0 && !state.over) {
							state.bombCell = CellOf(square.logic[i]);
							End(EndType.Bomb);
						}
					}
				}
			}

			if(!state.rowsThisTurn && ++state.quietTurns >= cooldown) {
				state.quietTurns = 0;
				if(state.multiplier > 1) {
					SetMultiplier(state.multiplier - 1, new Position(-1, -1), delay);
				}
			}
			state.rowsThisTurn = false;

			int inPlay = 0;
			foreach(Orb ball in Balls()) {
				inPlay += ball.IsEmpty ? 0 : 1;
			}
			Mission(MissionType.Have36BallsWithoutRow, state.rows == 0 && inPlay >= 36);
			Mission(MissionType.Have39BallsWithoutRow, state.rows == 0 && inPlay >= 39);
			Mission(MissionType.LessThan18Balls, inPlay < 18);
			Mission(MissionType.LessThan14Balls, inPlay < 14);
			Mission(MissionType.LessThan10Balls, inPlay < 10);

			if(!state.over && gameMode == GameMode.Classic && state.ballsLeft == 0) {
				End(EndType.NoMoreBalls);
			}
			else if(!state.over && inPlay == 48) {
				End(EndType.TableFull);
			}
			if(state.over) {
				currentOrb.Reset();
			}
			else {
				NextBall();
			}
		}

		// 30 a turn for four balls of one colour, 300 when they are all specials or all über.
		int PowerSquarePoints(Square square)
		{
			OrbType type = square.logic[0].type;
			bool specials = true;
			foreach(Orb ball in square.logic) {
				if(ball.IsEmpty || ball.type != type) {
					return 0;
				}
				specials &= ball.GetIsSpecial();
			}
			return (specials || type == OrbType.Gray) ? MegaPoints : PowerPoints;
		}

		void SetMultiplier(int multiplier, Position from, float delay)
		{
			state.multiplier = multiplier;
			AppEvent fly = At(AppEventType.MultiplierFly, from);
			fly.Info = multiplier;
			Add(fly, delay);
			Mission(MissionType.Multiplier2, multiplier >= 2);
			Mission(MissionType.Multiplier3, multiplier >= 3);
			Mission(MissionType.Multiplier4, multiplier >= 4);
			Mission(MissionType.Multiplier4Again, multiplier >= 4);
			Mission(MissionType.Multiplier5, multiplier >= 5);
			Mission(MissionType.Multiplier6, multiplier >= 6);
		}

		void AddScore(int points)
		{
			state.score += points;
			for(int i = 0; i < scoreGoals.Length; i++) {
				Mission(scoreMissions[i], state.score >= scoreGoals[i]);
			}
		}

		void End(EndType endType)
		{
			state.over = true;
			state.endType = endType;
		}

		/// <summary>
		/// The end sequence, once: Super Finish blasts the specials for points, every ball left
		/// explodes, then EndGame. fromPause: the game is ended from outside its rules (the
		/// tutorials' finale), which does not count. bombDelay: a bomb went off; its visuals play
		/// first and RemoveBomb takes it away.
		/// </summary>
		public void FinishGame(bool fromPause, bool bombDelay)
		{
			if(finished) {
				return;
			}
			finished = true;
			if(fromPause || !state.over) {
				End(EndType.DontAdvance);
			}
			bool superFinish = Has(BoostType.SuperFinish);
			int blasted = 0;
			float delay = GetHighestDelay() + (bombDelay ? 1.5f : Orb.TimeDelay);
			foreach(Orb ball in Balls()) {
				int cell = CellOf(ball);
				if(ball.IsEmpty || (bombDelay && cell == state.bombCell)) {
					continue;
				}
				if(superFinish && ball.GetIsSpecial()) {
					int points = 100 * state.multiplier;
					AddScore(points);
					AppEvent bubble = At(AppEventType.ScoreBubble, Cell(cell));
					bubble.Info = points * 10;
					Add(bubble, delay);
					blasted++;
				}
				AppEvent explosion = At(ball.IsGray ? AppEventType.UberExplosion : AppEventType.OrbExplosion, Cell(cell));
				explosion.OrbInfo = ball;
				Add(explosion, delay);
				Add(OnSquare(AppEventType.RemoveOrb, ball), delay, Shown(ball));
				ball.UpdateState(AppEventType.RemoveOrb);
				delay += Orb.ChangeDelay;
			}
			Add(new AppEvent(AppEventType.EndGame), delay + 0.5f);

			Achieve(GameCenterController.AchievementType.FinishedWithSuperFinishBoostEquiped, superFinish);
			Mission(MissionType.SuperFinishBlast, blasted > 0);
			if(state.endType == EndType.NoMoreBalls || state.endType == EndType.TableFull || state.endType == EndType.Bomb) {
				bool allBalls = state.endType == EndType.NoMoreBalls;
				Mission(MissionType.FinishWith25Balls, allBalls);
				Mission(MissionType.FinishWith25BallsWithoutSpecials, allBalls && state.specialsUsed == 0);
				Mission(MissionType.FinishWith35Balls, allBalls && totalBalls > ClassicBalls);
				Mission(MissionType.Finish3GamesWith25Balls, true, allBalls ? 1 : -1);
				Mission(MissionType.FinishWithoutClearingScrews, state.screwsPlaced > 0 && !state.screwCleared);
			}
		}

		/// <summary>
		/// Quit while the game still runs.
		/// </summary>
		public EndType GetEndType()
		{
			return state.over ? state.endType : EndType.Quit;
		}

		/// <summary>
		/// The ball cell of the bomb that went off, or null.
		/// </summary>
		public Position GetBombPos()
		{
			return (state.endType == EndType.Bomb && state.bombCell >= 0) ? Cell(state.bombCell) : null;
		}

		public void RemoveBomb(Position orbCell)
		{
			Orb ball = Ball(orbCell.line, orbCell.column);
			if(ball != null && ball.HasBomb) {
				Add(OnSquare(AppEventType.RemoveOrb, ball), 0f, Shown(ball));
				ball.UpdateState(AppEventType.RemoveOrb);
			}
		}

		#endregion

		#region State

		public Phase phase {
			get { return state.phase; }
		}

		public int Turns {
			get { return state.turns; }
		}

		/// <summary>
		/// Rows blasted this game.
		/// </summary>
		public int Rows {
			get { return state.rows; }
		}

		public int Score {
			get { return state.score; }
		}

		public int Multiplier {
			get { return state.multiplier; }
		}

		public bool IsOver {
			get { return state.over; }
		}

		/// <summary>
		/// Balls left to place (tutorials do not count them).
		/// </summary>
		public int TurnsLeftInt()
		{
			return state.ballsLeft;
		}

		public float TurnsLeft()
		{
			return (float)state.ballsLeft / totalBalls;
		}

		public bool HasPowerSquares {
			get { return System.Array.Exists(squares, square => PowerSquarePoints(square) > 0); }
		}

		public bool HasBomb {
			get { return System.Linq.Enumerable.Any(Balls(), ball => ball.HasBomb); }
		}

		public bool HasScrews {
			get { return System.Linq.Enumerable.Any(Balls(), ball => ball.IsScrewed); }
		}

		/// <summary>
		/// The lowest bomb timer on the board, 0 without bombs.
		/// </summary>
		public int GetMinCounter()
		{
			int min = 0;
			foreach(Orb ball in Balls()) {
				if(ball.HasBomb && (min == 0 || ball.GetCounter() < min)) {
					min = ball.GetCounter();
				}
			}
			return min;
		}

		#endregion

		#region Missions and achievements

		bool Has(BoostType boost)
		{
			return boosts != null && System.Array.IndexOf(boosts, (int)boost) >= 0;
		}

		// Reports a mission when done, if it is of the current group and not complete yet:
		// AppController counts each report (info 1) and takes a mission as complete at exactly its
		// goal.
		void Mission(MissionType type, bool done = true, int info = 1)
		{
			if(done && (int)type / Missions.perLevel == levelGroup && !missions.MissionCompleted(type)) {
				missions.DidCompleteMission(type, info);
			}
		}

		void Achieve(GameCenterController.AchievementType type, bool done = true)
		{
			if(done && gameMode == GameMode.Classic && GameCenterController.Default != null) {
				GameCenterController.Default.DidCompleteAchievement(type, 100, true);
			}
		}

		void ReportBoost(BoostType boost)
		{
			switch(boost) {
			case BoostType.Undo:
				Mission(MissionType.EquipRewind);
				Achieve(GameCenterController.AchievementType.PlayedWithRewindBoostEquiped);
				break;
			case BoostType.SuperStart:
				Mission(MissionType.StartWithSuperStart);
				Achieve(GameCenterController.AchievementType.PlayedWithSuperStartBoostEquiped);
				break;
			case BoostType.ExtraScore:
				Mission(MissionType.StartWithExtraScore);
				Achieve(GameCenterController.AchievementType.PlayedWith20CoinsBoostEquiped);
				break;
			case BoostType.ExtraBalls:
				Mission(MissionType.StartWithExtraBalls);
				Achieve(GameCenterController.AchievementType.PlayedWith10ExtraBallsBurstEquiped);
				break;
			case BoostType.MultiplierMaximiser:
				Mission(MissionType.StartWithMultiplierMaximiser);
				Achieve(GameCenterController.AchievementType.PlayedWithMultiplierMaximizerBoostEquiped);
				break;
			case BoostType.MultiplierCooldown:
				Mission(MissionType.StartWithMultiplierCooldown);
				Achieve(GameCenterController.AchievementType.PlayedWith1MultiplierCooldownBurstEquiped);
				break;
			case BoostType.Multiplier6x:
				Mission(MissionType.StartWithMultiplier6x);
				Achieve(GameCenterController.AchievementType.PlayedWithX6MultiplierBoostEquiped);
				break;
			}
		}

		#endregion
	}
}
