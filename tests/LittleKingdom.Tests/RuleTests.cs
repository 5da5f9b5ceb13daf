/*
 * Checks the rules under the jobs by calling Map, City and Data directly, mostly without pads, on
 * map 10. They cover hex neighbours, influence spread and ownership, land counting, pacts, trade
 * steps, building costs and placement rules, tower upgrades, terraforming and demolishing.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace LittleKingdom.Tests
{
    // The rules the jobs rest on: the map, the cities and the buildings.
    public class RuleTests : GameTest
    {
        public RuleTests(GameFixture fixture) : base(fixture)
        {
            // Runs after GameTest's fresh start; a test that needs another map loads it again.
            D.loadMap(10); //camp 0 at (3,10), camp 1 at (7,3), the middle is free
        }

        /// <summary>
        /// Counts owned cells by scanning the whole grid, as a check independent of
        /// City.getGroundNb.
        /// </summary>
        int LandOf(int camp)
        {
            int nb = 0;
            for (int x = 0; x < G.mapSize.X; x++)
            {
                for (int y = 0; y < G.mapSize.Y; y++)
                {
                    if (Map.getCamp(new Point(x, y)) == camp) nb++;
                }
            }
            return nb;
        }

        [Fact]
        public void Map_NeighboursAtTheEdgesOfTheHexGrid()
        {
            Point none = new Point(-1, -1);
            // Directions 0 to 5 are up-left, up-right, left, right, down-left, down-right, and
            // (-1,-1) means off the grid.
            Assert.Equal(new[] { none, none, none, new Point(1, 0), new Point(0, 1), new Point(1, 1) },
                Enumerable.Range(0, 6).Select(k => Map.getVoisin(new Point(0, 0), k)));
            Assert.Equal(new[] { none, new Point(0, 0), none, new Point(1, 1), none, new Point(0, 2) },
                Enumerable.Range(0, 6).Select(k => Map.getVoisin(new Point(0, 1), k)));
            Assert.Equal(new[] { new Point(20, 19), none, new Point(19, 20), none, none, none },
                Enumerable.Range(0, 6).Select(k => Map.getVoisin(new Point(20, 20), k)));
            // Diagonal neighbours sit at x and x+1 on even rows and at x-1 and x on odd rows;
            // (20,20) has none to the right or below.
            Assert.Equal(new[] { new Point(4, 4), new Point(5, 4), new Point(4, 5), new Point(6, 5), new Point(4, 6), new Point(5, 6) },
                Enumerable.Range(0, 6).Select(k => Map.getVoisin(new Point(5, 5), k)));
        }

        [Fact]
        public void Map_InfluenceSpreadsByDistanceAndIsTakenBack()
        {
            Point[] cells = { new Point(10, 10), new Point(11, 10), new Point(12, 10), new Point(13, 10) };
            Map.setInfluence(cells[0], 0, 2, 1);
            // Radius 2 with weight 1 adds 7 at the cell, 3 one step away, 1 two steps away and
            // nothing beyond; weight -1 removes exactly that.
            Assert.Equal(new[] { 7, 3, 1, 0 }, cells.Select(c => Map.getInfluence(c, 0)));
            Assert.Equal(0, Map.getInfluence(cells[0], 1));
            Map.setInfluence(cells[0], 0, 2, -1);
            Assert.All(cells, c => Assert.Equal(0, Map.getInfluence(c, 0)));
        }

        [Fact]
        public void Map_OwnerIsTheStrongestTiesLeaveTheLandFreeAndAlliesDoNotTakeIt()
        {
            Point cell = new Point(10, 10);
            Map.setInfluence(cell, 0, 0, 2);
            Map.setInfluence(cell, 1, 0, 1);
            Map.updateCamp();
            Assert.Equal(0, Map.getCamp(cell));
            Map.setInfluence(cell, 1, 0, 1);
            Map.updateCamp();
            // Camp 0 at 2 against camp 1 at 2 is a tie, so the cell is nobody's (-1); a third
            // point gives it to camp 1.
            Assert.Equal(-1, Map.getCamp(cell));
            Map.setInfluence(cell, 1, 0, 1);
            Map.updateCamp();
            Assert.Equal(1, Map.getCamp(cell));

            for (int i = 0; i < 5; i++)
            {
                // Five team changes bring camp 2 onto camp 1's team.
                D.changeTeam(2);
            }
            Assert.Equal(D.getTeam(1), D.getTeam(2));
            Map.setInfluence(cell, 2, 0, 5);
            Map.updateCamp();
            // The ally's 5 does not take the cell while camp 1 still has 3; at 0 it passes to camp
            // 2.
            Assert.Equal(1, Map.getCamp(cell));
            Map.setInfluence(cell, 1, 0, -3);
            Map.updateCamp();
            Assert.Equal(2, Map.getCamp(cell));
        }

        [Fact]
        public void Map_LandIsCountedPerCampAndBuildingsChangeHandsWithIt()
        {
            Assert.Equal(LandOf(0), City.getGroundNb(0));
            Point mill = new Point(3, 11);
            City.setRessources(0, 1, 250);
            D.buildMill(0, mill);
            Assert.Equal(11, Map.getDeco(mill));

            Map.setInfluence(mill, 1, 0, 100);
            Map.updateCamp();
            Assert.Equal(1, Map.getCamp(mill));
            Assert.Equal(LandOf(0), City.getGroundNb(0));
            // Both land counts follow the cell's new owner.
            Assert.Equal(LandOf(1), City.getGroundNb(1));
            City.setRessources(0, 0, 0);
            City.setRessources(1, 0, 0);
            City.addRessources();
            Assert.Equal(City.getGroundNb(0), City.getRessources(0, 0));
            // The mill now produces for camp 1: camp 0 gets only its land, camp 1 its land + 10.
            Assert.Equal(City.getGroundNb(1) + 10, City.getRessources(1, 0));
        }

        [Fact]
        public void City_PactFromTheRelation()
        {
            Assert.Equal("war", City.getPacteName(0, 1));
            Assert.Equal(1, City.getPacte(0, 0));
            int[] relation = { -251, -250, 249, 250, 749, 750 };
            // Relation bounds: below -250 is pact 0 (war), -250 to 249 pact 1, 250 to 749 pact 2,
            // from 750 pact 3.
            Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, relation.Select(r =>
            {
                City.setRelation(0, 1, r);
                return City.getPacte(1, 0);
            }));
            City.changeRelation(0, 1, -500);
            // Relation 750 - 500 = 250 gives pact 2, named peace.
            Assert.Equal("peace", City.getPacteName(0, 1));
        }

        [Fact]
        public void City_TradeStepsBothWays()
        {
            int[] up = new int[5];
            int[] down = new int[5];
            for (int i = 0; i < 5; i++)
            {
                City.changeTrade(0, 0, 1);
                up[i] = City.getTrade(0, 0);
            }
            for (int i = 0; i < 5; i++)
            {
                City.changeTrade(0, 1, -1);
                down[i] = City.getTrade(0, 1);
            }
            // Trades step 0, 10, 100, 1000 and wrap to 0 in both directions.
            Assert.Equal(new[] { 10, 100, 1000, 0, 10 }, up);
            Assert.Equal(new[] { 1000, 100, 10, 0, 1000 }, down);
        }

        [Fact]
        public void City_TradesOnlyWhatItHasAndAHardAITradesDouble()
        {
            D.loadMap(2); //camps 4 and 5 hold no land and are Hard AIs
            City.setTrade(4, 0, 100);
            City.setRessources(4, 0, 100);
            City.updateLow();
            // Trade 100 with exactly 100 of resource 0 does nothing, since the camp must hold more
            // than the amount.
            Assert.Equal(new[] { 100, 0 }, new[] { City.getRessources(4, 0), City.getRessources(4, 1) });
            City.setRessources(4, 0, 101);
            City.updateLow();
            // With 101, 100 are traded and this Hard camp gets 20 instead of 10.
            Assert.Equal(new[] { 1, 20 }, new[] { City.getRessources(4, 0), City.getRessources(4, 1) });

            D.changeLevelIA(4);
            City.setTrade(4, 1, 10);
            City.setRessources(4, 0, 101);
            City.updateLow();
            // At the next level rows trade in order: +10 then -10 of resource 1, and +1 of
            // resource 2.
            Assert.Equal(new[] { 1, 20, 1 }, Enumerable.Range(0, 3).Select(r => City.getRessources(4, r)));
        }

        [Fact]
        public void Data_BuildingsCostAndStandOnlyWhereAllowed()
        {
            City.setRessources(0, 0, 250);
            D.buildTower(0, new Point(2, 10));
            Assert.Equal(8, Map.getDeco(new Point(2, 10)));
            City.setRessources(0, 0, 499);
            D.buildTower(0, new Point(4, 10));
            // This second tower needs 500 of resource 0; 499 is refused.
            Assert.Equal(0, Map.getDeco(new Point(4, 10)));
            City.setRessources(0, 0, 500);
            D.buildTower(0, new Point(4, 10));
            Assert.Equal(8, Map.getDeco(new Point(4, 10)));
            Assert.Equal(3, City.getTowerNb(0));

            City.setRessources(0, 0, 100000);
            Map.setGround(new Point(3, 11), 4);
            D.buildTower(0, new Point(3, 11));
            Assert.Equal(0, Map.getDeco(new Point(3, 11)));
            Point foreign = new Point(7, 4);
            Assert.Equal(1, Map.getCamp(foreign));
            D.buildTower(0, foreign);
            Assert.Equal(0, Map.getDeco(foreign));
            City.setRelation(0, 1, 750);
            D.buildTower(0, foreign);
            // Camp 1's cell takes a tower only at relation 750 (pact 3); it counts for camp 1 and
            // camp 0 pays 250.
            Assert.Equal(8, Map.getDeco(foreign));
            Assert.Equal(2, City.getTowerNb(1));
            Assert.Equal(100000 - 250, City.getRessources(0, 0));

            Point sawmill = new Point(4, 11);
            D.buildSawMill(0, sawmill);
            Assert.Equal(0, Map.getDeco(sawmill));
            Map.setForest(new Point(5, 11));
            D.buildSawMill(0, sawmill);
            // A sawmill needs a forest next to it, the quarry building a quarry next to it.
            Assert.Equal(13, Map.getDeco(sawmill));

            Point mine = new Point(3, 9);
            City.setRessources(0, 1, 100000);
            D.buildCarrier(0, mine);
            Assert.Equal(0, Map.getDeco(mine));
            Map.setCarrier(new Point(3, 8));
            D.buildCarrier(0, mine);
            Assert.Equal(12, Map.getDeco(mine));

            City.setRessources(0, 1, 249);
            D.buildMill(0, new Point(2, 9));
            // A mill needs 250 of resource 1.
            Assert.Equal(0, Map.getDeco(new Point(2, 9)));
        }

        [Fact]
        public void Data_TowersUpgradeFromClayToWoodToStoneAndReachFarther()
        {
            Point tower = new Point(2, 10);
            City.setRessources(0, 0, 250);
            D.buildTower(0, tower);
            City.setRessources(0, 2, 250);
            D.buildTower(0, tower);
            // Resource 2 alone cannot upgrade a clay tower; resource 1 must go first.
            Assert.Equal(8, Map.getDeco(tower));
            Assert.Equal(0, Map.getInfluence(new Point(6, 10), 0));

            City.setRessources(0, 1, 250);
            D.buildTower(0, tower);
            Assert.Equal(9, Map.getDeco(tower));
            Assert.Equal(0, Map.getInfluence(new Point(6, 10), 0));
            D.buildTower(0, tower);
            Assert.Equal(10, Map.getDeco(tower));
            // Only the stone tower reaches (6,10), four cells away.
            Assert.True(Map.getInfluence(new Point(6, 10), 0) > 0);

            for (int r = 0; r < 3; r++)
            {
                City.setRessources(0, r, 100000);
            }
            D.buildTower(0, tower);
            // A stone tower is final: nothing is spent and the tower count stays 2.
            Assert.Equal(10, Map.getDeco(tower));
            Assert.Equal(2, City.getTowerNb(0));
            Assert.Equal(new[] { 100000, 100000 }, new[] { City.getRessources(0, 0), City.getRessources(0, 1) });
        }

        [Fact]
        public void Data_TerraformingTurnsLandAndWaterForFiveThousandFood()
        {
            Point cell = new Point(2, 10);
            City.setRessources(0, 0, 5000);
            D.terraform(0, cell);
            Assert.Equal(4, Map.getGround(cell));
            // 5000 of resource 0 turn land into water and back; 4999 is refused.
            Assert.Equal(0, City.getRessources(0, 0));
            City.setRessources(0, 0, 4999);
            D.terraform(0, cell);
            Assert.Equal(4, Map.getGround(cell));
            City.setRessources(0, 0, 5000);
            D.terraform(0, cell);
            Assert.Equal(0, Map.getGround(cell));

            City.setRessources(0, 0, 5000);
            D.terraform(0, new Point(3, 10));
            D.terraform(0, new Point(7, 4));
            Assert.Equal(0, Map.getGround(new Point(3, 10)) + Map.getGround(new Point(7, 4)));
            // The HQ cell and camp 1's cell are refused, so nothing is spent.
            Assert.Equal(5000, City.getRessources(0, 0));
        }

        [Fact]
        public void Data_DemolishingOnlyOwnBuildingsTakesBackTheirWork()
        {
            StartGame(10);
            Point cell = D.getCase(D.getCursor(0));
            City.setRessources(0, 0, 250);
            D.buildTower(0, cell);
            D.update();
            Assert.Equal(0, Map.getCamp(new Point(0, 10)));

            PlayPress(0, Buttons.A);
            PlayPress(0, Buttons.DPadDown);
            PlayPress(0, Buttons.DPadDown);
            PlayPress(0, Buttons.DPadRight);
            // Menu item (1,2) demolishes the tower under the cursor and removes its influence,
            // which shows after the next update.
            Assert.Equal(new Point(1, 2), D.getCursorMenu(0));
            PlayPress(0, Buttons.A);
            Assert.Equal(0, Map.getDeco(cell));
            Assert.Equal(1, City.getTowerNb(0));
            D.update();
            Assert.Equal(-1, Map.getCamp(new Point(0, 10)));

            City.setRelation(0, 1, 1000);
            Point ally = new Point(7, 4);
            // The pixel is chosen so that getCase returns the ally's cell, as the next line
            // checks.
            D.setCursor(0, new Point(ally.X * G.caseSize.X + G.caseSize.X / 2, ally.Y * G.caseSize.Y));
            Assert.Equal(ally, D.getCase(D.getCursor(0)));
            City.setRessources(1, 1, 250);
            D.buildMill(1, ally);
            PlayPress(0, Buttons.A);
            PlayPress(0, Buttons.A);
            // Two A presses on the ally's mill leave it standing, because only one's own buildings
            // can be demolished.
            Assert.Equal(11, Map.getDeco(ally));
        }
    }
}
