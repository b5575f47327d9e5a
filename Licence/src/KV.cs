/*
 * Checks a serial against a name by regenerating the serial from its own first characters.
 * codeValidate normalises both strings, then gives the serial's prefix and the name to extendCode.
 * extendCode builds a checksum from a digit sum of the prefix (sumDigit) and a base-36 sum of
 * prefix and name (encode). The result is cut to sixteen characters and must equal the normalised
 * serial exactly. ConvertToBase, ConvertFromBase and Reverse do the base-36 arithmetic on
 * BigInteger values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Numerics;

namespace Licence
{
    public static class KV
    {
        #region Variables
        /// <summary>
        /// Characters removed from serials and generated checksums, so they never take part in a
        /// match.
        /// </summary>
        static List<string> characToReplace = new List<string>() { "0", "1", "O", "I" };
        const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Length a serial must have after normalisation; it also sets the prefix length and how
        /// many checksum characters are collected.
        /// </summary>
        static int defaultkeylength = 16;
        //ADD ITS OWN SEED
        static string seed = "SEEDPLACEHOLDER";
        #endregion

        public static bool codeValidate(string serial, string name, string machinecode, string version)
        {
            // The machine code and version are appended to the name, so both feed into the
            // expected serial.
            name += machinecode;
            name += version;
            if (serial == string.Empty || serial == string.Empty)
                return false;
            serial = serial.Replace("-", string.Empty);
            serial = serial.Replace(" ", string.Empty);
            name = name.Replace("-", string.Empty);
            name = name.Replace(" ", string.Empty);
            name = name.ToUpper();
            serial = serial.ToUpper();
            // Stripping runs after ToUpper, so lowercase o and i are removed too.
            foreach (string c in characToReplace)
                serial = serial.Replace(c, string.Empty);
            int keylength = serial.Length;
            //if a serial encoded in a different base length
            if (defaultkeylength != keylength)
                return false;
            // The prefix is 16/3 = 5 characters; extendCode returns 23 characters, of which only
            // the first 16 are compared.
            int initlen = initLen();
            if (extendCode(serial.Substring(0, initlen), name).Substring(0, defaultkeylength) == serial)
                return true;
            else
                return false;
        }
        private static int initLen()
        {
            return Math.Max((defaultkeylength / 3), 1);
        }
        private static string extendCode(string initcode, string name)
        {
            // For prefix ABCDE the digit values 10+11+12+13+14 give 60, which sumDigit turns into
            // 6AZ.
            string checksum = sumDigit(initcode);
            name += seed;
            name = name.Replace(" ", string.Empty);
            name = name.Replace("-", string.Empty);
            name = name.ToUpper();

            checksum += encode(initcode, name);
            checksum = checksum.ToUpper();
            foreach (string c in characToReplace)
                checksum = checksum.Replace(c, string.Empty);
            int cslength = checksum.Length;
            string finalchecksum = "";
            int j = 0;
            // Takes characters alternately from the front and back of the checksum (indices 0,
            // n-1, 1, n-2 and so on) until 14 are collected; the checksum needs at least seven
            // characters or Substring goes out of range.
            while (finalchecksum.Length < defaultkeylength - 2)
            {
                finalchecksum += checksum.Substring(j, 1);
                finalchecksum += checksum.Substring(cslength - j - 1, 1);
                j++;
            }
            return initcode + finalchecksum + "6F75";
        }
        private static string sumDigit(string str)
        {
            char[] guidArray = str.ToCharArray();
            BigInteger gsum = 0;
            // Adds each character's base-36 digit value: a digit counts as itself and a letter as
            // 10 to 35.
            for (int i = 0; i < guidArray.Count(); i++)
                gsum += ConvertFromBase(guidArray[i].ToString(), 36);
            // Digits 0 and 1 in the decimal sum become AZ and BY, keeping stripped characters out
            // of the result.
            return gsum.ToString()
                            .Replace("0", "AZ")
                            .ToString()
                            .Replace("1", "BY")
                            .ToString()
                            .Replace("O", "29")
                            .ToString()
                            .Replace("I", "38")
                            .ToString()
                            .Replace("o", "29")
                            .ToString()
                            .Replace("i", "38");

        }
        private static string encode(string guidSubString, string GUID)
        {
            BigInteger guidStrTimes = KV.ConvertFromBase(guidSubString, 36);

            BigInteger nameStrTimes = 0;
            // Reads the name as ten-character base-36 chunks and adds them; the last chunk takes
            // what remains, so length 23 gives chunks of 10, 10 and 3.
            for (int i = 0; i < GUID.Length; i += 10)
            {
                if ((GUID.Length >= i + 10))
                    nameStrTimes += KV.ConvertFromBase(GUID.Substring(i, 10), 36);
                else
                    nameStrTimes += KV.ConvertFromBase(GUID.Substring(i, 10 - (i + 10 - GUID.Length)), 36);
            }
            string result = KV.ConvertToBase(guidStrTimes + nameStrTimes, 36);
            foreach (string c in characToReplace)
                result = result.Replace(c, string.Empty);
            return result;
        }


        public static string ConvertToBase(BigInteger b10, int targetBase)
        {
            if (targetBase < 2)
                throw new ArgumentException("Target base must be greater than 2.", "targetBase");
            if (targetBase > 36)
                throw new ArgumentException("Target base must be less than 36.", "targetBase");

            if (targetBase == 10)
                return b10.ToString();
            StringBuilder resbuilder = new StringBuilder();
            // Repeated division yields digits least significant first, so the result is reversed;
            // 71 gives Z then 1, hence 1Z.
            while (b10 >= targetBase)
            {
                BigInteger remainder = b10 % targetBase;

                resbuilder.Append(chars[(int)remainder]);
                b10 = b10 / targetBase;
            }
            resbuilder.Append(chars[(int)b10]);

            string res = KV.Reverse(resbuilder.ToString());
            return res;

        }
        public static BigInteger ConvertFromBase(string bx, int fromBase)
        {
            if (fromBase < 2)
                throw new ArgumentException("Base must be greater than 2.", "fromBase");
            if (fromBase > 36)
                throw new ArgumentException("Base must be less than 36.", "fromBase");

            // Base 10 goes through int.Parse, so it is limited to int range.
            if (fromBase == 10)
                return int.Parse(bx);


            // Reversing makes index i carry the weight fromBase to the power i; characters outside
            // chars are skipped but still take up a position.
            bx = KV.Reverse(bx);
            BigInteger result = 0;
            bx = bx.ToUpper();
            for (int i = 0; i < bx.Length; i++)
            {
                int value = chars.IndexOf(bx[i]);
                if (value > -1)
                    result += (BigInteger)Math.Pow(fromBase, i) * value;
            }
            return result;

        }

        public static string Reverse(string s)
        {
            char[] charArray = new char[s.Length];
            int len = s.Length - 1;
            for (int i = 0; i <= len; i++)
                charArray[i] = s[len - i];
            return new string(charArray);
        }
    }
}
