/*
 * Drives the computer-controlled cities. launchPlayerIA() walks every city; each one not played by
 * a pad and with a nonzero AI level makes one action attempt on a random tile. Levels above 1 also
 * set trade amounts from their resource totals, while level 0 leaves a city idle. The class keeps
 * no state of its own between calls.
 */
using System;
using Microsoft.Xna.Framework;

namespace LittleKingdom
{
    class IA
    {
        Game1 G;
        Data D;

        public IA(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
        }

        public void reset()
        {

        }

        /// <summary>
        /// The loop bound is the city count from D.getCity(). D.isPlaying(i) being false is what
        /// makes city i computer-controlled.
        /// </summary>
        public void launchPlayerIA()
        {
            for (int i = 0; i < D.getCity().getCityNb(); i++)
            {
                if (!D.isPlaying(i))
                {
                    if (D.getLevelIA(i) != 0)
                    {
                        launchPlayerIA(i);

                        if (D.getLevelIA(i) > 1)
                        {
                            launchTrade(i);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Sets the trade amount for resource indices 0 and 1 from the stock: above 10000 trades
        /// 1000, above 4000 trades 100, above 1000 trades 10, otherwise 0. Example: 5000 gives 100,
        /// and exactly 4000 gives 10.
        /// </summary>
        private void launchTrade(int city)
        {
            for (int i = 0; i < 2; i ++ )
            {
                int ressource = D.getCity().getRessources(city, i);

                if (ressource > 10000)
                {
                    D.getCity().setTrade(city, i, 1000);
                }
                else if (ressource > 4000)
                {
                    D.getCity().setTrade(city, i, 100);
                }
                else if (ressource > 1000)
                {
                    D.getCity().setTrade(city, i, 10);
                }
                else
                {
                    D.getCity().setTrade(city, i, 0);
                }
            }

        }

        /// <summary>
        /// Makes one random decision per call and acts only on a tile this player owns (getCamp ==
        /// player). With a small territory, most calls therefore do nothing. Several build calls
        /// can target the same tile in one call, and their results are not checked here.
        /// </summary>
        private void launchPlayerIA(int player)
        {

            Random r = D.getRandom();

            // r.Next(n - 2) + 1 yields 1 to n - 2, so border tiles are never chosen. With
            // mapSize.X 20, the column is 1 to 18.
            Point pos = new Point(r.Next(G.mapSize.X - 2) + 1, r.Next(G.mapSize.Y - 2) + 1);

            // deco is read before any building below, so the later checks on deco see the tile as
            // it was at the start of the call.
            int deco = D.getMap().getDeco(pos);

            if (D.getMap().getCamp(pos) == player)
            {
                if (D.getMap().getPath(pos) != 0)
                {
                    // Levels above 1 first try a saw mill or carrier where more than 3 matching
                    // resources are near.
                    if (D.getLevelIA(player) > 1)
                    {
                        if (D.getMap().getCamp(pos) == player && D.getMap().getNbNearRessource(pos, 2) > 3)
                        {
                            D.buildSawMill(player, pos);
                        }

                        if (D.getMap().getCamp(pos) == player && D.getMap().getNbNearRessource(pos, 3) > 3)
                        {
                            D.buildCarrier(player, pos);
                        }
                    }
                }
                // Tiles with decoration 2 or 3 skip this whole block.
                if (D.getMap().getDeco(pos) != 2 && D.getMap().getDeco(pos) != 3)
                {
                    if (D.getMap().getPath(pos) == 0)
                    {
                        D.buildTower(player, pos);
                    }

                    if (D.getMap().getDeco(pos) == 8 || D.getMap().getDeco(pos) == 9)
                    {
                        D.buildTower(player, pos);
                    }

                    if (D.getMap().getGround(pos) == 4)
                    {
                        D.terraform(player, pos);
                    }

                    if (D.getMap().getPath(pos) != 0)
                    {
                        if (D.getMap().getCamp(pos) == player && D.getMap().nearRessource(pos, 2))
                        {
                            D.buildSawMill(player, pos);
                        }

                        if (D.getMap().getCamp(pos) == player && D.getMap().nearRessource(pos, 3))
                        {
                            D.buildCarrier(player, pos);
                        }

                        if (D.getMap().getCamp(pos) == player)
                        {
                            D.buildMill(player, pos);
                        }
                    }
                    else if (deco == 11 || deco == 12 || deco == 13)
                    {
                        D.removeBuilding(player, pos);
                        D.getMap().setDeco(pos, 0);
                    }

                    // Removes a building with decoration 8, 9 or 10 once this player's influence
                    // and the path value pass rising thresholds: 10 and 2, 25 and 3, then 130 and
                    // 4.
                    if ((deco == 8 && D.getMap().getInfluence(pos, player) > 10 && D.getMap().getPath(pos) > 2) ||
                        (deco == 9 && D.getMap().getInfluence(pos, player) > 25 && D.getMap().getPath(pos) > 3) ||
                        (deco == 10 && D.getMap().getInfluence(pos, player) > 130 && D.getMap().getPath(pos) > 4))
                    {
                        D.removeBuilding(player, pos);
                        D.getMap().setDeco(pos, 0);
                    }
                }
            }
        }
    }
}
