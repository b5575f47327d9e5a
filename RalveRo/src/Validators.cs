using System;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace RalveRo
{
    static class Validators
    {
        public static bool Empty(string text)
        {
            // Text made only of whitespace counts as empty.
            if (text.Trim() == "")
            {
                return true;
            }
            return false;
        }

        public static bool NotEmpty(string text)
        {
            return !Empty(text);
        }

        public static bool Different(dynamic object1, dynamic object2)
        {
            if (object1 is string && object2 is string)
            {
                // Strings are compared after trimming and lowercasing, so " Abc" and "abc " count
                // as the same value.
                if (((string)object1).Trim().ToLower() == ((string)object2).Trim().ToLower())
                {
                    return false;
                }
            }
            else
            {
                Type type1 = object1?.GetType();
                Type type2 = object2?.GetType();
                // With dynamic operands the == operator is chosen at run time from the actual
                // types. Numbers compare by value, and a string paired with a non-string lands
                // here: with no == between the two types, the values differ.
                try
                {
                    if(object1 == object2)
                    {
                        return false;
                    }
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Check if two dynamic objects are the same, opposite of Different
        /// </summary>
        /// <param name="object1">Object to compare</param>
        /// <param name="object2">Other object to compare</param>
        /// <returns>true if two objects are the same</returns>
        public static bool Same(dynamic object1, dynamic object2)
        {
            return !Different(object1, object2);
        }

        public static bool IsNullOrEmpty(dynamic objet)
        {
            // Only strings are tested for blankness. Any other non-null value, such as 0, counts
            // as present.
            if (IsNull(objet) || (objet is string && Empty((string)objet)))
            {
                return true;
            }
            return false;
        }

        public static bool IsNull(dynamic text)
        {
            if (text == null)
            {
                return true;
            }
            return false;
        }

        public static bool ValidEmail(string text)
        {
            Regex r = new Regex(@"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?", RegexOptions.IgnoreCase);
            // The pattern is the first check. The address must also parse as a MailAddress below.
            if (r.IsMatch(text) == false)
            {
                return false;
            }
            try
            {
                // The constructor throws FormatException for malformed addresses, and that
                // exception becomes false.
                new MailAddress(text);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
