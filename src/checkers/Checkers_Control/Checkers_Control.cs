/*
 * Acts as the board view for a BoardPresenter. It owns a Checkerboard that it draws and hit-tests,
 * turns taps into piece selections and moves, and receives the presenter's callbacks through
 * IBoardView. Update must run every frame before Draw, so that taps are read and the MoveAnimator
 * advances. When the animator finishes a path, the presenter is told to make the move and OnMove
 * is raised. Draw, GetPosition and GetSquareNum share mirrored row and column arithmetic, so the
 * board's first row and column appear at the bottom right.
 */
using System;
using System.IO;
using System.Linq;
using PhantomEngine2D.InputManagers;
using halmavs2015.screens;
using PhantomEngine2D;

using Draralio.Checkers;
using Draralio.Checkers.Model;
using Draralio.Checkers.Presenter;
using Draralio.Checkers.View.Interfaces;
using PhantomEngine2D.ScreenManager;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using halmavs2015;






namespace checkers.Checkers_Control
{
    class Checkers_Control : IBoardView
    {
        /// <summary>
        /// Skin textures in the order Draw uses them: board background, white checker, white king,
        /// black checker and black king.
        /// </summary>
        Texture2D _bt,_wc,_wking,_bc, _bking;
		
        MoveAnimator MoveAnimator=new MoveAnimator()	;
        /// <summary>
        /// _rect is the screen area of the whole board. _selectedPosRect is the highlight square of
        /// the selected piece, a 1-by-1 placeholder until the first selection.
        /// </summary>
        Rectangle _rect,_selectedPosRect=new Rectangle(1,1,1,1);
        bool _isCounterSelected=false;

        

        /// <summary>
        /// Board position of the selected piece, or -1 when none is selected. It is reset together
        /// with _isCounterSelected after every tap that follows a selection.
        /// </summary>
        int checkerpos=-1;


        bool gameStarted=false;
        string GameMessage=string.Empty;
        /// <summary>
        /// Set through LockPlayer: a piece of a locked colour can't be selected. Black starts
        /// locked and White unlocked.
        /// </summary>
        bool blackLocked=true;
        bool whiteLocked=false;
        BoardPresenter presenter;
        int? startPosition = null;

       
        public delegate void SampleEventHandler();
        public event SampleEventHandler OnMove;
        public event SampleEventHandler OnPreMove;
        public event SampleEventHandler OnEndAnimating;
        public event SampleEventHandler OnWin;

        IBoard board;
        /// <summary>
        /// Handed to the presenter only when a game starts and on Load, so a change in mid-game
        /// takes effect at those points.
        /// </summary>
        int level = 3;
        Point mousepos = new Point(-1, -1);

        public void SetSkin(Texture2D bt, Texture2D wc, Texture2D wking, Texture2D bc, Texture2D bking)
        {
            this._bt = bt;
            this._wc = wc;
            this._wking = wking;
            this._bc = bc;
            this._bking = bking;
            
        }
        public Checkers_Control(Rectangle rect, Texture2D bt, Texture2D wc, Texture2D wking, Texture2D bc, Texture2D bking)
        {
            _rect = rect;
            this._bt = bt;
            this._wc = wc;
            this._wking = wking;
            this._bc = bc;
            this._bking = bking;

            board = new Checkerboard();
            presenter = new BoardPresenter(this);
            // The animator reports when a whole path has been shown, and only then is the move
            // applied through the presenter.
            MoveAnimator.OnEndAnimating += new MoveAnimator.SampleEventHandler(MoveAnimator_OnEndAnimating);
            MoveAnimator.OnStepEnd += new MoveAnimator.SampleEventHandler2(MoveAnimator_OnStepEnd);
           
        }

        private void MoveAnimator_OnStepEnd()
        {
            
            
	        
        }

        /// <summary>
        /// Runs once per animated move, after the last square of its path is reached: the presenter
        /// commits the move, then OnMove subscribers are notified.
        /// </summary>
        private void MoveAnimator_OnEndAnimating(Move move)
        {
            presenter.MakeMove(move);
            if(OnMove!=null) OnMove();
        }

        public int Level
        {
            get { return  level; }
            set { level = value; }
        }


