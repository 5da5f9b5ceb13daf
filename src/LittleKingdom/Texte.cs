/*
 * Holds the tutorial dialogues, eleven entries of six lines each, and shows each building or menu
 * hint once per game. Entries are indexed by the order in which loadDialogue adds them, so the
 * numbers passed to D.setDialogue depend on that order. A trigger fires only when no dialogue is
 * open (D.dialogue == -1); otherwise it is dropped with its flag still false, so a later call can
 * show it. reset reloads the texts and clears every flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using DataType;

namespace LittleKingdom
{
    class Texte
    {
        Game1 G;
        Data D;

        string[,] dialogue;
        bool[] eventDone;
        /// <summary>
        /// Next row that addDialogue writes to. It must be 0 when loadDialogue starts, and reset
        /// ensures this by zeroing it after each load.
        /// </summary>
        int dialNb;

        /// <summary>
        /// One flag per trigger method; once set, that hint does not show again until reset.
        /// </summary>
        bool clayTower, woodTower, stoneTower, sawmill, mill, carrier, market, building;

        public Texte(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;
            reset();
        }

        internal void reset()
        {
            loadDialogue();
            dialNb = 0;
            clayTower = woodTower = stoneTower = sawmill = mill = carrier = market = building = false;
        }

        public void loadDialogue()
        {
            //Declaration clair
            int max = 11;
            // max must match the number of addDialogue calls below; a twelfth call would overrun
            // the arrays.
            eventDone = new bool[max];
            dialogue = new string[max, 6];
            

            // Rows count from 0 here: 2 building menu, 3–5 tower stages, 6 sawmill, 7 mine, 8
            // mill, 9 market and 10 victory. Unused lines are empty strings.
            addDialogue("Welcome to our small kingdom!", "We're aiming to conquier the world.", "But here, no war nor battle.", "We construct buildings and spread our influence.", "We use food, timber, and stone for our constructions.", "");
            
            addDialogue("For now we're only producing food.","(each of our territories produce one food)","We can build on ground.","And water can be terraformed into ground.","When the cursor is in our country,","Press 'A' to open the building menu");
            addDialogue("Here's the building menu.","Only the allowed buildings are displayed.","Buildings have a cost, this cost","is shown near the building icone.","Be cautious, the 'skull button' delete the batiments..","Try to build a tower.");
            addDialogue("We've just build a clay tower.","They spread our influence,","and they can capture enemy buildings.","The more we have, the more it costs.","Towers can be improved.","");
            addDialogue("The clay tower is improved to a wooden tower.","Their influence is larger and stronger.","Overcoming an enemy building is easier with a wooden tower.","","It may be time to trade at the market","Press 'X' to open the market menu.");
            addDialogue("The wooden tower is improved to a stone tower.", "Their influence is strong and huge.", "They are really hard to take.", "", "If you press 'Back',", "your influence will be displayed");
            addDialogue("We've just build a sawmill.", "Sawmills must be built near trees.", "It produces a timber for each tree nearby.", "Several sawmills can work on a single tree.","", "");
            addDialogue("We've just build a mine.", "Mines must be built near big stones.", "It produces one stone for each nearby big stones.", "Several mine can work on a single big stone.","","");
            addDialogue("We've just build a mill.", "It produces ten foods.", "They are really useful when", "you can't expand your kingdom.", "", "");
            
            addDialogue("Here's the market menu.", "It allows you to trade resources.", "Press A to choose the amount that we want to exchange.", "We can trade food and wood at the same time.", "Beware, the trade will continue.", "It is safer to redeem only small amounts.");

            addDialogue("Victory!", "You can choose another featured map", "or create a random map.","In the map menu, you can :", "- set the AI level", "- set the different teams.");
        }

        private void addDialogue(string p0, string p1, string p2, string p3, string p4, string p5)
        {
            dialogue[dialNb, 0] = p0;
            dialogue[dialNb, 1] = p1;
            dialogue[dialNb, 2] = p2;
            dialogue[dialNb, 3] = p3;
            dialogue[dialNb, 4] = p4;
            dialogue[dialNb, 5] = p5;
            dialNb++;
        }

        internal string getDialogue(int num, int ligne)
        {
            return dialogue[num, ligne];
        }

        internal void setEventDone(int num)
        {
            eventDone[num] = true;
        }

        //EVENT//
        internal void addClayTower()
        {
            if (!clayTower && D.dialogue == -1)
            {
                clayTower = true;
                D.setDialogue(3);
            }
        }

        internal void addWoodTower()
        {
            if (!woodTower && D.dialogue == -1)
            {
                woodTower = true;
                D.setDialogue(4);
            }
        }

        internal void addStoneTower()
        {
            if (!stoneTower && D.dialogue == -1)
            {
                stoneTower = true;
                D.setDialogue(5);
            }
        }

        internal void addSawmill()
        {
            if (!sawmill && D.dialogue == -1)
            {
                sawmill = true;
                D.setDialogue(6);
            }
        }

        internal void addCarrier()
        {
            // The carrier flag guards the mine hint in row 7.
            if (!carrier && D.dialogue == -1)
            {
                carrier = true;
                D.setDialogue(7);
            }
        }

        internal void addMill()
        {
            if (!mill && D.dialogue == -1)
            {
                mill = true;
                D.setDialogue(8);
            }
        }

        internal void setBuilding()
        {
            if (!building && D.dialogue == -1)
            {
                building = true;
                D.setDialogue(2);
            }
        }

        internal void setMarket()
        {
            if (!market && D.dialogue == -1)
            {
                market = true;
                D.setDialogue(9);
            }
        }
    }
}
