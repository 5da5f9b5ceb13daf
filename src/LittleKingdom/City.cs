/*
 * Keeps the economy and diplomacy state of six camps in parallel arrays indexed by camp: territory
 * and building counts, three resource stocks, two standing trade orders, a symmetric relation
 * score and a city tile. reset must run before anything else, because it allocates every array and
 * then calls init, which seeds relations from D's teams and marks every city as absent. The
 * periodic tick updateLow first adds each camp's production from gather and then runs the trades.
 * addCity and removeCity mirror each other on the Map, so influence and the city decoration stay
 * in step with pos.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using DataType;

namespace LittleKingdom
{
    class City
    {
        Game1 G;
        Data D;

        /// <summary>
        /// Number of camps; every per-camp array is sized by it, so camp indices passed to the
        /// methods must lie in 0..cityNb-1.
        /// </summary>
        int cityNb = 6;
        int[] groundNb, towerNb;
        int[] woodNb, stoneNb, millNb;
        /// <summary>
        /// Signed score per pair of camps, kept symmetric by setRelation and changeRelation;
        /// getPacte turns it into one of four stances.
        /// </summary>
        int[,] relation;
        Point[] pos;
        /// <summary>
        /// ressource holds three stocks per camp, filled by gather; trade holds, for resources 0
        /// and 1, the amount to convert each tick, which changeTrade cycles through 0, 10, 100 and
        /// 1000.
        /// </summary>
        int[,] earn, ressource, trade;

        Point[,] barrackPos;

        public City(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
        }

        internal void reset()
        {
            groundNb = new int[cityNb];

            relation = new int[cityNb, cityNb];
            pos = new Point[cityNb];
            earn = new int[cityNb, 3];
            ressource = new int[cityNb, 3];
            trade = new int[cityNb, 2];
            towerNb = new int[cityNb];
            barrackPos = new Point[cityNb, 100];

            woodNb = new int[cityNb];
            stoneNb = new int[cityNb];
            millNb = new int[cityNb];

            // init writes into relation and pos, so it must come after these allocations.
            init();
        }

        public void init()
        {
            //default
            for (int i = 0; i < cityNb; i++)
            {
                // Only pairs with j > i are visited; setRelation writes both directions, so the
                // whole matrix is filled except the diagonal, which stays 0 and is bypassed by
                // getPacte's same-camp case.
                for (int j = i + 1; j < cityNb; j++)
                {
                    if (D.getTeam(i) == D.getTeam(j))
                    {
                        setRelation(i, j, 1000);
                    }
                    else
                    {
                        setRelation(i, j, -1000);
                    }
                }
            }
            for (int i = 0; i < cityNb; i++)
            {
                // (-1, -1) is the no-city marker, the same value removeCity writes back.
                pos[i] = new Point(-1, -1);
            }
        }

        internal void updateLow()
        {
            // Production is added before trading, so this tick's output can already pay for the
            // trades below.
            addRessources();
            for (int i = 0; i < cityNb; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (trade[i, j] != 0)
                    {
                        int nb = trade[i, j];
                        // Strictly greater, so a camp holding exactly the order amount does not
                        // trade. Resource j converts into j+1. Example: an order of 100 on
                        // resource 0 costs 100 and yields 10 of resource 1, or 20 when the camp's
                        // AI level is 3 or more. Since j = 0 runs first, its output can fund the j
                        // = 1 order in the same tick.
                        if (ressource[i, j] > nb)
                        {
                            ressource[i, j] -= nb;
                            if(D.getLevelIA(i)<3){
                                ressource[i, j + 1] += nb / 10;
                            }else{
                                ressource[i, j + 1] += 2 * nb / 10;
                            }
                        }
                    }
                }
            }
        }

        internal int getTrade(int num, int ress)
        {
            return trade[num, ress];
        }

        internal int getTradeOrder(int num, int ress)
        {
            int order = 0;
            int nb = D.getCity().getTrade(num, ress);
            for (int i = 0; i < 4; i++)
            {
                nb /= 10;
                if (nb != 0)
                {
                    order = i;
                }
            }
            return order;
        }

        internal int getPacte(int camp1, int camp2)
        {
            if (camp1 == camp2)
            {
                return 1;
            }
            else
            {
                int nb = relation[camp1, camp2];
                // Bands: below -250, then -250..249, 250..749, and 750 or more. The seeded values
                // put rival teams (-1000) at war and teammates (1000) in alliance.
                if (nb < -250)
                {
                    return 0; // guerre
                }
                else
                    if (nb < 250)
                    {
                        return 1; // pas de pacte
                    }
                    else
                        if (nb < 750)
                        {
                            return 2; // pacte
                    }
                        else
                        {
                            return 3; //alliance
                        }
            }
        }

        internal string getPacteName(int camp1, int camp2)
        {
            int nb = getPacte(camp1, camp2);
            if (nb == 0)
            {
                return "war";
            }
            else if (nb == 1)
            {
                return "neutral";
            }
            else if (nb == 2)
            {
                return "peace";
            }
            else
            {
                return "alliance";
            }
        }

        internal int getGroundNb(int camp)
        {
            return groundNb[camp];
        }

        internal int getRessources(int num, int ress)
        {
            return ressource[num, ress];
        }

        internal Point getPos(int num)
        {
            return pos[num];
        }

        internal int getCityNb()
        {
            return cityNb;
        }

        internal int getRelation(int camp1, int camp2)
        {
            return relation[camp1, camp2];
        }

        internal int getTowerNb(int num)
        {
            return towerNb[num];
        }

        //SETTER//
        internal void addCity(Point pos, int camp)
        {
            this.pos[camp] = pos;
            // Influence is applied before updateCamp so the recompute sees the new city; the city
            // starts with one tower counted.
            D.getMap().setInfluence(pos, camp, 2, 1);
            
            D.getMap().updateCamp();
            D.getMap().setDeco(pos, 8);
            towerNb[camp] = 1;

            // Only camps 0–3 get a cursor. The cursor is in pixels, so the tile is scaled by
            // caseSize: tile (3, 5) with a 32×24 case becomes (96, 120).
            if (camp < 4)
            {
                Point pos2 = new Point(pos.X * G.caseSize.X, pos.Y * G.caseSize.Y);
                D.setCursor(camp, pos2);
            }
        }

        internal void removeCity(Point pos, int camp)
        {
            this.pos[camp] = new Point(-1, -1);
            // Undoes addCity by removing the influence with the same radius and a -1 sign before
            // the camps are recomputed.
            D.getMap().setInfluence(pos, camp, 2, -1);
            D.getMap().setDeco(pos, 0);
            
            D.getMap().updateCamp();
            towerNb[camp] = 0;
        }

        internal void setRelation(int camp, int camp2, int val)
        {
            relation[camp, camp2] = val;
            relation[camp2, camp] = val;
        }

        internal void changeRelation(int camp1, int camp2, int val)
        {
            // Adds to one side and copies the sum to the other so the matrix stays symmetric. The
            // score is not clamped and can move past ±1000.
            relation[camp1, camp2] += val;
            relation[camp2, camp1] = relation[camp1, camp2];
        }

        internal void setTrade(int city, int ress, int val)
        {
            trade[city, ress] = val;
        }

        internal void changeTrade(int num, int ress, int dec)
        {
            // dec == 1 steps up through 0 → 10 → 100 → 1000 → 0; any other dec steps down through
            // 0 → 1000 → 100 → 10 → 0, so both directions wrap around.
            if (dec == 1)
            {
                if(trade[num, ress]==0){
                    trade[num, ress] = 10;
                }else if(trade[num, ress] == 1000){
                    trade[num, ress] = 0;
                }else{
                    trade[num, ress] *= 10;
                }
            }
            else
            {
                if(trade[num, ress]==0){
                    trade[num, ress] = 1000;
                }else if(trade[num, ress] == 10){
                    trade[num, ress] = 0;
                }else{
                    trade[num, ress] /= 10;
                }
            }
            
        }

        /// <summary>
        /// These counters change by one per call, and gather reads them on every tick.
        /// </summary>
        internal void addTower(int num)
        {
            towerNb[num]++;
        }

        internal void deleteTower(int num)
        {
            towerNb[num]--;
        }

        internal void deleteGround(int camp)
        {
            groundNb[camp]--;
        }

        internal void addGround(int camp)
        {
            groundNb[camp]++;
        }

        internal void addWood(int num)
        {
            woodNb[num]++;
        }

        internal void deleteWood(int num)
        {
            woodNb[num]--;
        }

        internal void addStone(int num)
        {
            stoneNb[num]++;
        }

        internal void deleteStone(int num)
        {
            stoneNb[num]--;
        }

        internal void addMill(int num)
        {
            millNb[num]++;
        }

        internal void deleteMill(int num)
        {
            millNb[num]--;
        }

        internal void setRessources(int num, int ress, int val)
        {
            ressource[num, ress] = val;
        }

        internal void useRessources(int num, int ress, int val)
        {
            ressource[num, ress] -= val;
        }

        internal void addRessources()
        {
            for (int i = 0; i < cityNb; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    ressource[i, j] += gather(i, j);
                }
            }
        }

        private int gather(int num, int type)
        {
            // AI level 3 or more doubles the output of mills, wood and stone, but not of plain
            // territory. Example: 12 territories and 2 mills give 12 + 20 = 32 of resource 0 below
            // level 3, and 12 + 40 = 52 at level 3 or higher.
            if(D.getLevelIA(num) < 3){
                if (type == 0)
                {
                    return groundNb[num] + millNb[num] * 10;
                }
                else if (type == 1)
                {
                    return woodNb[num];
                }
                else
                {
                    return stoneNb[num];
                }
            }else{
                if (type == 0)
                {
                    return groundNb[num] + 2 * millNb[num] * 10;
                }
                else if (type == 1)
                {
                    return 2 * woodNb[num];
                }
                else
                {
                    return 2 * stoneNb[num];
                }
            }
        }


    }
}
