/*
 * Builds a decorative frame for hosted content by filling four observable collections, one
 * StackPanel each for the top, bottom, left and right edges, with small Border tiles. BorderType
 * picks the tile. Zero or less clears the frame. Types 1 to 4 repeat a drawn shape with a 5-unit
 * gap. Type 5 draws two half-length solid bars. Types above 5 look up an image tile through
 * MemberValue and load rotated copies from sibling folders named 90, 180 and 270. FlushBorder
 * rebuilds everything from scratch on template application and whenever the type, width,
 * foreground colour, background colour or ShowUCBackground changes. ShowUC separately switches
 * which of two visibility flags is on.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class WidgetContainerControl : Control
    {
        /// <summary>
        /// Each instance gets its own collections because a collection given as the registered
        /// default is a single object shared by every instance of the control.
        /// </summary>
        public WidgetContainerControl()
        {
            BorderList = new ObservableCollection<StackPanel>();
            BorderRightList = new ObservableCollection<StackPanel>();
            BorderBottomList = new ObservableCollection<StackPanel>();
            BorderTopList = new ObservableCollection<StackPanel>();
        }

        public int BorderWidth
        {
            get
            {
                return (int)GetValue(BorderWidthProperty);
            }
            set { SetValue(BorderWidthProperty, value); }
        }

        /// <summary>
        /// Any change of BorderWidth rebuilds the frame. FlushBorder itself assigns BorderWidth, so
        /// such an assignment re-enters FlushBorder through this callback when the value really
        /// changes, before the outer call goes on.
        /// </summary>
        private static void valueBorderWidthPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            FlushBorder(wc);
        }


        /// <summary>
        /// Chooses the tile style: 0 or less for none, 1 to 4 for shapes, 5 for half bars, and
        /// values above 5 for image entries from MemberValue.
        /// </summary>
        public int BorderType
        {
            get
            {
                return (int)GetValue(BorderTypeProperty);
            }
            set { SetValue(BorderTypeProperty, value); }
        }

        /// <summary>
        /// Gap between shape tiles of types 1 to 4. It is static, so one value applies to every
        /// instance.
        /// </summary>
        static int BorderMargin { get; set; } = 5;

        private static void valueBorderTypeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            FlushBorder(wc);
        }

        /// <summary>
        /// A colour string that BrushConverter can parse, such as a named colour or a hex value; it
        /// fills the drawn shapes.
        /// </summary>
        public string BorderForColor
        {
            get
            {
                return (string)GetValue(BorderForColorProperty);
            }
            set { SetValue(BorderForColorProperty, value); }
        }

        private static void valueBorderForColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            FlushBorder(wc);
        }

        /// <summary>
        /// Path of the image tile. It has no change callback, so setting it alone does not rebuild
        /// the frame; FlushBorder sets it for image types and reads it on the next rebuild.
        /// </summary>
        public string BorderSource
        {
            get
            {
                return (string)GetValue(BorderSourceProperty);
            }
            set { SetValue(BorderSourceProperty, value); }
        }

        public string BorderBackColor
        {
            get
            {
                return (string)GetValue(BorderBackColorProperty);
            }
            set { SetValue(BorderBackColorProperty, value); }
        }

        /// <summary>
        /// FlushBorder never reads BorderBackColor, so a change here only triggers a rebuild with
        /// the other current values.
        /// </summary>
        private static void valueBorderBackColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            FlushBorder(wc);
        }


        public ObservableCollection<StackPanel> BorderList
        {
            get { return (ObservableCollection<StackPanel>)GetValue(BorderListProperty); }
            set { SetValue(BorderListProperty, value); }
        }
        public ObservableCollection<StackPanel> BorderRightList
        {
            get { return (ObservableCollection<StackPanel>)GetValue(BorderRightListProperty); }
            set { SetValue(BorderRightListProperty, value); }
        }
        public ObservableCollection<StackPanel> BorderBottomList
        {
            get { return (ObservableCollection<StackPanel>)GetValue(BorderBottomListProperty); }
            set { SetValue(BorderBottomListProperty, value); }
        }
        public ObservableCollection<StackPanel> BorderTopList
        {
            get { return (ObservableCollection<StackPanel>)GetValue(BorderTopListProperty); }
            set { SetValue(BorderTopListProperty, value); }
        }

        /// <summary>
        /// The base OnApplyTemplate is not called; the frame is built here once the template is in
        /// place, after which the size fallbacks can read ActualWidth and ActualHeight.
        /// </summary>
        public override void OnApplyTemplate()
        {
            FlushBorder(this);
        }

        /// <summary>
        /// Clears the four collections and refills each with exactly one new StackPanel of tiles.
        /// Shape tiles are square with side BorderWidth. Image tiles take their size from the
        /// image. Type 5 uses one bar per edge. It is static and takes the control as an argument
        /// so that the dependency-property callbacks can call it.
        /// </summary>
        public static void FlushBorder(WidgetContainerControl wcc)
        {
            // No frame for zero or negative types. Zeroing the width here re-enters once through
            // the width callback when the width was nonzero, and that inner call takes this same
            // branch.
            if (wcc.BorderType <= 0)
            {
                wcc.BorderTopList.Clear();
                wcc.BorderList.Clear();
                wcc.BorderRightList.Clear();
                wcc.BorderBottomList.Clear();
                wcc.BorderWidth = 0;
                return;
            }
            // A frame type with no width set gets 1-unit tiles instead of none.
            if (wcc.BorderWidth == 0)
            {
                wcc.BorderWidth = 1;
            }
            // A negative width leaves the frame empty but keeps the width value as it is.
            if (wcc.BorderWidth < 1)
            {
                wcc.BorderTopList.Clear();
                wcc.BorderList.Clear();
                wcc.BorderRightList.Clear();
                wcc.BorderBottomList.Clear();
                return;
            }
            // Width and Height are NaN when unset, so the Actual fallbacks apply when a size is
            // unset or was set to 0.
            double width = wcc.Width;
            double height = wcc.Height;
            if (width == 0 || double.IsNaN(width))
            {
                width = wcc.ActualWidth;
            }
            if (height == 0 || double.IsNaN(height))
            {
                height = wcc.ActualHeight;
            }
            // Tile counts use one step of tile side plus gap, plus one tile for the remainder. For
            // example, a height of 100 with BorderWidth 5 gives 100 / 10 + 1 = 11 tiles on each
            // side edge.
            int numberRow = (int)(height / (wcc.BorderWidth + BorderMargin)) + 1;
            int numberVertical = (int)(width / (wcc.BorderWidth + BorderMargin)) + 1;

            // The collections are emptied before new panels are added, so repeated calls never
            // stack up old frames.
            wcc.BorderTopList.Clear();
            wcc.BorderList.Clear();
            wcc.BorderRightList.Clear();
            wcc.BorderBottomList.Clear();
            // Top and bottom panels run horizontally; the left and right panels keep the
            // StackPanel default vertical orientation.
            StackPanel stackTopPanel = new StackPanel();
            stackTopPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            wcc.BorderTopList.Add(stackTopPanel);
            StackPanel stackBottomPanel = new StackPanel();
            stackBottomPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            wcc.BorderBottomList.Add(stackBottomPanel);
            StackPanel stackLeftPanel = new StackPanel();
            wcc.BorderList.Add(stackLeftPanel);
            StackPanel stackRightPanel = new StackPanel();
            wcc.BorderRightList.Add(stackRightPanel);
            // For image types, the entry whose Mvalue matches BorderType gives the image path. A
            // missing entry leaves img null, File.Exists then returns false, and BorderType is
            // reset to 0. That reset re-enters FlushBorder through the type callback, which clears
            // the lists.
            if (wcc.BorderType > 5)
            {
                string img = new MemberValue().GetBorderType().FirstOrDefault(x =>   x.Mvalue == wcc.BorderType)?.ImagePath;
                if (File.Exists(img))
                {
                    wcc.BorderSource = img;
                }
                else
                {
                    wcc.BorderType = 0;
                }

                // When the image file exists, the tile thickness becomes the image height and the
                // counts are based on the image width. For example, a 20-wide image on a 300-wide
                // control gives 300 / 20 + 1 = 16 tiles. Assigning BorderWidth here also re-enters
                // FlushBorder through its callback.
                if (!string.IsNullOrWhiteSpace(wcc.BorderSource))
                {
                    if (File.Exists(wcc.BorderSource))
                    {
                        wcc.BorderWidth = (int)FileManager.GetImage(wcc.BorderSource).Height;
                        int d = (int)FileManager.GetImage(wcc.BorderSource).Width;
                        numberRow = (int)(height / d) + 1;
                        numberVertical = (int)(width / d) + 1;
                    }
                }
            }
            // Top edge. Type 5 adds one bar half the control's width and stops. Image tiles keep
            // the width InitBorder took from the image. Shape tiles are squares with a left gap.
            for (int i = 0; i < numberVertical; i++)
            {
                Border tborder = InitBorder(wcc.BorderType, wcc.BorderForColor, wcc.BorderSource);
                if (wcc.BorderType == 5)
                {
                    tborder.Height = wcc.BorderWidth;
                    tborder.Width = width / 2;
                    stackTopPanel.Children.Add(tborder);
                    break;
                }
                if (wcc.BorderType > 5)
                {
                    tborder.Height = wcc.BorderWidth;
                    tborder.Margin = new Thickness(0);
                }
                else
                {
                    tborder.Height = wcc.BorderWidth;
                    tborder.Width = wcc.BorderWidth;
                    tborder.Margin = new Thickness(BorderMargin, 0, 0, 0);
                }

                stackTopPanel.Children.Add(tborder);
            }
            // Half the tile side, used as the rotation centre so shape tiles turn about their
            // middle; integer division, so a width of 7 gives 3.
            var p = wcc.BorderWidth / 2;
            for (int i = 0; i < numberVertical; i++)
            {
                // Direction 2 makes image types load the copy from the "180" folder.
                Border bborder = InitBorder(wcc.BorderType, wcc.BorderForColor, wcc.BorderSource, 2);
                if (wcc.BorderType == 5)
                {
                    bborder.Height = wcc.BorderWidth;
                    bborder.Width = width / 2;
                    // The bottom half-bar is right-aligned within its panel, unlike the top bar.
                    bborder.HorizontalAlignment = HorizontalAlignment.Right;
                    stackBottomPanel.Children.Add(bborder);
                    break;
                }
                if (wcc.BorderType > 5)
                {
                    bborder.Height = wcc.BorderWidth;
                    bborder.Margin = new Thickness(0);
                }
                else
                {
                    bborder.Height = wcc.BorderWidth;
                    bborder.Width = wcc.BorderWidth;
                    bborder.Margin = new Thickness(BorderMargin, 0, 0, 0);
                    // The triangle of type 3 points down. Turning it 180 degrees makes the
                    // bottom-edge triangles point up, into the frame.
                    if (wcc.BorderType == 3)
                    {

                        TransformGroup tfg2 = new TransformGroup();
                        RotateTransform rt2 = new RotateTransform(180, p, p);
                        tfg2.Children.Add(rt2);
                        bborder.RenderTransform = tfg2;
                    }
                }

                stackBottomPanel.Children.Add(bborder);
            }
            // Left edge, using direction 3, the "270" image folder. The half bar is aligned to the
            // bottom.
            for (int i = 0; i < numberRow; i++)
            {
                Border lborder = InitBorder(wcc.BorderType, wcc.BorderForColor, wcc.BorderSource, 3);
                if (wcc.BorderType == 5)
                {
                    lborder.Height = height / 2;
                    lborder.Width = wcc.BorderWidth;
                    lborder.VerticalAlignment = VerticalAlignment.Bottom;
                    stackLeftPanel.Children.Add(lborder);
                    break;
                }
                if (wcc.BorderType > 5)
                {
                    lborder.Width = wcc.BorderWidth;
                    lborder.Margin = new Thickness(0);
                    // Image tiles stop once i exceeds height divided by tile height plus one. For
                    // example, a height of 100 with 20-high tiles breaks at i = 7, so at most 7
                    // tiles, and never more than numberRow.
                    if (i > height / lborder.Height + 1)
                    {
                        break;
                    }
                }
                else
                {
                    lborder.Height = wcc.BorderWidth;
                    lborder.Width = wcc.BorderWidth;
                    lborder.Margin = new Thickness(0, BorderMargin, 0, 0);
                    if (wcc.BorderType == 3)
                    {
                        TransformGroup tfg = new TransformGroup();
                        // Rotating the downward triangle by 270 degrees clockwise makes it point
                        // right, into the frame from the left edge.
                        RotateTransform rt = new RotateTransform(270, p, p);
                        tfg.Children.Add(rt);
                        lborder.RenderTransform = tfg;
                    }
                }

                stackLeftPanel.Children.Add(lborder);
            }
            // Right edge, using direction 1, the "90" image folder. The half bar keeps the default
            // alignment.
            for (int i = 0; i < numberRow; i++)
            {
                Border rborder = InitBorder(wcc.BorderType, wcc.BorderForColor, wcc.BorderSource, 1);
                if (wcc.BorderType == 5)
                {
                    rborder.Height = height / 2;
                    rborder.Width = wcc.BorderWidth;
                    stackRightPanel.Children.Add(rborder);
                    break;
                }
                if (wcc.BorderType > 5)
                {
                    rborder.Width = wcc.BorderWidth;
                    rborder.Margin = new Thickness(0);
                    if (i > height / rborder.Height + 1)
                    {
                        break;
                    }
                }
                else
                {
                    rborder.Height = wcc.BorderWidth;
                    rborder.Width = wcc.BorderWidth;
                    rborder.Margin = new Thickness(0, BorderMargin, 0, 0);
                    if (wcc.BorderType == 3)
                    {
                        TransformGroup tfg1 = new TransformGroup();
                        // A 90-degree clockwise turn makes the downward triangle point left, into
                        // the frame from the right edge.
                        RotateTransform rt1 = new RotateTransform(90, p, p);
                        tfg1.Children.Add(rt1);
                        rborder.RenderTransform = tfg1;
                    }
                }

                stackRightPanel.Children.Add(rborder);
            }
        }

        /// <summary>
        /// Builds one unsized tile, except for images. Keys 1 to 5 fill the Border with a
        /// DrawingBrush, which by default stretches the small geometry to the tile's size. A blank
        /// colour gives a null brush, so the shape is invisible, and a string BrushConverter cannot
        /// parse throws. Any other key treats imgPath as an image tile.
        /// </summary>
        private static Border InitBorder(int key, string forColor, string imgPath = null, int direction = 0)
        {
            var st = new Border();
            BrushConverter bc = new BrushConverter();
            var cvolor = string.IsNullOrWhiteSpace(forColor) ? null : (Brush)bc.ConvertFromString(forColor);
            switch (key)
            {
                // A cross shape on a 9 by 9 grid.
                case 1:
                    GeometryDrawing geometryDrawingdiamond = new GeometryDrawing()
                    {
                        Geometry = Geometry.Parse("M 3,0 6,0 6,3 9,3 9,6 6,6 6,9 3,9 3,6 0,6 0,3 3,3"),
                        Brush = cvolor
                    };
                    var drawingGroupdiamond = new DrawingGroup();
                    drawingGroupdiamond.Children.Add(geometryDrawingdiamond);
                    DrawingBrush drawingBrushdiamond = new DrawingBrush()
                    {
                        Drawing = drawingGroupdiamond,
                    };
                    st.Background = drawingBrushdiamond;
                    break;
                // A narrow upright ellipse centred in a unit box.
                case 2:
                    var ellipseBandT = new EllipseGeometry()
                    { RadiusX = 0.2, RadiusY = 0.45, Center = Point.Parse("0.5 0.5") };
                    GeometryDrawing geometryDrawingDarker = new GeometryDrawing()
                    {
                        Geometry = ellipseBandT,
                        Brush = cvolor
                    };
                    DrawingBrush drawingBrushDarkr = new DrawingBrush()
                    {
                        Drawing = geometryDrawingDarker,
                    };
                    st.Background = drawingBrushDarkr;
                    break;
                // A triangle with its apex at the bottom; FlushBorder rotates it on the other
                // edges.
                case 3:
                    GeometryDrawing geometryDrawingTrianle = new GeometryDrawing()
                    {
                        Geometry = Geometry.Parse("M 0,0 L 10,0 5,10 z"),
                        Brush = cvolor
                    };
                    DrawingBrush drawingBrushTrianle = new DrawingBrush()
                    {
                        Drawing = geometryDrawingTrianle,
                    };
                    st.Background = drawingBrushTrianle;
                    break;
                // A filled unit square, so the whole tile is solid; key 5 draws the same.
                case 4:
                    var rectBandT = new RectangleGeometry()
                    { Rect = Rect.Parse("0 0 1 1") };
                    GeometryDrawing geometryDrawingBWB = new GeometryDrawing()
                    {
                        Geometry = rectBandT,
                        Brush = cvolor
                    };

                    DrawingBrush drawingBrushBWB = new DrawingBrush()
                    {
                        Drawing = geometryDrawingBWB,
                    };
                    st.Background = drawingBrushBWB;

                    break;
                case 5:
                    var rectB = new RectangleGeometry()
                    { Rect = Rect.Parse("0 0 1 1") };
                    GeometryDrawing geometryDrawingBW = new GeometryDrawing()
                    {
                        Geometry = rectB,
                        Brush = cvolor
                    };
                    DrawingBrush drawingBrushBW = new DrawingBrush()
                    {
                        Drawing = geometryDrawingBW,
                    };
                    st.Background = drawingBrushBW;
                    break;

                // A blank path gives an empty Border. A missing base file returns the Border
                // early, before the direction is applied. The direction then swaps in the rotated
                // copy from a sibling folder, so C:\b\x.png with direction 2 becomes
                // C:\b\180\x.png. The tile is sized to the loaded image.
                default:


                    if (!string.IsNullOrWhiteSpace(imgPath))
                    {
                        if (!File.Exists(imgPath))
                        {
                            return st;
                        }
                        switch (direction)
                        {
                            case 0:
                                break;
                            case 1:
                                imgPath = Path.Combine(Path.GetDirectoryName(imgPath), "90", Path.GetFileName(imgPath));
                                break;
                            case 2:
                                imgPath = Path.Combine(Path.GetDirectoryName(imgPath), "180", Path.GetFileName(imgPath));
                                break;
                            case 3:
                                imgPath = Path.Combine(Path.GetDirectoryName(imgPath), "270", Path.GetFileName(imgPath));
                                break;
                        }
                        ImageBrush brush = new ImageBrush();
                        brush.ImageSource = FileManager.GetImage(imgPath);
                        st.Height = brush.ImageSource.Height;
                        st.Width = brush.ImageSource.Width;
                        st.Background = brush;
                    }
                    break;
            }

            return st;
        }

        static void DrawingBackgroud()
        {
        }

        /// <summary>
        /// Set only by the ShowUC callback; both flags keep their default of Visible until ShowUC
        /// first changes.
        /// </summary>
        public Visibility ShowUCVisibility
        {
            get
            {
                return (Visibility)GetValue(ShowUCVisibilityProperty);
            }
            set { SetValue(ShowUCVisibilityProperty, value); }
        }

        public Visibility ShowTextVisibility
        {
            get
            {
                return (Visibility)GetValue(ShowTextVisibilityProperty);
            }
            set { SetValue(ShowTextVisibilityProperty, value); }
        }

        public string ShowUCBackground
        {
            get
            {
                return (string)GetValue(ShowUCBackgroundProperty);
            }
            set { SetValue(ShowUCBackgroundProperty, value); }
        }

        /// <summary>
        /// FlushBorder does not read ShowUCBackground, so a change only rebuilds the frame with the
        /// current values.
        /// </summary>
        private static void valueShowUCBackgroundChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            FlushBorder(wc);
        }

        public object ShowUC
        {
            get { return GetValue(ShowUCProperty); }
            set { SetValue(ShowUCProperty, value); }
        }
        /// <summary>
        /// A null ShowUC collapses the hosted-object flag and shows the text flag; any other value
        /// does the reverse.
        /// </summary>
        private static void valueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WidgetContainerControl wc = (WidgetContainerControl)d;
            if (wc.ShowUC == null)
            {
                wc.ShowUCVisibility = Visibility.Collapsed;
                wc.ShowTextVisibility = Visibility.Visible;
            }
            else
            {
                wc.ShowUCVisibility = Visibility.Visible;
                wc.ShowTextVisibility = Visibility.Collapsed;
            }
        }



        public static readonly DependencyProperty BorderWidthProperty = DependencyProperty.Register("BorderWidth", typeof(int), typeof(WidgetContainerControl),
                    new PropertyMetadata(0, new PropertyChangedCallback(valueBorderWidthPropertyChangedCallback)));
        public static readonly DependencyProperty BorderTypeProperty = DependencyProperty.Register("BorderType", typeof(int), typeof(WidgetContainerControl),
    new PropertyMetadata(0, new PropertyChangedCallback(valueBorderTypeChangedCallback)));
        public static readonly DependencyProperty BorderForColorProperty = DependencyProperty.Register("BorderForColor", typeof(string), typeof(WidgetContainerControl),
new PropertyMetadata(null, new PropertyChangedCallback(valueBorderForColorChangedCallback)));
        /// <summary>
        /// Registered without a callback, matching the BorderSource note above.
        /// </summary>
        public static readonly DependencyProperty BorderSourceProperty = DependencyProperty.Register("BorderSource", typeof(string), typeof(WidgetContainerControl),
    new PropertyMetadata(null, null));
        public static readonly DependencyProperty BorderBackColorProperty = DependencyProperty.Register("BorderBackColor", typeof(string), typeof(WidgetContainerControl),
new PropertyMetadata(null, new PropertyChangedCallback(valueBorderBackColorChangedCallback)));


        /// <summary>
        /// This default collection is shared by all instances and is replaced per instance in the
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty BorderListProperty =
          DependencyProperty.Register("BorderList", typeof(ObservableCollection<StackPanel>),
          typeof(WidgetContainerControl), new PropertyMetadata(new ObservableCollection<StackPanel>()));
        public static readonly DependencyProperty BorderRightListProperty =
     DependencyProperty.Register("BorderRightList", typeof(ObservableCollection<StackPanel>),
     typeof(WidgetContainerControl), new PropertyMetadata(new ObservableCollection<StackPanel>()));
        public static readonly DependencyProperty BorderBottomListProperty =
     DependencyProperty.Register("BorderBottomList", typeof(ObservableCollection<StackPanel>),
     typeof(WidgetContainerControl), new PropertyMetadata(new ObservableCollection<StackPanel>()));
        public static readonly DependencyProperty BorderTopListProperty =
     DependencyProperty.Register("BorderTopList", typeof(ObservableCollection<StackPanel>),
     typeof(WidgetContainerControl), new PropertyMetadata(new ObservableCollection<StackPanel>()));
        //边框显示资料


        public static readonly DependencyProperty ShowUCVisibilityProperty = DependencyProperty.Register("ShowUCVisibility", typeof(Visibility), typeof(WidgetContainerControl),
                    new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ShowTextVisibilityProperty = DependencyProperty.Register("ShowTextVisibility", typeof(Visibility), typeof(WidgetContainerControl),
new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ShowUCBackgroundProperty = DependencyProperty.Register("ShowUCBackground", typeof(string), typeof(WidgetContainerControl),
new PropertyMetadata(null, new PropertyChangedCallback(valueShowUCBackgroundChangedCallback)));
        /// <summary>
        /// FrameworkPropertyMetadata with a null default; the callback runs only when the value
        /// actually changes.
        /// </summary>
        public static readonly DependencyProperty ShowUCProperty = DependencyProperty.Register("ShowUC", typeof(object), typeof(WidgetContainerControl), new FrameworkPropertyMetadata((object)null, new PropertyChangedCallback(valueChangedCallback)));
        //显示控件资料
    }
}
