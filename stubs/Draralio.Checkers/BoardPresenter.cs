/*
 * Stand-in for the Draralio.Checkers presenter, which no package registry serves: the rules of
 * English draughts, whose turn it is, and a computer player that searches Level plies ahead
 * (minimax with alpha-beta pruning, counting material). Captures are compulsory, a piece that has
 * jumped goes on jumping while it can, and a man that reaches the far row is crowned, which ends
 * its move. A side with no piece or no move has lost.
 */
using System;
using System.Collections.Generic;
using Draralio.Checkers.Model;
using Draralio.Checkers.View.Interfaces;

namespace Draralio.Checkers.Presenter
{
    public class BoardPresenter
    {
        const int ManValue = 100;
        const int KingValue = 160;
        const int Lost = 1000000;

        public Checkerboard board = new Checkerboard();
        readonly IBoardView view;
        readonly bool[] computer = new bool[2];
        /// <summary>The square of a piece that has jumped and must jump on, or null.</summary>
        int? jumpingFrom;

        public int Level { get; set; }

        public BoardPresenter(IBoardView view)
        {
            this.view = view;
            Level = 1;
        }

        public void SetComputer(Player player, bool isComputer)
        {
            computer[(int)player] = isComputer;
        }

        public void StartGame()
        {
            board = new Checkerboard();
            jumpingFrom = null;
            view.ShowGameStart();
            Next();
        }

        /// <summary>Sends the board to the view and goes on from whoever is to move.</summary>
        public void UpdateBoardState()
        {
            jumpingFrom = null;
            Next();
        }

        public void MakeMove(Move move)
        {
            MakeMove(move, move[0]);
        }

        /// <summary>
        /// Applies a whole move, or the first jumps of one, if the rules allow it; otherwise tells
        /// the view and sets its board back.
        /// </summary>
        public void MakeMove(Move move, int start)
        {
            Player player = board.Turn;
            if (start != move[0] || !IsAllowed(move))
            {
                view.ShowInvalidMove(move, player, "That move is not allowed.");
                view.SetBoardState(board);
                return;
            }
            bool crowned = Play(board, move);
            int last = move[move.Count - 1];
            jumpingFrom = null;
            if (IsJump(move) && !crowned && Steps(board, last, true).Count > 0)
                jumpingFrom = last;
            else
                board.Turn = BoardUtilities.GetOpponent(player);
            Next();
        }

        bool IsAllowed(Move move)
        {
            foreach (Move legal in LegalMoves(board, jumpingFrom))
            {
                int i = 0;
                while (i < move.Count && i < legal.Count && legal[i] == move[i])
                    i++;
                if (i == move.Count)
                    return true;
            }
            return false;
        }

        void Next()
        {
            view.SetBoardState(board);
            Player turn = board.Turn;
            Player opponent = BoardUtilities.GetOpponent(turn);
            view.LockPlayer(opponent, true);
            if (LegalMoves(board, jumpingFrom).Count == 0)
            {
                view.LockPlayer(turn, true);
                view.ShowGameOver(opponent, turn);
                return;
            }
            view.ShowPlayerChange(turn);
            view.LockPlayer(turn, computer[(int)turn]);
            if (computer[(int)turn])
            {
                Move best = BestMove(board, Math.Max(1, Level));
                view.RenderMove(best, After(board, best));
                return;
            }
            view.SetMoveStartPosition(jumpingFrom);
            if (jumpingFrom.HasValue)
                view.PromptMove(turn, jumpingFrom.Value);
            else
                view.PromptMove(turn);
        }

        #region rules

        static bool Owns(Player player, Piece piece)
        {
            return piece != Piece.Empty && BoardUtilities.GetPlayer(piece) == player;
        }

        /// <summary>The squares the piece at from can reach by one simple move, or by one jump.</summary>
        static List<int> Steps(Checkerboard b, int from, bool jumps)
        {
            List<int> to = new List<int>();
            Piece piece = b[from];
            Location l = Location.FromPosition(from);
            Player player = BoardUtilities.GetPlayer(piece);
            int[] rows = piece == Piece.BlackKing || piece == Piece.WhiteKing ? new[] { 1, -1 }
                : new[] { player == Player.Black ? 1 : -1 };
            foreach (int dr in rows)
                foreach (int dc in new[] { 1, -1 })
                {
                    int near = Location.ToPosition(l.Row + dr, l.Col + dc);
                    int far = Location.ToPosition(l.Row + 2 * dr, l.Col + 2 * dc);
                    if (!jumps && near != 0 && b[near] == Piece.Empty)
                        to.Add(near);
                    if (jumps && near != 0 && far != 0 && b[far] == Piece.Empty && Owns(BoardUtilities.GetOpponent(player), b[near]))
                        to.Add(far);
                }
            return to;
        }

