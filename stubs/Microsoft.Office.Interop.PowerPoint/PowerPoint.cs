// Stand-in for PowerPoint's COM interop: no PowerPoint runs here, so opening a presentation fails as on a PC without it.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();

        public void Quit()
        {
        }
    }

    public class Presentations
    {
        /// <summary>Fails with "class not registered", as COM does where PowerPoint is not installed.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            throw new COMException("PowerPoint is not installed", unchecked((int)0x80040154));
        }
    }

    public class Presentation
    {
        private Presentation()
        {
        }

        public Slides Slides { get; }

        public void Close()
        {
        }
    }

    public class Slides
    {
        private Slides()
        {
        }

        public int Count { get; }

        public Slide this[object Index] => null;
    }

    public class Slide
    {
        private Slide()
        {
        }

        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
        }
    }
}
