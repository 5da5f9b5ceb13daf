/*
 * Keeps the state of a hexagonal tile map: a ground code and a decoration code for each cell, the
 * owning city of each cell, a distance field inside each city's territory, each city's influence
 * on each cell, and a table of up to six neighbours per cell. The constructor calls reset, which
 * sizes every array from G.mapSize and the city count in D and fills the neighbour table.
 * loadSavedMap then paints a level's terrain and registers its cities through D. Towers spread
 * influence by recursive walks over the neighbour table, updateCamp turns influence into ownership
 * and reports each gain or loss to D, and setDistance grows the distance field inward from each
 * territory's edges. update runs setDistance before updateCamp, while updateLow clears the
 * distance field so it can be rebuilt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LittleKingdom
{
    class Map
    {
        /// <summary>
        /// Only G.mapSize is read from G; every array is sized from it and every full-map loop runs
        /// over it.
        /// </summary>
        Game1 G;
        /// <summary>
        /// D supplies the number of directions (dirNb), the city manager whose getCityNb sizes the
        /// influence array, team lookup, pacts between cities, and building bookkeeping.
        /// </summary>
        Data D;
        //on crée les listes de données pour chaque case
        //le terrain peux être de l'herbe (0), de la terre (1), de l'eau (2)
        //les décors peuvent être des platanes (1), une forèt (2) ou une mine (3)
        //les influences entre joueur sont sur des tableaux à 3 dimensions
        //pas eux qu'on va savoir comment les différents camps sont influancés par les caserie
        //et donc connaitre la personen qui va pouvoir gérer les différentes cases
        System.Random R;
        /// <summary>
        /// Ground code per cell, indexed [x, y]. 0 is the value setClean writes, and 4 is the value
        /// used for the map outline and by setWater; nearRessource and getNbNearRessource ignore
        /// neighbours on ground 4.
        /// </summary>
        private int[,] ground;
        /// <summary>
        /// Decoration code per cell. Values below 4 can be changed by setWater, setForest,
        /// setCarrier and setClean, while buildTower writes 8 plus the upgrade level, which those
        /// setters leave in place.
        /// </summary>
        private int[,] deco;
        /// <summary>
        /// Index of the owning city, or -1 for an unowned cell; after init only setCamp writes it.
        /// </summary>
        private int[,] camp;
        /// <summary>
        /// Distance field: -1 for cells outside any territory or not yet reached, 0 on a
        /// territory's edge cells, and n + 1 for a same-owner cell next to a cell at n.
        /// </summary>
        private int[,] path;
        /// <summary>
        /// influence[x, y, c] holds city c's summed tower weight on the cell; getNewOwner compares
        /// these values across cities.
        /// </summary>
        private int[,,] influence;
        /// <summary>
        /// voisin[x, y, k] is the neighbour in direction k, or (-1, -1) when that direction leaves
        /// the map. Callers test only X against -1, which is enough because a missing neighbour
        /// stores -1 in both coordinates.
        /// </summary>
        private Point[,,] voisin;
        /// <summary>
        /// Constructeur du monde
        /// </summary>
        /// <param name="G"></param>
        public Map(Game1 G,Data D)
        {
            this.G = G;
            this.D = D;
            //on ajoute l'aléatoire à la structure par défault
            R = new Random();

            //Le generateur de carte est appellé au chargement du jeu
            reset();
           
        }
        /// <summary>
        /// Fonction d'initialisation des informations de la carte
        /// </summary>
        internal void reset()
        {
            //au début on initialise tout les tableaux
            ground = new int[G.mapSize.X, G.mapSize.Y];
            // The new ground array is all zeros and init never writes ground, so every cell starts
            // at ground 0 until loadSavedMap paints it.
            deco = new int[G.mapSize.X, G.mapSize.Y];
            camp = new int[G.mapSize.X, G.mapSize.Y];
            // path also starts at 0 here, not -1; only resetDistance, reached through updateLow,
            // writes the -1 unreached marker.
            path = new int[G.mapSize.X, G.mapSize.Y];
            // The third dimension is the city count at the moment reset runs, so any city index
            // used later with the influence array must stay below that count.
            influence = new int[G.mapSize.X, G.mapSize.Y, D.getCity().getCityNb()];
            voisin = new Point[G.mapSize.X, G.mapSize.Y, D.dirNb];
            // init fills the arrays just created, so it must run after them.
            init();
        }
        /// <summary>
        /// on réinitialise le champ de distance de chaque case
        /// </summary>
        private void resetDistance()
        {
            // Clearing to -1 matters because setDistance only lowers a same-territory value or
            // forces a cell to 0 or -1. Without it, a cell that has moved away from an edge would
            // keep its old, smaller distance.
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    path[i, j] = -1;
                }
            }
        }


        /// <summary>
        /// on initialise les infos de chaque case
        /// </summary>
        private void init()
        {
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    for (int d = 0; d < D.getCity().getCityNb(); d++)
                    {
                        influence[i, j, d] = 0;
                    }
                    deco[i, j] = 0;
                    camp[i, j] = -1;
                    // Slots 0 to 5 are written before the loop, so D.dirNb must be at least 6; the
                    // loop below then rewrites every slot up to D.dirNb.
                    voisin[i, j, 0] = new Point(-1, -1);
                    voisin[i, j, 1] = new Point(-1, -1);
                    voisin[i, j, 2] = new Point(-1, -1);
                    voisin[i, j, 3] = new Point(-1, -1);
                    voisin[i, j, 4] = new Point(-1, -1);
                    voisin[i, j, 5] = new Point(-1, -1);

                    // Rows are offset by parity: an even row's diagonal neighbours lie at columns
                    // i and i+1, and an odd row's lie at i-1 and i. Directions 0 and 1 point to
                    // row j-1, 2 and 3 stay on row j, 4 and 5 point to row j+1, with the lower
                    // column first in each pair.
                    for (int k = 0; k < D.dirNb; k++)
                    {
                        voisin[i, j, k] = new Point(-1, -1);
                        if (k == 0 && j > 0)
                        {
                            // Example: cell (3, 4) on an even row gets (3, 3) for direction 0 and
                            // (4, 3) for direction 1, while cell (3, 5) on an odd row gets (2, 4)
                            // and (3, 4).
                            if(j % 2 == 0)
                                voisin[i, j, k] = new Point(i, j - 1);
                            else if(j % 2 == 1 && i > 0)
                            {
                                // An odd row's left diagonal moves to column i-1, so cells in
                                // column 0 keep (-1, -1) here.
                                voisin[i, j, k] = new Point(i - 1, j - 1);
                            }
                        }
                        if(k == 1 && j > 0)
                        {
                            // An even row's right diagonal moves to column i+1, so cells in the
                            // last column have none.
                            if (j % 2 == 0 && i < G.mapSize.X - 1)
                            {
                                voisin[i, j, k] = new Point(i + 1, j - 1);
                            }
                            else if (j % 2 == 1)
                                voisin[i, j, k] = new Point(i, j - 1);
                        }
                        if (k == 2 && i > 0)
                        {
                            voisin[i, j, k] = new Point(i - 1, j);
                        }
                        if (k == 3 && i < G.mapSize.X - 1)
                        {
                            voisin[i, j, k] = new Point(i + 1, j);
                        }
                        if (k == 4 && j < G.mapSize.Y - 1)
                        {
                            if (j % 2 == 0)
                                voisin[i, j, k] = new Point(i, j + 1);
                            else if (j % 2 == 1 && i > 0)
                            {
                                voisin[i, j, k] = new Point(i - 1, j + 1);
                            }
                        }
                        if (k == 5 && j < G.mapSize.Y - 1)
                        {
                            if (j % 2 == 0 && i < G.mapSize.X - 1)
                            {
                                voisin[i, j, k] = new Point(i + 1, j + 1);
                            }
                            else if (j % 2 == 1)
                                voisin[i, j, k] = new Point(i, j + 1);
                        }
                            
                    }
                         
                }
            }
        }
        /// <summary>
        /// setDistance runs first, so it reads the ownership left by the previous updateCamp; the
        /// distance field sees the new owners only on the next call.
        /// </summary>
        internal void update()
        {
            setDistance();
            updateCamp();
        }

        /// <summary>
        /// Only clears the distance field; the next update calls rebuild it from the territory
        /// edges.
        /// </summary>
        internal void updateLow()
        {
            resetDistance();
        }

        /// <summary>
        /// Fonction pour récupèrer le valeur du champ de distance à une pos donnée
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        internal int getPath(Point pos)
        {
            // No bounds check; pos must lie inside the map, as with each single-cell getter and
            // setter in this class.
            return path[pos.X, pos.Y];
        }
        /// <summary>
        /// Fonction pour récuperer les informations du ground en fonction des coordonnées
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        internal int getGround(Point pos)
        {
            return ground[pos.X, pos.Y];
        }

        internal Point getVoisin(Point pos, int dir)
        {
            // Returns (-1, -1) for a direction that leaves the map; dir must be below D.dirNb.
            return voisin[pos.X, pos.Y, dir];
        }




        internal int getDeco(Point pos)
        {
            return deco[pos.X, pos.Y];
        }
        /// <summary>
        /// Returns the array itself, not a copy, so a caller's writes change the map directly;
        /// getDeco() below behaves the same way.
        /// </summary>
        internal int[,] getGround()
        {
            return ground;
        }
        internal int[,] getDeco()
        {
            return deco;
        }

        /// <summary>
        /// focntion pour récuperer le camp d'appartenance d'une case après avoir passé ses coordonnées
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        internal int getCamp(Point pos)
        {
            return camp[pos.X, pos.Y];
        }
        /// <summary>
        /// Fonction pour récuperer l'influences d'un camp sur une par rapport à ses coordonnées
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        internal int getInfluence(Point pos, int player)
        {
            // player indexes the third dimension, so it must be below the city count used at
            // reset.
            return influence[pos.X, pos.Y, player];
        }

        /// <summary>
        /// on vérifie si le point est dans la carte
        /// </summary>
        /// <param name="posX"></param>
        /// <returns></returns>
        internal bool inBorder(Point pos)
        {
            // Example on a 21 by 21 map: (20, 0) is inside, while (21, 0) and (-1, 5) are not.
            return !(pos.X < 0 || pos.Y < 0 || pos.X > G.mapSize.X - 1 || pos.Y > G.mapSize.Y - 1);
        }
        /// <summary>
        /// on vérifie si il y a de la place dans un rayon pour construire une ville
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="val"></param>
        /// <param name="dist"></param>
        /// <returns></returns>
        public bool freeForCity(Point pos, int val, int dist)
        {
            // Returns true when every cell within dist steps, pos included, is unowned (-1) or
            // owned by val. The recursion follows every path, so a cell is checked once per route
            // that reaches it and the work grows about sixfold per step of dist. The && stops
            // further recursion once b turns false.
            bool b = true;
            if(dist > 0)
            {
                if(camp[pos.X, pos.Y] == val || camp[pos.X ,pos.Y] == -1)
                {
                    for (int i = 0; i < D.dirNb; i++)
                    {
                        Point p = getVoisin(pos, i);
                        // Neighbours outside the map are skipped, so the side of the radius that
                        // lies beyond the border never blocks a city.
                        if(p.X != -1)
                        {
                            b = b && freeForCity(p, val, dist - 1);
                        }
                    }
                    return b;
                }
                // A cell owned by another city anywhere on the walk makes the whole check fail.
                return false;
            }
            // At dist 0 or below, only pos itself is tested. Example: dist 1 on an inner cell
            // tests pos and then each of its six neighbours at dist 0.
            if (camp[pos.X, pos.Y] == val || camp[pos.X, pos.Y] == -1)
            {
                return true;
            }
            return false;
                     
        }

        /// <summary>
        /// met une valeur dans le champ de distance à la pos indiquée
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="val"></param>
        private void setPath(Point pos, int val)
        {
            path[pos.X, pos.Y] = val;
        }
        /// <summary>
        /// changer le ground à la valeur défini
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="val"></param>
        internal void setGround(Point pos, int val)
        {
            ground[pos.X, pos.Y] = val;
        }
        /// <summary>
        /// changer le decor à la valeur défini
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="d"></param>
        internal void setDeco(Point pos, int d)
        {
            deco[pos.X, pos.Y] = d;
        }
        /// <summary>
        /// passer la case en eau
        /// </summary>
        /// <param name="pos"></param>
        internal void setWater(Point pos)
        {
            // Acts only while deco is below 4, so a cell carrying a code of 4 or more, such as
            // buildTower's 8-plus codes, keeps both its ground and its deco.
            if (deco[pos.X, pos.Y] < 4)
            {
                ground[pos.X, pos.Y] = 4;
                deco[pos.X, pos.Y] = 0;
            }
        }
        /// <summary>
        /// changer le decor en foret à la position voulu
        /// </summary>
        /// <param name="pos"></param>
        internal void setForest(Point pos)
        {
            // Also requires ground 0, so deco 2 is never placed on ground 4 or any other nonzero
            // ground.
            if (deco[pos.X, pos.Y] < 4 && ground[pos.X, pos.Y] == 0)
            {
                deco[pos.X, pos.Y] = 2;
            }
        }
        /// <summary>
        /// changer le decor en carrier à l'endroit voulu
        /// </summary>
        /// <param name="pos"></param>
        internal void setCarrier(Point pos)
        {
            // Same guards as setForest, writing deco 3 instead.
            if (deco[pos.X, pos.Y] < 4 && ground[pos.X, pos.Y] == 0)
            {
                deco[pos.X, pos.Y] = 3;
            }
        }
        /// <summary>
        /// désactiver le ground et le decor de la case en paramètres
        /// </summary>
        internal void setClean(Point pos)
        {
            // Same deco guard as setWater; ground and deco both return to 0.
            if (deco[pos.X, pos.Y] < 4)
            {
                ground[pos.X, pos.Y] = 0;
                deco[pos.X, pos.Y] = 0;
            }
        }
        /// <summary>
        /// Fonction de répartition d'influence selon la caserie qui l'envoie
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="val"></param>
        /// <param name="dist"></param>
        /// <param name="dec"></param>
        public void setInfluence(Point pos, int val, int dist, int dec)
        {
            // Adds dec once for each walk of at most dist steps, not once per cell, because cells
            // reached by several routes, including back through the start, are visited again.
            // Example on an inner cell with dist 2 and dec 1: the start gets 1 plus 1 returning
            // from each of its 6 neighbours, so 7. Each adjacent cell gets 1 directly plus 1
            // through each of the two neighbours it shares with the start, so 3. Cells two steps
            // away get 1 or 2. A negative dist adds nothing.
            if(dist >= 0)
            {
                influence[pos.X, pos.Y, val] += dec;
                for (int i = 0; i < D.dirNb; i++)
                {
                    Point p = getVoisin(pos, i);
                    if (p.X != -1)
                    {
                        setInfluence(p, val, dist - 1, dec);
                    }
                }
            }
        }
        /// <summary>
        /// Fonction pour créer le "champ de distance" ce qui va permettre de créer
        /// des trajets vers les endroits voulus en connectant les cases les unes
        /// aux autres.
        /// </summary>
        private void setDistance()
        {
            // One sweep in x-then-y order over each owned cell and each existing neighbour. The
            // sweep reads values it has already written, so a distance can travel several cells
            // along the scan order in one call but only one cell against it; repeated update calls
            // are needed to settle the field.
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    Point p = new Point(i, j);
                    //pour connaitre le voisin si il existe je teste chanque point cardinal
                    for (int k = 0; k < D.dirNb; k++)
                    {
                        Point n = getVoisin(p, k);
                        //on récupère les valeurs du path et du camp
                        if (n.X != -1)
                        {
                            int c = getCamp(p);
                            if (c != -1)
                            {
                                int v = getCamp(n);
                                if (v == -1)
                                {
                                    // An unowned neighbour makes this cell an edge of its
                                    // territory.
                                    path[i, j] = 0;
                                }
                                // A neighbour owned by another city makes this cell an edge only
                                // while getPacte for the pair returns below 3. With a higher value
                                // that neighbour contributes nothing, since the same-owner test
                                // below also fails.
                                if (c != -1 && v != -1 && c != v && D.getCity().getPacte(c, v) < 3)
                                {
                                    path[i, j] = 0;
                                }
                                // The cell drops to n + 1 when n + 1 is below its value or it is
                                // still -1. Example: an edge cell at 0 gives a same-owner
                                // neighbour at -1 the value 1. A cell at 5 beside a neighbour at 2
                                // drops to 3, while a cell at 3 stays, since 2 is not below 3 - 1.
                                if (getPath(n) != -1 && (getPath(n) < getPath(p) - 1 || getPath(p) == -1) && c == v)
                                {
                                    setPath(p, getPath(n) + 1);
                                }
                            }
                            else
                            {
                                // Unowned cells go back to -1 on every sweep, whatever their
                                // neighbours hold.
                                path[i, j] = -1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ownership is decided cell by cell from influence alone. getNewOwner reads only the camp
        /// of the cell being decided, so cells changed earlier in the sweep do not affect later
        /// ones.
        /// </summary>
        public void updateCamp()
        {
            //pour chaque point du terrain on va récuperer le nouveau propriétaire de la case
            for (int i = 0; i < G.mapSize.X; i++)
            {
                for (int j = 0; j < G.mapSize.Y; j++)
                {
                    Point p = new Point(i, j);
                    Point n = getNewOwner(p);
                    // Y is 1 only for a single strict maximum. A tie (Y above 1) or no positive
                    // influence at all (Y is 0) leaves the cell unowned, so an owner that only
                    // draws with a rival loses the cell.
                    if(n.Y == 1)
                    {
                        setCamp(p, n.X);
                    }
                    else
                    {
                        setCamp(p, -1);
                    }
                }
            }
        }
        internal void buildTower(Point pos, int val,int upgrade)
        {
            // The radius is 2 plus upgrade. For an upgrade above 0, the walks of the previous
            // radius are removed again with dec -1, so after building level 0 and then level 1 the
            // net weight equals a radius-3 spread alone.
            deco[pos.X, pos.Y] = 0;
            setInfluence(pos, val, 2+upgrade, 1);
            if (upgrade != 0)
            {
                setInfluence(pos, val, 2 + (upgrade - 1), -1);
            }
            // The code 8 + upgrade, for example 9 after the first upgrade, is at least 8, which
            // keeps setWater, setForest, setCarrier and setClean from altering the tower cell.
            deco[pos.X, pos.Y] = 8+upgrade;
        }
        /// <summary>
        /// id du nouveau proprio
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Point getNewOwner(Point pos)
        {
            //on récupère le propriétaire actuel
            int actual = camp[pos.X, pos.Y];
            // n starts as (0, 0). X becomes the leading city, or -1 on a tie, and Y counts how
            // many cities share the highest positive influence found so far.
            Point n = new Point();
            int max = 0;
            //je compare toute les influences de chaque joueurs, si il est different et superieur à 0,
            //a l'influence du joueur actuel ou supérieur ou égale à celui du joueur actuel, et qu'il est en guerre ou qu' il n'y a
            //personne qui occupe la case, alors il prend la case.
            for (int i = 0; i < D.getCity().getCityNb(); i++)
            {
                // A city is considered when the cell is unowned, when the city is on a different
                // D.getTeam team from the owner, when the owner has no influence left here, or
                // when it is the owner itself. A teammate therefore cannot take a cell from an
                // owner who still holds influence on it.
                if(actual == -1 || D.getTeam(actual) != D.getTeam(i) || influence[pos.X,pos.Y,actual]==0 || i == actual)
                {
                    //si un joueur a plus d'influence que le choc max
                    if (influence[pos.X, pos.Y, i] > max)
                    {
                        // Example on an unowned cell where cities 0 to 2 have influence 3, 3 and
                        // 5: city 0 gives (0, 1), city 1 ties to (-1, 2), and city 2 beats 3 and
                        // gives (2, 1).
                        max = influence[pos.X, pos.Y, i];
                        n.X = i;
                        n.Y = 1;
                    }
                    //si jamais ils ont le même max on signal qu'il y a bataille
                    else if (max != 0 && max == influence[pos.X, pos.Y, i])
                    {
                        // max != 0 stops cities with zero influence from counting as a tie before
                        // anyone has a positive value.
                        n.X = -1;
                        n.Y++;
                    }
                }
                
            }
            return n;
        }
        internal void setCamp(Point pos, int camp)
        {
            // Keeps D in step with camp. A gain calls D.addBuilding and addGround for the new
            // owner, a loss calls D.removeBuilding and deleteGround for the old one, and a change
            // of owner does both; writing the same value does nothing. The new owner is stored
            // before addBuilding(pos) runs, and the old owner is passed to removeBuilding before
            // it is overwritten.
            int oldCamp = this.camp[pos.X, pos.Y];
            if(oldCamp != camp)
            {
                if(oldCamp == -1)
                {
                    this.camp[pos.X, pos.Y] = camp;
                    D.addBuilding(pos);
                    D.getCity().addGround(camp);
                }
                else if(camp == -1){
                    D.removeBuilding(oldCamp, pos);
                    D.getCity().deleteGround(oldCamp);
                    this.camp[pos.X, pos.Y] = camp;
                }
                else if(oldCamp != camp)
                {
                    D.removeBuilding(oldCamp, pos);
                    D.getCity().deleteGround(oldCamp);
                    this.camp[pos.X, pos.Y] = camp;
                    D.addBuilding(pos);
                    D.getCity().addGround(camp);
                }
            }
        }

        internal bool nearRessource(Point pos,int val)
        {
            // True when at least one existing neighbour has deco equal to val on a ground other
            // than 4; pos itself is not checked.
            bool b = false;
            for (int i = 0; i < D.dirNb; i++)
            {
                Point p = getVoisin(pos, i);
                if (p.X != -1 && deco[p.X,p.Y] == val && ground[p.X,p.Y] != 4)
                {
                    b = true;
                }
            }
            return b;
        }
        internal int getNbNearRessource(Point pos, int val)
        {
            // Same test as nearRessource, but it counts the matches, from 0 up to D.dirNb.
            // Example: three neighbours with deco val, one of them on ground 4, give 2.
            int b = 0;
            for (int i = 0; i < D.dirNb; i++)
            {
                Point p = getVoisin(pos, i);
                if (p.X != -1 && deco[p.X, p.Y] == val && ground[p.X, p.Y] != 4)
                {
                    b++;
                }
            }
            return b;
        }
        internal void loadSavedMap(int mapNum)
        {
            //on commence par les bords en montagne
            for (int i = 0; i < G.mapSize.X; i++)
            {
                // The outline uses the fixed indices 0 and 20 on both axes while the loop runs to
                // mapSize.X, so it expects a 21 by 21 map. Ground is not cleared first, so cells
                // the level does not write keep their current values.
                ground[0, i] = 4;
                ground[20, i] = 4;
                ground[i, 0] = 4;
                ground[i, 20] = 4;
            }

            // A mapNum with no branch below, such as 1, gets only this outline.
            if (mapNum == 0)
            {
                D.setDialogue(0);
                // For j from 0 to 4 the inner loop fills columns 1 to 1+j, so the ground-4 band
                // widens by one column every two rows toward the top and bottom. Example j = 0:
                // the left side fills (1,8), (1,9), (1,11) and (1,12), leaving row 10 open, and
                // the right side fills (19,7), (19,8), (19,12) and (19,13). At j = 4 the guards
                // skip rows -1 and 21, which lie outside a 21-row map.
                for (int j = 0; j < 5; j++)
                {
                    for (int i = 0; i <= j; i++)
                    {
                        ground[1 + i, 8 - 2 * j] = 4;
                        ground[1 + i, 9 - 2 * j] = 4;
                        ground[1 + i, 11 + 2 * j] = 4;
                        ground[1 + i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 7 - 2 * j] = 4;
                        ground[19 - i, 8 - 2 * j] = 4;
                        ground[19 - i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 13 + 2 * j] = 4;
                    }
                }

                D.getCity().addCity(new Point(3, 10), 0);
                D.getCity().addCity(new Point(7, 3), 1);
                D.getCity().addCity(new Point(14, 3), 2);
                D.getCity().addCity(new Point(17, 10), 3);
                D.getCity().addCity(new Point(14, 17), 4);
                D.getCity().addCity(new Point(7, 17), 5);

                // With ground -1, generateArea leaves ground alone. Deco 2 with dist 1 covers a
                // cell and its neighbours, and deco 3 with dist 0 marks a single cell; 2 and 3 are
                // the codes setForest and setCarrier write.
                generateArea(new Point(6, 10), -1, 2, 1);
                generateArea(new Point(14, 10), -1, 2, 1);

                generateArea(new Point(8, 6), -1, 2, 1);
                generateArea(new Point(8, 14), -1, 2, 1);
                generateArea(new Point(12, 6), -1, 2, 1);
                generateArea(new Point(12, 14), -1, 2, 1);

                generateArea(new Point(4, 6), -1, 3, 0);
                generateArea(new Point(10, 2), -1, 3, 0);
                generateArea(new Point(16, 6), -1, 3, 0);
                generateArea(new Point(16, 14), -1, 3, 0);
                generateArea(new Point(10, 18), -1, 3, 0);
                generateArea(new Point(4, 14), -1, 3, 0);
            }

            // This level sets only the outline and four cities.
            if (mapNum == 2)
            {
                D.getCity().addCity(new Point(5, 5), 0);
                D.getCity().addCity(new Point(5, 15), 1);
                D.getCity().addCity(new Point(15, 5), 2);
                D.getCity().addCity(new Point(15, 15), 3);
            }

            // Map 3
            if (mapNum == 3)
            {
                // Same ground pattern as map 0, with the six cities moved inward around a single
                // radius-2 deco 2 area at the centre.
                for (int j = 0; j < 5; j++)
                {
                    for (int i = 0; i <= j; i++)
                    {
                        ground[1 + i, 8 - 2 * j] = 4;
                        ground[1 + i, 9 - 2 * j] = 4;
                        ground[1 + i, 11 + 2 * j] = 4;
                        ground[1 + i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 7 - 2 * j] = 4;
                        ground[19 - i, 8 - 2 * j] = 4;
                        ground[19 - i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 13 + 2 * j] = 4;
                    }
                }


                D.getCity().addCity(new Point(6, 10), 0);
                D.getCity().addCity(new Point(8, 6), 1);
                D.getCity().addCity(new Point(12, 6), 2);
                D.getCity().addCity(new Point(14, 10), 3);
                D.getCity().addCity(new Point(12, 14), 4);
                D.getCity().addCity(new Point(8, 14), 5);

                generateArea(new Point(10, 10), -1, 2, 2);

                generateArea(new Point(4, 6), -1, 3, 0);
                generateArea(new Point(10, 2), -1, 3, 0);
                generateArea(new Point(16, 6), -1, 3, 0);
                generateArea(new Point(16, 14), -1, 3, 0);
                generateArea(new Point(10, 18), -1, 3, 0);
                generateArea(new Point(4, 14), -1, 3, 0);
                

            }

            // Map 4
            if (mapNum == 4)
            {
                // City 0 gets 250 of resources 1 and 2 and two D.buildTower calls on its own cell
                // before the other four cities are added.
                D.getCity().addCity(new Point(10, 10), 0);
                D.getCity().setRessources(0, 1, 250);
                D.getCity().setRessources(0, 2, 250);
                D.buildTower(0, new Point(10, 10));
                D.buildTower(0, new Point(10, 10));
                D.getCity().addCity(new Point(3, 3), 1);
                D.getCity().addCity(new Point(17, 3), 2);
                D.getCity().addCity(new Point(3, 17), 3);
                D.getCity().addCity(new Point(17, 17), 4);

                generateArea(new Point(5, 5), -1, 2, 1);
                generateArea(new Point(5, 15), -1, 2, 1);
                generateArea(new Point(15, 5), -1, 2, 1);
                generateArea(new Point(15, 15), -1, 2, 1);

                generateArea(new Point(5, 10), -1, 3, 0);
                generateArea(new Point(10, 5), -1, 3, 0);
                generateArea(new Point(10, 15), -1, 3, 0);
                generateArea(new Point(15, 10), -1, 3, 0);

            }

            // Map 5
            if (mapNum == 5)
            {
                // Every cell first gets ground 4, then generateArea with ground 0 and deco -1
                // carves open patches: radius 1 at each x and y in 2, 7, 12 and 17, and radius 2
                // at the four corner patches where the cities go.
                for (int i = 0; i < G.mapSize.X; i++)
                {
                    for (int j = 0; j < G.mapSize.Y; j++)
                    {
                        ground[i, j] = 4;
                    }
                }
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        generateArea(new Point(2 + i * 5, 2 + j * 5), 0, -1, 1);
                    }
                }

                generateArea(new Point(2, 2), 0, -1, 2);
                D.getCity().addCity(new Point(2, 2), 0);
                generateArea(new Point(2, 17), 0, -1, 2);
                D.getCity().addCity(new Point(2, 17), 1);
                generateArea(new Point(17, 2), 0, -1, 2);
                D.getCity().addCity(new Point(17, 2), 2);
                generateArea(new Point(17, 17), 0, -1, 2);
                D.getCity().addCity(new Point(17, 17), 3);

                // Deco 2 goes on the eight edge patches between corners, and deco 3 on the single
                // centre cell of each of the four middle patches.
                generateArea(new Point(2, 7), -1, 2, 0);
                generateArea(new Point(2, 12), -1, 2, 0);
                generateArea(new Point(17, 7), -1, 2, 0);
                generateArea(new Point(17, 12), -1, 2, 0);
                generateArea(new Point(7, 2), -1, 2, 0);
                generateArea(new Point(12, 2), -1, 2, 0);
                generateArea(new Point(7, 17), -1, 2, 0);
                generateArea(new Point(12, 17), -1, 2, 0);

                generateArea(new Point(7, 7), -1, 3, 0);
                generateArea(new Point(7, 12), -1, 3, 0);
                generateArea(new Point(12, 7), -1, 3, 0);
                generateArea(new Point(12, 12), -1, 3, 0);
            }

            // Map 6
            if (mapNum == 6) {
                D.getCity().addCity(new Point(3, 3), 0);
                D.getCity().addCity(new Point(17, 3), 1);
                D.getCity().addCity(new Point(3, 17), 2);
                D.getCity().addCity(new Point(17, 17), 3);

                // Radius-1 deco 2 clusters on a 5 by 5 grid at 2, 6, 10, 14 and 18 on both axes.
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        generateArea(new Point(2 + i * 4, 2 + j * 4), -1, 2, 1);
                    }
                }
            }
            // Map 7
            if (mapNum == 7)
            {
                // Same outline, cities and decorations as map 0, without the setDialogue call.
                for (int j = 0; j < 5; j++)
                {
                    for (int i = 0; i <= j; i++)
                    {
                        ground[1 + i, 8 - 2 * j] = 4;
                        ground[1 + i, 9 - 2 * j] = 4;
                        ground[1 + i, 11 + 2 * j] = 4;
                        ground[1 + i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 7 - 2 * j] = 4;
                        ground[19 - i, 8 - 2 * j] = 4;
                        ground[19 - i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 13 + 2 * j] = 4;
                    }
                }

                D.getCity().addCity(new Point(3, 10), 0);
                D.getCity().addCity(new Point(7, 3), 1);
                D.getCity().addCity(new Point(14, 3), 2);
                D.getCity().addCity(new Point(17, 10), 3);
                D.getCity().addCity(new Point(14, 17), 4);
                D.getCity().addCity(new Point(7, 17), 5);

                generateArea(new Point(6, 10), -1, 2, 1);
                generateArea(new Point(14, 10), -1, 2, 1);

                generateArea(new Point(8, 6), -1, 2, 1);
                generateArea(new Point(8, 14), -1, 2, 1);
                generateArea(new Point(12, 6), -1, 2, 1);
                generateArea(new Point(12, 14), -1, 2, 1);

                generateArea(new Point(4, 6), -1, 3, 0);
                generateArea(new Point(10, 2), -1, 3, 0);
                generateArea(new Point(16, 6), -1, 3, 0);
                generateArea(new Point(16, 14), -1, 3, 0);
                generateArea(new Point(10, 18), -1, 3, 0);
                generateArea(new Point(4, 14), -1, 3, 0);
            }
            if (mapNum == 8)
            {
                for (int j = 0; j < 5; j++)
                {
                    for (int i = 0; i <= j; i++)
                    {
                        ground[1 + i, 8 - 2 * j] = 4;
                        ground[1 + i, 9 - 2 * j] = 4;
                        ground[1 + i, 11 + 2 * j] = 4;
                        ground[1 + i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 7 - 2 * j] = 4;
                        ground[19 - i, 8 - 2 * j] = 4;
                        ground[19 - i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 13 + 2 * j] = 4;
                    }
                }
                D.getCity().addCity(new Point(8, 1), 0);
                D.getCity().addCity(new Point(13, 1), 1);
                D.getCity().addCity(new Point(18, 12), 2);
                D.getCity().addCity(new Point(16, 17), 3);
                D.getCity().addCity(new Point(5, 17), 4);
                D.getCity().addCity(new Point(2, 12), 5);

                generateArea(new Point(10, 2), -1, 2, 1);

                generateArea(new Point(16, 14), -1, 2, 1);
                generateArea(new Point(4, 14), -1, 2, 1);

                // Three radius-2 deco 2 areas plus a radius-1 deco 3 area at the centre follow the
                // smaller radius-1 ones.
                generateArea(new Point(10, 14), -1, 2, 2);
                generateArea(new Point(7, 8), -1, 2, 2);
                generateArea(new Point(13, 8), -1, 2, 2);

                generateArea(new Point(10, 10), -1, 3, 1);

            }
            if (mapNum == 9)
            {
                for (int j = 0; j < 5; j++)
                {
                    for (int i = 0; i <= j; i++)
                    {
                        ground[1 + i, 8 - 2 * j] = 4;
                        ground[1 + i, 9 - 2 * j] = 4;
                        ground[1 + i, 11 + 2 * j] = 4;
                        ground[1 + i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 7 - 2 * j] = 4;
                        ground[19 - i, 8 - 2 * j] = 4;
                        ground[19 - i, 12 + 2 * j] = 4;
                        if (j < 4) ground[19 - i, 13 + 2 * j] = 4;
                    }
                }
                // Cities 0 and 5, at the left and right ends of row 10, each get 250 of resources
                // 1 and 2 and two D.buildTower calls on their own cell.
                D.getCity().addCity(new Point(2, 10), 0);
                D.getCity().setRessources(0, 1, 250);
                D.getCity().setRessources(0, 2, 250);
                D.buildTower(0, new Point(2, 10));
                D.buildTower(0, new Point(2, 10));
                D.getCity().addCity(new Point(18, 10), 5);
                D.getCity().setRessources(5, 1, 250);
                D.getCity().setRessources(5, 2, 250);
                D.buildTower(5, new Point(18, 10));
                D.buildTower(5, new Point(18, 10));
                D.getCity().addCity(new Point(8, 8), 1);
                D.getCity().addCity(new Point(8, 13), 2);
                D.getCity().addCity(new Point(13, 8), 3);
                D.getCity().addCity(new Point(13, 13), 4);

                generateArea(new Point(10, 10), -1, 2, 1);

                generateArea(new Point(5, 10), -1, 2, 1);
                generateArea(new Point(10, 5), -1, 2, 1);
                generateArea(new Point(15, 10), -1, 2, 1);
                generateArea(new Point(10, 15), -1, 2, 1);

                // The corner cells (1,1), (19,1), (1,19) and (19,19) were set to ground 4 by the
                // pattern above. They are reset to ground 0 before a single deco 3 cell is placed
                // on each, because nearRessource ignores deco on ground 4.
                ground[1, 1] = 0;
                generateArea(new Point(1, 1), -1, 3,0);
                ground[19, 1] = 0;
                generateArea(new Point(19, 1), -1, 3, 0);
                ground[1, 19] = 0;
                generateArea(new Point(1, 19), -1, 3, 0);
                ground[19, 19] = 0;
                generateArea(new Point(19, 19), -1, 3, 0);

            }
            // Map 10
            if (mapNum == 10)
            {


                // Same city positions as map 0 on the bare outline, with no pattern and no
                // decorations.
                D.getCity().addCity(new Point(3, 10), 0);
                D.getCity().addCity(new Point(7, 3), 1);
                D.getCity().addCity(new Point(14, 3), 2);
                D.getCity().addCity(new Point(17, 10), 3);
                D.getCity().addCity(new Point(14, 17), 4);
                D.getCity().addCity(new Point(7, 17), 5);
            }
        }
        private void generateArea(Point pos, int ground, int deco, int dist)
        {
            // Like setInfluence, this follows every walk of up to dist steps, but its writes are
            // plain assignments, so revisiting a cell changes nothing. A ground or deco of -1
            // leaves that layer untouched, and deco is written only where it is still 0, so
            // earlier nonzero codes survive. Example: dist 1 writes pos and each of its existing
            // neighbours.
            if(dist >= 0)
            {
                if (ground != -1)
                {
                    this.ground[pos.X, pos.Y] = ground;
                }
                if (deco != -1 && this.deco[pos.X, pos.Y] == 0)
                {
                    this.deco[pos.X, pos.Y] = deco;
                }
                for (int i = 0; i < D.dirNb; i++)
                {
                    Point p = getVoisin(pos, i);
                    if (p.X != -1)
                    {
                        generateArea(p, ground, deco, dist - 1);
                    }
                }
            }
        }

    }
}
