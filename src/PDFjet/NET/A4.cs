namespace PDFjet.NET
{
    /**
     *  A4 paper format constants in portrait and landscape orientations.
     *
     */

    public class A4
    {
        /// <summary>
        /// Sizes are in PDF points, with width first.
        /// </summary>
        public static readonly float[] PORTRAIT = {
                595f,
                842f
        };

        public static readonly float[] LANDSCAPE = {
                842f,
                595f
        };
    }
}