        /// <summary>Every whole move of the side to move (of the piece at only, if given): captures where there are any.</summary>
        static List<Move> LegalMoves(Checkerboard b, int? only)
        {
            List<Move> moves = new List<Move>();
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                if (Owns(b.Turn, b[p]) && (!only.HasValue || only == p))
                    AddJumps(b, p, p, new List<int>(), moves);
            if (moves.Count > 0 || only.HasValue)
                return moves;
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
                if (Owns(b.Turn, b[p]))
                    foreach (int to in Steps(b, p, false))
                        moves.Add(new Move(p, new[] { to }));
            return moves;
        }

        static void AddJumps(Checkerboard b, int start, int from, List<int> path, List<Move> moves)
        {
            foreach (int to in Steps(b, from, true))
            {
                Checkerboard next = b.Copy();
                bool crowned = Step(next, from, to);
                path.Add(to);
                if (crowned || Steps(next, to, true).Count == 0)
                    moves.Add(new Move(start, path.ToArray()));
                else
                    AddJumps(next, start, to, path, moves);
                path.RemoveAt(path.Count - 1);
            }
        }

        static bool IsJump(Move move)
        {
            return Math.Abs(Location.FromPosition(move[1]).Row - Location.FromPosition(move[0]).Row) == 2;
        }

        /// <summary>Moves a piece one step, removing a jumped piece; returns whether a man was crowned.</summary>
        static bool Step(Checkerboard b, int from, int to)
        {
            Piece piece = b[from];
            Location a = Location.FromPosition(from);
            Location z = Location.FromPosition(to);
            b[from] = Piece.Empty;
            if (Math.Abs(z.Row - a.Row) == 2)
                b[Location.ToPosition((a.Row + z.Row) / 2, (a.Col + z.Col) / 2)] = Piece.Empty;
            bool crowned = (piece == Piece.BlackChecker && z.Row == BoardConstants.Rows - 1)
                || (piece == Piece.WhiteChecker && z.Row == 0);
            if (crowned)
                piece = piece == Piece.BlackChecker ? Piece.BlackKing : Piece.WhiteKing;
            b[to] = piece;
            return crowned;
        }

        static bool Play(Checkerboard b, Move move)
        {
            bool crowned = false;
            for (int i = 1; i < move.Count; i++)
                crowned = Step(b, move[i - 1], move[i]);
            return crowned;
        }

        static Checkerboard After(Checkerboard b, Move move)
        {
            Checkerboard next = b.Copy();
            Play(next, move);
            next.Turn = BoardUtilities.GetOpponent(b.Turn);
            return next;
        }

        #endregion

        #region computer player

        static Move BestMove(Checkerboard b, int depth)
        {
            Move best = null;
            int alpha = -int.MaxValue;
            foreach (Move move in LegalMoves(b, null))
            {
                int score = -Negamax(After(b, move), depth - 1, -int.MaxValue, -alpha);
                if (best == null || score > alpha)
                {
                    best = move;
                    alpha = score;
                }
            }
            return best;
        }

        /// <summary>The worth of the position to the side to move, looking depth plies ahead.</summary>
        static int Negamax(Checkerboard b, int depth, int alpha, int beta)
        {
            List<Move> moves = LegalMoves(b, null);
            if (moves.Count == 0)
                return -Lost - depth;
            if (depth <= 0)
                return Material(b);
            foreach (Move move in moves)
            {
                alpha = Math.Max(alpha, -Negamax(After(b, move), depth - 1, -beta, -alpha));
                if (alpha >= beta)
                    break;
            }
            return alpha;
        }

        static int Material(Checkerboard b)
        {
            int sum = 0;
            for (int p = 1; p <= BoardConstants.LightSquareCount; p++)
            {
                Piece piece = b[p];
                if (piece == Piece.Empty)
                    continue;
                int value = piece == Piece.BlackKing || piece == Piece.WhiteKing ? KingValue : ManValue;
                sum += Owns(b.Turn, piece) ? value : -value;
            }
            return sum;
        }

        #endregion
    }
}
