using System.Text.RegularExpressions;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    /// <summary>
    /// Input rules shared by the screen management dialogs.
    /// </summary>
    public static class ValidationOfData
    {
        /// <summary>
        /// A login password is well formed when it holds only letters, digits, underscore and
        /// hyphen and its length lies between min and max, both inclusive.
        /// </summary>
        public static bool IsPSCheckedWell(string password, int min, int max)
        {
            if (string.IsNullOrEmpty(password) || password.Length < min || password.Length > max)
            {
                return false;
            }
            return Regex.IsMatch(password, "^[a-zA-Z_\\-0-9]+$");
        }
    }
}
