/*
 * Represents a mutable grid coordinate as a line and a column, with value equality, arithmetic
 * operators and conversion from a row-major index. Comparison operators require both coordinates
 * to satisfy the relation, so they act as a componentwise test. GetDirectionTo hands the sign of
 * each coordinate difference to Direction's addition operator to get a standard or diagonal
 * direction.
 */
using System;
using System.Text;

namespace BlastBall
{
    public class Position
    {
        public static readonly Position zero = new Position(0, 0);

        public int line;
        public int column;

        public Position(int line, int column)
        {
            this.line = line;
            this.column = column;
        }

        public Position(Position pos)
        {
            line = pos.line;
            column = pos.column;
        }

        public static Position PositionFromLinearIndex(int countedPosition, int columns)
        {
            return new Position((countedPosition / columns), countedPosition % (columns));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null)) return false;

            Position pos = obj as Position;

            // Equality depends only on line and column, not on object identity.
            return line == pos.line && column == pos.column;
        }

        /// <summary>
        /// Avoid Hashing
        /// </summary>
        public override int GetHashCode()
        {
            // A constant keeps equal positions hashing equally, but every Position used as a key
            // shares one hash bucket.
            return 0;
        }

        /// <summary>
        /// Same result as Direction.GetDirectionBetween(this, toPosition).
        /// </summary>
        public Direction GetDirectionTo(Position toPosition)
        {
            Direction horizontal = (column < toPosition.column ? Direction.Right : (column > toPosition.column ? Direction.Left : Direction.None));
            Direction vertical = (line < toPosition.line ? Direction.Down : (line > toPosition.line ? Direction.Up : Direction.None));
            return (horizontal + vertical);
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("(");
            builder.Append(line);
            builder.Append(", ");
            builder.Append(column);
            builder.Append(")");
            // Produces text such as "(2, 1)".
            return builder.ToString();
        }

        public static Position operator +(Position pos1, Position pos2)
        {
            return new Position(pos1.line + pos2.line, pos1.column + pos2.column);
        }

        public static Position operator +(Position pos, int i)
        {
            // Adds the same amount to both coordinates, moving along the main diagonal.
            return new Position(pos.line + i, pos.column + i);
        }

        public static Position operator *(Position pos, int i)
        {
            return new Position(pos.line * i, pos.column * i);
        }

        /// <summary>
        /// Componentwise, so some pairs are unordered: (1, 3) and (2, 2) fail both &lt; and &gt;=.
        /// </summary>
        public static bool operator >(Position pos1, Position pos2)
        {
            return pos1.line > pos2.line && pos1.column > pos2.column;
        }

        public static bool operator >=(Position pos1, Position pos2)
        {
            return pos1.line >= pos2.line && pos1.column >= pos2.column;
        }

        public static bool operator <(Position pos1, Position pos2)
        {
            return pos1.line < pos2.line && pos1.column < pos2.column;
        }

        public static bool operator <=(Position pos1, Position pos2)
        {
            return pos1.line <= pos2.line && pos1.column <= pos2.column;
        }

        public static bool operator ==(Position pos1, Position pos2)
        {
            if (ReferenceEquals(pos1, null))
            {
                return ReferenceEquals(pos2, null);
            }

            // A null right operand reaches Equals, which returns false.
            return pos1.Equals(pos2);
        }

        public static bool operator !=(Position pos1, Position pos2)
        {
            if (ReferenceEquals(pos1, null))
            {
                return !ReferenceEquals(pos2, null);
            }

            return !pos1.Equals(pos2);
        }
    }
}
