/*
 * Keeps a camera rectangle for each of four players over the pixel map. setPos centres the view on
 * a pixel point, clamps it inside the map, and derives the origin tile and the range of tiles to
 * draw. The getters return those results as Point copies. reset recomputes the map's pixel extent
 * from G.mapSize and G.caseSize, so it must run again after either one changes.
 */
using Microsoft.Xna.Framework;

namespace LittleKingdom
{
    class WindowManager
    {
        Game1 G;
        Data D;

        /// <summary>
        /// View size in pixels. It is divided by G.masterScale wherever it is compared with map
        /// pixels.
        /// </summary>
        Point size;

        /// <summary>
        /// Per-player arrays indexed 0 to 3, filled by setPos through checkBorder and update.
        /// </summary>
        Point[] casePos;
        Point[] pos; 

        Point[] caseStart;
        Point[] caseEnd;
        Point[] end;

        Point maxSize;


        public WindowManager(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;

            size = new Point(800, 600);

            casePos = new Point[4];
            pos = new Point[4];

            caseStart = new Point[4];
            caseEnd = new Point[4];
            end = new Point[4];

            reset();

            for (int i = 0; i < 4; i++)
            {
                casePos[i] = new Point();
                pos[i] = new Point();

                caseStart[i] = new Point();
                caseEnd[i] = new Point();
                end[i] = new Point();
            }
        }

        public void reset()
        {
            maxSize = new Point(G.mapSize.X * G.caseSize.X, G.mapSize.Y * G.caseSize.Y);
        }

        /// <summary>
        /// Subtracts half the scaled view, so the given point becomes the view centre. Example with
        /// masterScale 2: point (1000,700) gives (800,550) before clamping.
        /// </summary>
        internal void setPos(int i, Point pos)
        {
            this.pos[i].X = (int)(pos.X - size.X / G.masterScale / 2);
            this.pos[i].Y = (int)(pos.Y - size.Y / G.masterScale / 2);

            checkBorder(i);
            update(i);
        }

        /// <summary>
        /// Clamps to 0 and to the map extent minus the scaled view, allowing half a tile of slack
        /// in X and a third in Y. It then halves both coordinates and derives the origin tile.
        /// Continuing the example with caseSize 32: (800,550) becomes (400,275), which is tile
        /// (12,8).
        /// </summary>
        private void checkBorder(int i)
        {
            if (pos[i].X < 0)
            {
                pos[i].X = 0;
            }
            if (pos[i].Y < 0)
            {
                pos[i].Y = 0;
            }
            if (pos[i].X > maxSize.X - size.X / G.masterScale + G.caseSize.X / 2)
            {
                pos[i].X = (int)(maxSize.X - size.X / G.masterScale + G.caseSize.X / 2);
            }
            if (pos[i].Y > maxSize.Y - size.Y / G.masterScale + G.caseSize.Y / 3)
            {
                pos[i].Y = (int)(maxSize.Y - size.Y / G.masterScale + G.caseSize.Y / 3);
            }

            pos[i].X = pos[i].X / 2 ;
            pos[i].Y = pos[i].Y / 2 ;

            casePos[i].X = pos[i].X / G.caseSize.X;
            casePos[i].Y = pos[i].Y / G.caseSize.Y;
        }

        /// <summary>
        /// Sets the draw range from one tile before the origin tile, floored at 0, to one past the
        /// last visible tile, capped at the map size. Example: origin (400,275), tile (12,8),
        /// masterScale 2 and caseSize 32 give start (11,7) and end (26,18).
        /// </summary>
        public void update(int i)
        {
            caseStart[i].X = casePos[i].X - 1;
            caseStart[i].Y = casePos[i].Y - 1;

            if (caseStart[i].X < 0)
            {
                caseStart[i].X = 0;
            }

            if (caseStart[i].Y < 0)
            {
                caseStart[i].Y = 0;
            }

            caseEnd[i].X = (int)((pos[i].X + size.X / G.masterScale) / G.caseSize.X) + 1;
            caseEnd[i].Y = (int)((pos[i].Y + size.Y / G.masterScale) / G.caseSize.Y) + 1;

            if (caseEnd[i].X > G.mapSize.X)
            {
                caseEnd[i].X = G.mapSize.X;
            }

            if (caseEnd[i].Y > G.mapSize.Y)
            {
                caseEnd[i].Y = G.mapSize.Y;
            }


            // end adds the unscaled view size to the origin.
            end[i].X = pos[i].X + size.X;
            end[i].Y = pos[i].Y + size.Y;
        }

        internal Point getStartCase(int i)
        {
            return caseStart[i];
        }

        internal Point getEndCase(int i)
        {
            return caseEnd[i];
        }

        internal Point getPosCase(int i)
        {
            return casePos[i];
        }

        internal Point getStart(int i)
        {
            return pos[i];
        }

        internal Point getEnd(int i)
        {
            return end[i];
        }

        internal Point getPos(int i)
        {
            return pos[i];
        }
    }
}
