namespace SilverlightApplication3
{
    /// <summary>
    /// One message between players, as client_connection writes it: command 1 starts a level,
    /// command 2 places a tower of image_key at X, Y.
    /// </summary>
    public class client_pack
    {
        public int command;
        public int X;
        public int Y;
        public int image_key;
    }
}
