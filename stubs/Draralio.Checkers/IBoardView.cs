/*
 * Stand-in for the Draralio.Checkers view interface: what a BoardPresenter tells its board view.
 */
using Draralio.Checkers.Model;

namespace Draralio.Checkers.View.Interfaces
{
    public interface IBoardView
    {
        void RefreshBoard();
        void ShowGameStart();
        void SetBoardState(IBoard board);
        void ShowPlayerChange(Player turn);
        void SetMoveStartPosition(int? position);
        void LockPlayer(Player player, bool locked);
        void PromptMove(Player player);
        void PromptMove(Player player, int position);
        void RenderMove(Move move, IBoard after);
        void ShowInvalidMove(Move move, Player player, string message);
        void ShowGameOver(Player winner, Player loser);
    }
}
