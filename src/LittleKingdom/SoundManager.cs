/*
 * Plays background music and sound effects through MediaPlayer and SoundEffect. load fills three
 * songs and seven effects and must run before update, since the song entries are null until then.
 * update compares the whole seconds since the current song started with its duration and switches
 * to a different random song once it has run out. Music and effects play only when the save
 * manager's settings allow them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace LittleKingdom
{
    class SoundManager
    {
        Data D;
        Game1 G;

        /// <summary>
        /// Index of the current song. It starts at 0, so the first chooseMusic always picks 1 or 2.
        /// </summary>
        public int songNum;
        int musicNb = 3;
        Song[] song;

        MediaLibrary sampleMediaLibrary;

        SoundEffect[] Fx;

        /// <summary>
        /// The G.secondes value, truncated to whole seconds, at which the current song started.
        /// </summary>
        int musicStart;


        public SoundManager(Game1 G, Data D)
        {
            this.G = G;
            this.D = D;

            song = new Song[musicNb];
            sampleMediaLibrary = new MediaLibrary();

            MediaPlayer.Volume = 0.75f;

            Fx = new SoundEffect[7];
        }

        internal void load(ContentManager content)
        {
            song[0] = content.Load<Song>("music/Folk Round");
            song[1] = content.Load<Song>("music/Finding the Balance");
            song[2] = content.Load<Song>("music/Chee Zee Cave");

            Fx[0] = content.Load<SoundEffect>("music/sound/bow");
            Fx[1] = content.Load<SoundEffect>("music/sound/attack");
            Fx[2] = content.Load<SoundEffect>("music/sound/putTrap");
            Fx[3] = content.Load<SoundEffect>("music/sound/healing");
            Fx[4] = content.Load<SoundEffect>("music/sound/boom");
            Fx[5] = content.Load<SoundEffect>("music/sound/trap");
            Fx[6] = content.Load<SoundEffect>("music/sound/sleep");
        }

        internal void update()
        {
            // Example: a song started at 100 with the clock now at 245.7 gives 145, which is
            // compared with the song's total seconds.
            int music_time = (int)(G.secondes - musicStart);

            if (music_time > song[songNum].Duration.TotalSeconds)
            {
                chooseMusic();
            }
            
        }

        public void stopMusic()
        {
            MediaPlayer.Stop();
        }

        internal void playMusic(int num)
        {
            if (G.getSaveManager().getMusic())
            {
                musicStart = (int)G.secondes;
                MediaPlayer.Play(song[songNum]);
            }
        }

        /// <summary>
        /// num indexes Fx, so valid values are 0 to 6.
        /// </summary>
        internal void playSound(int num)
        {
            if (G.getSaveManager().getSound())
            {
                Fx[num].Play();
            }
        }

        internal void chooseMusic()
        {
            int new_song = D.getRandom().Next(musicNb);

            // Redraws until the pick differs from the current song, so a track never plays twice
            // in a row.
            while (songNum == new_song)
            {
                new_song = D.getRandom().Next(musicNb);
            }

            songNum = new_song;
            playMusic(songNum);
        }

        internal void pauseMusic()
        {
            MediaPlayer.Pause();
        }

        internal void resumeMusic()
        {
            MediaPlayer.Resume();
        }
    }
}
