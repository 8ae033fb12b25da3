/*
 * Models grid directions as small integer codes: 0 is None, 1 to 4 are Up, Right, Down and Left,
 * and 5 to 8 are the diagonals Up+Right, Down+Right, Down+Left and Up+Left. Static lookup tables
 * indexed by that code give each direction's line and column step, its opposite, and the result of
 * adding two directions. Adding a horizontal and a vertical direction yields a diagonal code,
 * which is how the direction between two positions is built.
 */
namespace BlastBall
{
    public class Direction
    {
        /// <summary>
        /// Counts None plus the four standard directions, which matches the 5 by 5 size of
        /// CombinedDirection.
        /// </summary>
        public const int Count = 5;

        public static Direction None = new Direction(0);
        public static Direction Up = new Direction(1);
        public static Direction Right = new Direction(2);
        public static Direction Down = new Direction(3);
        public static Direction Left = new Direction(4);

        /// <summary>
        /// Row index is the direction code; each pair is a line delta then a column delta, so Up
        /// moves one line toward smaller line numbers.
        /// </summary>
        private static int[,] DirectionStep = new int[,] { { 0, 0 }, { -1, 0 }, // Up
                                                           { 0, 1 }, // Right
                                                           { 1, 0 }, // Down
                                                           { 0, -1 }, // Left
                                                           
                                                           { -1, 1 }, // Up + Right
                                                           { 1, 1 }, // Down + Right
                                                           { 1, -1 }, // Down + Left
                                                           { -1, -1 } }; // Up + Left

        /// <summary>
        /// Indexed by direction code; diagonals map to the diagonal across from them, e.g. 5 (Up +
        /// Right) maps to 7 (Down + Left).
        /// </summary>
        public static int[] OppositeDirection = new int[] { 0, 
                                                            3, 4, 1, 2,
                                                            7, 8, 5, 6 };

        /// <summary>
        /// Indexed by two codes from 0 to 4 only; None acts as identity, equal directions give
        /// themselves, opposites cancel to 0, and perpendicular pairs give a diagonal, e.g. [1, 2]
        /// is 5.
        /// </summary>
        private static int[,] CombinedDirection = new int[,] { { 0, 1, 2, 3, 4 },
                                                               { 1, 1, 5, 0, 8 },
                                                               { 2, 5, 2, 6, 0 },
                                                               { 3, 0, 6, 3, 7 },
                                                               { 4, 8, 0, 7, 4 } };

        private int type;

        public Direction(int type)
        {
            this.type = type;
        }

        public int GetValue()
        {
            return type;
        }

        public bool IsValid
        {
            // Diagonal codes 5 to 8 also count as valid; only None does not.
            get { return (type > 0); }
        }

        public bool IsStandard
        {
            get { return (type > 0 && type < 5); }
        }

        public bool HasVerticalOrientation
        {
            get { return (type == 1 || type == 3); }
        }

        public bool HasHorizontalOrientation
        {
            get { return (type == 2 || type == 4); }
        }

        public Position Step
        {
            // Builds a fresh Position on each read, so callers can change the result without
            // touching the table.
            get { return new Position(DirectionStep[type, 0], DirectionStep[type, 1]); }
        }

        public override string ToString()
        {
            if (type == 0)
                return "None";
            if (type == 1)
                return "Up";
            if (type == 2)
                return "Right";
            if (type == 3)
                return "Down";
            if (type == 4)
                return "Left";
            // Any code from 5 upward, including the diagonals, is reported as "Special".
            return "Special";
        }

        public bool IsSameAs(Direction direction)
        {
            // Compares codes, so separately constructed instances with the same code are treated
            // as the same direction.
            return (type == direction.type);
        }

        public bool IsOppositeOf(Direction direction)
        {
            // None is the only direction that does not have a opposite direction

            return direction != None && (type == OppositeDirection[direction.type]);
        }

        public Direction GetOpposite()
        {
            // Returns a new instance, e.g. Left (4) gives a Direction with code 2.
            return new Direction(OppositeDirection[type]);
        }

        /// <summary>
        /// From (2, 2) to (0, 5) the column grows, giving Right, and the line shrinks, giving Up;
        /// Right + Up looks up CombinedDirection[2, 1] and returns code 5.
        /// </summary>
        public static Direction GetDirectionBetween(Position fromPosition, Position toPosition)
        {
            Direction horizontal = (fromPosition.column < toPosition.column ? Direction.Right : (fromPosition.column > toPosition.column ? Direction.Left : Direction.None));
            Direction vertical = (fromPosition.line < toPosition.line ? Direction.Down : (fromPosition.line > toPosition.line ? Direction.Up : Direction.None));
            return (horizontal + vertical);
        }

        /// <summary>
        /// Both operands must have codes 0 to 4; a diagonal operand falls outside the 5 by 5 table
        /// and throws IndexOutOfRangeException.
        /// </summary>
        public static Direction operator +(Direction direction1, Direction direction2)
        {
            return new Direction(CombinedDirection[direction1.type, direction2.type]);
        }
    }
}
