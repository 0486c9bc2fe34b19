/*
 * Builds an overlay that points out one element of a host window or user control. Both
 * constructors size the overlay to the host and show the entry at `index` (0 at that point),
 * labelled `index + 1`. For a Window host, `show` clips `border` so it covers everything except
 * the target element, then puts a numbered HintUC on `canvas` next to the element. For a
 * UserControl host, `showUserContorl` places the same hint without any clipping. Both methods
 * increment `index` after adding the hint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Guide
{
    /// <summary>
    /// GuideWin.xaml 的交互逻辑
    /// </summary>
    public partial class GuideWin : Window
    {
        #region 私有字段
        /// <summary>
        /// Guide entries. Both constructors read `list[0]`, so an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<GuideModel> list;
        /// <summary>
        /// Passed unchanged into every HintUC that is created.
        /// </summary>
        private Action<int> noTipAction;
        /// <summary>
        /// Running clip geometry. It starts empty, gains the full overlay rectangle and then has
        /// the target rectangle removed.
        /// </summary>
        private PathGeometry borGeometry = new PathGeometry();
        private int index = 0;/*从0开始,用于计数*/
        private HintUCPosition hintUcType = HintUCPosition.RightTop;//提示框的位置

        /// <summary>
        /// Hint size in pixels, passed to HintUC. The width also sets the RightTop offset.
        /// </summary>
        private int huitUcWidth = 260;
        private int huitUcHeight = 117;
        #endregion

        #region 构造函数
        /// <summary>
        /// The overlay copies the host's ActualHeight and ActualWidth, so the host must already be
        /// laid out. It also copies the host's state and position, and becomes owned by the host.
        /// </summary>
        public GuideWin(Window win, List<GuideModel> gl, HintUCPosition hintType, Action<int> noTip, int hintWidth = 260, int hintHeight = 117)
        {
            InitializeComponent();
            this.Height = win.ActualHeight;
            this.Width = win.ActualWidth;
            this.WindowState = win.WindowState;
            this.Left = win.Left;
            this.Top = win.Top;
            this.Owner = win;
            this.list = gl;
            this.hintUcType = hintType;
            this.huitUcWidth = hintWidth;
            this.huitUcHeight = hintHeight;
            this.noTipAction = noTip;
            show(index + 1, list[index].Uc, list[index].Content, win);
        }
        /// <summary>
        /// For a UserControl host, only the size is copied. No owner, position or window state is
        /// set.
        /// </summary>
        public GuideWin(UserControl win, List<GuideModel> gl, HintUCPosition hintType, Action<int> noTip, int hintWidth = 260, int hintHeight = 117)
        {
            InitializeComponent();
            this.Height = win.ActualHeight;
            this.Width = win.ActualWidth;
            this.list = gl;
            this.hintUcType = hintType;
            this.huitUcWidth = hintWidth;
            this.huitUcHeight = hintHeight;
            this.noTipAction = noTip;
            showUserContorl(index + 1, list[index].Uc, list[index].Content, win);
        }
        #endregion

        /// <summary>
        /// `fe` must be a visual descendant of `win`, because TransformToAncestor gives its
        /// top-left corner in `win` coordinates.
        /// </summary>
        private void show(int orderNum, FrameworkElement fe, string con, Window win = null)
        {
            //在GuideWin窗口上显示的话，需要相对GuideWin来定位
            var p = fe.TransformToAncestor(win).Transform(new Point(0, 0));

            //clip构成第一个几何形状
            var rgm = new RectangleGeometry();
            rgm.Rect = new Rect(0, 0, this.Width, this.Height);
            // Union with the empty starting geometry gives the whole overlay area, for example 0,0
            // to 800x600.
            borGeometry = Geometry.Combine(borGeometry, rgm, GeometryCombineMode.Union, null);//并集
            border.Clip = borGeometry;

            //clip构成第二个几何形状
            var rgm2 = new RectangleGeometry();
            rgm2.Rect = new Rect(p.X, p.Y, fe.ActualWidth, fe.ActualHeight);
            // Excluding the element's bounds cuts a hole in the clip. With the element at
            // (500,40), 80x30, the border is drawn everywhere except that 80x30 area.
            borGeometry = Geometry.Combine(borGeometry, rgm2, GeometryCombineMode.Exclude, null);//差集
            border.Clip = borGeometry;

            var hintUc = new HintUC(orderNum.ToString(), con,hintUcType,noTipAction,huitUcWidth,huitUcHeight);
            // Both placed cases put the hint directly below the element. LeftTop puts the hint's
            // left edge 20 px left of the element's centre: X 500 and width 80 give left 520.
            // RightTop puts the hint's right edge 20 px right of the centre. LeftBottom and
            // RightBottom set no Canvas position.
            switch (hintUcType)
            {
                case HintUCPosition.LeftTop:                   
                    Canvas.SetLeft(hintUc, p.X + fe.ActualWidth / 2 - 20);
                    Canvas.SetTop(hintUc, p.Y + fe.ActualHeight);
                    break;
                case HintUCPosition.RightTop:                   
                    Canvas.SetLeft(hintUc, p.X - (huitUcWidth - fe.ActualWidth / 2 - 20));
                    Canvas.SetTop(hintUc, p.Y + fe.ActualHeight);
                    break;
                case HintUCPosition.LeftBottom:
                    break;
                case HintUCPosition.RightBottom:
                    break;
            }

            canvas.Children.Add(hintUc);

            index++;
        }

        /// <summary>
        /// Uses the same placement as `show` but sets no clip, so `border` is left as it is.
        /// </summary>
        private void showUserContorl(int orderNum, FrameworkElement fe, string con, UserControl win = null)
        {
            var p = fe.TransformToAncestor(win).Transform(new Point(0, 0));
            var hintUc = new HintUC(orderNum.ToString(), con, hintUcType, noTipAction, huitUcWidth, huitUcHeight);
            switch (hintUcType)
            {
                case HintUCPosition.LeftTop:
                    Canvas.SetLeft(hintUc, p.X + fe.ActualWidth / 2 - 20);
                    Canvas.SetTop(hintUc, p.Y + fe.ActualHeight);
                    break;
                case HintUCPosition.RightTop:
                    // As in show, for a 260-wide hint X 500, width 80 gives left 300.
                    Canvas.SetLeft(hintUc, p.X - (huitUcWidth - fe.ActualWidth / 2 - 20));
                    Canvas.SetTop(hintUc, p.Y + fe.ActualHeight);
                    break;
                case HintUCPosition.LeftBottom:
                    break;
                case HintUCPosition.RightBottom:
                    break;
            }

            canvas.Children.Add(hintUc);

            index++;
        }

    }
}
