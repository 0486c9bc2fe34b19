/*
 * Checks that a password contains only ASCII letters and digits and that its length falls within
 * an inclusive range.
 */
using System.Text.RegularExpressions;

namespace Evtavo.Platform.Global
{
    public class PasswordFormatCheck
    {
        /// <summary>
        /// Length is checked before the pattern. An empty string passes when iMinLong is 0 because
        /// the pattern uses *, and a null string throws at Length.
        /// </summary>
        public static bool fnIsDigitOrLetter(string strMessage, int iMinLong, int iMaxLong)
        {
            bool flag = false;
            string strPat = @"^[a-zA-Z0-9]*$";
            if (strMessage.Length >= iMinLong && strMessage.Length <= iMaxLong)
            {
                if (Regex.IsMatch(strMessage, strPat))
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            return flag;
        }
    }
}
