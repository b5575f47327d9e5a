/*
 * Converts secrets between SecureString and a Base64 text form protected with Windows DPAPI for
 * the current user, with a fixed additional entropy value. EncryptString turns the SecureString
 * into a plain string, encodes it as UTF-16 and protects it; DecryptString reverses those steps
 * and returns a read-only SecureString.
 */
using System;
using System.Text;

using System.Security;
using System.Security.Cryptography;

namespace RalveRo
{
    class EncryptedString
    {
        /// <summary>
        /// Protect and Unprotect must get the same bytes, so changing them makes DecryptString
        /// return an empty SecureString for every value stored before.
        /// </summary>
        private static byte[] salt = Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");
        public static string EncryptString(System.Security.SecureString input)
        {
            byte[] encryptedData = ProtectedData.Protect(
                Encoding.Unicode.GetBytes(ToInsecureString(input)),
                salt,
                DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encryptedData);
        }
        public static SecureString DecryptString(string encryptedData)
        {
            try
            {
                byte[] decryptedData = ProtectedData.Unprotect(
                    Convert.FromBase64String(encryptedData),
                    salt,
                    DataProtectionScope.CurrentUser);
                return ToSecureString(Encoding.Unicode.GetString(decryptedData));
            }
            catch
            {
                return new SecureString();
            }
        }
        public static SecureString ToSecureString(string input)
        {
            SecureString secure = new SecureString();
            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }
        public static string ToInsecureString(SecureString input)
        {
            string returnValue = string.Empty;
            IntPtr ptr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Clears the unmanaged copy before freeing it, even when the conversion throws.
                System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }
    }
}
