/*
 * Plays whole games against the computer through the real screens, tapping where the game screen
 * draws its squares and buttons. Steps that touch the game run inside Host.Run on the game's
 * thread. Waits for the computer's animated answer or for a skin load go through Host.WaitUntil
 * between those steps. Play is the shared opening: it makes the player's black move and returns
 * the control once the answer has come.
 */
using checkers.Checkers_Control;
using Draralio.Checkers;
using Draralio.Checkers.Model;
using halmavs2015;
using halmavs2015.screens.FormGame;
using halmavs2015.screens.FormWin;
using PhantomEngine2D.ScreenManager;
using Xunit;

namespace FenlaRix.Tests
{
    /// <summary>Games against the computer, played by taps on the game screen.</summary>
    public class GameTests
    {
        /// <summary>
        /// Button points on the game screen as these tests use them: Left, Bottom undoes, Right,
        /// Bottom redoes, Right, Top opens the settings and Left, Top returns to the main menu.
        /// </summary>
        const int Left = 52, Right = 428, Top = 52, Bottom = 648;

        static void Tap(params int[] positions)
        {
            foreach (int p in positions)
                Host.Tap(Board.At(p).X, Board.At(p).Y);
        }

        static Checkers_Control NewGame()
        {
            ScreenManager.ActivateScreenByName("MainScreen");
            // The same point MenuTests names PlayerVsComputer, which opens FormGame.
            Host.Tap(240, 176);
            return ((FormGame)ScreenManager.ActiveScreen).Checkers_Control;
        }

        /// <summary>Plays a move (in a new game if cc is null) and lets the computer's animated answer end.</summary>
        static Checkers_Control Play(Checkers_Control cc, int from, int to)
        {
            bool moved = false;
            Host.Run(() =>
            {
                cc = cc ?? NewGame();
                cc.OnMove += () => moved = true;
                Tap(from, to);
                // Checked right after the taps: the black checker stands on to, and White, the
                // computer, is to move.
                Assert.Equal(Piece.BlackChecker, Board.Of(cc)[to]);
                Assert.Equal(Player.White, Board.Of(cc).Turn);
            });
            // Waits outside Run because WaitUntil queues its own frames with Run; called from
            // inside a frame, it would block the game thread waiting on itself.
            Host.WaitUntil(() => moved);
            return cc;
        }

        [Fact]
        public void TheComputerAnswersAMove()
        {
            Checkers_Control cc = Play(null, 9, 14);
            Host.Run(() =>
            {
                Checkerboard board = Board.Of(cc);
                Assert.Equal(Player.Black, board.Turn);
                int white = 0;
                for (int p = 21; p <= 32; p++)
                    white += BoardUtilities.IsWhite(board[p]) ? 1 : 0;
                // The answer leaves 11 white pieces on squares 21 through 32.
                Assert.Equal(11, white);
            });
        }

        [Fact]
        public void UndoAndRedoStepThroughTheGame()
        {
            Checkers_Control cc = Play(null, 9, 14);
            byte[] answered = cc.Save().ToArray();
            Host.Run(() =>
            {
                Host.Tap(Left, Bottom);
                // One undo goes back past both the player's move and the computer's answer, to the
                // opening.
                Assert.Equal(Board.Opening, cc.Save().ToArray());
                Host.Tap(Right, Bottom);
                Assert.Equal(answered, cc.Save().ToArray());
                Host.Tap(Left, Bottom);
            });
            Play(cc, 10, 15);
            byte[] replayed = cc.Save().ToArray();
            Host.Run(() =>
            {
                // Redo changes nothing here, because playing 10 to 15 after the undo dropped the
                // undone step.
                Host.Tap(Right, Bottom);
                Assert.Equal(replayed, cc.Save().ToArray());
            });
        }

        [Fact]
        public void SettingsBringBackTheSameGameInTheNewSkin()
        {
            Checkers_Control cc = Play(null, 9, 14);
            byte[] played = cc.Save().ToArray();
            Host.Run(() =>
            {
                Host.Tap(Right, Top);
                Assert.Equal("FormSettings", Host.Active);
                // Picks the skin whose art then shows as BWSkinData's; it loads over several
                // frames, hence the wait.
                Host.Tap(240, 244);
            });
            Host.WaitUntil(() => Commons.IsDataLoaded);
            Host.Run(() =>
            {
                Host.Tap(240, 556);
                Assert.Equal("FormGame", Host.Active);
                Assert.Same(cc, ((FormGame)ScreenManager.ActiveScreen).Checkers_Control);
                Assert.Equal(played, cc.Save().ToArray());
                Assert.Same(BWSkinData.game_bg, ContentData.game_bg);
            });
        }

        [Fact]
        public void TheMenuButtonLeavesTheGameAndTheNextGameIsNew()
        {
            Checkers_Control cc = Play(null, 9, 14);
            Host.Run(() =>
            {
                Host.Tap(Left, Top);
                Assert.Equal("MainScreen", Host.Active);
                Checkers_Control next = NewGame();
                Assert.NotSame(cc, next);
                Assert.Equal(Board.Opening, next.Save().ToArray());
            });
        }

        [Fact]
        public void AFinishedGameOpensTheWinScreen()
        {
            Host.Run(() =>
            {
                Checkers_Control cc = NewGame();
                Tap(9);
                cc.Load(Board.With(Player.Black, (14, Piece.BlackChecker), (18, Piece.WhiteChecker)));
                Tap(14, 23);
                Assert.Equal("FormWin", Host.Active);
                // wwin is false when the player's black move ends the game; the move from 14 to 23
                // has to take the lone white piece on 18 for the win screen to open.
                Assert.False(FormWin.wwin);
                Host.Tap(240, 628);
                Assert.Equal("MainScreen", Host.Active);

                cc = NewGame();
                Tap(9);
                // Here the player's move leaves the game to end on the computer's animated answer,
                // so the win screen is awaited outside Run.
                cc.Load(Board.With(Player.Black, (14, Piece.BlackChecker), (23, Piece.WhiteChecker)));
                Tap(14, 18);
            });
            Host.WaitUntil(() => Host.Active == "FormWin");
            Host.Run(() => Assert.True(FormWin.wwin));
        }
    }
}
