// Stand-in for WPF's MessageBox under Mono: no one is there to answer, so Show returns None (the box was not answered).
// 004's Installer shows one after an install result.
namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBoxResult.None;
        }
    }
}
