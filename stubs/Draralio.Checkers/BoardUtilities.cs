/*
 * Stand-in for the Draralio.Checkers helpers: which side a piece belongs to.
 */
using Draralio.Checkers.Model;

namespace Draralio.Checkers
{
    public static class BoardUtilities
    {
        public static bool IsBlack(Piece piece)
        {
            return piece == Piece.BlackChecker || piece == Piece.BlackKing;
        }

        public static bool IsWhite(Piece piece)
        {
            return piece == Piece.WhiteChecker || piece == Piece.WhiteKing;
        }

        public static Player GetPlayer(Piece piece)
        {
            return IsBlack(piece) ? Player.Black : Player.White;
        }

        public static Player GetOpponent(Player player)
        {
            return player == Player.Black ? Player.White : Player.Black;
        }
    }
}
