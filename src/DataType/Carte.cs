using Microsoft.Xna.Framework;

namespace DataType
{
    /// <summary>
    /// Map description: its size, then the ground and deco values stored as flat arrays.
    /// </summary>
    public class Carte
    {
        public Point mapSize;
        public int[] ground; //une valeur par case, ligne après ligne
        public int[] deco;
    }
}
