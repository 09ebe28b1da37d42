/*
 * Builds checkers positions for the tests and finds where a square sits on screen. With writes
 * chosen pieces and a turn to a stream for a control to load, Of reads a control's position back
 * through Save, and Tap feeds press and release frames to that one control alone.
 */
using System.IO;
using checkers.Checkers_Control;
using Draralio.Checkers.Model;
using Microsoft.Xna.Framework;
using PhantomEngine2D.InputManagers;

namespace FenlaRix.Tests
{
    /// <summary>Board positions, and where FormGame's board (480x480 at 0,130, mirrored) shows a square.</summary>
    static class Board
    {
        /// <summary>
        /// Bytes of a fresh board, compared against Save output to check that a game stands at its
        /// start.
        /// </summary>
        public static readonly byte[] Opening = new Checkerboard().SaveToMemoryStream().ToArray();

        public static Point At(int position)
        {
            Location l = Location.FromPosition(position);
            // Both row and column are flipped, and 30 is added to reach the centre of a 60-pixel
            // cell: Col 0, Row 0 gives (450, 580).
            return new Point((7 - l.Col) * 60 + 30, 130 + (7 - l.Row) * 60 + 30);
        }

        public static Checkerboard Of(Checkers_Control cc)
        {
            Checkerboard board = new Checkerboard();
            board.LoadFromMemoryStream(cc.Save());
            return board;
        }

        public static MemoryStream With(Player turn, params (int Position, Piece Piece)[] pieces)
        {
            Checkerboard board = new Checkerboard();
            // Every light square is cleared first, so only the listed pieces remain; a position
            // listed twice keeps its last piece.
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                board[p] = Piece.Empty;
            foreach ((int Position, Piece Piece) piece in pieces)
                board[piece.Position] = piece.Piece;
            board.Turn = turn;
            return board.SaveToMemoryStream();
        }

        /// <summary>Taps the squares in turn, each tap a press and a release fed to the board view alone.</summary>
        public static void Tap(Checkers_Control cc, params int[] positions)
        {
            foreach (int position in positions)
                foreach (bool pressed in new[] { true, false })
                {
                    InputManager.Update(At(position), pressed);
                    cc.Update(Host.Frame);
                }
        }
    }
}
