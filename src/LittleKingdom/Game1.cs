/*
 * Runs the XNA game loop. It sets up an 800×600 window, and FirstInit builds the shared Data plus
 * the drawing, input, menu and save helpers that LoadContent and the loop then use. Update gathers
 * real time into steps of at least 16 ms. Each step polls input, and every 60th step, while no
 * dialogue is open and play is running, runs the slow economy tick. Draw picks the buy screen, the
 * menu, or one or four viewports, whose rectangles setViewPortSize derives from the screen size.
 * The loop also follows the Guide overlay to pause music and play, and drives storage device
 * selection for the save manager.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace LittleKingdom
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public string gameName = "Little Kingdom";
        SpriteBatch batch;

        Data D;
        DataDraw DDraw;
        GameControl GControl;
        SaveManager SM;
        Menu M;

        /// <summary>
        /// Minimum milliseconds between logic steps; at a usual frame length of about 16.7 ms every
        /// frame passes it, so 60 steps last about one second.
        /// </summary>
        int timer = 16;
        float elapsedTime;
        /// <summary>
        /// Step counter; the slow tick runs when it reaches a multiple of 60.
        /// </summary>
        public int slow;
        public float secondes;

        public float viewportScale = 1f;
        Viewport menuViewport;
        Viewport[] viewport;
        public bool splitScreen = false;
        public bool pause = false;
        public bool endGame = false;
        public bool victory = false;
        public bool market = false;
        public bool buying = false;
        public bool inGuide = false;
        public Vector2 decalage;
        public int playerNb;

        public bool generateMap = true;
        public bool inMenu = true;

        public float masterScale = 1f;
        public Point mapSize;
        public Point caseSize;

        public bool started = false;

        public bool trial = false;

        public Game1()
        {
            // The manager is not kept in a field; creating it registers it with this Game, which
            // is enough for the device to be built.
            GraphicsDeviceManager graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            graphics.ApplyChanges();
            Content.RootDirectory = "Content";
            viewport = new Viewport[4];
            Window.Title = gameName;
        }

        internal void FirstInit()
        {
            mapSize = new Point(21,21);
            caseSize = new Point(32, 24);

            D = new Data(this);
            DDraw = new DataDraw(this, D);
            GControl = new GameControl(this, D);
            M = new Menu(this, D);
            SM = new SaveManager(this, D);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            batch = new SpriteBatch(GraphicsDevice);
            menuViewport = GraphicsDevice.Viewport; 
            // menuViewport is the full back buffer, captured here before setViewPortSize derives
            // the quadrants from it. DDraw and D come from FirstInit, which has to have run
            // already.
            setViewPortSize();

            DDraw.Load(Content);
            D.load(Content);
        }

        public void setViewPortSize()
        {
            // Split layout for more than one player: with an 800×600 buffer each quadrant is
            // 400×300, at (0,0), (400,0), (0,300) and (400,300). Viewport 0 keeps its zero origin.
            // Inside the menu the scale is always 1, whatever the layout.
            if (playerNb!=1&&splitScreen)
            {
                for (int i = 0; i < 4; i++)
                {
                    viewport[i].Width = menuViewport.Width / 2;
                    viewport[i].Height = menuViewport.Height / 2;
                }
                viewport[1].X = menuViewport.Width / 2;

                viewport[2].Y = menuViewport.Height / 2;

                viewport[3].X = menuViewport.Width / 2;
                viewport[3].Y = menuViewport.Height / 2;
                viewportScale = 0.5f;
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    viewport[i].Width = menuViewport.Width;
                    viewport[i].Height = menuViewport.Height;
                    viewport[i].X = 0;
                    viewport[i].Y = 0;
                }
                viewportScale = 1f;
            }
            if (inMenu)
            {
                viewportScale = 1f;
            }
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            trial = Guide.IsTrialMode;

            if (Guide.IsVisible)
            {
                inGuide = true;
                pause = true;
                D.getSoundManager().pauseMusic();
            }
            else
            {
                // When the Guide closes, music resumes, but play is unpaused only in the menu; a
                // running game stays paused.
                if (inGuide)
                {
                    inGuide = false;
                    D.getSoundManager().resumeMusic();
                    if (inMenu)
                    {
                        pause = false;
                    }
                }
            }

            // Only the whole-millisecond part of each frame is added; once the threshold is
            // reached, the sum goes into secondes and the accumulator restarts.
            elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            if (elapsedTime >= timer)
            {
                secondes += elapsedTime/ 1000;
                elapsedTime = 0;
                
                GControl.checkButton();

                slow++;
                
                //temps de demo
                if (trial && secondes >= 7 * 60 + 25)
                {
                    // In trial mode the limit is 7×60+25 = 445 accumulated seconds; buying then
                    // stops the updates below, and Draw shows the buy screen.
                    buying = true;
                }

                if (!D.finish && !buying)
                {
                    // While a dialogue is open the tick is skipped and slow keeps counting, so the
                    // next try comes 60 steps later. slow % 60 resets the counter to 0. The
                    // economy starts only once more than 4 accumulated seconds have passed.
                    if (slow % 60 == 0&&D.dialogue==-1)
                    {
                        slow = slow % 60;
                        if (!inMenu && !pause&&secondes >4)
                        {
                            D.getCity().updateLow();
                            D.updateLow();
                        }
                    }
                    // In the menu or while paused, only the sound manager keeps updating.
                    if (!inMenu && !pause)
                    {
                        D.update();
                    }
                    else
                    {
                        D.getSoundManager().update();
                    }
                }
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Immediate mode sends each sprite as it is drawn, which lets drawSplitScreen switch
            // GraphicsDevice.Viewport between players inside one Begin/End pair.
            batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            if (buying)
            {
                GraphicsDevice.Viewport = menuViewport;
                GraphicsDevice.Clear(Color.CornflowerBlue);

                DDraw.drawBuyScreen(batch);
            }
            else
            {
                if (inMenu)
                {
                    GraphicsDevice.Viewport = menuViewport;
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    if (!started)
                    {
                        DDraw.DrawLogo(batch);
                    }
                    else
                    {
                        DDraw.DrawMenu(batch);
                    }
                }
                else
                {
                    if (splitScreen && playerNb>1)
                    {
                        drawSplitScreen(batch);
                    }
                    else
                    {
                        drawSingleScreen(batch);
                    }
                }
            }
            batch.End();
            base.Draw(gameTime);
        }

        private void drawSingleScreen(SpriteBatch batch)
        {
            GraphicsDevice.Viewport = viewport[0];
            GraphicsDevice.Clear(Color.CornflowerBlue);

            DDraw.DrawBase(batch);
            // The shared layer is drawn once, then each playing slot 0–3 draws on top in the same
            // full-screen viewport.
            for (int i = 0; i < 4; i++)
            {
                if (D.isPlaying(i))
                {
                    DDraw.Draw(batch, i);
                }
            }
        }

        private void drawSplitScreen(SpriteBatch batch)
        {
            for (int i = 0; i < 4; i++)
            {
                if (D.isPlaying(i))
                {
                    GraphicsDevice.Viewport = viewport[i];
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DDraw.Draw(batch, i);
                }
                else
                {
                    // A quadrant with no active player is still cleared and filled by drawAndreil.
                    GraphicsDevice.Viewport = viewport[i];
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DDraw.drawAndreil(batch);
                }
            }
        }

        internal Menu getMenu()
        {
            return M;
        }

        public bool isStarted()
        {
            return started;
        }

        public void setStarted(bool ok)
        {
            // charger is called right away and again from foundDevice once a device has been
            // chosen.
            started = ok;
            searchDevice();
            SM.charger();
        }

        public void searchDevice()
        {
            // The search flag keeps a second selector from opening while one is pending. XNA
            // throws if a Guide dialog is shown while the Guide is already visible.
            if (!Guide.IsVisible&&!SM.search)
            {
                SM.search = true;
                StorageDevice.BeginShowSelector(
                                 new AsyncCallback(foundDevice), null);
            }
        }

        private void foundDevice(IAsyncResult r)
        {
            // The device is taken only when the selector has finished. search is cleared in every
            // case, so searchDevice can try again.
            if (r.IsCompleted)
            {
                SM.device = StorageDevice.EndShowSelector(r);
                SM.charger();
            }
            SM.search = false;
        }

        public static bool CanPlayerBuyGame(PlayerIndex player)
        {
            // Get the gamer object for this player index.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null)
            {
                // No one is signed in on that controller.
                return false;
            }
            else if (!gamer.IsSignedInToLive)
            {
                // The player is signed in, but not to Xbox Live, and can
                // therefore not purchase content.
                return false;
            }
            else if (!gamer.Privileges.AllowPurchaseContent)
            {
                // The player is signed in, but their parental controls prevent
                // them from purchasing content.
                return false;
            }

            return true;
        }

        internal void launchMarket(int player)
        {
            // The player slot maps to its controller through GControl.playerNum. When that gamer
            // cannot buy, a one-pane, online-only sign-in is offered instead.
            if (CanPlayerBuyGame(GControl.playerNum[player]) && !Guide.IsVisible)
            {
                Guide.ShowMarketplace(GControl.playerNum[player]);
            }
            else
            {
                if (!Guide.IsVisible)
                {
                    Guide.ShowSignIn(1, true);
                }
            }
        }

        internal SaveManager getSaveManager()
        {
            return SM;
        }

        public void deletePlayer(int player)
        {
            D.setPlaying(player, false);
            playerNb--;
            // The game ends only when the last player leaves during play. Dropping to one player
            // in split screen switches back to full screen, because setViewPortSize takes its else
            // branch when playerNb is 1.
            if (playerNb == 0 && !inMenu)
            {
                D.endGame();
            }
            pause = false;
            if(playerNb==1&&splitScreen){
                setViewPortSize();
            }
        }
    }
}
