/*
 * Checks the undo history kept in the static UIControls.SavedMovesList, which both tests share and
 * reshape by setting MaxHistory first. The four empty streams serve only as distinct states, told
 * apart by reference with Assert.Same.
 */
using System.IO;
using CLF_win_4test;
using Xunit;

namespace FenlaRix.Tests
{
    /// <summary>The rules of the game's undo history.</summary>
    public class HistoryTests
    {
        static readonly MemoryStream A = new MemoryStream(), B = new MemoryStream(), C = new MemoryStream(), D = new MemoryStream();

        [Fact]
        public void AddingAfterAnUndoDropsWhatCouldBeRedone()
        {
            Host.Run(() =>
            {
                UIControls.SavedMovesList.MaxHistory = 9;
                foreach (MemoryStream state in new[] { A, B, C })
                    UIControls.SavedMovesList.AddUndo(state);
                // The last state added is the current one, so the first undo gives B, not C.
                Assert.Same(B, UIControls.SavedMovesList.GetUndo());
                Assert.True(UIControls.SavedMovesList.CanRedo);
                UIControls.SavedMovesList.AddUndo(D);
                // Adding D drops C, the state that could have been redone.
                Assert.False(UIControls.SavedMovesList.CanRedo);
                Assert.Same(B, UIControls.SavedMovesList.GetUndo());
                Assert.Same(A, UIControls.SavedMovesList.GetUndo());
            });
        }

        [Fact]
        public void OnlyTheLatestMaxHistoryStatesAreKept()
        {
            Host.Run(() =>
            {
                UIControls.SavedMovesList.MaxHistory = 3;
                foreach (MemoryStream state in new[] { A, B, C, D })
                    UIControls.SavedMovesList.AddUndo(state);
                Assert.Same(C, UIControls.SavedMovesList.GetUndo());
                Assert.Same(B, UIControls.SavedMovesList.GetUndo());
                // With room for three, adding D pushed A out, so B is the oldest state left and
                // nothing can be undone past it.
                Assert.False(UIControls.SavedMovesList.CanUndo);
            });
        }
    }
}
