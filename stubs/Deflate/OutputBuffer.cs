// Stand-in for a missing piece of the outside deflate library that src/Unity/IO/Compression/CopyEncoder.cs
// comes from: a deflate bit writer that fills a byte array least significant bit first. Written
// from CopyEncoder's calls.
namespace Unity.IO.Compression
{
    internal class OutputBuffer
    {
        byte[] byteBuffer;
        int pos;
        uint bitBuf;
        int bitCount;

        public OutputBuffer(byte[] output)
        {
            byteBuffer = output;
        }

        public int FreeBytes { get { return byteBuffer.Length - pos; } }

        /// <summary>The bytes that the pending bits take.</summary>
        public int BitsInBuffer { get { return (bitCount + 7) / 8; } }

        public void WriteBits(int count, uint bits)
        {
            bitBuf |= bits << bitCount;
            bitCount += count;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        /// <summary>Writes the pending bits, padding the last byte with zeros.</summary>
        public void FlushBits()
        {
            if (bitCount > 0) WriteBits(8 - bitCount, 0);
        }

        public void WriteUInt16(ushort value)
        {
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        public void WriteBytes(byte[] byteArray, int offset, int count)
        {
            System.Array.Copy(byteArray, offset, byteBuffer, pos, count);
            pos += count;
        }
    }
}
