/*
 * Packs a phone number of up to 16 symbols into 8 bytes and back. write_to maps each character to
 * a 4-bit code; compress stores the first 7 codes as a base-16 number and the last 9 as a base-11
 * number, each in 4 big-endian bytes. read_from reverses this with repeated division and maps the
 * codes back to characters.
 */
using System;

namespace IxvoNor
{
    class PhoneNumber
    {
        /// <summary>
        /// Only the low 4 bits count; codes 14 and 15, the latter written for any unsupported
        /// character, come back as '?'.
        /// </summary>
        private static int bin2num(int hex)
        {
            hex &= 15;
            if (hex < 10)
                return ('0' + hex);
            if (hex == 10)
                return ' ';
            if (hex == 11)
                return '*';
            if (hex == 12)
                return '+';
            if (hex == 13)
                return '-';
            return '?';
        }

        public static string read_from(byte[] buffer, int offset)
        {
            byte[] raw = uncompress(buffer, offset);
            string s = "";
            for (int i = 0; i < raw.Length; i++)
            {
                s += (char)bin2num(raw[i]);
            }
            return s;
        }

        /// <summary>
        /// Input shorter than 16 characters is padded with spaces (code 10) and characters past 16
        /// are dropped, so exactly 8 bytes are written at offset. Reading them back gives 16
        /// characters, trailing spaces included.
        /// </summary>
        public static void write_to(string phone, byte[] buffer, int offset)
        {
            char[] c_phone = phone.ToCharArray();
            byte[] raw = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                if (i < c_phone.Length)
                    raw[i] = (byte)num2bin(c_phone[i]);
                else
                    raw[i] = (byte)num2bin(' ');
            }

            Array.Copy(compress(raw), 0, buffer, offset, 8);
        }

        private static int num2bin(char c)
        {
            if ((c >= '0') && (c <= '9'))
                return (c - '0');
            if (c == ' ')
                return 10;
            if (c == '*')
                return 11;
            if (c == '+')
                return 12;
            if (c == '-')
                return 13;
            return 15;
        }

        /// <summary>
        /// Treats src_length bytes as one big-endian number and divides it by radix dst_length
        /// times. Each pass leaves the quotient in src and the remainder as the next digit, filled
        /// from the end of dst toward its start. The remainder stays below radix, so the remainder
        /// shifted by 8 plus one byte fits in a ushort.
        /// </summary>
        private static void uncompress_32(byte[] src, int src_off, int src_length, byte[] dst, int dst_off, int dst_length, int radix)
        {
            for (int i = 0; i < dst_length; i++)
            {
                int j;
                ushort remainder = 0;
                for (j = 0; j < src_length; j++)
                {
                    remainder <<= 8;
                    remainder += src[src_off + j];
                    src[src_off + j] = (byte)(remainder / radix);
                    remainder %= (ushort)radix;
                }
                dst[dst_off + dst_length - i - 1] = (byte)remainder;
            } // for (i)
        }

        private static byte[] uncompress(byte[] phone, int offset)
        {
            byte[] buf = new byte[16];
            // uncompress_32 consumes its source, so it works on a copy and the caller's bytes stay.
            byte[] copy = new byte[8];
            Array.Copy(phone, offset, copy, 0, 8);
            uncompress_32(copy, 0, 4, buf, 0, 7, 16);
            uncompress_32(copy, 4, 4, buf, 7, 9, 11);
            return buf;
        }

        /// <summary>
        /// Combines the codes with the first one most significant: codes 1 to 7 in base 16 give
        /// 0x01234567, which is stored as 01 23 45 67.
        /// </summary>
        private static void compress_32(byte[] src, int src_off, int src_count, byte[] dst, int dst_off, int radix)
        {
            long value = 0; long factor = 1;
            for (int i = src_count - 1; i >= 0; i--)
            {
                int digit = src[src_off + i];
                value += digit * factor;
                factor *= radix;
            }
            dst[dst_off + 0] = (byte)((value >> 24) & 255);
            dst[dst_off + 1] = (byte)((value >> 16) & 255);
            dst[dst_off + 2] = (byte)((value >> 8) & 255);
            dst[dst_off + 3] = (byte)((value >> 0) & 255);
        }

        private static byte[] compress(byte[] pnum)
        {
            byte[] buf = new byte[8];
            compress_32(pnum, 0, 7, buf, 0, 16);
            compress_32(pnum, 7, 9, buf, 4, 11);
            return buf;
        }

        /// <summary>
        /// Matches the packing: positions 0 to 6 are base 16 and take all five symbol kinds, while
        /// positions 7 and on are base 11 and take only digits and space, codes 0 to 10.
        /// </summary>
        public static bool is_valid_char(int index, char ch)
        {
            if (index >= 7)
            {
                if ((ch >= '0') && (ch <= '9'))
                    return true;
                if (ch == ' ')
                    return true;
            }
            else
            {
                if ((ch >= '0') && (ch <= '9'))
                    return true;
                if (ch == '*')
                    return true;
                if (ch == ' ')
                    return true;
                if (ch == '+')
                    return true;
                if (ch == '-')
                    return true;
            }
            return false;
        }
    }
}
