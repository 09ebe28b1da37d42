/*
 * Checks the game rules by playing a Checkers_Control the way a player would, with taps, and
 * reading the result back from its saved position. Each test builds a view, loads a position with
 * Board.With, taps moves, then checks squares and the side to move. Refused compares the saved
 * bytes before and after a tap, so any change at all fails it. All work runs inside Host.Run.
 */
using checkers.Checkers_Control;
using Draralio.Checkers.Model;
using Microsoft.Xna.Framework;
using Xunit;

namespace FenlaRix.Tests
{
    /// <summary>The rules a game rests on, played by taps on a board view made as FormGame makes it.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Started always hands the move to Black, so Man is the piece the tests play and Enemy the
        /// piece they capture.
        /// </summary>
        const Piece Man = Piece.BlackChecker, Enemy = Piece.WhiteChecker;

        static Checkers_Control View()
        {
            // The rectangle places a 480 by 480 board 130 units down, and the other five
            // constructor arguments are null.
            return new Checkers_Control(new Rectangle(0, 130, 480, 480), null, null, null, null, null);
        }

        /// <summary>A game started by a first tap on a black piece, then set to the position.</summary>
        static Checkers_Control Started(params (int, Piece)[] pieces)
        {
            Checkers_Control cc = View();
            // The first tap on square 9 starts the game, and Load then replaces the position, so
            // the loaded position is the one played.
            Board.Tap(cc, 9);
            cc.Load(Board.With(Player.Black, pieces));
            return cc;
        }

        /// <summary>Tries a move that the rules refuse: the board stays as it was.</summary>
        static void Refused(Checkers_Control cc, int from, int to)
        {
            // ToArray takes a copy of the saved bytes before the tap, so the later comparison is
            // against the old position.
            byte[] before = cc.Save().ToArray();
            Board.Tap(cc, from, to);
            Assert.Equal(before, cc.Save().ToArray());
        }

        /// <summary>Jumps a black man over an enemy piece, which ends Black's move.</summary>
        static void JumpEndingTheMove(Checkers_Control cc, int from, int over, int to)
        {
            Board.Tap(cc, from, to);
            Assert.Equal(Piece.Empty, Board.Of(cc)[over]);
            Assert.Equal(Man, Board.Of(cc)[to]);
            Assert.Equal(Player.White, Board.Of(cc).Turn);
        }

        [Fact]
        public void AnIllegalMoveIsRefusedAndTheBoardSetBack()
        {
            Host.Run(() => Refused(View(), 9, 18));
        }

        [Fact]
        public void ACaptureIsCompulsory()
        {
            Host.Run(() =>
            {
                // Black's man on 14 can jump 18, so the plain step from 1 to 5 must be refused.
                Checkers_Control cc = Started((1, Man), (14, Man), (18, Enemy), (32, Enemy));
                Refused(cc, 1, 5);
                JumpEndingTheMove(cc, 14, 18, 23);
            });
        }

        [Fact]
        public void APieceThatHasJumpedMustJumpOn()
        {
            Host.Run(() =>
            {
                Checkers_Control cc = Started((1, Man), (5, Man), (9, Enemy), (18, Enemy), (32, Enemy));
                // The jump over 9 lands on 14, and 18 can be jumped from there, so the turn stays
                // with Black.
                Board.Tap(cc, 5, 14);
                Assert.Equal(Piece.Empty, Board.Of(cc)[9]);
                Assert.Equal(Player.Black, Board.Of(cc).Turn);
                Refused(cc, 1, 6);
                JumpEndingTheMove(cc, 14, 18, 23);
            });
        }

        [Fact]
        public void AManReachingTheFarRowIsCrowned()
        {
            Host.Run(() =>
            {
                Checkers_Control cc = Started((25, Man), (32, Enemy));
                Board.Tap(cc, 25, 29);
                Assert.Equal(Piece.BlackKing, Board.Of(cc)[29]);
            });
        }

        [Fact]
        public void SaveAndLoadGiveBackThePositionAndTurn()
        {
            Host.Run(() =>
            {
                Checkers_Control cc = View();
                var position = Board.With(Player.White, (3, Piece.BlackKing), (7, Enemy), (20, Piece.WhiteKing));
                cc.Load(position);
                Assert.Equal(position.ToArray(), cc.Save().ToArray());
                cc.Load(position);
                Assert.Equal(position.ToArray(), cc.Save().ToArray());
            });
        }
    }
}
