/*
 * Writes one uncompressed DEFLATE block: three header bits carrying the final flag, padding to a
 * byte boundary, the 16-bit length and its one's complement, and then the raw bytes taken from the
 * input.
 */
using System;

namespace Unity.IO.Compression
{
	internal class CopyEncoder
	{
		private const int PaddingSize = 5; //for align buffer
		private const int MaxUncompressedBlockSize = 65536; /* 64 KB */

		public CopyEncoder()
		{
		}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
		{
			int count = 0;
			if (input != null)
			{
				count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
				// The block size is capped at 65536 - 5 = 65531 bytes, so the ushort cast holds; a
				// null input writes an empty block.
				if (count > MaxUncompressedBlockSize - PaddingSize)
					count = MaxUncompressedBlockSize - PaddingSize;
			}

			if (isFinal)
				output.WriteBits(3, 0x1);
			else
				output.WriteBits(3, 0x0);
			output.FlushBits();

			WriteLenNLen((ushort)count, output);

			if (input != null && count > 0)
			{
				output.WriteBytes(input.Buffer, input.StartIndex, count);
				input.ConsumeBytes(count);
			}
		}

		private void WriteLenNLen(ushort len, OutputBuffer output)
		{
			output.WriteUInt16(len);
			ushort onesComplementOfLen = (ushort)~len;
			output.WriteUInt16(onesComplementOfLen);
		}
	}
}
