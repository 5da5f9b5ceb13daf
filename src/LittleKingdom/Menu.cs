/*
 * Holds the menu's current page, a cursor and the button grid size of that page. setPage resets
 * the cursor to (0, 0) and sets the grid size. Two pages also act on Data: page 2 places each
 * playing city's cursor on that city, and page 3 loads the map picked by the cursor row. Cursor
 * moves are clamped to the grid, and on page 3 each vertical move loads a map again.
 */
using Microsoft.Xna.Framework;

namespace LittleKingdom
{
    class Menu
    {
        Game1 G;
        Point curseur;
        int page;
        Point buttonNb;
        /// <summary>
        /// Labels indexed by page then button; only pages 0 and 4 are filled, and the other entries
        /// stay null.
        /// </summary>
        string[,] texte;
        Data D;

        public Menu(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            curseur = new Point(0, 0);
            texte = new string[8, 8];
                texte[0, 3] = "";
                texte[0, 0] = "Instructions";
                texte[0, 1] = "New Game";
                texte[0, 2] = "Exit";
                texte[0, 4] = "Options";
                texte[0, 5] = "Credits";
                texte[0, 6] = "Bramwen";

                texte[4, 0] = "Music :";
                texte[4, 1] = "Sound :";
            setPage(0);
        }

        /// <summary>
        /// The cursor is reset before the page changes. A page number with no matching branch here
        /// keeps the previous button counts.
        /// </summary>
        internal void setPage(int page)
        {
            setCurseur(new Point(0,0));
            this.page = page;
            if (page == 0)
            {
                buttonNb.X = 2;
                buttonNb.Y = 3;
            }

            if (page == 1)
            {
                buttonNb.X = 2;
                buttonNb.Y = 0;
            }

            if(page == 2)
            {
                buttonNb.X = 2;
                buttonNb.Y = 6;
                for (int a = 0; a < D.getCity().getCityNb(); a++)
                {
                    if (D.isPlaying(a))
                    {
                        Point test = D.getCity().getPos(a);
                        // Turns a grid cell into pixels; cell (3, 4) with a case size of 32 by 32
                        // becomes (96, 128).
                        test = new Point(test.X * G.caseSize.X, test.Y * G.caseSize.Y);
                        D.setCursor(a, test);
                    }
                }
            }

            if (page == 3)
            {
                buttonNb.X = 1;
                buttonNb.Y = 11;
                // The cursor was just reset, so entering page 3 always loads map 0.
                D.loadMap(curseur.Y);
            }

            if (page == 4)
            {
                buttonNb.X = 1;
                buttonNb.Y = 2;
            }

            if (page == 5)
            {
                buttonNb.X = 0;
                buttonNb.Y = 0;
            }

            if (page == 6)
            {
                buttonNb.X = 3;
                buttonNb.Y = 0;
            }

            if (page == 7)
            {
                buttonNb.X = 0;
                buttonNb.Y = 0;
            }

            if (page == 8)
            {
                buttonNb.X = 0;
                buttonNb.Y = 0;
            }

            if (page == 9)
            {
                buttonNb.X = 0;
                buttonNb.Y = 0;
            }

            if (page == 10)
            {
                buttonNb.X = 1;
                buttonNb.Y = 2;
            }

            if (page == 12)
            {
                buttonNb.X = 2;
                buttonNb.Y = 3;
            }

            if (page == 13)
            {
                buttonNb.X = 0;
                buttonNb.Y = 0;
            }
        }

        internal int getPage()
        {
            return page;
        }

        internal Point getButtonNb()
        {
            return buttonNb;
        }

        internal string getTexte(int num)
        {
            return texte[page,num];
        }

        internal Point getCurseur()
        {
            return curseur;
        }

        /// <summary>
        /// Keeps Y within 0 to buttonNb.Y - 1. With buttonNb.Y at 3 and the cursor at 2, moving by
        /// +1 gives 3, which is clamped back to 2. With buttonNb.Y at 0, the first check sets -1
        /// and the second raises it to 0.
        /// </summary>
        internal void moveCurseurY(int dec)
        {
            curseur.Y += dec;
            if (getCurseur().Y >= getButtonNb().Y - 1)
                curseur.Y = getButtonNb().Y - 1;
            if (getCurseur().Y < 0)
                curseur.Y = 0;
            // Runs even when clamping left the row unchanged, so the same map can be loaded again.
            if(page == 3)
            {
                D.loadMap(curseur.Y);
            }
        }

        /// <summary>
        /// Clamped the same way as moveCurseurY, but no map is loaded.
        /// </summary>
        internal void moveCurseurX(int dec)
        {
            curseur.X += dec;
            if (getCurseur().X >= getButtonNb().X - 1)
                curseur.X = getButtonNb().X - 1;
            if (getCurseur().X < 0)
                curseur.X = 0;
        }

        /// <summary>
        /// Sets the position as given, with no clamping and no map load.
        /// </summary>
        internal void setCurseur(Point pos)
        {
            curseur = pos;
        }
    }
}
