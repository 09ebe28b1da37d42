/*
 * Stand-in for the PhantomEngine2D GUI: elements with margins and alignments, laid out inside the
 * GuiManager's rectangle each frame, fed the InputManager's taps and drawn with a SpriteBatch.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PhantomEngine2D.InputManagers;

namespace PhantomEngine2D.GUI
{
    public enum GuiAlignment { Near, Center, Far, Stretch }

    public enum GuiOrientation { Vertical, Horizontal }

    public class TextureDrawable
    {
        public Texture2D Texture { get; private set; }

        public TextureDrawable(Texture2D texture)
        {
            Texture = texture;
        }
    }

    public abstract class GuiElement
    {
        public int MarginVert { get; set; }
        public int MarginHoriz { get; set; }
        public GuiAlignment VAlignment { get; set; }
        public GuiAlignment HAlignment { get; set; }

        /// <summary>Where the layout put the element, its margins left out.</summary>
        public Rectangle Bounds { get; private set; }

        /// <summary>The element's own width and height, its margins left out.</summary>
        public abstract Point Size { get; }

        internal Point OuterSize
        {
            get { return new Point(Size.X + 2 * MarginHoriz, Size.Y + 2 * MarginVert); }
        }

        internal virtual void Arrange(Rectangle bounds)
        {
            Bounds = bounds;
        }

        /// <summary>Places the element in area by its own alignments, inset by its margins.</summary>
        internal void Place(Rectangle area)
        {
            Point size = Size;
            int x = Align(HAlignment, area.X + MarginHoriz, area.Width - 2 * MarginHoriz, ref size.X);
            int y = Align(VAlignment, area.Y + MarginVert, area.Height - 2 * MarginVert, ref size.Y);
            Arrange(new Rectangle(x, y, size.X, size.Y));
        }

        static int Align(GuiAlignment alignment, int start, int room, ref int length)
        {
            switch (alignment)
            {
                case GuiAlignment.Center: return start + (room - length) / 2;
                case GuiAlignment.Far: return start + room - length;
                case GuiAlignment.Stretch: length = room; return start;
                default: return start;
            }
        }

        internal virtual void Update()
        {
        }

        internal abstract void Draw(SpriteBatch sb);
    }

    /// <summary>Places each element by that element's own alignments.</summary>
    public class GuiContainer : GuiElement
    {
        protected readonly List<GuiElement> Elements = new List<GuiElement>();

        public void AddElement(GuiElement element)
        {
            Elements.Add(element);
        }

        public override Point Size
        {
            get
            {
                Point size = Point.Zero;
                foreach (GuiElement e in Elements)
                    size = new Point(Math.Max(size.X, e.OuterSize.X), Math.Max(size.Y, e.OuterSize.Y));
                return size;
            }
        }

        internal override void Arrange(Rectangle bounds)
        {
            base.Arrange(bounds);
            foreach (GuiElement e in Elements)
                e.Place(bounds);
        }

        internal override void Update()
        {
            foreach (GuiElement e in Elements)
                e.Update();
        }

        internal override void Draw(SpriteBatch sb)
        {
            foreach (GuiElement e in Elements)
                e.Draw(sb);
        }
    }

    /// <summary>Stacks its elements from its top or left edge, each centred across the panel.</summary>
    public class StackPanel : GuiContainer
    {
        public GuiOrientation Orientation { get; set; }

        bool Horizontal
        {
            get { return Orientation == GuiOrientation.Horizontal; }
        }

        public override Point Size
        {
            get
            {
                int along = 0, across = 0;
                foreach (GuiElement e in Elements)
                {
                    Point outer = e.OuterSize;
                    along += Horizontal ? outer.X : outer.Y;
                    across = Math.Max(across, Horizontal ? outer.Y : outer.X);
                }
                return Horizontal ? new Point(along, across) : new Point(across, along);
            }
        }

        internal override void Arrange(Rectangle bounds)
        {
            base.Arrange(bounds);
            int cursor = Horizontal ? bounds.X : bounds.Y;
            foreach (GuiElement e in Elements)
            {
                Point size = e.Size;
                if (Horizontal)
                {
                    e.Arrange(new Rectangle(cursor + e.MarginHoriz, bounds.Y + (bounds.Height - size.Y) / 2, size.X, size.Y));
                    cursor += e.OuterSize.X;
                }
                else
                {
                    e.Arrange(new Rectangle(bounds.X + (bounds.Width - size.X) / 2, cursor + e.MarginVert, size.X, size.Y));
                    cursor += e.OuterSize.Y;
                }
            }
        }
    }

    /// <summary>
    /// Shows ClickedDrawable while pressed and raises Click when a press and its release both land
    /// on it.
    /// </summary>
    public class ContentButton : GuiElement
    {
        bool pressed;

        public TextureDrawable NormalDrawable { get; set; }
        public TextureDrawable ClickedDrawable { get; set; }
        public event EventHandler Click;

        public override Point Size
        {
            get
            {
                Texture2D t = NormalDrawable == null ? null : NormalDrawable.Texture;
                return t == null ? Point.Zero : new Point(t.Width, t.Height);
            }
        }

        internal override void Update()
        {
            bool inside = Bounds.Contains(InputManager.MousePosition);
            if (InputManager.IsMouseDown)
                pressed = inside;
            if (InputManager.IsMouseUp)
            {
                bool clicked = pressed && inside;
                pressed = false;
                if (clicked && Click != null)
                    Click(this, EventArgs.Empty);
            }
        }

        internal override void Draw(SpriteBatch sb)
        {
            TextureDrawable drawable = pressed ? ClickedDrawable : NormalDrawable;
            if (drawable != null && drawable.Texture != null)
                sb.Draw(drawable.Texture, Bounds, Color.White);
        }
    }

    public class TextBlock : GuiElement
    {
        public SpriteFont Font { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }

        public override Point Size
        {
            get
            {
                Vector2 size = Font.MeasureString(Text);
                return new Point((int)Math.Ceiling(size.X), (int)Math.Ceiling(size.Y));
            }
        }

        internal override void Draw(SpriteBatch sb)
        {
            sb.DrawString(Font, Text, new Vector2(Bounds.X, Bounds.Y), TextColor);
        }
    }

    /// <summary>Lays out its RootElement inside its rectangle, hands it the input and draws it.</summary>
    public class GuiManager
    {
        readonly GraphicsDevice graphicsDevice;
        readonly Rectangle area;
        SpriteBatch spriteBatch;

        public GuiElement RootElement { get; set; }

        public GuiManager(GraphicsDevice graphicsDevice, Rectangle area)
        {
            this.graphicsDevice = graphicsDevice;
            this.area = area;
        }

        public void Update(GameTime gameTime)
        {
            if (RootElement == null)
                return;
            RootElement.Place(area);
            RootElement.Update();
        }

        public void Draw(GameTime gameTime)
        {
            if (RootElement == null)
                return;
            if (spriteBatch == null)
                spriteBatch = new SpriteBatch(graphicsDevice);
            RootElement.Place(area);
            spriteBatch.Begin();
            RootElement.Draw(spriteBatch);
            spriteBatch.End();
        }
    }
}
