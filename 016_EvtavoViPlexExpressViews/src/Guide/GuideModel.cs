/*
 * Describes one guide step: the element to highlight (Uc), a window and the hint text (Content).
 * GuideWin reads Uc and Content from each entry it shows.
 */
using System.Windows;

namespace Evtavo.ViPlex.Express.Views.Guide
{
  public class GuideModel
    {
        #region 字段
        private FrameworkElement _uc;

        public FrameworkElement Uc {   
            get { return _uc; } 
            set { _uc = value; } 
        }
        private Window _window;

        public Window Window
        {
            get { return _window; }
            set { _window = value; }
        }
        private string _content;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        #endregion
    }
}
