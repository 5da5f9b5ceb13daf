/*
 * Loads the game's textures and font, then draws them through shared drawing state: a source
 * rectangle, a tint, a scale and a rotation. Callers first pick a region with setRectangle or
 * setDecoRectangle, then call a draw or DrawTexte overload. The overloads that take a color set
 * their values only for that call and then put back defaults, White at scale 1 with no rotation.
 * World drawing scales both size and position, halving them in split screen with more than one
 * player and applying G.masterScale outside menus and pause. It also maps pact and camp numbers to
 * colors.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace LittleKingdom
{
    class DrawSlave
    {
        /// <summary>
        /// Game state read on every draw to choose the split-screen and master scale factors.
        /// </summary>
        Game1 G;
        Data D;
        WindowManager WM;
        SpriteFont font;
        /// <summary>
        /// Source rectangle shared by every draw call; it keeps its value until a setRectangle or
        /// setDecoRectangle call replaces it.
        /// </summary>
        Rectangle rect;

        Color c = Color.White;
        float rot;
        float scale = 1f;

        public Texture2D[] ILogo;
        public Texture2D[] IOther;
        public Texture2D[] IHUD;
        public Texture2D[] IGround;
        public Texture2D IDeco;
        public Texture2D[] IBorder;
        public Texture2D ICursor;
        public Texture2D IPixel;
        public Texture2D ABXY;
        public Texture2D IBut;
        /// <summary>
        /// Size of one cell of the deco sheet, which is cut into an 8 by 8 grid in Load.
        /// </summary>
        public Point decoRect;

        /// <summary>
        /// Field initializers run before the constructor body, so IGround is sized with this value.
        /// </summary>
        public int groundNb = 5;

        /// <summary>
        /// Only allocates the texture arrays; Load must run before any draw, and IBorder gets one
        /// slot per D.dirNb.
        /// </summary>
        public DrawSlave(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            WM = D.getWindowManager();
            ILogo = new Texture2D[2];
            IOther = new Texture2D[5];
            IHUD = new Texture2D[5];
            IGround = new Texture2D[groundNb];
            IBorder = new Texture2D[D.dirNb];
        }

        public void Load(ContentManager content)
        {
            ILogo[0] = content.Load<Texture2D>("logo/donkey2");
            ILogo[1] = content.Load<Texture2D>("logo/back");
            IOther[0] = content.Load<Texture2D>("logo/pioneer");
            IOther[1] = content.Load<Texture2D>("logo/darkSeal");
            IOther[2] = content.Load<Texture2D>("logo/full");
            IOther[3] = content.Load<Texture2D>("logo/wood");
            IOther[4] = content.Load<Texture2D>("logo/DungeonTales");
            IHUD[0] = content.Load<Texture2D>("HUD/4x1");
            IHUD[1] = content.Load<Texture2D>("HUD/2x1");
            IHUD[2] = content.Load<Texture2D>("HUD/1x1");
            IHUD[3] = content.Load<Texture2D>("HUD/1x2");
            IHUD[4] = content.Load<Texture2D>("HUD/1x4");
            font = content.Load<SpriteFont>("font");
            ABXY = content.Load<Texture2D>("HUD/ABXY");
            IBut = content.Load<Texture2D>("HUD/start");
            // Loads ground0 up to ground4 for the default groundNb of 5.
            for (int a = 0; a < groundNb; a++)
            {
                IGround[a] = content.Load<Texture2D>("ground/ground" + a);
            }
            IDeco = content.Load<Texture2D>("ground/deco");
            // Integer division drops any remainder; a 256 by 128 sheet gives cells of 32 by 16.
            decoRect = new Point(IDeco.Width / 8, IDeco.Height / 8);
            // Loads border0 through border(dirNb - 1), one per direction slot.
            for (int a = 0; a < D.dirNb; a++)
            {
                IBorder[a] = content.Load<Texture2D>("ground/border" + a);
            }
            IPixel = content.Load<Texture2D>("HUD/pixel");
            ICursor = content.Load<Texture2D>("HUD/cursor");
        }

        public void setRectangle(Texture2D image)
        {
            rect = new Rectangle(0, 0, image.Width, image.Height);
        }

        /// <summary>
        /// Cuts the image into a maxX by maxY grid and selects cell (x, y); with a 64 by 32 image,
        /// maxX 4 and maxY 2, cells are 16 by 16 and cell (2, 1) starts at (32, 16).
        /// </summary>
        public void setRectangle(Texture2D image, int x, int y, int maxX, int maxY)
        {
            int sizeX = image.Width / maxX;
            int sizeY = image.Height / maxY;
            rect = new Rectangle(x * sizeX, y * sizeY, sizeX, sizeY);
        }

        /// <summary>
        /// Uses the stored scale and position as given, with neither split-screen halving nor
        /// master scale.
        /// </summary>
        public void menuDraw(SpriteBatch batch, Texture2D image, Vector2 pos)
        {
            batch.Draw(image, pos, rect, c, rot, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Scales position by the same factors as size, so the whole layout shrinks or grows toward
        /// the screen origin.
        /// </summary>
        public void draw(SpriteBatch batch, Texture2D image, Vector2 pos)
        {
            float drawScale = newScale(true);
            Vector2 drawPos = newPos(pos, true);
            batch.Draw(image, drawPos, rect, c, rot, Vector2.Zero, drawScale, SpriteEffects.None, 0);
        }

        public void draw(SpriteBatch batch, Texture2D image, Vector2 pos, Color c)
        {
            draw(batch, image, pos, c, 1, 0);
        }

        public void draw(SpriteBatch batch, Texture2D image, Vector2 pos, Color c, float scale)
        {
            draw(batch, image, pos, c, scale, 0);
        }

        /// <summary>
        /// After this call the tint, scale and rotation are White, 1 and 0 whatever they were
        /// before.
        /// </summary>
        public void draw(SpriteBatch batch, Texture2D image, Vector2 pos, Color c, float scale, float rot)
        {
            setParam(c, scale, rot);
            draw(batch,image,pos);
            setParam(Color.White, 1, 0);
        }

        /// <summary>
        /// The masterScale flag controls only the master factor, so split-screen halving still
        /// applies when it is false.
        /// </summary>
        internal void draw(SpriteBatch batch, Texture2D image, Vector2 pos, Color c, float scale, float rot, bool masterScale)
        {
            setParam(c, scale, rot);
            float drawScale = newScale(masterScale);
            Vector2 drawPos = newPos(pos, masterScale);
            batch.Draw(image, drawPos, rect, c, rot, Vector2.Zero, drawScale, SpriteEffects.None, 0);
            setParam(Color.White, 1, 0);
        }

        private void setParam(Color c, float scale, float rot)
        {
            this.c = c;
            this.scale = scale;
            this.rot = rot;
        }

        public void DrawTexte(SpriteBatch batch, string s, Vector2 pos)
        {
            float drawScale = newScale(true);
            Vector2 drawPos = newPos(pos, true);
            batch.DrawString(font, s, drawPos, c, rot, Vector2.Zero, drawScale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Resets only the tint afterwards; any scale or rotation set earlier stays in effect.
        /// </summary>
        public void DrawTexte(SpriteBatch batch, string s, Vector2 pos, Color c)
        {
            this.c = c;
            DrawTexte(batch, s, pos);
            this.c = Color.White;
        }

        /// <summary>
        /// Also forces rotation to 0 for this text and leaves it at 0 afterwards.
        /// </summary>
        public void DrawTexte(SpriteBatch batch, string s, Vector2 pos, Color c, float scale)
        {
            setParam(c, scale, 0);
            DrawTexte(batch, s, pos);
            setParam(Color.White, 1, 0);
        }

        /// <summary>
        /// Picks a cell of the 8 by 8 deco grid; with 32 by 16 cells, (3, 2) gives the rectangle
        /// (96, 32, 32, 16).
        /// </summary>
        public void setDecoRectangle(int x, int y)
        {
            rect = new Rectangle(x * decoRect.X, y * decoRect.Y, decoRect.X, decoRect.Y);
        }

        /// <summary>
        /// Example: scale 1, split screen with 2 players and masterScale 2 in play gives 1 × 0.5 ×
        /// 2 = 1.
        /// </summary>
        private float newScale(bool masterScale)
        {
            float result = scale;
            if (G.splitScreen && G.playerNb > 1)
            {
                result *= 0.5f;
            }
            if (masterScale && !G.inMenu && !G.pause)
            {
                result *= G.masterScale;
            }
            return result;
        }

        private Vector2 newPos(Vector2 pos, bool masterScale)
        {
            Vector2 result = new Vector2(pos.X, pos.Y);
            if (G.splitScreen && G.playerNb > 1)
            {
                result.X *= 0.5f;
                result.Y *= 0.5f;
            }
            if (masterScale && !G.inMenu && !G.pause)
            {
                result.X *= G.masterScale;
                result.Y *= G.masterScale;
            }
            return result;
        }

        /// <summary>
        /// A camp of -1 on either side gives the same color as pact 1; pact values outside 0 to 4
        /// give Black.
        /// </summary>
        internal Color getPacteColor(int camp1, int camp2)
        {
            if (camp1 == -1 || camp2 == -1)
                return Color.DarkGoldenrod;
            int pacte = D.getCity().getPacte(camp1, camp2);
            if (pacte == 0)
                return Color.Crimson;
            if (pacte == 1)
                return Color.DarkGoldenrod;
            if (pacte == 2)
                return Color.LimeGreen;
            if (pacte == 3)
                return Color.DodgerBlue;
            if (pacte == 4)
                return Color.Gray;
            return Color.Black;
        }

        /// <summary>
        /// Camps 0 to 5 each have their own color; any other number falls back to White, the same
        /// as camp 1.
        /// </summary>
        public Color getCampColor(int camp)
        {
            if (camp == 0)
                return Color.CornflowerBlue;
            if (camp == 1)
                return Color.White;
            if (camp == 2)
                return Color.Green;
            if (camp == 3)
                return Color.DimGray;
            if (camp == 4)
                return Color.Yellow;
            if (camp == 5)
                return Color.Orange;
            return Color.White;
        }
    }
}
