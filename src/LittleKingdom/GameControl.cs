/*
 * Turns the four XNA gamepads into game actions. checkButton is the per-frame entry point: it
 * reads each pad into padNew and sends that player to at most one handler, chosen by G.buying,
 * then G.inMenu, then D.isPlaying. It then copies padNew into padOld. Handlers ask about controls
 * by name through two methods. checkNewPress is true only on the poll where a button or stick
 * direction becomes active, so confirm buttons act once. checkPress stays true while the control
 * is held, so held directions repeat cursor moves on every poll. padOld and padNew are the only
 * state kept between polls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace LittleKingdom
{
    class GameControl
    {
        Game1 G;
        Data D;

        /// <summary>
        /// Holds the state from the previous poll for each pad index 0 to 3. Edge detection
        /// compares it with padNew, so it may only be overwritten after the handlers have run.
        /// </summary>
        public GamePadState[] padOld;
        public GamePadState[] padNew;

        /// <summary>
        /// Maps array index 0..3 to PlayerIndex One..Four. Every per-player array and every
        /// handler's player argument use this same index.
        /// </summary>
        public PlayerIndex[] playerNum;

        public GameControl(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;

            playerNum = new PlayerIndex[4];

            playerNum[0] = Microsoft.Xna.Framework.PlayerIndex.One;
            playerNum[1] = Microsoft.Xna.Framework.PlayerIndex.Two;
            playerNum[2] = Microsoft.Xna.Framework.PlayerIndex.Three;
            playerNum[3] = Microsoft.Xna.Framework.PlayerIndex.Four;

            padOld = new GamePadState[4];
            padNew = new GamePadState[4];

            // Both arrays start with the same reading, so a button already held when this object
            // is built is not reported as a new press on the first poll.
            for (int i = 0; i < 4; i++)
            {
                padOld[i] = GamePad.GetState(playerNum[i]);
                padNew[i] = GamePad.GetState(playerNum[i]);
            }
        }

        /// <summary>
        /// Called once per poll. Pads are handled independently in index order 0 to 3, each with
        /// its own old and new state.
        /// </summary>
        internal void checkButton()
        {
            for (int i = 0; i < 4; i++)
            {
                padNew[i] = GamePad.GetState(playerNum[i]);

                // Only one branch runs per player. The buy prompt takes precedence over the menu,
                // and game input is handled only for pads that D.isPlaying reports.
                if (G.buying)
                {
                    checkBuyPress(i);
                }

                else if (G.inMenu)
                {
                    checkMenuPress(i);
                }

                else if (D.isPlaying(i))
                {
                    checkGamePress(i);

                    // A disconnected pad pauses only while its player is in play. A pad dropping
                    // out during the menu or the buy prompt never reaches this check.
                    if (!padNew[i].IsConnected)
                    {
                        G.pause = true;
                    }
                }

                // This copy must stay after the handlers. If padOld equalled padNew while they
                // ran, every checkNewPress would return false.
                padOld[i] = padNew[i];
            }
        }

        /// <summary>
        /// Returns true when the named control turned active on this poll. Names are matched
        /// case-sensitively: "start" and "back" are lowercase, while directions and buttons are
        /// capitalised. An unknown name returns false, as do "LT" and "RT", which only checkPress
        /// handles. For directions, either the D-pad edge (b2) or the left-stick edge (b1) is
        /// enough.
        /// </summary>
        private bool checkNewPress(int player, String s)
        {
            bool b1 = false;
            bool b2 = false;
            // stick_1 is the vertical edge from Y and stick_2 the horizontal edge from X.
            // checkNewStick reports -1 for a new positive deflection and 1 for a new negative one.
            int stick_1 = checkNewStick(padNew[player].ThumbSticks.Left.Y, padOld[player].ThumbSticks.Left.Y);
            int stick_2 = checkNewStick(padNew[player].ThumbSticks.Left.X, padOld[player].ThumbSticks.Left.X);

            if (s.CompareTo("start") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.Start, padOld[player].Buttons.Start);
            }

            if (s.CompareTo("back") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.Back, padOld[player].Buttons.Back);
            }


            // Left maps to stick_2 == 1 (X newly below -0.2) and Right to -1 (X newly above 0.2).
            // Up maps to stick_1 == -1 (Y newly above 0.2, since XNA stick Y is positive upward)
            // and Down to 1.
            if (s.CompareTo("Left") == 0)
            {
                if (stick_2 == 1)
                {
                    b1 = true;
                }

                b2 = checkNewPress(padNew[player].DPad.Left, padOld[player].DPad.Left);
            }

            if (s.CompareTo("Right") == 0)
            {
                if (stick_2 == -1)
                {
                    b1 = true;
                }

                b2 = checkNewPress(padNew[player].DPad.Right, padOld[player].DPad.Right);
            }

            if (s.CompareTo("Up") == 0)
            {
                if (stick_1 == -1)
                {
                    b1 = true;
                }

                b2 = checkNewPress(padNew[player].DPad.Up, padOld[player].DPad.Up);
            }

            if (s.CompareTo("Down") == 0)
            {
                if (stick_1 == 1)
                {
                    b1 = true;
                }

                b2 = checkNewPress(padNew[player].DPad.Down, padOld[player].DPad.Down);
            }

            if (s.CompareTo("A") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.A, padOld[player].Buttons.A);
            }

            if (s.CompareTo("B") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.B, padOld[player].Buttons.B);
            }

            if (s.CompareTo("X") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.X, padOld[player].Buttons.X);
            }

            if (s.CompareTo("Y") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.Y, padOld[player].Buttons.Y);
            }

            if (s.CompareTo("LB") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.LeftShoulder, padOld[player].Buttons.LeftShoulder);
            }

            if (s.CompareTo("RB") == 0)
            {
                b2 = checkNewPress(padNew[player].Buttons.RightShoulder, padOld[player].Buttons.RightShoulder);
            }

            // A button or D-pad result decides first; otherwise the stick result is returned.
            if (b2)
            {
                return true;
            }

            return b1;
        }

        /// <summary>
        /// Level-triggered counterpart of checkNewPress: it is true on every poll while the named
        /// control is held, and it reads only padNew. It also accepts "LT" and "RT", which count as
        /// pressed at any nonzero trigger value, with no dead zone.
        /// </summary>
        private bool checkPress(int player, String s)
        {
            bool b1 = false;
            bool b2 = false;
            // Uses the same sign convention as checkNewStick. Example: Y of 0.5 gives -1, which
            // counts as Up, and X of -0.5 gives 1, which counts as Left.
            int stick_1 = checkStick(padNew[player].ThumbSticks.Left.Y);
            int stick_2 = checkStick(padNew[player].ThumbSticks.Left.X);

            if (s.CompareTo("start") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.Start);
            }

            if (s.CompareTo("back") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.Back);
            }


            if (s.CompareTo("Left") == 0)
            {
                if (stick_2 == 1)
                {
                    b1 = true;
                }

                b2 = checkPress(padNew[player].DPad.Left);
            }

            if (s.CompareTo("Right") == 0)
            {
                if (stick_2 == -1)
                {
                    b1 = true;
                }

                b2 = checkPress(padNew[player].DPad.Right);
            }

            if (s.CompareTo("Up") == 0)
            {
                if (stick_1 == -1)
                {
                    b1 = true;
                }

                b2 = checkPress(padNew[player].DPad.Up);
            }

            if (s.CompareTo("Down") == 0)
            {
                if (stick_1 == 1)
                {
                    b1 = true;
                }

                b2 = checkPress(padNew[player].DPad.Down);
            }

            if (s.CompareTo("A") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.A);
            }

            if (s.CompareTo("B") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.B);
            }

            if (s.CompareTo("X") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.X);
            }

            if (s.CompareTo("Y") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.Y);
            }

            if (s.CompareTo("LB") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.LeftShoulder);
            }

            if (s.CompareTo("RB") == 0)
            {
                b2 = checkPress(padNew[player].Buttons.RightShoulder);
            }

            if (s.CompareTo("LT") == 0)
            {
                b2 = (padNew[player].Triggers.Left != 0);
            }

            if (s.CompareTo("RT") == 0)
            {
                b2 = (padNew[player].Triggers.Right != 0);
            }

            if (b2)
            {
                return true;
            }

            return b1;
        }

        /// <summary>
        /// Applies a 0.2 dead zone on each side. A value strictly beyond it maps positive to -1 and
        /// negative to 1; anything from -0.2 to 0.2 inclusive maps to 0. Example: 0.3 gives -1 and
        /// -0.2 gives 0.
        /// </summary>
        private int checkStick(float stateNew)
        {
            if (stateNew < -0.2 || stateNew > 0.2)
            {
                if (stateNew > 0)
                {
                    return -1;
                }
                if (stateNew < 0)
                {
                    return 1;
                }
            }

            return 0;
        }


        /// <summary>
        /// Works like checkStick but fires only on the poll the stick leaves the dead zone, which
        /// requires the old value to lie strictly between -0.2 and 0.2. Example: old 0.1, new 0.6
        /// gives -1; old 0.6, new 0.9 gives 0, so holding the stick does not repeat. An old value
        /// of exactly ±0.2 counts as outside.
        /// </summary>
        private int checkNewStick(float stateNew, float stateOld)
        {
            if (stateNew < -0.2 || stateNew > 0.2)
            {
                if (stateOld < 0.2 && stateOld > -0.2)
                {
                    if (stateNew > 0)
                    {
                        return -1;
                    }
                    if (stateNew < 0)
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// True only for a change from Released on the previous poll to Pressed on this one.
        /// </summary>
        private bool checkNewPress(ButtonState stateNew, ButtonState stateOld)
        {
            if (stateNew == ButtonState.Pressed)
            {
                if (stateOld == ButtonState.Released)
                {
                    return true;
                }
            }

            return false;
        }

        private bool checkPress(ButtonState stateNew)
        {
            if (stateNew == ButtonState.Pressed)
            {
                return true;
            }

            return false;
        }




        /// <summary>
        /// Handles in-game input for one player. While not paused, it branches first on an open
        /// dialogue (D.dialogue not -1), then on an open game menu (getGameMenu not -1). The paused
        /// block runs afterwards, so when Start sets G.pause in this call, the same poll also
        /// checks A and Back for the pause screen.
        /// </summary>
        private void checkGamePress(int player)
        {
            if (!G.pause)
            {
                if (D.dialogue == -1)
                {
                    if (D.getGameMenu(player) == -1)
                    {
                        // With no menu open, Back toggles this player's influence display and
                        // Start pauses. A opens the building menu and X opens menu 10.
                        if (checkNewPress(player, "back"))
                        {
                            D.showInfluence[player] = !D.showInfluence[player];
                        }

                        if (checkNewPress(player, "start"))
                        {
                            G.pause = true;
                        }

                        // checkPress is used here, so a held direction calls moveCursor once per
                        // poll rather than once per press.
                        if (checkPress(player, "Up"))
                        {
                            D.moveCursor(player, new Point(0, -1));
                        }
                        if (checkPress(player, "Left"))
                        {
                            D.moveCursor(player, new Point(-1, 0));
                        }
                        if (checkPress(player, "Right"))
                        {
                            D.moveCursor(player, new Point(1, 0));
                        }
                        if (checkPress(player, "Down"))
                        {
                            D.moveCursor(player, new Point(0, 1));
                        }


                        if (checkNewPress(player, "A"))
                        {
                            D.getTexte().setBuilding();
                            D.setBuildingMenu(player);
                        }
                        if (checkNewPress(player, "X"))
                        {
                            D.setGameMenu(player, 10);
                            D.getTexte().setMarket();
                        }
                    }

                    else
                    {
                        // Menu cursor moves are edge-triggered and combined into one offset. If
                        // opposing directions fire together, the later assignment wins: Down plus
                        // Up gives Y = -1.
                        Point offset = new Point(0, 0);

                        if (checkNewPress(player, "Down")) { offset.Y = 1; }
                        if (checkNewPress(player, "Up")) { offset.Y = -1; }
                        if (checkNewPress(player, "Right")) { offset.X = 1; }
                        if (checkNewPress(player, "Left")) { offset.X = -1; }

                        D.moveCursorMenu(player, offset);

                        // In menu 10, the menu cursor's row selects what changeTrade adjusts. RB
                        // and A both add 1; LB subtracts 1.
                        if (D.getGameMenu(player) == 10)
                        {
                            if (checkNewPress(player, "RB"))
                            {
                                D.getCity().changeTrade(player, D.getCursorMenu(player).Y, 1);
                            }

                            if (checkNewPress(player, "LB"))
                            {
                                D.getCity().changeTrade(player, D.getCursorMenu(player).Y, -1);
                            }

                            if (checkNewPress(player, "A"))
                            {
                                D.getCity().changeTrade(player, D.getCursorMenu(player).Y, 1);
                            }
                        }

                        // Menu 12 is a two-column, three-row grid keyed by the menu cursor (X,Y).
                        // The cells are (0,0) tower, (1,0) saw mill, (0,1) mill, (1,1) carrier,
                        // (0,2) terraform and (1,2) remove. They act on the map case under the
                        // player's cursor.
                        if (D.getGameMenu(player) == 12)
                        {
                            if (checkNewPress(player, "A"))
                            {

                                Point c = D.getCase(D.getCursor(player));
                                int camp = D.getMap().getCamp(c);

                                // A camp of -1 blocks every action. Otherwise the menu closes
                                // after A whichever cell was chosen, even when the build call
                                // changes nothing.
                                if (camp != -1)
                                {
                                    if (D.getCursorMenu(player).X == 0 && D.getCursorMenu(player).Y == 0)
                                    {
                                        D.buildTower(player, c);
                                    }
                                    if (D.getCursorMenu(player).X == 1 && D.getCursorMenu(player).Y == 0)
                                    {
                                        D.buildSawMill(player, c);
                                    }
                                    if (D.getCursorMenu(player).X == 0 && D.getCursorMenu(player).Y == 1)
                                    {
                                        D.buildMill(player, c);
                                    }
                                    if (D.getCursorMenu(player).X == 1 && D.getCursorMenu(player).Y == 1)
                                    {
                                        D.buildCarrier(player, c);
                                    }
                                    if (D.getCursorMenu(player).X == 0 && D.getCursorMenu(player).Y == 2)
                                    {
                                        D.terraform(player, c);
                                    }

                                    // Removal also requires the case's camp to be this player.
                                    // After removing the building, it resets the case's decoration
                                    // to 0.
                                    if (D.getCursorMenu(player).X == 1 && D.getCursorMenu(player).Y == 2 && player == camp)
                                    {
                                        D.removeBuilding(player, c);
                                        D.getMap().setDeco(c, 0);
                                    }

                                    D.setGameMenu(player, -1);
                                }
                            }
                        }
                        else if (D.getGameMenu(player) == 13)
                        {
                            // Menus 13 and 14 behave the same way: B removes every playing player
                            // through G.deletePlayer and then calls D.endGame.
                            if (checkNewPress(player, "B"))
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    if (D.isPlaying(i))
                                    {
                                        G.deletePlayer(i);
                                    }
                                }

                                D.endGame();
                            }
                        }
                        else if (D.getGameMenu(player) == 14)
                        {
                            if (checkNewPress(player, "B"))
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    if (D.isPlaying(i))
                                    {
                                        G.deletePlayer(i);
                                    }
                                }

                                D.endGame();
                            }
                        }

                        // Generic close with B for every open menu except 13 and 14, whose B is
                        // consumed above.
                        if (checkNewPress(player, "B") && D.getGameMenu(player) != 13 && D.getGameMenu(player) != 14)
                        {
                            D.setGameMenu(player, -1);
                        }
                    }
                }
                else
                {
                    // While a dialogue is showing, B moves dialogue 0 on to 1 and ends any other
                    // dialogue by setting -1.
                    if (checkNewPress(player, "B"))
                    {
                        if (D.dialogue == 0)
                        {
                            D.setDialogue(1);
                        }
                        else
                        {
                            D.setDialogue(-1);
                        }
                    }
                }
            }

            // Pause screen: A resumes, and Back removes this player through G.deletePlayer if they
            // are playing.
            if (G.pause)
            {
                if (checkNewPress(player, "A"))
                {
                    G.pause = false;
                }

                if (checkNewPress(player, "back"))
                {
                    if (D.isPlaying(player))
                    {
                        G.deletePlayer(player);
                    }
                }
            }
        }

        /// <summary>
        /// Handles menu input, driven by the page of the Menu from G.getMenu. Before the game is
        /// marked started, only A counts, and only once G.secondes reaches 6. After that,
        /// edge-triggered directions move the menu cursor on every page, the page-specific block
        /// runs, and a shared B handler finishes.
        /// </summary>
        internal void checkMenuPress(int player)
        {
            Menu M = G.getMenu();

            if (!G.isStarted())
            {
                // Starting also picks and plays a random song.
                if (checkNewPress(player, "A") && G.secondes >= 6)
                {
                    G.setStarted(true);
                    D.getSoundManager().chooseMusic();
                }
            }
            else
            {
                if (checkNewPress(player, "Down")) { M.moveCurseurY(1); }
                if (checkNewPress(player, "Up")) { M.moveCurseurY(-1); }
                if (checkNewPress(player, "Right")) { M.moveCurseurX(1); }
                if (checkNewPress(player, "Left")) { M.moveCurseurX(-1); }


                // Page 0 is a two-column, three-row grid. Column 0 opens page 1, opens page 3 or
                // exits; column 1 opens pages 4, 5 and 6. Back also exits, and in trial mode Y
                // launches the market.
                if (M.getPage() == 0)
                {
                    if (G.trial)
                    {
                        if (checkNewPress(player, "Y"))
                        {
                            G.launchMarket(player);
                        }
                    }

                    if (checkNewPress(player, "A"))
                    {
                        if (M.getCurseur().X == 0)
                        {
                            if (M.getCurseur().Y == 0)
                            {
                                M.setPage(1);
                            }

                            if (M.getCurseur().Y == 1)
                            {
                                M.setPage(3);
                            }

                            if (M.getCurseur().Y == 2)
                            {
                                G.Exit();
                            }
                        }

                        if (M.getCurseur().X == 1)
                        {
                            if (M.getCurseur().Y == 0)
                            {
                                M.setPage(4);
                            }

                            if (M.getCurseur().Y == 1)
                            {
                                M.setPage(5);
                            }

                            if (M.getCurseur().Y == 2)
                            {
                                M.setPage(6);
                            }
                        }
                    }

                    if (checkNewPress(player, "back"))
                    {
                        G.Exit();
                    }
                }
                else if (M.getPage() == 1)
                {
                    // Pages 1 and 6 step through their buttons. A advances the cursor one column
                    // until the last column (getButtonNb().X - 1), then returns to page 0. Example
                    // with 3 buttons: A at X 0 or 1 advances, and A at X 2 goes back.
                    if (checkNewPress(player, "A"))
                    {
                        if (M.getCurseur().X < M.getButtonNb().X -1)
                        {
                            M.moveCurseurX(1);
                        }
                        else
                        {
                            M.setPage(0);
                        }
                    }
                }
                else if (M.getPage() == 2)
                {
                    // Page 2: Start lets a non-playing pad join and adds one to G.playerNb. Start
                    // from a playing pad begins the game.
                    if (checkNewPress(player, "start"))
                    {
                        // The setPlaying call in this branch always sets true, since the branch
                        // requires the pad not to be playing.
                        if (!D.isPlaying(player))
                        {
                            G.playerNb += 1;
                            D.setPlaying(player, !D.isPlaying(player));
                        }
                        else
                        {
                            // Before starting, every playing city with zero towers is dropped and
                            // playerNb is decremented. The cities are then initialised and the
                            // menu and pause flags cleared. The loop bound is the city count, not
                            // the four pads.
                            for (int i = 0; i < D.getCity().getCityNb(); i++)
                            {
                                if (D.isPlaying(i))
                                {
                                    if (D.getCity().getTowerNb(i) == 0)
                                    {
                                        G.playerNb--;
                                        D.setPlaying(i, !D.isPlaying(i));
                                    }
                                }
                            }

                            D.getCity().init();
                            G.pause = false;
                            G.inMenu = false;
                        }
                    }

                    // Back drops only a playing pad, which keeps playerNb in step with the playing
                    // flags.
                    if (checkNewPress(player, "back"))
                    {
                        if (D.isPlaying(player))
                        {
                            G.playerNb--;
                            D.setPlaying(player, !D.isPlaying(player));
                        }
                    }

                    // A on a playing pad edits the row under the menu cursor: column 1 changes the
                    // team and column 0 the AI level.
                    if (checkNewPress(player, "A"))
                    {
                        if (D.isPlaying(player))
                        {
                            if (M.getCurseur().X == 1)
                            {
                                D.changeTeam(M.getCurseur().Y);
                            }

                            if (M.getCurseur().X == 0)
                            {
                                D.changeLevelIA(M.getCurseur().Y);
                            }
                        }
                    }
                }
                else if (M.getPage() == 3)
                {
                    // Page 3: on row 2, A loads map 2 and opens page 7 with this pad playing. On
                    // any other row, A opens page 2 with this pad playing, and on row 1 X also
                    // loads map 1. Both A paths add one to playerNb.
                    if (M.getCurseur().Y == 1)
                    {
                        if (checkNewPress(player, "X"))
                        {
                            D.loadMap(1);
                        }
                    }

                    if (M.getCurseur().Y == 2)
                    {
                        if (checkNewPress(player, "A"))
                        {
                            D.loadMap(2);
                            M.setPage(7);

                            D.setPlaying(player, true);

                            G.playerNb += 1;
                        }
                    }
                    else
                    {
                        if (checkNewPress(player, "A"))
                        {
                            M.setPage(2);

                            D.setPlaying(player, true);

                            G.playerNb += 1;
                        }
                    }
                }
                else if (M.getPage() == 4)
                {
                    // Page 4 options: row 0 toggles music and starts or stops playback to match
                    // the new setting, and row 1 toggles sound. B saves here, then returns to page
                    // 0 through the shared B handler below.
                    if (checkNewPress(player, "A"))
                    {
                        if (M.getCurseur().Y == 0)
                        {
                            G.getSaveManager().inverseMusic();

                            if (G.getSaveManager().getMusic())
                            {
                                D.getSoundManager().chooseMusic();
                            }
                            else
                            {
                                D.getSoundManager().stopMusic();
                            }

                        }

                        if (M.getCurseur().Y == 1)
                        {
                            G.getSaveManager().inverseSound();
                        }
                    }

                    if (checkNewPress(player, "B"))
                    {
                        G.getSaveManager().sauver();
                    }
                }
                else if (M.getPage() == 5)
                {

                }
                else if (M.getPage() == 6)
                {
                    if (checkNewPress(player, "A"))
                    {
                        if (M.getCurseur().X < M.getButtonNb().X-1)
                        {
                            M.moveCurseurX(1);
                        }
                        else
                        {
                            M.setPage(0);
                        }
                    }
                }
                else if (M.getPage() == 7)
                {

                    // Page 7 edits the map. Held directions move this player's cursor. While held,
                    // RB, LB, RT and LT paint water, clear, forest and carrier onto the case under
                    // the cursor on every poll. A places the HQ there, and Start goes to page 2.
                    if (checkPress(player, "Up"))
                    {
                        D.moveCursor(player, new Point(0, -1));
                    }
                    if (checkPress(player, "Left"))
                    {
                        D.moveCursor(player, new Point(-1, 0));
                    }
                    if (checkPress(player, "Right"))
                    {
                        D.moveCursor(player, new Point(1, 0));
                    }
                    if (checkPress(player, "Down"))
                    {
                        D.moveCursor(player, new Point(0, 1));
                    }

                    // The case is taken from the cursor after this poll's movement, before the
                    // bumper and trigger checks use it.
                    Point mousePos = D.getCase(D.getCursor(player));
                    if (checkPress(player, "RB"))
                    {
                        D.getMap().setWater(mousePos);
                    }

                    if (checkPress(player, "LB"))
                    {
                        D.getMap().setClean(mousePos);
                    }

                    if (checkPress(player, "RT"))
                    {
                        D.getMap().setForest(mousePos);
                    }

                    if (checkPress(player, "LT"))
                    {
                        D.getMap().setCarrier(mousePos);
                    }

                    if (checkNewPress(player, "A"))
                    {
                        D.setHQ(mousePos);
                    }

                    if (checkNewPress(player, "start"))
                    {
                        M.setPage(2);
                    }
                }

                // Shared B handler. From any page except 0 and 2, it returns to page 0, first
                // removing this player when leaving page 7. From page 2, it goes to page 7, clears
                // every pad's playing flag, marks only this pad as playing and sets playerNb to 1.
                if (checkNewPress(player, "B"))
                {
                    if (M.getPage() != 0 && M.getPage() != 2 )
                    {
                        if(M.getPage() == 7)
                        {
                            G.deletePlayer(player);
                        }

                        M.setPage(0);
                    }
                    else if (M.getPage() == 2)
                    {  
                        M.setPage(7);
                    
                        for(int i = 0; i < 4; i ++)
                        {
                           D.setPlaying( i, false );
                        }

                        D.setPlaying(player, true);

                        G.playerNb = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Buy prompt: A launches the market for this pad and sends an open menu back to page 0. It
        /// then clears G.buying so the next poll routes input normally again. B exits the game.
        /// </summary>
        private void checkBuyPress(int player)
        {
            if (checkNewPress(player, "A"))
            {
                G.launchMarket(player);
                if (G.inMenu)
                {
                    G.getMenu().setPage(0);
                }
                G.buying = false;
            }

            if (checkNewPress(player, "B"))
            {
                G.Exit();
            }
        }

    }

}
