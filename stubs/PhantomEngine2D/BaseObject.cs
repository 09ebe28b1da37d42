/*
 * Stand-in for the PhantomEngine2D base object: a sprite at a place and size that steps through its
 * textures, one every FrameTime.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PhantomEngine2D.BaseObjects
{
    public class BaseObject
    {
        static readonly TimeSpan FrameTime = TimeSpan.FromMilliseconds(150);
        readonly Texture2D[] textures;
        Rectangle rect;
        TimeSpan shown;
        int frame;

        public BaseObject(int XPos, int YPos, Texture2D[] textures, int width, int height)
        {
            this.textures = textures;
            rect = new Rectangle(XPos, YPos, width, height);
        }

        public virtual void Update(GameTime gameTime)
        {
            shown += gameTime.ElapsedGameTime;
            if (shown < FrameTime)
                return;
            shown = TimeSpan.Zero;
            frame = (frame + 1) % textures.Length;
        }

        public virtual void Draw(SpriteBatch sb)
        {
            sb.Draw(textures[frame], rect, Color.White);
        }
    }
}
