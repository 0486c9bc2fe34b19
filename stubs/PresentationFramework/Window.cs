// Stand-in for WPF's Window and DataGrid under Mono: the types only, so that classes holding one in a field load
// (003's PublishBLL keeps its progress box, a WaitingBox window; 002's import view model keeps the program grid).
namespace System.Windows
{
    public class Window
    {
    }
}

namespace System.Windows.Controls
{
    public class DataGrid
    {
    }
}