        public void Update(GameTime gameTime)
        {

            // Taps arrive as mouse input from InputManager, and the point is converted to a board
            // position once per press.
            mousepos = InputManager.MousePosition;
            if (InputManager.IsMouseDown)
            {
                int pos = GetPosition(mousepos);
                // This is a second tap after a selection. If it lands on an empty playable square,
                // the piece is moved on the view's own board at once, and the move is handed to
                // the presenter together with its start square. Whatever the tap hits, the
                // selection is then cleared.
                if (_isCounterSelected)
                {
                    if (pos >= 0 && pos <= BoardConstants.LightSquareCount && checkerpos >= 0)
                    {
                        Move attempted = null;

                        // Position 0 passes the range test above but is refused here, as is any
                        // occupied target square.
                        if (pos > 0 && board[pos] == Piece.Empty)
                        {
                            board[pos] = board[checkerpos];

                            board[checkerpos] = Piece.Empty;
                            attempted = new Move(checkerpos, new[] { pos });
                            presenter.MakeMove(attempted, checkerpos);
                        }
                    }

                    _isCounterSelected = false;
                    checkerpos = -1;
                }

                // The same tap is then checked as a new selection, so tapping another black piece
                // right after a selection picks it in one step.
                if (pos > 0 && pos <= BoardConstants.LightSquareCount)
                {
                    
                    if (pos > 0)
                    {
                        Piece currentSquare = board[pos];

                        // Make sure the player has prompted the game to start
                        if ((currentSquare == Piece.BlackChecker || currentSquare == Piece.BlackKing))
                        {
                            // The first tap on a black piece sets up the game. That piece's side
                            // becomes the human player and the other side the computer, and Level
                            // is passed on before StartGame. gameStarted itself is set later, by
                            // ShowGameStart.
                            if (!gameStarted)
                            {
                                Player starting = BoardUtilities.GetPlayer(currentSquare);
                                Player opponent = BoardUtilities.GetOpponent(starting);
                                presenter.SetComputer(starting, false);
                                presenter.SetComputer(opponent, true);

                                presenter.Level = level;

                                presenter.StartGame();
                            }
                            // A piece is selectable only if its colour isn't locked.
                            bool selectable = !((blackLocked && BoardUtilities.IsBlack(currentSquare))
                                                || (whiteLocked && BoardUtilities.IsWhite(currentSquare)));
                            if (selectable && currentSquare != Piece.Empty)
                            {
                                checkerpos = pos;
                                // Square size is the board rectangle divided by columns and rows;
                                // for example, an 800-pixel-wide board with 8 columns gives
                                // 100-pixel squares. GetSquareNum supplies the mirrored screen
                                // column and row for the highlight.
                                Vector2 squareSize = new Vector2(_rect.Width / BoardConstants.Cols,
                                                                 _rect.Height / BoardConstants.Rows);
                                Vector2 square = GetSquareNum(pos);
                                _selectedPosRect = new Rectangle((int)(this._rect.X + squareSize.X * square.X),
                                                                 (int)(this._rect.Y + squareSize.Y * square.Y),
                                                                 (int)squareSize.X, (int)squareSize.Y);
                                _isCounterSelected = true;
                                
                            }
                            System.Diagnostics.Trace.WriteLine(string.Format("clicked: {0}, piece={1}", pos, currentSquare));
                        }
                    }
                }
            }

            if (InputManager.IsMouseUp)
            {
                int pos = GetPosition(mousepos);
            }
            // The animator advances every frame, whether or not there was input.
            MoveAnimator.Update(gameTime);

            
        }

        /// <summary>
        /// Saves the current board position along with whose turn it is to 
        /// a MemoryStream that can be saved or sent to another device.
        /// </summary>
        public MemoryStream Save()
        {
            return ((Checkerboard)board).SaveToMemoryStream();
        }

        /// <summary>
        /// Loads a previously saved board position and whose turn it is from a MemoryStream.
        /// </summary>
        public void Load(MemoryStream ms)
        {

            // A fresh Checkerboard is filled from the stream, and the presenter gets a separate
            // copy, so the view and the presenter don't share one board object. Level is reapplied
            // before the presenter updates its state. The highlight is cleared so a square from
            // the old position isn't shown.
            board = new Checkerboard();
            ((Checkerboard)board).LoadFromMemoryStream(ms);
            presenter.board = (board as Checkerboard).Copy();
            presenter.Level = Level;
            presenter.UpdateBoardState();
            _isCounterSelected = false;
        }

