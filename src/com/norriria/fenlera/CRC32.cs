/*
 * Computes the standard table-driven CRC-32: the ASCII bytes of "123456789" give 0xCBF43926, and
 * an empty array gives 0.
 */
namespace com.norriria.fenlera
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320), as zip and PNG use it.
    /// </summary>
    public class CRC32
    {
        private static readonly uint[] table = MakeTable();

        private static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    // Each table entry is its index shifted out over eight steps, xoring in the
                    // polynomial whenever a 1 bit drops off.
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                t[n] = c;
            }
            return t;
        }

        public static int GetCrc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            // The final xor undoes the all-ones start; the cast to int turns results of 0x80000000
            // and above negative.
            return (int)(crc ^ 0xFFFFFFFF);
        }
    }
}
