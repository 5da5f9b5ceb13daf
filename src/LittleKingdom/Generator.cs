/*
 * Builds a random island terrain in private grids and copies it into the shared Map at the end of
 * generate. The steps run in a fixed order, and later steps depend on earlier ones: land
 * everywhere, sea on the border with a ragged coast, three lakes each with up to ten rivers, fifty
 * random land/water flips, two kinds of decoration, and finally removal of decoration from water.
 * Ground 4 is water and 0 is plain land. Neighbours come from Map.getVoisin, whose results the
 * recursive walks treat as missing when X is -1.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using DataType;
namespace LittleKingdom
{
    class Generator
    {
        Game1 G;
        Data D;

        /// <summary>
        /// The Map reference is captured once here, so D must already hold its map when the
        /// generator is built.
        /// </summary>
        Map map;
        Random R;

        int[,] ground;
        int[,] deco;
        int[,] walkable;
        int[,] blocked;

        public Generator(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            map = D.getMap();
            R = new Random();
        }

        internal void generate()
        {
            ground = new int[G.mapSize.X, G.mapSize.Y];
            deco = new int[G.mapSize.X, G.mapSize.Y];
            walkable = new int[G.mapSize.X, G.mapSize.Y];
            blocked = new int[G.mapSize.X, G.mapSize.Y];

            //water around island
            generateEmpty();
            generateSea();
            generateLake();
            inverseGround();
            // On a 21-wide map, max is 10: ten single tiles of decoration 3, then ten radius-1
            // patches of decoration 2. generateArea fills only empty deco cells, so the second
            // kind never covers the first.
            generateDeco(3, G.mapSize.X/2, 0);
            generateDeco(2, G.mapSize.X/2, 1);
            // Runs after all ground changes, so no decoration stays on a water tile.
            deleteDeco();

            //Affectation
            setGround();

        }

        private void deleteDeco()
        {
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    if (ground[i, j] == 4)
                    {
                        deco[i, j] = 0;
                    }
                }
            }
        }

        private void inverseGround()
        {
            Point pos;
            // Picks 50 interior tiles and flips land to water or anything else to land; a tile
            // picked twice returns to its first state.
            for (int i = 0; i < 50; i++)
            {
                pos.X = R.Next(G.mapSize.X - 2) + 1;
                pos.Y = R.Next(G.mapSize.Y - 2) + 1;
                if (ground[pos.X, pos.Y] == 0)
                {
                    ground[pos.X, pos.Y] = 4;
                }
                else
                {
                    ground[pos.X, pos.Y] = 0;
                }
            }
        }

        private void generateEmpty()
        {
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    ground[i, j] = 0;
                }
            }
        }

        //LAC//
        private void generateLake()
        {
            int max = 3;
            int i = 0;
            Point pos;
            while(i < max){
                // Lake centres fall in 5..mapSize-6 (5..15 on a 21 map). A centre that is not land
                // is drawn again, and only accepted lakes count toward max.
                pos.X = R.Next(G.mapSize.X - 10) + 5;
                pos.Y = R.Next(G.mapSize.Y - 10) + 5;
                if (ground[pos.X, pos.Y] == 0)
                {
                    //lac
                    generateArea(pos, 4, -1, 2);

                    //rivier
                    for (int j = 0; j < 10; j++)
                    {
                        // Each river is a fresh random walk from the centre; the direction is
                        // drawn anew at every step.
                        generateRiver(pos, j, 15);
                    }
                    i++;
                }
            }
        }

        private bool generateRiver(Point pos, int dir, int dist)
        {
            // Walks randomly for at most 15 steps and keeps a path only if it reaches water with
            // fewer than 5 steps left, so on step 11 to 14. The path's tiles become water as the
            // recursion unwinds. Example: reaching water at dist 3 turns the 12 tiles visited
            // before it into water. A walk that runs out of steps or leaves the map changes
            // nothing.
            bool ok = false;
            if (dist > 0)
            {
                if (ground[pos.X, pos.Y] == 1)
                {
                    return true;
                }
                if (dist < 5 && ground[pos.X, pos.Y] == 4)
                {
                    return true;
                }
                Point pos2 = map.getVoisin(pos, R.Next(D.dirNb));
                if (pos2.X != -1)
                {
                    ok = generateRiver(pos2, dir, dist - 1);
                    if (ok)
                    {
                        ground[pos.X, pos.Y] = 4;
                    }
                    return ok;
                }
            }
            return false;
        }

        private void generateDeco(int type, int max, int dist)
        {
            int i = 0;
            Point pos;
            while (i < max)
            {
                pos.X = R.Next(G.mapSize.X);
                pos.Y = R.Next(G.mapSize.Y);
                if (deco[pos.X, pos.Y] == 0)
                {
                    generateArea(pos, -1, type, dist);
                    i++;
                }
            }
        }

        //GENERATION//
        private void generateSea()
        {
            //water all around
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    if (i == 0 || j == 0 || i == G.mapSize.X - 1 || j == G.mapSize.Y - 1)
                    {
                        ground[i, j] = 4;
                    }
                }
            }
            //wall water
            for (int nb = 1; nb < 3; nb++)
            {
                // Rings 1 and 2 from the edge each get two addProba passes (nb = 1 and 2), ring 1
                // before ring 2, so water can creep inward from the border. The same index i runs
                // along both axes.
                for (int dist = 1; dist < 3; dist++)
                {
                    //right/left wall
                    for (int i = nb; i < G.mapSize.X - 1; i++)
                    {
                        addProba(new Point(dist, i), 4, -1);
                        addProba(new Point(G.mapSize.X - dist-1, i), 4, -1);
                        addProba(new Point( i, dist), 4, -1);
                        addProba(new Point( i, G.mapSize.Y - dist-1), 4, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the neighbours that match the requested ground and/or deco, then converts the
        /// tile when that count beats a draw in 1..dirNb. A tile needs at least two matches; with
        /// three, draws of 1 or 2 succeed.
        /// </summary>
        private bool addProba(Point pos, int ground, int deco)
        {
            int nb = 0;
            for (int i = 0; i < D.dirNb; i++)
            {
                Point pos2 = map.getVoisin(pos, i);
                if (ground != -1)
                {
                    if (this.ground[pos2.X, pos2.Y] == ground)
                    {
                        nb++;
                    }
                }
                if (deco != -1)
                {
                    if (this.deco[pos2.X, pos2.Y] == deco)
                    {
                        nb++;
                    }
                }
            }
            int proba = R.Next(D.dirNb) + 1;
            if (nb > proba)
            {
                if (ground != -1)
                {
                    this.ground[pos.X, pos.Y] = ground;
                }
                if (deco != -1)
                {
                    this.deco[pos.X, pos.Y] = deco;
                }
                return true;
            }
            return false;
        }

        private void setGround()
        {
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    Point pos = new Point(i, j);
                    // Copies every cell into the Map, so this has to run last.
                    map.setGround(pos, ground[i, j]);
                    map.setDeco(pos, deco[i, j]);
                }
            }
        }

        /// <summary>
        /// Recursive fill of every tile within dist steps. Cells that are already non-zero are left
        /// alone, and -1 skips that layer. Tiles are reached through many paths, so the number of
        /// calls grows as dirNb to the power dist; dist stays at 2 or less here.
        /// </summary>
        private void generateArea(Point pos, int ground, int deco, int dist)
        {
            if (dist >= 0)
            {
                if (ground != -1)
                {
                    if (this.ground[pos.X, pos.Y] == 0)
                    {
                        this.ground[pos.X, pos.Y] = ground;
                    }
                }
                if (deco != -1)
                {
                    if (this.deco[pos.X, pos.Y] == 0)
                    {
                        this.deco[pos.X, pos.Y] = deco;
                    }
                }
                for (int dir = 0; dir < D.dirNb; dir++)
                {
                    Point pos2 = map.getVoisin(pos, dir);
                    if (pos2.X != -1)
                    {
                        generateArea(pos2, ground, deco, dist - 1);
                    }
                }
            }
        }
    }
}
