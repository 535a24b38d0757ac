// Stand-in for a missing piece of the outside deflate library that src/Unity/IO/Compression/CopyEncoder.cs
// comes from: the input window that CopyEncoder reads and consumes. Written from CopyEncoder's calls.
namespace Unity.IO.Compression
{
    internal class DeflateInput
    {
        public byte[] Buffer;
        public int StartIndex;
        public int Count;

        /// <summary>Moves the start forward by n bytes.</summary>
        public void ConsumeBytes(int n)
        {
            StartIndex += n;
            Count -= n;
        }
    }
}
