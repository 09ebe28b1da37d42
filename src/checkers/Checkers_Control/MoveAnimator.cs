/*
 * Animates one move's path across the board. Start stores the move, texture and board rectangle
 * and places the piece on the first square; Update then glides it square by square at a fixed
 * pixel speed. Each time the piece comes within a few pixels of a square, OnStepEnd fires and the
 * next square becomes the target. After the last square, OnEndAnimating receives the move and
 * animation stops. The piece is drawn larger towards the middle of each step, and only while
 * animating.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using  Draralio.Checkers.Model;


namespace checkers.Checkers_Control
{
    class MoveAnimator
    {
        public delegate void SampleEventHandler(Move move);
        public event SampleEventHandler OnEndAnimating;

        public delegate void SampleEventHandler2();
        public event SampleEventHandler2 OnStepEnd;


        /// <summary>
        /// Its indexer gives board positions along the path, from moves[0], the starting square, to
        /// moves[Count - 1].
        /// </summary>
        public Move moves;
        Texture2D _texture;
        Rectangle _rect;

        /// <summary>
        /// Index into moves of the square currently aimed at; it reaches moves.Count when the path
        /// is done.
        /// </summary>
        int PosInPathForAnimate;
        /// <summary>
        /// Extra scale of the drawn piece in square widths, set each frame from the progress of the
        /// current step.
        /// </summary>
        double _sizefactor;

	    bool _IsAnimating;

        public bool IsAnimating
        {
            get { return _IsAnimating; }
            private set { }
        }
        /// <summary>
        /// At 150 pixels per second and about 0.017 seconds per frame, a step moves about 2.5
        /// pixels, so this 5-pixel limit catches arrival within two frames.
        /// </summary>
        const float atDestinationLimit = 5.0f;

        

        protected Vector2 direction;

        protected bool moving;

        private const float moveSpeed = 150;
        private Vector2 destination;
        private Vector2 location;
        private Vector2 startposition;
        internal void Start(Move move,Texture2D texture,Rectangle rect)
        {
            this.moves = move;
            this._texture = texture;
            this._rect = rect;
            PrepareToMove();
        }
        public void Update(GameTime gameTime)
        {
            if (_IsAnimating)
            {
                // On arrival, the reached square becomes the new step start and the index moves
                // on. Right after Start, index 0 is the square the piece already sits on, so the
                // first frames only advance the index to moves[1].
                if (AtDestination)
                {
                    startposition = GetPosition(moves[PosInPathForAnimate]);
                    PosInPathForAnimate++;
                    if (OnStepEnd != null) OnStepEnd();

                }
                if (PosInPathForAnimate <= moves.Count - 1)
                {
                    float s = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    destination = GetPosition(moves[PosInPathForAnimate]);
                    if (!AtDestination)
                    {

                        // Direction is the unit vector from location towards destination.
                        // Multiplying by the elapsed seconds keeps the speed independent of frame
                        // rate.
                        direction = -(Location - Destination);


                        direction.Normalize();

                        location += Direction * MoveSpeed * s;
                        {
                            float moveDistance = 0;
                            Vector2.Distance(ref startposition, ref destination, out moveDistance);
                            float distanceLeft = 0;
                            Vector2.Distance(ref location, ref destination, out distanceLeft);
                            // fractionLeft is the fraction of the step still to go: 1 at the
                            // start, 0 at the end. cos(3.2 * fractionLeft - 1.6) is about -0.03
                            // at both ends and 1 at fractionLeft = 0.5, so the piece is drawn at
                            // nearly double size halfway through a step.
                            float fractionLeft = distanceLeft / moveDistance;
                            _sizefactor = Math.Cos(3.2f * fractionLeft - 1.6f);
                        }
                        // Returning skips the end-of-path check for this frame.
                        return;
                    }

                }
                else
                {
                    // Past the last square, listeners get the whole move before the animation
                    // stops.
                    if (OnEndAnimating != null)
                        OnEndAnimating(moves);
                    _IsAnimating = false;
                }
            }
        }
        public void Draw(GameTime gameTime, SpriteBatch sb)
        {
            if (_IsAnimating)
            {
           
                // The rectangle grows by _sizefactor square widths and is shifted back by half
                // that growth, so it stays centred on the square whose top-left corner is
                // location. At a factor of 1 it is twice the square size.
                Vector2 squareSize = new Vector2(_rect.Width / BoardConstants.Cols,
                                                                       _rect.Height / BoardConstants.Rows);
                Rectangle r = new Rectangle(
                    (int)(location.X - squareSize.X * _sizefactor / 2),
                    (int)(location.Y - squareSize.Y * _sizefactor / 2),
                     (int)(squareSize.X + squareSize.X * _sizefactor),
                     (int)(squareSize.Y + squareSize.Y * _sizefactor));
                sb.Draw(_texture, r, Color.White);
            }
        }
        /// <summary>
        /// Both moves[0] and moves[1] are read here, so a move must hold at least two positions.
        /// </summary>
        private void PrepareToMove()
        {


            PosInPathForAnimate = 0;


            startposition = GetPosition(moves[0]);

            location = GetPosition(moves[0]);

            destination = GetPosition(moves[1]);

            this._IsAnimating = true;

        }
        /// <summary>
        /// Returns the top-left pixel of a position's square, using the same mirrored layout as the
        /// board drawing, so animated and resting pieces line up.
        /// </summary>
        private Vector2 GetPosition(int move)
        {
            Vector2 squareSize=new Vector2(_rect.Width / BoardConstants.Cols,_rect.Height / BoardConstants.Rows);
            Location square = Draralio.Checkers.Model.Location.FromPosition(move);
            int px=(int)((BoardConstants.Cols-1-square.Col)*squareSize.X+_rect.X);
            int py = (int)((BoardConstants.Rows - 1 - square.Row) * squareSize.Y + _rect.Y);
            
            return new Vector2(px,py);
        }
        private Vector2 Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        private bool Moving
        {
            get { return moving; }
            set { moving = value; }
        }
        private static float MoveSpeed
        {
            get { return moveSpeed; }
        }
        private Vector2 Destination
        {
            get { return destination; }
        }
        private Vector2 Location
        {
            get { return location; }
        }
        private Vector2 Startposition
        {
            get { return startposition; }
            set { startposition = value; }
        }
        private float DistanceToDestination
        {
            get { return Vector2.Distance(location, destination); }
        }

        /// <summary>
        /// Gets whether the animated piece has reached its current destination.
        /// </summary>
        private bool AtDestination
        {
            get { return (DistanceToDestination < atDestinationLimit); }
        }
    }
}
