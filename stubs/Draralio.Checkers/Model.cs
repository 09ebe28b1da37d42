/*
 * Stand-in for the Draralio.Checkers model, which no package registry serves: the 8x8 board of
 * English draughts, whose 32 playable squares are numbered 1 to 32 row by row from row 0, Black's
 * home row.
 */
using System.IO;

namespace Draralio.Checkers.Model
{
    public enum Piece { Empty, BlackChecker, BlackKing, WhiteChecker, WhiteKing }

    public enum Player { Black, White }

    public static class BoardConstants
    {
        public const int Rows = 8;
        public const int Cols = 8;
        public const int LightSquareCount = 32;
    }

    public struct Location
    {
        public int Row;
        public int Col;

        public Location(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public static Location FromPosition(int position)
        {
            int row = (position - 1) / 4;
            return new Location(row, (position - 1) % 4 * 2 + 1 - row % 2);
        }

        /// <summary>The square's position 1 to 32, or 0 for an unplayable square or one off the board.</summary>
        public static int ToPosition(int row, int col)
        {
            if (row < 0 || row >= BoardConstants.Rows || col < 0 || col >= BoardConstants.Cols || (row + col) % 2 == 0)
                return 0;
            return row * 4 + col / 2 + 1;
        }
    }

    public interface IBoard
    {
        Piece this[int position] { get; set; }
        Piece this[int row, int col] { get; }
        int Rows { get; }
        int Cols { get; }
        void Copy(IBoard board);
    }

    public class Checkerboard : IBoard
    {
        readonly Piece[] squares = new Piece[BoardConstants.LightSquareCount + 1];

        public Player Turn { get; set; }

        /// <summary>The opening position: Black on rows 0 to 2, White on rows 5 to 7, Black to move.</summary>
        public Checkerboard()
        {
            for (int p = 1; p <= 12; p++)
            {
                squares[p] = Piece.BlackChecker;
                squares[p + 20] = Piece.WhiteChecker;
            }
        }

        public Piece this[int position]
        {
            get { return position > 0 && position <= BoardConstants.LightSquareCount ? squares[position] : Piece.Empty; }
            set { squares[position] = value; }
        }

        public Piece this[int row, int col]
        {
            get { return this[Location.ToPosition(row, col)]; }
        }

        public int Rows
        {
            get { return BoardConstants.Rows; }
        }

        public int Cols
        {
            get { return BoardConstants.Cols; }
        }

        public void Copy(IBoard board)
        {
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                squares[p] = board[p];
            if (board is Checkerboard)
                Turn = ((Checkerboard)board).Turn;
        }

        public Checkerboard Copy()
        {
            Checkerboard copy = new Checkerboard();
            copy.Copy(this);
            return copy;
        }

        public MemoryStream SaveToMemoryStream()
        {
            MemoryStream ms = new MemoryStream();
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                ms.WriteByte((byte)squares[p]);
            ms.WriteByte((byte)Turn);
            ms.Position = 0;
            return ms;
        }

        public void LoadFromMemoryStream(MemoryStream ms)
        {
            ms.Position = 0;
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                squares[p] = (Piece)ms.ReadByte();
            Turn = (Player)ms.ReadByte();
        }
    }

    /// <summary>The squares a piece passes: [0] is where it starts, then each square it lands on.</summary>
    public class Move
    {
        readonly int[] positions;

        public Move(int start, int[] path)
        {
            positions = new int[path.Length + 1];
            positions[0] = start;
            path.CopyTo(positions, 1);
        }

        public int this[int index]
        {
            get { return positions[index]; }
        }

        public int Count
        {
            get { return positions.Length; }
        }
    }
}
