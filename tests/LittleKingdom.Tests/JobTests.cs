/*
 * Checks each player-facing feature through the same handlers the gamepad reaches: start screens,
 * menus, saved options, map selection, setup, editor, building, economy, market, AI, tutorial,
 * pause, end of game, trial and music. Most checks read internal numbers such as page ids, game
 * menu ids, ground and deco codes and resource amounts. Every Shot draws the current screen so a
 * drawing failure shows up, but only the first test looks at pixels.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace LittleKingdom.Tests
{
    // One test a job of ../shared/JOBS.md, driven through the gamepad handlers.
    public class JobTests : GameTest
    {
        public JobTests(GameFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void Start_ShowsLogoThenTitleAndAStartsTheGame()
        {
            Assert.Equal("Little Kingdom", G.Window.Title);
            Color[] logo = Shot();
            // With secondes at 0 the logo screen is drawn; pixel (10,10) is white and (100,300)
            // cornflower blue.
            Assert.Equal(Color.White, logo[10 * 800 + 10]);
            Assert.Equal(Color.CornflowerBlue, logo[300 * 800 + 100]);

            G.secondes = 5;
            MenuPress(0, Buttons.A);
            Assert.False(G.isStarted());

            G.secondes = 6;
            MenuPress(0, Buttons.A);
            Assert.True(G.isStarted());
            // Starting the game also chooses the storage device and starts the music.
            Assert.NotNull(G.getSaveManager().device);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Shot();
        }

        [Fact]
        public void MainMenu_OpensItsPagesAndQuits()
        {
            StartMenu();
            Assert.Equal(new[] { "Instructions", "New Game", "Exit", "Options", "Credits", "Bramwen" },
                new[] { 0, 1, 2, 4, 5, 6 }.Select(M.getTexte));
            MenuPress(0, Buttons.DPadRight);
            MenuPress(0, Buttons.A);
            Assert.Equal(4, M.getPage());
            // B from Options goes back to page 0.
            MenuPress(0, Buttons.B);
            Assert.Equal(0, M.getPage());
            Shot();

            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.DPadDown);
            // Three downs end on (0,2), the Exit item.
            Assert.Equal(new Point(0, 2), M.getCurseur());
            MenuPress(0, Buttons.A);
            // Both A on Exit and Back anywhere in the main menu ask to exit; ExitAsked clears the
            // request between the two checks.
            Assert.True(ExitAsked());
            MenuPress(0, Buttons.Back);
            Assert.True(ExitAsked());
        }

        [Fact]
        public void Instructions_TwoPagesThenBackToMenu()
        {
            StartMenu();
            MenuPress(0, Buttons.A);
            Assert.Equal(1, M.getPage());
            Shot();
            MenuPress(0, Buttons.A);
            // The second A turns to the second instruction page by moving the cursor X to 1; the
            // third leaves to the main menu.
            Assert.Equal(new Point(1, 0), M.getCurseur());
            Shot();
            MenuPress(0, Buttons.A);
            Assert.Equal(0, M.getPage());
        }

        [Fact]
        public void Options_AreSavedAndComeBackAtTheNextStart()
        {
            // a new user: the data folder is not there yet
            Directory.Delete(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), true);
            StartMenu();
            M.setPage(4);
            MenuPress(0, Buttons.A);
            // The first Options item switches music off and stops the player; the next row
            // switches sound.
            Assert.False(G.getSaveManager().getMusic());
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.A);
            Assert.False(G.getSaveManager().getSound());
            Shot();
            MenuPress(0, Buttons.B);
            Assert.True(File.Exists(F.SaveFile));
            // B saves into the data folder, not into a folder under the working directory.
            Assert.False(Directory.Exists("Little Kingdom"));
            Assert.Equal(0, M.getPage());

            NewStart();
            // After a new start music is back on by default until StartMenu reads the save.
            Assert.True(G.getSaveManager().getMusic());
            StartMenu();
            Assert.False(G.getSaveManager().getMusic());
            Assert.False(G.getSaveManager().getSound());
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);

            M.setPage(4);
            MenuPress(0, Buttons.A);
            // Switching music on again restarts the player.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void Credits_OpenAndGoBack()
        {
            StartMenu();
            MenuPress(0, Buttons.DPadRight);
            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.A);
            // Right then down lands on (1,1), Credits.
            Assert.Equal(5, M.getPage());
            Shot();
            MenuPress(0, Buttons.B);
            Assert.Equal(0, M.getPage());
        }

        [Fact]
        public void Bramwen_ShowsThreePages()
        {
            StartMenu();
            M.setCurseur(new Point(1, 2));
            MenuPress(0, Buttons.A);
            Assert.Equal(6, M.getPage());
            for (int page = 0; page < 3; page++)
            {
                // Each A moves to the next page by raising cursor X; after the third page A
                // returns to the main menu.
                Assert.Equal(page, M.getCurseur().X);
                Shot();
                MenuPress(0, Buttons.A);
            }
            Assert.Equal(0, M.getPage());
        }

        [Fact]
        public void MapSelection_LoadsElevenMapsAndGeneratesRandomOnes()
        {
            StartMenu();
            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.A);
            Assert.Equal(3, M.getPage());
            // Expected number of cities per map, where a camp whose position X is -1 has no city.
            int[] cities = { 6, 6, 4, 6, 5, 4, 4, 6, 6, 6, 6 };
            for (int map = 0; map < 11; map++)
            {
                Assert.Equal(map, M.getCurseur().Y);
                Assert.False(string.IsNullOrEmpty(D.getMapName(map)));
                Assert.Equal(cities[map], Enumerable.Range(0, 6).Count(i => City.getPos(i).X != -1));
                Shot();
                MenuPress(0, Buttons.DPadDown);
            }
            // Eleven downs leave the cursor on the last map, 10, rather than past it.
            Assert.Equal(10, M.getCurseur().Y);

            M.setCurseur(new Point(0, 1));
            D.loadMap(1);
            for (int tries = 0; tries < 3; tries++)
            {
                // The ground is copied because the comparison is made after the press changes the
                // map.
                int[,] before = (int[,])Map.getGround().Clone();
                // X on the map list generates a random map; each time the ground differs, no city
                // stands on water (ground 4) and every city cell holds deco 8.
                MenuPress(0, Buttons.X);
                Assert.NotEqual(before.Cast<int>(), Map.getGround().Cast<int>());
                for (int i = 0; i < 6; i++)
                {
                    Assert.NotEqual(4, Map.getGround(City.getPos(i)));
                    Assert.Equal(8, Map.getDeco(City.getPos(i)));
                }
            }
        }

        [Fact]
        public void Setup_PlayersJoinChooseAIAndTeamsThenStart()
        {
            ChooseMap(3);
            Assert.Equal(2, M.getPage());
            Assert.True(D.isPlaying(0));

            // Start from another pad joins that player and raises playerNb; Back removes it again.
            MenuPress(1, Buttons.Start);
            Assert.True(D.isPlaying(1));
            Assert.Equal(2, G.playerNb);
            MenuPress(1, Buttons.Back);
            Assert.False(D.isPlaying(1));
            Assert.Equal(1, G.playerNb);

            MenuPress(1, Buttons.A);
            Assert.Equal(2, D.getLevelIA(2));
            MenuPress(0, Buttons.DPadDown);
            MenuPress(0, Buttons.DPadDown);
            // Camp 2's AI level steps 2, 3, then wraps to 0.
            MenuPress(0, Buttons.A);
            Assert.Equal(3, D.getLevelIA(2));
            MenuPress(0, Buttons.A);
            Assert.Equal(0, D.getLevelIA(2));
            MenuPress(0, Buttons.DPadRight);
            MenuPress(0, Buttons.A);
            // Right then A sets the team of the same camp.
            Assert.Equal(4, D.getTeam(2));
            Shot();

            MenuPress(0, Buttons.B);
            // B goes to the editor page 7, and Start there returns to setup; Start on setup
            // launches the game with only player 0.
            Assert.Equal(7, M.getPage());
            MenuPress(0, Buttons.Start);
            Assert.Equal(2, M.getPage());
            MenuPress(0, Buttons.Start);
            Assert.False(G.inMenu);
            Assert.Equal(1, G.playerNb);
            Assert.True(D.isPlaying(0));
        }

        [Fact]
        public void Editor_PaintsGroundAndDecoAndPlacesHQs()
        {
            ChooseMap(2);
            Assert.Equal(7, M.getPage());
            for (int i = 0; i < 8; i++)
            {
                MenuPress(0, Buttons.DPadRight);
            }
            Point cell = D.getCase(D.getCursor(0));
            // Eight rights move the editor cursor onto cell (6,5).
            Assert.Equal(new Point(6, 5), cell);

            MenuPress(0, Buttons.RightShoulder);
            // Shoulders step the cell's ground code: right gives 4, left goes back to 0; triggers
            // step its deco code.
            Assert.Equal(4, Map.getGround(cell));
            MenuPress(0, Buttons.LeftShoulder);
            Assert.Equal(0, Map.getGround(cell));
            MenuPress(0, Buttons.RightTrigger);
            Assert.Equal(2, Map.getDeco(cell));
            MenuPress(0, Buttons.LeftTrigger);
            Assert.Equal(3, Map.getDeco(cell));
            Shot();

            MenuPress(0, Buttons.A);
            Assert.Equal(8, Map.getDeco(cell));
            // A on a cell places camp 4's HQ there: deco 8, the city moves and the cell becomes
            // camp 4's.
            Assert.Equal(cell, City.getPos(4));
            Assert.Equal(4, Map.getCamp(cell));
            MenuPress(0, Buttons.A);
            Assert.Equal(0, Map.getDeco(cell));
            // A on the HQ again removes it and leaves camp 4 with no towers.
            Assert.Equal(0, City.getTowerNb(4));

            MenuPress(0, Buttons.Start);
            Assert.Equal(2, M.getPage());
        }

        [Fact]
        public void EditorWater_RefusesATowerAsTheSeaDoes()
        {
            ChooseMap(2);
            Point cell = new Point(6, 5);
            D.setCursor(0, new Point(cell.X * G.caseSize.X, cell.Y * G.caseSize.Y));
            // Ground 4 is painted, then two Starts go editor, setup, game.
            MenuPress(0, Buttons.RightShoulder);
            MenuPress(0, Buttons.Start);
            MenuPress(0, Buttons.Start);
            Assert.False(G.inMenu);
            Assert.Equal(0, Map.getCamp(cell));

            City.setRessources(0, 0, 1000);
            D.buildTower(0, cell);
            // A tower on water is refused and the 1000 of resource 0 stay unspent.
            Assert.Equal(0, Map.getDeco(cell));
            Assert.Equal(1000, City.getRessources(0, 0));
        }

        [Fact]
        public void Play_BuildingMenuBuildsAndUpgradesATowerThatSpreadsInfluence()
        {
            StartGame(10);
            Assert.False(G.inMenu);
            Point cell = D.getCase(D.getCursor(0));
            Assert.Equal(new Point(2, 10), cell);
            // On map 10 player 0's cursor starts on (2,10) and (0,10) belongs to nobody.
            Assert.Equal(-1, Map.getCamp(new Point(0, 10)));

            City.setRessources(0, 0, 250);
            PlayPress(0, Buttons.A);
            // A opens the building menu, id 12; the next A builds a tower at the cursor.
            Assert.Equal(12, D.getGameMenu(0));
            Shot();
            PlayPress(0, Buttons.A);
            Assert.Equal(-1, D.getGameMenu(0));
            Assert.Equal(8, Map.getDeco(cell));
            // The HQ counts as a tower, so one new tower makes two; the build costs all 250 of
            // resource 0.
            Assert.Equal(2, City.getTowerNb(0));
            Assert.Equal(0, City.getRessources(0, 0));
            D.update();
            // Influence spreads on the next update, so (0,10) becomes camp 0's only then.
            Assert.Equal(0, Map.getCamp(new Point(0, 10)));

            City.setRessources(0, 1, 250);
            PlayPress(0, Buttons.A);
            PlayPress(0, Buttons.A);
            // 250 of resource 1 upgrade the tower to deco 9, then 250 of resource 2 to deco 10.
            Assert.Equal(9, Map.getDeco(cell));
            City.setRessources(0, 2, 250);
            PlayPress(0, Buttons.A);
            PlayPress(0, Buttons.A);
            Assert.Equal(10, Map.getDeco(cell));
            Assert.Equal(0, City.getRessources(0, 2));
            Shot();
        }

        [Fact]
        public void Economy_GathersFoodWoodAndStoneEachSecond()
        {
            StartGame(10);
            // The forest and quarry are placed next to the sawmill and the quarry building so both
            // may be built.
            Map.setForest(new Point(5, 10));
            Map.setCarrier(new Point(1, 10));
            City.setRessources(0, 0, 250);
            D.buildSawMill(0, new Point(4, 10));
            City.setRessources(0, 1, 500);
            D.buildCarrier(0, new Point(2, 10));
            D.buildMill(0, new Point(3, 11));
            Assert.Equal(new[] { 13, 12, 11 }, new[] { Map.getDeco(new Point(4, 10)), Map.getDeco(new Point(2, 10)), Map.getDeco(new Point(3, 11)) });
            // The sawmill spends 250 of resource 0, the quarry building and the mill together 500
            // of resource 1.
            Assert.Equal(0, City.getRessources(0, 0) + City.getRessources(0, 1));

            int land = City.getGroundNb(0);
            Assert.True(land > 0);
            City.updateLow();
            // One tick with land L gives L + 10 of resource 0, and 1 each of resources 1 and 2.
            Assert.Equal(new[] { land + 10, 1, 1 }, Enumerable.Range(0, 3).Select(r => City.getRessources(0, r)));

            D.changeLevelIA(0);
            D.changeLevelIA(0);
            Assert.Equal(3, D.getLevelIA(0));
            City.updateLow();
            // Level 3 doubles building output but not land: the second tick adds L + 20, 2 and 2,
            // so totals are 2L + 30, 3 and 3.
            Assert.Equal(new[] { 2 * land + 30, 3, 3 }, Enumerable.Range(0, 3).Select(r => City.getRessources(0, r)));
        }

        [Fact]
        public void Market_SetsTradesAndTradesTenToOne()
        {
            StartGame(10);
            PlayPress(0, Buttons.X);
            // X opens the market, menu 10; shoulders step the row's trade and A also raised 10 to
            // 100 here.
            Assert.Equal(10, D.getGameMenu(0));
            PlayPress(0, Buttons.RightShoulder);
            Assert.Equal(10, City.getTrade(0, 0));
            PlayPress(0, Buttons.A);
            Assert.Equal(100, City.getTrade(0, 0));
            PlayPress(0, Buttons.LeftShoulder);
            Assert.Equal(10, City.getTrade(0, 0));
            PlayPress(0, Buttons.DPadDown);
            PlayPress(0, Buttons.RightShoulder);
            Assert.Equal(10, City.getTrade(0, 1));
            Shot();
            PlayPress(0, Buttons.B);
            Assert.Equal(-1, D.getGameMenu(0));

            City.setRessources(0, 0, 1000);
            City.setRessources(0, 1, 0);
            int land = City.getGroundNb(0);
            City.updateLow();
            // Trade 0 at 10 turns 10 of resource 0 into 1 of resource 1: 1000 + L - 10 = L + 990.
            Assert.Equal(land + 990, City.getRessources(0, 0));
            Assert.Equal(1, City.getRessources(0, 1));
            // Trade 1 also needs 10 of resource 1 but the camp holds only 1, so no resource 2 is
            // made.
            Assert.Equal(0, City.getRessources(0, 2));
        }

        [Fact]
        public void AI_BuildsAndTradesByLevel()
        {
            StartGame(10);
            for (int camp = 0; camp < 6; camp++)
            {
                City.setRessources(camp, 0, 100000);
            }
            // 400 updates give the AI camps time to build and trade.
            for (int i = 0; i < 400; i++)
            {
                D.update();
            }
            Assert.True(City.getTowerNb(5) > 1);
            Assert.True(City.getRessources(5, 0) < 100000);
            Assert.NotEqual(0, City.getTrade(5, 0));
            Assert.NotEqual(0, City.getTrade(3, 0));
            // Camps 5 and 3 have set trades and camp 1 has not, so AI behaviour differs between
            // camps.
            Assert.Equal(0, City.getTrade(1, 0));
            // The human camp 0 is never spent by the AI.
            Assert.Equal(100000, City.getRessources(0, 0));
        }

        [Fact]
        public void Tutorial_ShowsDialoguesInTurnAndOnFirstBuildings()
        {
            StartGame(0);
            // Map 0 opens on dialogue 0; while a dialogue shows A opens no menu, and B steps to
            // the next dialogue and then closes them at -1.
            Assert.Equal(0, D.dialogue);
            Shot();
            PlayPress(0, Buttons.A);
            Assert.Equal(-1, D.getGameMenu(0));
            PlayPress(0, Buttons.B);
            Assert.Equal(1, D.dialogue);
            PlayPress(0, Buttons.B);
            Assert.Equal(-1, D.dialogue);

            PlayPress(0, Buttons.A);
            // Opening the building menu for the first time shows dialogue 2, and the first tower
            // built shows dialogue 3.
            Assert.Equal(2, D.dialogue);
            PlayPress(0, Buttons.B);
            City.setRessources(0, 0, 250);
            PlayPress(0, Buttons.A);
            Assert.Equal(3, D.dialogue);
            Assert.Equal("We've just build a clay tower.", D.getTexte().getDialogue(D.dialogue, 0));
        }

        [Fact]
        public void InfluencePauseAndLeaving_BackToMenuWhenTheLastPlayerLeaves()
        {
            StartGame(10);
            PlayPress(0, Buttons.Back);
            // Back toggles player 0's influence view; Start pauses and A resumes.
            Assert.True(D.showInfluence[0]);
            Shot();
            PlayPress(0, Buttons.Start);
            Assert.True(G.pause);
            Shot();
            PlayPress(0, Buttons.A);
            Assert.False(G.pause);
            PlayPress(0, Buttons.Start);
            PlayPress(0, Buttons.Back);
            // Back during pause makes player 0 leave, and with no player left the game returns to
            // the main menu.
            Assert.False(D.isPlaying(0));
            Assert.True(G.inMenu);
            Assert.Equal(0, M.getPage());
        }

        [Fact]
        public void End_VictoryAndDefeatThenBReturnsToMenuAndSaves()
        {
            ChooseMap(2);
            for (int camp = 1; camp < 4; camp++)
            {
                // In the editor setHQ on an existing HQ removes it, so camps 1 to 3 lose their
                // cities before the game starts.
                D.setHQ(City.getPos(camp));
            }
            MenuPress(0, Buttons.Start);
            MenuPress(0, Buttons.Start);
            D.update();
            // One update finds the game won: finish is set and player 0 gets menu 13.
            Assert.True(D.finish);
            Assert.Equal(13, D.getGameMenu(0));
            Shot();
            PlayPress(0, Buttons.B);
            Assert.True(G.inMenu);
            Assert.Equal(0, M.getPage());
            // B from the end screen goes back to the menu and writes the save.
            Assert.True(File.Exists(F.SaveFile));

            StartGame(10);
            City.removeCity(new Point(3, 10), 0);
            D.update();
            Assert.False(D.finish);
            // Losing player 0's own HQ shows menu 14 while finish stays false.
            Assert.Equal(14, D.getGameMenu(0));
            PlayPress(0, Buttons.B);
            Assert.True(G.inMenu);
        }

        [Fact]
        public void Trial_BuyScreenAfterSevenMinutesTwentyFive()
        {
            Assert.True(Guide.IsTrialMode);
            StartMenu();
            Update();
            Assert.True(G.trial);
            // Y in the menu does nothing visible: the marketplace never opens, so trial mode and
            // buying stay unchanged.
            MenuPress(0, Buttons.Y);
            Assert.True(Guide.IsTrialMode);
            Assert.False(G.buying);
            Shot();

            G.secondes = 7 * 60 + 24;
            Update();
            Assert.False(G.buying);
            // The buy screen opens at 7 min 25 s (445 s), not at 444 s.
            G.secondes = 7 * 60 + 25;
            Update();
            Assert.True(G.buying);
            Shot();
            BuyPress(0, Buttons.A);
            Assert.False(G.buying);
            Assert.True(Guide.IsTrialMode);
            Update();
            // A closes the buy screen, but the next Update opens it again because the time is
            // still past the limit; B asks to exit.
            Assert.True(G.buying);
            BuyPress(0, Buttons.B);
            Assert.True(ExitAsked());
        }

        [Fact]
        public void Music_AnotherSongWhenOneEnds()
        {
            StartMenu();
            SoundManager sound = D.getSoundManager();
            int song = sound.songNum;
            G.secondes += 0.5f;
            sound.update();
            Assert.Equal(song, sound.songNum);
            G.secondes += 2;
            sound.update();
            // Half a second more keeps the same song; 2.5 seconds in total makes the manager pick
            // another one.
            Assert.NotEqual(song, sound.songNum);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }
    }
}
