/*
 * Adds nothing to BaseObject; its one constructor passes position, texture array and size straight
 * through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PhantomEngine2D;
using PhantomEngine2D.BaseObjects;


namespace halmavs2015
{
    class LoadObject : BaseObject
    {
        public LoadObject(int XPos, int YPos, Texture2D[] textures, int width, int height)
            : base(XPos, YPos, textures, width, height)
        {

        }
    }
}
