/*
 * Builds one S-record of type S3 (32-bit address) as ASCII bytes from an address and a block of
 * data. It also holds a console demo that prints the BitConverter byte arrays for sample uint
 * values. The record is written into a fixed 1024-byte buffer that is returned whole, and any
 * exception while filling it is only logged through DataLog.
 */
using System;
using System.Text;

namespace GalbeLor.BL
{
    public static class AppLibrary
    {
        public static byte[] ConvertToSrec(uint Address, byte[] DataBytes)
        {
            byte byteSum;
            uint recordLength;          // byte count = data bytes + 4 address bytes + 1 checksum byte
            // Returned as is: the record text, then CR LF and a zero byte, then unused zero bytes.
            // A record takes 2 * length + 17 bytes, so more than 503 data bytes runs past the end;
            // the IndexOutOfRangeException is caught below and the partly filled buffer is still
            // returned.
            byte[] SRecControlByte = new byte[1024];
            uint i = 0, DataIndex = 0;
            // Lookup table that maps a nibble 0..15 to its upper-case hex digit.
            byte[] ascii = System.Text.Encoding.ASCII.GetBytes("0123456789ABCDEF");

            try
            {
                // The count field covers the 4 address bytes, the data and 1 checksum byte, so 2
                // data bytes give 7.
                recordLength = (uint)DataBytes.Length + 5;

                // Seeds the checksum with the count and the four address bytes. In C# addition
                // binds tighter than &, so the first term is (recordLength + Address) & 0xFF,
                // whose low byte equals the sum of the two low bytes. The byte cast keeps only the
                // low 8 bits.
                byteSum = (byte)((recordLength + Address & 0x000000FF) +
                                 (Address >> 8 & 0x000000FF) +
                                 (Address >> 16 & 0x000000FF) +
                                 (Address >> 24 & 0x000000FF));

                #region Write the srec Record Data

                SRecControlByte[i++] = (byte)'S';                // Record Type
                SRecControlByte[i++] = (byte)'3';

                SRecControlByte[i++] = ascii[(recordLength >> 4 & 0x0F)]; // Record Length
                SRecControlByte[i++] = ascii[(recordLength & 0x0F)];

                SRecControlByte[i++] = ascii[(Address >> 28 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 24 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 20 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 16 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 12 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 8 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address >> 4 & 0x0F)];
                SRecControlByte[i++] = ascii[(Address & 0x0F)];

                // Each data byte becomes two hex characters, high nibble first, and is also added
                // into the running checksum.
                while (DataIndex < DataBytes.Length)
                {
                    SRecControlByte[i++] = ascii[((DataBytes[DataIndex] >> 4) & 0x0F)];
                    SRecControlByte[i++] = ascii[(DataBytes[DataIndex] & 0x0F)];

                    byteSum += DataBytes[DataIndex++];
                }

                // Ones' complement of the byte sum. Example: address 0x00001000 and data {0x01,
                // 0x02} give 7 + 0x10 + 1 + 2 = 0x1A, which becomes 0xE5, and the record reads
                // S307000010000102E5.
                byteSum ^= 0xFF;

                SRecControlByte[i++] = ascii[((byteSum >> 4) & 0x0F)];
                SRecControlByte[i++] = ascii[(byteSum & 0x0F)];

                // CR LF ends the line, and the zero byte after it marks where the text stops
                // inside the larger buffer.
                SRecControlByte[i++] = 0x0D;
                SRecControlByte[i++] = 0x0A;
                SRecControlByte[i++] = 0x00;

                #endregion
            }
            catch (System.Exception excpt)
            {
                DataLog.Log(excpt.Message);
            }
            finally
            {
            }
            return SRecControlByte;
        }
        /// <summary>
        /// Console demo that prints each sample uint next to the bytes from BitConverter.GetBytes,
        /// which follow the machine's byte order.
        /// </summary>
        public static class GetBytesUInt32Demo
        {
            const string formatter = "{0,16}{1,20}";

            public static void GetBytesUInt32(uint argument)
            {
                byte[] bytes = BitConverter.GetBytes(argument);
                Console.WriteLine(formatter, argument, BitConverter.ToString(bytes));
            }
            public static void Test()
            {
                Console.WriteLine(
                "This example of the BitConverter.GetBytes( uint ) \n" +
                "method generates the following output.\n");

                Console.WriteLine(formatter, "uint", "byte array");
                Console.WriteLine(formatter, "----", "----------");

                GetBytesUInt32(0x0f);
                GetBytesUInt32(0x3ff);
                GetBytesUInt32(0x100000);
                GetBytesUInt32(0x3B9ACA00);
                GetBytesUInt32(0);
                GetBytesUInt32(0x7fffffff);
                GetBytesUInt32(0xffffffff);
            }

        }
    }

}
