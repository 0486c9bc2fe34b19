// Stand-in for WPF's Canvas under Mono: the type only, so that models holding one (022's SceneData) load.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Controls
{
    public class Canvas
    {
    }
}
