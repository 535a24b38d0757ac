namespace PDFjet.NET
{
    /**
     *  A3 paper format constants in portrait and landscape orientations.
     *
     */

    public class A3
    {
        /// <summary>
        /// Sizes are in PDF points, with width first.
        /// </summary>
        public static readonly float[] PORTRAIT = {
                842f,
                1191f
        };

        public static readonly float[] LANDSCAPE = {
                1191f,
                842f
        };
    }
}
