/*
 * Renders the game's screens from shared state: the in-game board with per-player overlays, the
 * pause and end screens, the numbered menu pages, the startup logo sequence and a dialogue box.
 * The constructor builds one DrawSlave and hands the same instance to MapDraw, so board drawing
 * and the overlays here go through one helper that Load feeds with content. Nearly every draw is
 * preceded by a setRectangle or setDecoRectangle call for the texture about to be drawn.
 * Per-player overlays are placed from that player's cursor minus the start point WM gives for that
 * player. Which overlay appears depends on getGameMenu for in-game screens and on getPage for the
 * menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LittleKingdom
{
    class DataDraw
    {
        //parents
        private Game1 G;
        private Data D;
        private WindowManager WM;
        private DrawSlave DS;

        //childs
        private MapDraw map;


        /// <summary>
        /// WM is read from D rather than passed in. DS is built here and passed into MapDraw, so
        /// MapDraw and this class share that DrawSlave.
        /// </summary>
        public DataDraw(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;

            WM = D.getWindowManager();
            DS = new DrawSlave(G, D);

            map = new MapDraw(G, D, DS);
        }

        /// <summary>
        /// Content goes only to DS. MapDraw gets no Load call here and holds the same DS.
        /// </summary>
        public void Load(Microsoft.Xna.Framework.Content.ContentManager content)
        {

            DS.Load(content);

        }

        /// <summary>
        /// Draws the shared background first, then the board once, then the dialogue box if one is
        /// active. Calling this before Draw puts the per-player overlays on top of the board.
        /// </summary>
        internal void DrawBase(SpriteBatch batch)
        {
            Vector2 position;

            DS.setRectangle(DS.IOther[3]);
            position = Vector2.Zero;
            DS.draw(batch, DS.IOther[3], position);

            bool b = false;

            // The flag b stops the loop after the first playing index. For example, if only
            // players 1 and 3 play, highDraw runs once with p = 1, and player 3 gets no second
            // board pass.
            for (int p = 0; p < 4; p++)
            {
                if (D.isPlaying(p) && !b)
                {
                    b = true;
                    map.highDraw(batch, p);
                }
            }

            // drawDialogue tests again for a value above -1, so a value such as -2 passes this
            // check but draws nothing.
            if (D.dialogue != -1)
            {
                drawDialogue(batch);
            }

        }


        /// <summary>
        /// Draws the overlay for one SN on top of the board. When G.pause is set, only the pause
        /// panel is drawn, whatever the menu value.
        /// </summary>
        internal void Draw(SpriteBatch batch, int SN)
        {
            Color color;
            Vector2 position;

            if (!G.pause)
            {
                // Menus 13 and 14 are the Victory and Defeat screens below. On those the cursor
                // and the resource readout are hidden, so only the result text and its button hint
                // show.
                if (D.getGameMenu(SN) != 13 && D.getGameMenu(SN) != 14)
                {
                    drawCursor(batch, SN);
                    drawInterface(batch, SN);
                }

                if (D.getGameMenu(SN) == 10)
                {
                    drawTradeInterface(batch, SN);
                }

                if (D.getGameMenu(SN) == 12)
                {
                    drawBuildingInterface(batch, SN);
                }

                // Menu 13 and menu 14 differ only in the title text. Both show the same ABXY cell
                // (column 1 of 4) at (720, 520) and the same four contest lines from y 450 to 540
                // in steps of 30.
                if (D.getGameMenu(SN) == 13)
                {
                    position = new Vector2(305, 260);
                    color = Color.Black;
                    DS.DrawTexte(batch, "Victory", position, color, 2f);

                    DS.setRectangle(DS.ABXY, 1, 0, 4, 1);
                    position = new Vector2(720, 520);
                    DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);

                    position = new Vector2(150, 450);
                    DS.DrawTexte(batch, "Take part of the map contest on", position, Color.Black,.75f);
                    position = new Vector2(150, 480);
                    DS.DrawTexte(batch, "www.studio-page.example", position, Color.Black, 0.75f);
                    position = new Vector2(150, 510);
                    DS.DrawTexte(batch, "Post a screen or a picture of your starting map.", position, Color.Black, 0.75f);
                    position = new Vector2(150, 540);
                    DS.DrawTexte(batch, "The bests will be add for the next patch.", position, Color.Black, 0.75f); 
                }
                if (D.getGameMenu(SN) == 14)
                {
                    position = new Vector2(305, 260);
                    color = Color.Black;
                    DS.DrawTexte(batch, "Defeat", position, color, 2f);

                    DS.setRectangle(DS.ABXY, 1, 0, 4, 1);
                    position = new Vector2(720, 520);
                    DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);

                    position = new Vector2(150, 450);
                    DS.DrawTexte(batch, "Take part of the map contest on", position, Color.Black, .75f);
                    position = new Vector2(150, 480);
                    DS.DrawTexte(batch, "www.studio-page.example", position, Color.Black, 0.75f);
                    position = new Vector2(150, 510);
                    DS.DrawTexte(batch, "Post a screen or a picture of your starting map.", position, Color.Black, 0.75f);
                    position = new Vector2(150, 540);
                    DS.DrawTexte(batch, "The bests will be add for the next patch.", position, Color.Black, 0.75f); 
                }
            }
            else
            {
                // The pause panel pairs ABXY column 0 with "Play" and the IBut cell (0, 2) of a 2
                // by 3 grid with "Quit game". The same cell choices appear in the menu pages
                // below.
                position = new Vector2(300, 40);
                DS.DrawTexte(batch, "PAUSE", position, Color.Black, 2);

                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                position = new Vector2(225, 480);
                DS.draw(batch, DS.ABXY, position, Color.White, 1f, 0f);
                position = new Vector2(275, 480);
                DS.DrawTexte(batch, "Play", position, Color.Black);

                DS.setRectangle(DS.IBut, 0, 2, 2, 3);
                position = new Vector2(425, 487);
                DS.draw(batch, DS.IBut, position, Color.White, 1.5f, 0f);
                position = new Vector2(475, 480);
                DS.DrawTexte(batch, "Quit game", position, Color.Black);
            }

        }

        /// <summary>
        /// Draws a 2 by 3 grid of build choices next to the cursor, and fills the cells that apply
        /// to the tile under the cursor. Each choice shows its price, which turns red when SN holds
        /// less of that resource than the price.
        /// </summary>
        private void drawBuildingInterface(SpriteBatch batch, int SN)
        {
            Color color;
            Vector2 position;

            color = Color.White;

            Point pstart = WM.getStart(SN);
            Point pcursor = D.getCursor(SN);
            // Turns the cursor into window-relative coordinates by subtracting the start point WM
            // gives for SN.
            Vector2 draw = new Vector2(pcursor.X - pstart.X, pcursor.Y - pstart.Y);

            // The leftmost grid column sits at draw.X - 150, so clamping draw.X to 200 keeps that
            // column at x 50 or more. A cursor at relative x 120 draws the grid as if it were at
            // 200.
            if (draw.X < 200)
            {
                draw.X = 200;
            }

            // Reads the tile under the cursor through getCase. camp and deco from that tile decide
            // which cells get content below.
            Point cursor = D.getCase(D.getCursor(SN));
            int camp = D.getMap().getCamp(cursor);
            int deco = D.getMap().getDeco(cursor);

            #region menu
            // The outer variable y picks the column (x offset -150 or -80), and the inner x picks
            // the row (y offset -35, 0 or +35). A cell is white only when getCursorMenu's X equals
            // the column and its Y equals the row. For example, cursor menu (1, 2) lights the cell
            // at (draw.X - 80, draw.Y + 35).
            for (int y = 0; y < 2; y++)
            {
                for (int x = 0; x < 3; x++)
                {
                    color = Color.Gray;

                    if (D.getCursorMenu(SN).X == y)
                    {
                        if (D.getCursorMenu(SN).Y == x)
                        {
                            color = Color.White;
                        }
                    }

                    DS.setRectangle(DS.IHUD[1]);
                    position = new Vector2(draw.X - 150 + 70 * y, draw.Y - 35 + 35 * x);
                    DS.draw(batch, DS.IHUD[1], position, color, .45f, 0f);
                }
            }
            #endregion

            // Cells are filled only for a tile that has a camp (not -1), and only when that camp
            // equals SN or the pact value between SN and the camp is 3. Otherwise only the empty
            // grey grid shows.
            if (camp != -1)
            {
                int pacte = D.getCity().getPacte(SN, camp);
                if (camp == SN || pacte == 3)
                {
                    #region Tower

                    // Tiles with ground 4 skip all top and middle cells and can show only the
                    // bottom-row entries.
                    if (D.getMap().getGround(cursor) != 4)
                    {
                        if (deco < 4)
                        {
                            // The price rises with the number of towers the tile's camp owns. If
                            // D.building were 10 and getTowerNb returned 3, the label reads 30 and
                            // is red while resource 0 is below 30.
                            int nb = D.getCity().getTowerNb(camp);
                            position = new Vector2(draw.X - 150, draw.Y - 35);
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 0) < D.building * nb)
                            {
                                color = Color.Red;
                            }

                            // The large icon comes from deco row 1, and the small price icon comes
                            // from row 0, column r + 1 for resource r. The same column mapping
                            // drives the resource readout in drawInterface.
                            DS.setDecoRectangle(0, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                            DS.setDecoRectangle(1, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building * nb, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                        // Decos 8 and 9 reuse the top-left cell that the deco < 4 entry uses.
                        // Because deco cannot be both, at most one of the three draws there.
                        if (deco == 8)
                        {
                            position = new Vector2(draw.X - 150, draw.Y - 35);
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 1) < D.building)
                            {
                                color = Color.Red;
                            }

                            DS.setDecoRectangle(1, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                            DS.setDecoRectangle(2, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                        if (deco == 9)
                        {
                            position = new Vector2(draw.X - 150, draw.Y - 35);
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 2) < D.building)
                            {
                                color = Color.Red;
                            }

                            DS.setDecoRectangle(2, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                            DS.setDecoRectangle(3, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                        // The top-right and middle-right choices appear only when nearRessource
                        // returns true for the tile with argument 2 or 3, and only on a tile whose
                        // deco is below 4.
                        position = new Vector2(draw.X - 80, draw.Y - 33);
                        if (deco < 4 && D.getMap().nearRessource(cursor, 2))
                        {
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 0) < D.building)
                            {
                                color = Color.Red;
                            }

                            DS.setDecoRectangle(5, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);

                            DS.setDecoRectangle(1, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                        position = new Vector2(draw.X - 80, draw.Y + 2);
                        if (deco < 4 && D.getMap().nearRessource(cursor, 3))
                        {
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 1) < D.building)
                            {
                                color = Color.Red;
                            }

                            DS.setDecoRectangle(4, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                            DS.setDecoRectangle(2, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                        // The middle-left choice needs only deco < 4 and is priced in resource 1
                        // at the flat D.building.
                        position = new Vector2(draw.X - 150, draw.Y + 2);
                        if (deco < 4)
                        {
                            color = Color.Black;

                            if (D.getCity().getRessources(SN, 1) < D.building)
                            {
                                color = Color.Red;
                            }

                            DS.setDecoRectangle(3, 1);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                            DS.setDecoRectangle(2, 0);
                            DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                            DS.DrawTexte(batch, "" + D.building, new Vector2(position.X + 33, position.Y + 9), color, .3f);
                        }

                    }
                    #endregion

                    #region Ground
                    position = new Vector2(draw.X - 150, draw.Y + 37);
                    // The bottom-left ground choice appears only on a tile with deco 0 and costs
                    // D.terra of resource 0. It shows IGround[0] when the tile's ground is 4 and
                    // IGround[4] for any other ground. The rectangle is set from IGround[0] in
                    // both cases.
                    if (deco == 0)
                    {
                        color = Color.Black;

                        if (D.getCity().getRessources(SN, 0) < D.terra)
                        {
                            color = Color.Red;
                        }

                        DS.setRectangle(DS.IGround[0]);
                        if (D.getMap().getGround(cursor) == 4)
                        {
                            DS.draw(batch, DS.IGround[0], new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                        }
                        else
                        {
                            DS.draw(batch, DS.IGround[4], new Vector2(position.X + 1, position.Y), Color.White, .75f, 0f);
                        }

                        DS.setDecoRectangle(1, 0);
                        DS.draw(batch, DS.IDeco, new Vector2(position.X + 20, position.Y + 5), Color.White, .5f, 0f);
                        DS.DrawTexte(batch, "" + D.terra, new Vector2(position.X + 33, position.Y + 9), color, .3f);

                    }
                    position = new Vector2(draw.X - 80, draw.Y + 37);
                    // Needs deco 8 or higher and the tile's camp equal to SN, not just a pact. It
                    // draws deco cell (0, 2) at full scale with no price.
                    if (deco >= 8 && camp == SN)
                    {
                        DS.setDecoRectangle(0, 2);
                        DS.draw(batch, DS.IDeco, new Vector2(position.X + 12, position.Y), Color.White, 1f, 0f);
                    }
                    #endregion
                }
            }


        }

        /// <summary>
        /// Draws two trade rows beside the cursor. Row y shows the icon for resource y on the left,
        /// the icon for resource y + 1 on the right, and the text "amount -&gt; amount / 10". The
        /// row whose index equals getCursorMenu's Y is white, and the other row is grey.
        /// </summary>
        private void drawTradeInterface(SpriteBatch batch, int SN)
        {
            Color color;
            Vector2 position;
            Point pstart = WM.getStart(SN);
            Point pcursor = D.getCursor(SN);
            Vector2 draw = new Vector2(pcursor.X - pstart.X, pcursor.Y - pstart.Y);

            #region menu
            for (int y = 0; y < 2; y++)
            {
                color = Color.Gray;
                if (D.getCursorMenu(SN).Y == y)
                {
                    color = Color.White;
                }

                DS.setRectangle(DS.IHUD[0]);
                position = new Vector2(draw.X - 80, draw.Y - 8 + y * 20);
                DS.draw(batch, DS.IHUD[0], position, color, .25f, 0f);

                DS.setDecoRectangle(y + 1, 0);
                position = new Vector2(draw.X - 80 - 5, draw.Y - 8 + y * 20);
                DS.draw(batch, DS.IDeco, position, Color.White, .5f, 0f);
                DS.setDecoRectangle(y + 2, 0);
                position = new Vector2(draw.X - 30 + 5, draw.Y - 8 + y * 20);
                DS.draw(batch, DS.IDeco, position, Color.White, .5f, 0f);

                int troc = D.getCity().getTrade(SN, y);
                int order = D.getCity().getTradeOrder(SN, y);
                // The text starts 5 pixels further left per unit of getTradeOrder, so a larger
                // order leaves room for a longer label. Integer division rounds down, so a trade
                // amount of 25 reads "25 -> 2", and any amount under 10 reads "-> 0".
                position = new Vector2(draw.X - 60 - 5 * order, draw.Y - 8 + 3 + y * 20);
                DS.DrawTexte(batch, "" + troc + " -> " + troc / 10, position, Color.Black, .25f);


            }
            #endregion
        }

        /// <summary>
        /// Uses a fixed offset instead of WM's start point, so the same cursor position gives the
        /// same screen spot for every SN. The map editor page calls this for each playing player.
        /// </summary>
        private void drawCursor(SpriteBatch batch, int SN)
        {
            Point pstart = new Point(-2 * 28, -44);
            Point pcursor = D.getCursor(SN);
            // With pstart (-56, -44), a cursor at (100, 50) places the sprite at (100 + 56 - 5, 50
            // + 44 - 5) = (151, 89). The extra -5 shifts the sprite up and left of the exact
            // point.
            Vector2 draw = new Vector2(pcursor.X - pstart.X - 5, pcursor.Y - pstart.Y - 5);
            DS.setRectangle(DS.ICursor);
            Color color = DS.getCampColor(SN);
            DS.draw(batch, DS.ICursor, draw, color, 1f, 0f);

            Point cursor = D.getCase(D.getCursor(SN));
            Point deca = new Point();
            // Even rows are shifted right by half a tile width, so the outline follows the
            // staggered rows. Tile (3, 2) starts at x = 3 * caseSize.X + caseSize.X / 2 + 56,
            // while tile (3, 1) starts at x = 3 * caseSize.X + 56.
            if (cursor.Y % 2 == 0)
            {
                deca = new Point(G.caseSize.X / 2, 0);
            }
            Vector2 case_draw = new Vector2(cursor.X * G.caseSize.X - pstart.X + deca.X, cursor.Y * G.caseSize.Y - pstart.Y);

            #region border
            // The rectangle is set once from IBorder[0] and reused for each of the D.dirNb border
            // textures drawn in black over the tile.
            DS.setRectangle(DS.IBorder[0]);
            for (int i = 0; i < D.dirNb; i++)
            {
                DS.draw(batch, DS.IBorder[i], case_draw, Color.Black, 1f, 0f);
            }
            #endregion
        }

        /// <summary>
        /// Lists SN's three resource counts as a column of icon and number beside the cursor,
        /// spaced 20 pixels apart from draw.Y - 20.
        /// </summary>
        private void drawInterface(SpriteBatch batch, int SN)
        {
            Point pstart = WM.getStart(SN);
            Point pcursor = D.getCursor(SN);
            Vector2 draw = new Vector2(pcursor.X - pstart.X, pcursor.Y - pstart.Y);
            // Clamping to 150 keeps the column from going further left. A relative cursor x of 90
            // is drawn as if at 150, so the icons land at x 180.
            if (draw.X < 150)
            {
                draw.X = 150;
            }

            for (int r = 0; r < 3; r++)
            {
                // For r = 0..2 this yields deco cells (1, 0), (2, 0) and (3, 0). The modulo and
                // division would move to the next deco row only from r = 7 on.
                DS.setDecoRectangle((r + 1) % 8, (r + 1) / 8);
                DS.draw(batch, DS.IDeco, new Vector2(draw.X + 30, draw.Y - 20 + r * 20), Color.White, .5f, 0f);
                DS.DrawTexte(batch, "" + D.getCity().getRessources(SN, r), new Vector2(draw.X + 45, draw.Y - 20 + r * 20), Color.Black, .5f);
            }
        }

        /// <summary>
        /// Draws the shared background, then the body of the one page getPage selects (0 to 8),
        /// then an ABXY column 1 hint at (720, 520) on every page except the main one.
        /// </summary>
        internal void DrawMenu(SpriteBatch batch)
        {
            Color color;
            Vector2 position;
            Menu menu = G.getMenu();

            DS.setRectangle(DS.IOther[0]);
            color = Color.White;
            position = Vector2.Zero;
            DS.draw(batch, DS.IOther[3], position, color,1,0f);

            #region main menu
            if (menu.getPage() == 0)
            {
                #region buttons

                DS.setRectangle(DS.IHUD[0]);
                color = Color.White;
                // Buttons are laid out in columns 300 pixels apart and rows 125 apart, starting at
                // (100, 50). The cell at column 0, row 3 is left out of the grid.
                for (int x = 0; x < menu.getButtonNb().X; x++)
                {
                    for (int y = 0; y < menu.getButtonNb().Y; y++)
                    {
                        if (x != 0 || y != 3)
                        {
                            Vector2 draw = new Vector2(x * 300 + 100, 50 + y * 125);
                            DS.draw(batch, DS.IHUD[0], draw, color, 1f, 0f);

                            if (menu.getCurseur().Y == y)
                            {
                                if (menu.getCurseur().X == x)
                                {
                                    // The caption index x * 4 + y treats each column as four
                                    // entries. For example, button (1, 2) shows text 6. A button
                                    // is blue only when the cursor matches both its column and its
                                    // row.
                                    DS.DrawTexte(batch, menu.getTexte(x * 4 + y), new Vector2(draw.X + 20, draw.Y + 10), Color.CornflowerBlue);
                                }
                                else
                                {
                                    DS.DrawTexte(batch, menu.getTexte(x * 4 + y), new Vector2(draw.X + 20, draw.Y + 10), Color.Black);

                                }
                            }
                            else
                            {
                                DS.DrawTexte(batch, menu.getTexte(x * 4 + y), new Vector2(draw.X + 20, draw.Y + 10), Color.Black);

                            }
                        }
                    }

                }


                DS.setRectangle(DS.IBut, 0, 2, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(300, 320), color, 1f, 0);
                #endregion

                // The "Buy game" prompt with ABXY column 3 appears on the main page only when
                // G.trial is set.
                if (G.trial)
                {
                    DS.setRectangle(DS.ABXY, 3, 0, 4, 1);
                    position = new Vector2(300, 400);
                    DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
                    DS.DrawTexte(batch, "Buy game", position = new Vector2(350, 400), Color.Black);
                }
                
            }
            #endregion

            #region paramettre
            if (menu.getPage() == 1)
            {
                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                position = new Vector2(660, 520);
                DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
                DS.DrawTexte(batch, "Next", new Vector2(580, 520), Color.Black);

                string caption = "";

                // Cursor X 0 shows the controls and the border legend, and cursor X 1 shows the
                // building descriptions. Any other X shows only the Next and back hints.
                if (menu.getCurseur().X == 0)
                {
                    DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                    position = new Vector2(80, 100);
                    DS.draw(batch, DS.ABXY, position, Color.White, 1f, 0f);
                    DS.DrawTexte(batch, "open the building menu", new Vector2(position.X + 60, position.Y), Color.Black);

                    DS.setRectangle(DS.ABXY, 3, 0, 4, 1);
                    position = new Vector2(80, 180);
                    DS.draw(batch, DS.ABXY, position, Color.White, 1f, 0f);
                    DS.DrawTexte(batch, "open the trade menu", new Vector2(position.X + 60, position.Y), Color.Black);

                    // Each legend sample is an IGround[0] tile outlined by all D.dirNb border
                    // textures at 1.5 scale. Only the tint changes: crimson, dark goldenrod or
                    // dodger blue. The rectangle comes from IBorder[0] and is reused for the
                    // ground tile too.
                    DS.setRectangle(DS.IBorder[0]);
                    position = new Vector2(80, 260);
                    DS.draw(batch, DS.IGround[0], position, Color.White, 1.5f, 0f);
                    for (int i = 0; i < D.dirNb; i++)
                    {
                        DS.draw(batch, DS.IBorder[i], position, Color.Crimson, 1.5f, 0f);
                    }
                    DS.DrawTexte(batch, "border with a enemy country", new Vector2(position.X + 60, position.Y), Color.Black);


                    position = new Vector2(80, 340);
                    DS.setRectangle(DS.IBorder[0]);
                    DS.draw(batch, DS.IGround[0], position, Color.White, 1.5f, 0f);
                    for (int i = 0; i < D.dirNb; i++)
                    {
                        DS.draw(batch, DS.IBorder[i], position, Color.DarkGoldenrod, 1.5f, 0f);
                    }
                    DS.DrawTexte(batch, "border with a free country", new Vector2(position.X + 60, position.Y), Color.Black);

                    position = new Vector2(80, 420);
                    DS.setRectangle(DS.IBorder[0]);
                    DS.draw(batch, DS.IGround[0], position, Color.White, 1.5f, 0f);
                    for (int i = 0; i < D.dirNb; i++)
                    {
                        DS.draw(batch, DS.IBorder[i], position, Color.DodgerBlue, 1.5f, 0f);
                    }
                    DS.DrawTexte(batch, "border with an allied country", new Vector2(position.X + 60, position.Y), Color.Black);

                    position = new Vector2(80, 500);
                    DS.setRectangle(DS.IBut, 0, 2, 2, 3);
                    DS.draw(batch, DS.IBut, position, Color.White, 1.5f, 0f);
                    DS.DrawTexte(batch, "show/hide influence", new Vector2(position.X + 60, position.Y), Color.Black);


                }
                if(menu.getCurseur().X==1){
                    // Row j shows deco cell (j, 1) at double scale, with its caption 10 pixels
                    // lower so the text sits level with the icon. Row j occupies y 100 + 70 * j,
                    // which ends at 450 for j = 5.
                    for (int j = 0; j < 6; j++)
                    {
                        DS.setDecoRectangle(j, 1);
                        DS.draw(batch, DS.IDeco, new Vector2(80, 100 + j * 70), Color.White, 2f, 0);

                        if (j == 0)
                        {
                            caption = "Spreads a bit of influence.";
                        }
                        if (j == 1)
                        {
                            caption = "Spreads an average amount of influence.";
                        }
                        if (j == 2)
                        {
                            caption = "Spreads a large amount of influence.";
                        }
                        if (j == 3)
                        {
                            caption = "Produces ten foods.";
                        }
                        if (j == 4)
                        {
                            caption = "Produces a stone for each big stone.";
                        }
                        if (j == 5)
                        {
                            caption = "Produces a timber for each tree.";
                        }

                        DS.DrawTexte(batch, caption, new Vector2(150, 110 + j * 70), Color.Black);
                    }
                }
            }
            #endregion

            #region Custom parti
            if (menu.getPage() == 2)
            {
                // Four seat slots sit 150 pixels apart from x 150. An empty seat shows the "Player
                // n" label, the IBut (1, 2) cell and "To join". A taken seat shows only the IBut
                // (0, 2) cell.
                for (int i = 0; i < 4; i++)
                {
                    Vector2 position0 = new Vector2(150, 60);
                    if (i == 1)
                    {
                        position0 = new Vector2(300, 60);
                    }
                    if (i == 2)
                    {
                        position0 = new Vector2(450, 60);
                    }
                    if (i == 3)
                    {
                        position0 = new Vector2(600, 60);
                    }

                    if (!D.isPlaying(i))
                    {
                        int p = i + 1;
                        DS.setRectangle(DS.IBut, 1, 2, 2, 3);
                        DS.DrawTexte(batch, "Player " + p, new Vector2(position0.X - 10, position0.Y), Color.Black, .5f);
                        DS.draw(batch, DS.IBut, new Vector2(position0.X - 10, position0.Y + 20), Color.White, .75f, 0f);
                        DS.DrawTexte(batch, "To join", new Vector2(position0.X + 15, position0.Y + 20), Color.Black, .5f);
                    }
                    else
                    {
                        DS.setRectangle(DS.IBut, 0, 2, 2, 3);
                        DS.draw(batch, DS.IBut, new Vector2(position0.X - 10, position0.Y + 20), Color.White, .75f, 0f);

                    }
                }

                // Draws one row per city from getCityNb, 50 pixels apart from y 200. Each row has
                // a name column (blue when the cursor is on that row with X 0) and a team column
                // (blue with X 1). A row whose index is not playing gets its name box drawn and
                // shows the name from getIAName for its getLevelIA value.
                for (int j = 0; j < D.getCity().getCityNb(); j++)
                {
                    Color cpseudo = Color.Black;
                    if (menu.getCurseur().Y == j)
                    {
                        if (menu.getCurseur().X == 0)
                        {
                            cpseudo = Color.CornflowerBlue;
                        }
                    }
                    int p = j + 1;
                    position = new Vector2(80, 200 + 50 * j);
                    DS.setRectangle(DS.IHUD[0]);

                    if (!D.isPlaying(j))
                    {
                        DS.draw(batch, DS.IHUD[0], new Vector2(position.X, position.Y - 5), Color.White, .5f, 0f);
                    }
                    DS.draw(batch, DS.IHUD[0], new Vector2(position.X + 135, position.Y - 5), Color.White, .5f, 0f);

                    //pseudo
                    if (D.isPlaying(j))
                    {
                        DS.DrawTexte(batch, "Player " + p, new Vector2(position.X + 40, position.Y), cpseudo, .5f);
                    }
                    else
                    {
                        string I_A = D.getIAName(D.getLevelIA(j));
                        DS.DrawTexte(batch, I_A, new Vector2(position.X + 40, position.Y), cpseudo, .5f);
                    }

                    cpseudo = Color.Black;
                    if (menu.getCurseur().Y == j)
                    {
                        if (menu.getCurseur().X == 1)
                        {
                            cpseudo = Color.CornflowerBlue;
                        }
                    }

                    DS.DrawTexte(batch, "Team " + D.getTeam(j), new Vector2(position.X + 140, position.Y - 2), cpseudo, .6f);

                    //camp
                    DS.setRectangle(DS.IPixel);
                    // The small square at the row's start is tinted with the same camp colour
                    // drawCursor uses for that index.
                    cpseudo = DS.getCampColor(j);
                    DS.draw(batch, DS.IPixel, new Vector2(position.X + 3, position.Y), cpseudo, 1.5f, 0f);

                }

                map.drawMiniMap(batch);
                // The influence overlay is drawn for whichever row the menu cursor's Y points at,
                // so moving the cursor changes the overlay.
                map.drawMiniInfluence(batch, menu.getCurseur().Y);

                // The "To start" button is drawn at the same spot once for each playing seat, so
                // it shows whenever at least one seat is playing.
                for (int i = 0; i < 4; i++)
                {
                    if (D.isPlaying(i))
                    {
                        position = new Vector2(660 - 140, 600 - 80);
                        DS.setRectangle(DS.IBut, 1, 2, 2, 3);
                        DS.draw(batch, DS.IBut, position, Color.White, 1.5f, 0f);
                        DS.DrawTexte(batch, "To start", new Vector2(position.X + 50, position.Y), Color.Black, 1f);
                    }
                }
            }

            #endregion

            #region select map
            if (menu.getPage() == 3)
            {
                // Lists 11 map names from getMapName at rows 40 pixels apart from y 100. The row
                // equal to the cursor's Y is blue.
                for (int i = 0; i < 11; i++)
                {
                    Vector2 position0 = new Vector2(100, 100 + i * 40);
                    DS.setRectangle(DS.IHUD[0]);
                    DS.draw(batch, DS.IHUD[0], position0, Color.White, .5f, 0f);
                    Color color1 = Color.Black;

                    if (menu.getCurseur().Y == i)
                    {
                        color1 = Color.CornflowerBlue;
                    }

                    string text = D.getMapName(i);

                    DS.DrawTexte(batch, text, new Vector2(position0.X + 15, position0.Y + 5), color1, .5f);
                }

                DS.DrawTexte(batch, "Select map", new Vector2(450, 100), Color.Black, 1);

                map.drawMiniMap(batch);

                // The "generate new" hint shows only when the cursor is on list row 1.
                if (G.getMenu().getCurseur().Y == 1)
                {
                    DS.setRectangle(DS.ABXY, 2, 0, 4, 1);
                    position = new Vector2(400, 520);
                    DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
                    DS.DrawTexte(batch, "generate new", new Vector2(450, 520), Color.Black, 0.75f);
                }

            }
            #endregion

            #region option
            if (menu.getPage() == 4)
            {
                DS.setRectangle(DS.IHUD[0]);

                // One box per row from getButtonNb's Y, 75 pixels apart from y 75. The ON/OFF
                // labels at y 85 and y 160 line up with rows 0 and 1, and show the music and sound
                // flags from the save manager.
                for (int y = 0; y < menu.getButtonNb().Y; y++)
                {
                    Vector2 draw = new Vector2(250, 75 + y * 75);
                    DS.draw(batch, DS.IHUD[0], draw, Color.White, 1f, 0f);

                    if (menu.getCurseur().Y == y)
                    {
                        DS.DrawTexte(batch, menu.getTexte(y), new Vector2(draw.X + 10, draw.Y + 15), Color.CornflowerBlue, 0.8f);
                    }
                    else
                    {
                        DS.DrawTexte(batch, menu.getTexte(y), new Vector2(draw.X + 10, draw.Y + 15), Color.Black, 0.8f);
                    }
                }

                bool m = G.getSaveManager().getMusic();
                bool s = G.getSaveManager().getSound();

                string text;

                if (m)
                {
                    text = "ON";
                }
                else {
                    text = "OFF";
                }
                DS.DrawTexte(batch, text, new Vector2(400, 85), Color.Black);


                if (s)
                {
                    text = "ON";
                }
                else
                {
                    text = "OFF";
                }

                DS.DrawTexte(batch, text, new Vector2(400, 160), Color.Black);
            }

            #endregion

            #region credit
            // Fixed credit text in four label and value pairs. Nothing here depends on state.
            if (menu.getPage() == 5)
            {
                DS.DrawTexte(batch, "Game designer, programmer, graphist :", new Vector2(60, 60), Color.Black, 0.9f);
                DS.DrawTexte(batch, "Sam Carter", new Vector2(100, 90), Color.Black, 0.9f);

                DS.DrawTexte(batch, "Music:  ", new Vector2(60, 130), Color.Black, 0.9f);
                DS.DrawTexte(batch, "Kevin MacLeod (incompetech.com)", new Vector2(100, 160), Color.Black, 0.9f);

                DS.DrawTexte(batch, "Visit Us at :", new Vector2(60, 510), Color.Black, 0.9f);
                DS.DrawTexte(batch, "www.studio-page.example", new Vector2(100, 540), Color.Black, 0.9f);
            }
            #endregion

            #region about game
            if (menu.getPage() == 6)
            {
                DS.setRectangle(DS.IOther[0]);
                // Cursor X 0 or 1 shows IOther at that index full screen. X 2 shows IOther[4] with
                // a block of fixed promotional lines.
                if (menu.getCurseur().X != 2)
                {
                    DS.draw(batch, DS.IOther[menu.getCurseur().X], Vector2.Zero, Color.White, 1f, 0);

                }
                else
                {
                    DS.draw(batch, DS.IOther[4], Vector2.Zero, Color.White, 1f, 0);
                    string text = "Pit your might against the Dungeon Defender.";
                    DS.DrawTexte(batch, text, new Vector2(100, 225), Color.Black, .75f);
                    text = "Uncover nefarious plots, battle ferocious enemies,";
                    DS.DrawTexte(batch, text, new Vector2(100, 260), Color.Black, .75f);
                    text = "and save the peasants! Only true heroes need apply.";
                    DS.DrawTexte(batch, text, new Vector2(100, 295), Color.Black, .75f);
                    text = "24 intense levels.";
                    DS.DrawTexte(batch, text, new Vector2(280, 350), Color.Black, .75f);
                    text = "4 player Co-op.";
                    DS.DrawTexte(batch, text, new Vector2(280, 380), Color.Black, .75f);
                    text = "Now on XBOX 360.";
                    DS.DrawTexte(batch, text, new Vector2(280, 415), Color.Black, .75f);

                }
                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                position = new Vector2(660, 520);
                DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
                DS.DrawTexte(batch, "Next", new Vector2(580, 520), Color.Black);
            }

            #endregion

            #region map edition
            // Editor page: the board drawn through highDraw with index 0, a cursor for each
            // playing index from 0 to 3, and a fixed row of tool hints along y 530.
            if (menu.getPage() == 7)
            {
                map.highDraw(batch, 0);
                for (int j = 0; j < 4; j++)
                {
                    if (D.isPlaying(j))
                    {
                        drawCursor(batch, j);
                    }
                }

                #region menu
                DS.DrawTexte(batch, "map editor", new Vector2(325, 45), Color.Black, 1f);


                // The four terrain tools take the four IBut cells of the first two rows of the 2
                // by 3 grid: (0, 0), (1, 0), (0, 1) and (1, 1). The HQ tool uses ABXY column 0,
                // and "play" reuses cell (1, 2).
                DS.setRectangle(DS.IBut, 0, 0, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(50, 530), Color.White, 1f, 0f);
                DS.DrawTexte(batch, "Earth", new Vector2(80, 530), Color.Black, .5f);
                DS.setRectangle(DS.IBut, 1, 0, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(150, 530), Color.White, 1f, 0f);
                DS.DrawTexte(batch, "Water", new Vector2(180, 530), Color.Black, .5f);

                DS.setRectangle(DS.IBut, 0, 1, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(250, 530), Color.White, 1f, 0f);
                DS.DrawTexte(batch, "Stone", new Vector2(280, 530), Color.Black, .5f);
                DS.setRectangle(DS.IBut, 1, 1, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(350, 530), Color.White, 1f, 0f);
                DS.DrawTexte(batch, "Wood", new Vector2(380, 530), Color.Black, .5f);



                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                DS.draw(batch, DS.ABXY, new Vector2(450, 530), Color.White, 0.5f, 0f);
                DS.DrawTexte(batch, "HQ (add/remove)", new Vector2(480, 530), Color.Black, .5f);
                DS.setRectangle(DS.IBut, 1, 2, 2, 3);
                DS.draw(batch, DS.IBut, new Vector2(630, 530), Color.White, 1f, 0f);
                DS.DrawTexte(batch, "play", new Vector2(670, 530), Color.Black, .5f);
                #endregion
            }

            #endregion

            #region buyScreen
            if (menu.getPage() == 8)
            {
                drawBuyScreen(batch);
            }
            #endregion

            if (menu.getPage() != 0)
            {
                DS.setRectangle(DS.ABXY, 1, 0, 4, 1);
                position = new Vector2(720, 520);
                DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
            }
        }

        /// <summary>
        /// Switches on G.secondes: under 3 shows ILogo[0], 3 up to 6 shows the game name on the
        /// background, and from 6 on adds the "Press" prompt with ABXY column 0.
        /// </summary>
        internal void DrawLogo(SpriteBatch batch)
        {
            if (G.secondes < 3)
            {
                drawMitevel(batch);
            }
            else if (G.secondes < 6)
            {
                DS.setRectangle(DS.IOther[3]);
                // These draw calls pass no colour or scale, unlike most draws in this class.
                DS.draw(batch, DS.IOther[3], Vector2.Zero);
                DS.DrawTexte(batch, G.gameName, new Vector2(175, 165), Color.Black, 2);
            }
            else
            {
                DS.setRectangle(DS.IOther[3]);
                DS.draw(batch, DS.IOther[3], Vector2.Zero);
                DS.DrawTexte(batch, "Press", new Vector2(290, 270), Color.Black, 2);
                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                DS.draw(batch, DS.ABXY, new Vector2(360, 350));
                DS.DrawTexte(batch, G.gameName, new Vector2(175, 165), Color.Black, 2);
            }



        }

        /// <summary>
        /// Draws ILogo[0] at the origin with its rectangle set first. DrawLogo uses it for the
        /// first three seconds.
        /// </summary>
        internal void drawMitevel(SpriteBatch batch)
        {
            DS.setRectangle(DS.ILogo[0]);
            DS.draw(batch, DS.ILogo[0], Vector2.Zero);
        }

        /// <summary>
        /// Same as drawMitevel but with ILogo[1].
        /// </summary>
        internal void drawAndreil(SpriteBatch batch)
        {
            DS.setRectangle(DS.ILogo[1]);
            DS.draw(batch, DS.ILogo[1], Vector2.Zero);
        }

        /// <summary>
        /// Full-screen IOther[2] with a "Buy game" prompt beside ABXY column 0 and a "Back to menu"
        /// label beside ABXY column 1 at (720, 520). DrawMenu calls this for page 8.
        /// </summary>
        internal void drawBuyScreen(SpriteBatch batch )
        {
                Vector2 position;

                DS.setRectangle(DS.IOther[2]);
                position = Vector2.Zero;
                DS.draw(batch, DS.IOther[2], position);

                DS.setRectangle(DS.ABXY, 0, 0, 4, 1);
                position = new Vector2(320, 520);
                DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);
                DS.DrawTexte(batch, "Buy game", new Vector2(170, 520), Color.Black, 1);

                DS.DrawTexte(batch, "Back to menu", new Vector2(520, 520), Color.Black, 1);

                DS.setRectangle(DS.ABXY, 1, 0, 4, 1);
                position = new Vector2(720, 520);
                DS.draw(batch, DS.ABXY, position, Color.White, 0.75f, 0f);

        }
        /// <summary>
        /// Draws a wide panel from y 400 and six dialogue lines for the current D.dialogue index,
        /// then the ABXY column 1 hint.
        /// </summary>
        private void drawDialogue(SpriteBatch batch)
        {
            string sentence;

            Vector2 position = new Vector2(60, 425);

            if (D.dialogue > -1)
            {
                DS.setRectangle(DS.IHUD[0]);
                // Scaling IHUD[0] by 3.12 stretches the menu box into a bottom panel. The same
                // texture is drawn at 0.25 to 1 scale elsewhere.
                DS.draw(batch, DS.IHUD[0], new Vector2(0, 400), Color.White, 3.12f, 0);

                // Always asks for six lines, p = 0 to 5, whatever the dialogue's length. Line p
                // sits at y 415 + 22 * p, so the last line is at 525.
                for (int p = 0; p < 6; p++)
                {
                    sentence = D.getTexte().getDialogue(D.dialogue, p);
                    DS.DrawTexte(batch, sentence, new Vector2(position.X, position.Y - 10 + 22 * p), Color.Black, .7f);
                }
                DS.setRectangle(DS.ABXY, 1, 0, 4, 1);
                DS.draw(batch, DS.ABXY, new Vector2(720, 520), Color.White, 0.75f, 0f);
            }

        }

    }
}
