/*
 * Holds two boolean flags and a three-slot array of flags, all false at start.
 */
namespace LittleKingdom
{
    public class SaveInfo
    {
        public bool noMusic, noSound;
        public bool[] used;

        public SaveInfo()
        {
            used = new bool[3];
        }
    }
}
