/*
 * Gives the whole test run one shared game and gives each test a fresh start on it, reaching
 * private members by reflection. GameFixture points the user data folder at a temp directory,
 * builds the game and runs one frame. GameTest is built anew for every test: it deletes the save,
 * reruns FirstInit and LoadContent, resets the public flags and fetches the private Data and
 * GameControl again. The press helpers fake one gamepad state and call a handler directly, and
 * StartMenu, ChooseMap and StartGame build on one another to reach the main menu, the setup or a
 * running game.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LittleKingdom;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LittleKingdom.Tests
{
    // One game for all tests, made and started as Program does (SDL wants one game at a time).
    public class GameFixture : IDisposable
    {
        public readonly Game1 G;
        public readonly string SaveFile;

        public GameFixture()
        {
            string home = Path.Combine(Path.GetTempPath(), "littlekingdom-tests");
            // On Linux, .NET resolves LocalApplicationData from XDG_DATA_HOME, so storage
            // containers and the save end up under this temp folder; the tests expect the save at
            // SaveFile.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            SaveFile = Path.Combine(home, "Little Kingdom", "Little Kingdom.sav");
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            G = new Game1();
            G.FirstInit();
            // RunOneFrame does the platform start-up and one update and draw, so the graphics
            // device exists before any test calls Shot.
            G.RunOneFrame();
        }

        public void Dispose()
        {
            G.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    // Each test starts from a new FirstInit on the shared game, with its content loaded again.
    [Collection("game")]
    public abstract class GameTest
    {
        protected readonly GameFixture F;
        protected readonly Game1 G;
        internal Data D;
        internal GameControl C;
        internal Menu M { get { return G.getMenu(); } }
        internal Map Map { get { return D.getMap(); } }
        internal City City { get { return D.getCity(); } }

        protected GameTest(GameFixture fixture)
        {
            F = fixture;
            G = fixture.G;
            // Removing the save stops options written by an earlier test from coming back at the
            // next StartMenu.
            File.Delete(F.SaveFile);
            NewStart();
        }

        protected void NewStart()
        {
            G.FirstInit();
            Call(G, "LoadContent");
            G.inMenu = true;
            G.started = false;
            G.pause = false;
            G.buying = false;
            G.playerNb = 0;
            G.secondes = 0;
            // D and C are read after FirstInit because each start may replace them; M, Map and
            // City are properties so they always follow the current D.
            D = Get<Data>(G, "D");
            C = Get<GameControl>(G, "GControl");
        }

        internal static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        // the pads as the handlers read them: these buttons pressed now, nothing before
        void Pad(int player, Buttons[] buttons)
        {
            C.padOld[player] = new GamePadState();
            // A default old state makes every listed button a new press; triggers are separate
            // constructor arguments, so a listed trigger gets full pressure.
            C.padNew[player] = new GamePadState(Vector2.Zero, Vector2.Zero,
                buttons.Contains(Buttons.LeftTrigger) ? 1 : 0, buttons.Contains(Buttons.RightTrigger) ? 1 : 0, buttons);
        }

        protected void MenuPress(int player, params Buttons[] buttons)
        {
            Pad(player, buttons);
            C.checkMenuPress(player);
        }

        protected void PlayPress(int player, params Buttons[] buttons)
        {
            Pad(player, buttons);
            Call(C, "checkGamePress", player);
        }

        protected void BuyPress(int player, params Buttons[] buttons)
        {
            Pad(player, buttons);
            Call(C, "checkBuyPress", player);
        }

        protected void Update()
        {
            // One 16 ms frame; tests that depend on elapsed time set G.secondes before calling
            // this.
            Call(G, "Update", new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
        }

        // draws one frame into a picture of the window
        protected Color[] Shot()
        {
            RenderTarget2D target = new RenderTarget2D(G.GraphicsDevice, 800, 600);
            G.GraphicsDevice.SetRenderTarget(target);
            Call(G, "Draw", new GameTime());
            // Unbinding the target sends later draws back to the window; pixels come out row by
            // row, so (x, y) sits at y * 800 + x.
            G.GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[800 * 600];
            target.GetData(pixels);
            target.Dispose();
            return pixels;
        }

        protected bool ExitAsked()
        {
            FieldInfo exit = typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
            bool asked = (bool)exit.GetValue(G);
            // The exit request is read from MonoGame's private flag, then that flag and draw
            // suppression are cleared so the shared game keeps updating and drawing for later
            // tests.
            exit.SetValue(G, false);
            typeof(Game).GetField("_suppressDraw", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(G, false);
            return asked;
        }

        // past the logo and the title, A pressed: the main menu
        protected void StartMenu()
        {
            // At 6 seconds a press passes the logo and title; at 5 it is still ignored, as the
            // start test checks.
            G.secondes = 6;
            MenuPress(0, Buttons.A);
        }

        // map selection, that map, A: player 0 joins the setup (the editor for map 2)
        protected void ChooseMap(int map)
        {
            StartMenu();
            M.setPage(3);
            M.moveCurseurY(map);
            // setPage(3) skips the menu navigation; on that page the cursor row is the map number.
            MenuPress(0, Buttons.A);
        }

        // then Start: player 0 plays it
        protected void StartGame(int map)
        {
            ChooseMap(map);
            MenuPress(0, Buttons.Start);
        }
    }
}