        public void Draw(GameTime gameTime, SpriteBatch sb)
        {

            // rect is reused for every square: its size is fixed here, and only X and Y change in
            // the loop.
            Rectangle rect = new Rectangle(0, 0, _rect.Width / board.Cols, (this._rect.Height / board.Rows));
            sb.Draw(_bt, _rect, Color.White);

            
            for (int ci = 0; ci < board.Cols; ci++)  
            {
                for (int ri = 0; ri < board.Rows; ri++)
                {
                    // Columns and rows are drawn mirrored: ci 0 goes in the last screen column and
                    // ri 0 in the bottom row. GetPosition uses the inverse arithmetic.
                    rect.X = (this._rect.X + (rect.Width * ((board.Cols - 1) - ci)));
                    rect.Y = (this._rect.Y + (rect.Height * ((board.Rows - 1) - ri)));

                    int pos = Location.ToPosition(ri, ci);
                    Piece piece = board[ri, ci];

                    // While an animation runs, its start square is skipped so the piece isn't
                    // shown both at rest and in flight. MoveAnimator.Draw paints the moving piece
                    // after the grid.
                    int animatingAt = -1;
                    if (MoveAnimator.moves != null)
                        if (MoveAnimator.IsAnimating)
                            animatingAt = MoveAnimator.moves[0];

                    if (pos != animatingAt)
                    {
                        switch (piece)
                        {
                            case Piece.WhiteChecker:
                                sb.Draw(_wc, rect, Color.White);
                                break;
                            case Piece.WhiteKing:
                                sb.Draw(_wking, rect, Color.White);
                                break;
                            case Piece.BlackChecker:
                                sb.Draw(_bc, rect, Color.White);
                                break;
                            case Piece.BlackKing:
                                sb.Draw(_bking, rect, Color.White);
                                break;
                            default:
                                break;
                        }
                    }






                    
                    // The highlight rectangle was worked out at tap time in Update.
                    if (this._isCounterSelected)
                    {
                        sb.Draw(ContentData.redhightlight, this._selectedPosRect, Color.White);
                    }

                }
            }

            


            MoveAnimator.Draw(gameTime, sb);
        }
        /// <summary>
        /// Inverts Draw's layout: the pixel offset within the board, divided by the square size,
        /// gives the screen column and row, which are then mirrored. With the board at X 0,
        /// 100-pixel squares and 8 columns, a tap at X 250 gives screen column 2, which becomes
        /// board column 5. Update only accepts results from 1 to LightSquareCount.
        /// </summary>
        private int GetPosition(Point coordinates)
        {
            Vector2 _squareSize = new Vector2(this._rect.Width / BoardConstants.Cols, this._rect.Height / BoardConstants.Rows);
            int col = (BoardConstants.Cols - 1) - ((coordinates.X - this._rect.X) / (int)_squareSize.X);


            int pos = Location.ToPosition((BoardConstants.Rows - 1) - ((coordinates.Y - this._rect.Y) / (int)_squareSize.Y), col);
            

            return pos;
        }
        /// <summary>
        /// Maps a board position back to screen column and row indices, using the same mirroring,
        /// to place the selection highlight.
        /// </summary>
        private Vector2 GetSquareNum(int pos)
        {
            Location l = Location.FromPosition(pos);
            int col = (BoardConstants.Cols - 1) - l.Col;
            int row = (BoardConstants.Rows - 1) - l.Row;
            return new Vector2(col, row);
        }
        

        // IBoardView methods
        public void RefreshBoard()
        {
        }

        /// <summary>
        /// Called by the presenter once a game begins. Until then, each tap on a black piece
        /// repeats the setup in Update.
        /// </summary>
        public void ShowGameStart()
        {
            
            gameStarted = true;
            GameMessage = String.Empty;
            System.Diagnostics.Trace.WriteLine("Game Started");
        }

        /// <summary>
        /// Copies into the view's existing board object rather than storing the passed reference,
        /// so Save, Draw and tap handling keep using one instance.
        /// </summary>
        public void SetBoardState(IBoard board)
        {
            this.board.Copy(board);
            RefreshBoard();
        }

        public void ShowPlayerChange(Player turn)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0}'s turn", turn.ToString()));
        }

        public void SetMoveStartPosition(int? position)
        {
            startPosition = position;
        }

        /// <summary>
        /// Sets the flags that Update checks before letting a piece be selected. Other Player
        /// values change nothing.
        /// </summary>
        public void LockPlayer(Player player, bool locked)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Locking {0}: {1}", player.ToString(), locked.ToString()));
            switch (player)
            {
                case Player.Black:
                    this.blackLocked = locked;
                    break;
                case Player.White:
                    this.whiteLocked = locked;
                    break;
            }
        }

        public void PromptMove(Player player)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Waiting for {0}'s move input.", player.ToString()));
        }

        public void PromptMove(Player player, int position)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} must complete jump at {1}", player.ToString(), position.ToString()));
        }

        /// <summary>
        /// Starts an animation rather than changing the board. The piece on the move's first square
        /// picks the texture: the white king image for a white king, the white checker image
        /// otherwise. The presenter applies the move only when MoveAnimator_OnEndAnimating fires.
        /// </summary>
        public void RenderMove(Move move, IBoard after)
        {
            
            Piece piece = this.board[move[0]];
            Texture2D ch=_wc;
            
            if (piece == Piece.WhiteKing)
                ch = _wking;

            this.MoveAnimator.Start(move,ch,this._rect);
           
        }


        public void ShowInvalidMove(Move move, Player player, string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("Invalid Move: {0}", message));
        }

        /// <summary>
        /// Clearing gameStarted makes the next black tap set up a new game. FormWin.FormWin.wwin is
        /// true only when White won, and the FormWin screen is then activated.
        /// </summary>
        public void ShowGameOver(Player winner, Player loser)
        {

             gameStarted = false;

             GameMessage = String.Format("{0} WINS!!!\n\nClick Board To Play", winner.ToString());
             halmavs2015.screens.FormWin.FormWin.wwin = false;
             if (winner == Player.White) 
             {


                 halmavs2015.screens.FormWin.FormWin.wwin = true;
             }

             ScreenManager.ActivateScreenByName("FormWin");
        }
        
    


        
    }


}
