/*
 * Hosts a ReoGrid worksheet loaded from a file so that a table's cell text, styles, borders, row
 * heights and column widths can be edited, then writes the sheet back to the same file on close
 * and hands the file name to a caller-supplied callback. When the table has rows and columns,
 * InitTable appends one extra 1-pixel, read-only row and column at the end. The selection is kept
 * off them, border and delete operations leave them out, and closing deletes them again before
 * saving. Toolbar controls push changes into the grid through dependency-property callbacks and
 * click handlers, while grid events copy the selected cell's style and sizes back into those
 * controls. The shared _isCanTriger flag is turned off around every such copy-back so the
 * callbacks do not replay it onto the grid. Two floating lines mark the given width and height on
 * the sheet and are rebuilt when rows or columns are resized or deleted.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Models;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


using unvell.ReoGrid;
using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Graphics;
using unvell.ReoGrid.IO;
using unvell.ReoGrid.Drawing;
using unvell.ReoGrid.Drawing.Shapes;
using unvell.ReoGrid.Events;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 表格编辑窗口
    /// </summary>
    public partial class TableEditWindow : Window
    {
        /// <summary>
        /// Guard shared by the toolbar handlers and property callbacks. While it is false, changes
        /// to the bound controls and properties only update the UI and are not applied to the grid.
        /// Code that fills those values from the grid clears it first and sets it back to true
        /// afterwards.
        /// </summary>
        private bool _isCanTriger = true;
        /// <summary>
        /// Read-only view of _isCanTriger, used by the static property-changed callbacks, which
        /// only receive the window instance.
        /// </summary>
        public bool IsCanTriger
        {
            get { return _isCanTriger; }

        }
        private string _fileName;
        /// <summary>
        /// Called from the Closed handler with _fileName, after the Closing handler has already
        /// saved the sheet to that file.
        /// </summary>
        private Action<string> _tableSavedAction;
        /// <summary>
        /// Invoked after a non-transparent border color or a new border width has been applied to
        /// the table.
        /// </summary>
        public Action _tableBorderEditAction;
        /// <summary>
        /// Extent of the two guide lines drawn by AddlintoTable, in worksheet coordinates. The
        /// vertical line sits at x = _windowWidth and the horizontal one at y = _windowHeight.
        /// </summary>
        int _windowWidth;
        int _windowHeight;
        /// <summary>
        /// Width and height given to a column or row inserted through the add commands.
        /// </summary>
        int _defaultWidth = 70;
        int _defaultHeight = 20;
        /// <summary>
        /// Only the full constructor creates these lines. With the parameterless constructor they
        /// stay null, so AddlintoTable and RemoveLine do nothing.
        /// </summary>
        Line line1;
        Line line2;
        /// <summary>
        /// Row and column counts of the table itself. When both are above zero, the sheet carries
        /// one extra end row and end column beyond them.
        /// </summary>
        int _tablecolumns = 0;
        int _tablerows = 0;
        /// <summary>
        /// Border width label as shown in cellBorderComboBox. getBorderStyle maps "1px", "2px" and
        /// any other text to the three line styles.
        /// </summary>
        string _cellBoderWidth = "1px";
        #region Construct Functions
        /// <summary>
        /// Sets up the title, owner and startup placement only. No file is loaded and the table
        /// counts stay zero, so InitTable adds no end row or column.
        /// </summary>
        public TableEditWindow()
        {
            this.InitializeComponent();
            Title = ResourceDictionaryManager.GetResource("Table_MediaName") + ResourceDictionaryManager.GetResource("Modify");
            this.Owner = GlobalVariable.MainWindow;
            // When a placement is saved under this key, the Loaded handler sets the bounds itself,
            // so the window uses manual placement; without one, the window is centered on the main
            // window.
            string position = ConfigFileManager.GetValueByKey("WindowsStartupLocation");
            if (string.IsNullOrWhiteSpace(position))
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            }
            this.DataContextChanged += TableEditWindow_DataContextChanged;
            Loaded += TableEditWindow_Loaded;
            // Automatic formula editing and formula display are switched off on the control.
            GridControl.SetSettings(WorkbookSettings.EDIT_AUTO_FORMULA, false);
            GridControl.SetSettings(WorkbookSettings.VIEW_FORMULA, false);
        }

        /// <summary>
        /// width and height place the guide lines, rowCount and columnCount size the table,
        /// fileName is loaded here and saved on close, saveAction runs after the window has closed,
        /// and editAction runs after border edits.
        /// </summary>
        public TableEditWindow(int width, int height, int rowCount, int columnCount, string fileName, Action<string> saveAction, Action editAction)
        {
            InitializeComponent();
            Title = ResourceDictionaryManager.GetResource("Table_MediaName") + ResourceDictionaryManager.GetResource("Modify");
            this.Owner = GlobalVariable.MainWindow;
            string position = ConfigFileManager.GetValueByKey("WindowsStartupLocation");
            if (string.IsNullOrWhiteSpace(position))
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }
            else
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            }
            this.DataContextChanged += TableEditWindow_DataContextChanged;
            Loaded += TableEditWindow_Loaded;
            _windowWidth = width;
            _windowHeight = height;
            line1 = new Line();
            line2 = new Line();
            _tablecolumns = columnCount;
            _tablerows = rowCount;
            _fileName = fileName;
            // The file is loaded before Loaded fires, so InitTable and the selection reads there
            // work on this sheet.
            grid.Load(fileName);
            _tableSavedAction = saveAction;
            _tableBorderEditAction = editAction;
            // Sizes in this list are treated as pixels; the font size handlers convert them to
            // points before applying them.
            cbxFontSize.ItemsSource = FontSizeList.GetInstance().GetSimpleFontSizeList();
        }

        private void TableEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _isCanTriger = false;//防止上一个winodw关闭时触发
            // The initial selection's row height and column width are copied into the bound
            // properties while the guard is off, so their callbacks do not resize the grid.
            RowHeight = CurrentWorksheet.GetRowHeight(CurrentWorksheet.SelectionRange.Row);
            ColumnWidth = CurrentWorksheet.GetColumnWidth(CurrentWorksheet.SelectionRange.Col);
            _isCanTriger = true;
            // Worksheet events are hooked only after the initial size values are in place.
            this.CurrentWorksheet.RowsHeightChanged += CurrenWorksheet_RowsHeightChanged;
            this.CurrentWorksheet.ColumnsWidthChanged += CurrenWorksheet_ColumnsWidthChanged;
            this.CurrentWorksheet.BeforeSelectionRangeChange += CurrenWorksheet_BeforeSelectionRangeChange;
            this.CurrentWorksheet.SelectionRangeChanged += CurrenWorksheet_SelectionRangeChanged;
            var cc = cbxFontSize.Template;
            // The font size box is editable. Its inner text box is taken from the template by the
            // standard part name, so a typed size is applied through FontSizeTextChanged, not only
            // a picked one.
            var cb = cc.FindName("PART_EditableTextBox", cbxFontSize) as System.Windows.Controls.TextBox;
            cb.TextChanged += (a, b) =>
            {
                FontSizeTextChanged(this, null);
            };
            InitTable();
            // Restores or records the window placement under the same config key that the Closing
            // handler writes.
            string WindowsStartupLocation = ConfigFileManager.GetValueByKey("WindowsStartupLocation");
            StrokeableText.WindowsStartupLocation locationObj = null;
            // No saved placement yet, so the current bounds are stored as the first entry.
            if (string.IsNullOrWhiteSpace(WindowsStartupLocation))
            {
                locationObj = new StrokeableText.WindowsStartupLocation
                {
                    x = Left,
                    y = Top,
                    w = this.Width,
                    h = this.Height
                };
                ConfigFileManager.SetKeyAndValue("WindowsStartupLocation", iJsonConvert.SerializeObject(locationObj, 1), 0);
            }
            else
            {
                locationObj = iJsonConvert.DeserializeObject<StrokeableText.WindowsStartupLocation>(WindowsStartupLocation);
                // With a single screen, a saved rectangle that runs past the screen's width or
                // height is replaced by the current bounds. For example, x = 1800 and w = 600 on a
                // 1920-pixel-wide screen gives 2400 > 1920. With several screens, the saved
                // placement is applied without this check.
                if (System.Windows.Forms.Screen.AllScreens.Length == 1)
                {
                    System.Windows.Forms.Screen primaryScreenWidth = System.Windows.Forms.Screen.AllScreens[0];
                    if (locationObj.x + locationObj.w > primaryScreenWidth.Bounds.Width ||
                         locationObj.y + locationObj.h > primaryScreenWidth.Bounds.Height
                        )
                    {
                        //主屏幕只有一个，宽度小于当前窗体位置。说明副屏幕已经更改了位置
                        locationObj = new StrokeableText.WindowsStartupLocation
                        {
                            x = Left,
                            y = Top,
                            w = this.Width,
                            h = this.Height
                        };
                        // The replacement is written back at once, so the next window opens from a
                        // placement that fits.
                        ConfigFileManager.SetKeyAndValue("WindowsStartupLocation", iJsonConvert.SerializeObject(locationObj, 1), 0);
                    }
                    else
                    {
                        // Windows 位置
                        Left = locationObj.x;
                        Top = locationObj.y;
                        this.Width = locationObj.w;
                        this.Height = locationObj.h;
                    }
                }
                else
                {
                    // Windows 位置
                    Left = locationObj.x;
                    Top = locationObj.y;
                    this.Width = locationObj.w;
                    this.Height = locationObj.h;
                }

            }


        }

        /// <summary>
        /// Keeps a selection from starting or ending on the extra end row or column. Any start or
        /// end index equal to the last index, or one past it, is moved to the index before the
        /// last. For a 3-row table the sheet has RowCount 4, so a row index of 3 or 4 becomes 2.
        /// </summary>
        private void CurrenWorksheet_BeforeSelectionRangeChange(object sender, BeforeSelectionChangeEventArgs e)
        {
            Worksheet worksheet = sender as Worksheet;
            if (e.StartRow == worksheet.RowCount - 1 || e.StartRow == worksheet.RowCount)
            {
                e.StartRow = worksheet.RowCount - 2;
            }
            if (e.StartCol == worksheet.ColumnCount - 1 || e.StartCol == worksheet.ColumnCount)
            {
                e.StartCol = worksheet.ColumnCount - 2;
            }
            if (e.EndRow == worksheet.RowCount - 1 || e.EndRow == worksheet.RowCount)
            {
                e.EndRow = worksheet.RowCount - 2;
            }
            if (e.EndCol == worksheet.ColumnCount - 1 || e.EndCol == worksheet.ColumnCount)
            {
                e.EndCol = worksheet.ColumnCount - 2;
            }
        }

        /// <summary>
        /// Copies a column resize made in the grid into ColumnWidth, but only when the selection is
        /// exactly the resized column. The guard is off so the value is not written back. The guide
        /// lines are then removed and drawn again.
        /// </summary>
        private void CurrenWorksheet_ColumnsWidthChanged(object sender, ColumnsWidthChangedEventArgs e)
        {
            Worksheet worksheet = sender as Worksheet;
            if (worksheet.SelectionRange.Cols == 1 && e.Index == worksheet.SelectionRange.Col)
            {
                _isCanTriger = false;
                ColumnWidth = e.Width;
                _isCanTriger = true;
            }
            RemoveLine();
            AddlintoTable();

        }

        /// <summary>
        /// Row counterpart of the column handler: the new height reaches RowHeight only when the
        /// single selected row is the one resized, and the guide lines are rebuilt afterwards.
        /// </summary>
        private void CurrenWorksheet_RowsHeightChanged(object sender, RowsHeightChangedEventArgs e)
        {
            Worksheet worksheet = sender as Worksheet;
            if (worksheet.SelectionRange.Rows == 1 && e.Row == worksheet.SelectionRange.Row)
            {
                _isCanTriger = false;
                RowHeight = e.Height;
                _isCanTriger = true;
            }
            RemoveLine();
            AddlintoTable();
        }

        /// <summary>
        /// Refreshes the toolbar from the new selection, then fills the size boxes. A dimension
        /// spanning more than one row or column shows 0 and its input box is cleared through
        /// clearinput. A single row or column shows its actual size. All writes happen with the
        /// guard off, so the 0 never resizes anything.
        /// </summary>
        private void CurrenWorksheet_SelectionRangeChanged(object sender, RangeEventArgs args)
        {
            Worksheet worksheet = sender as Worksheet;
            UpdateMenuAndToolStrips();
            // Example: selecting rows 1–3 of column 2 takes the third branch, which clears the row
            // box and shows column 2's width.
            if (worksheet.SelectionRange.Rows > 1 && worksheet.SelectionRange.Cols > 1)
            {
                _isCanTriger = false;
                RowHeight = 0;
                rowBox.clearinput();
                ColumnWidth = 0;
                columBox.clearinput();
                _isCanTriger = true;
            }
            else if (worksheet.SelectionRange.Rows == 1 && worksheet.SelectionRange.Cols > 1)
            {
                _isCanTriger = false;
                RowHeight = worksheet.GetRowHeight(worksheet.SelectionRange.Row);
                ColumnWidth = 0;
                columBox.clearinput();
                _isCanTriger = true;
            }
            else if (worksheet.SelectionRange.Rows > 1 && worksheet.SelectionRange.Cols == 1)
            {
                _isCanTriger = false;
                RowHeight = 0;
                rowBox.clearinput();
                ColumnWidth = worksheet.GetColumnWidth(worksheet.SelectionRange.Col);
                _isCanTriger = true;
            }
            else
            {
                _isCanTriger = false;
                RowHeight = worksheet.GetRowHeight(worksheet.SelectionRange.Row);
                ColumnWidth = worksheet.GetColumnWidth(worksheet.SelectionRange.Col);
                _isCanTriger = true;
            }
        }
        /// <summary>
        /// 更新菜单和工具栏
        /// </summary>
        private void UpdateMenuAndToolStrips()
        {
            // Reads the style of the top-left cell of the selection and copies it into the toolbar
            // with the guard off. This way, setting ColorPick, BackColorPick and the toggles does
            // not reapply that style to the whole selection.
            var worksheet = this.CurrentWorksheet;
            var style = worksheet.GetCellStyles(worksheet.SelectionRange.StartPos);
            if (style != null)
            {
                new Action(() =>
                {
                    _isCanTriger = false;
                    cbxFontFamily.Text = style.FontName;
                    // Stored font sizes are in points and the box shows pixels: 9 pt becomes 9 ×
                    // 96 / 72 = 12 px.
                    cbxFontSize.Text = PtToPx(style.FontSize).ToString();
                    tbBold.IsChecked = style.Bold;
                    tbItalic.IsChecked = style.Italic;
                    tbUnderline.IsChecked = style.Underline;
                    ColorPick = "#" + style.TextColor.ToStringHex();
                    BackColorPick = "#" + ((SolidColor)style.BackColor).ToStringHex();
                    // Each alignment toggle is checked only when it matches the cell's alignment,
                    // so exactly the cell's current choices appear pressed.
                    tbAlignLeft.IsChecked = (style.HAlign == ReoGridHorAlign.Left);
                    tbAlignCenter.IsChecked = (style.HAlign == ReoGridHorAlign.Center);
                    tbAlignRight.IsChecked = (style.HAlign == ReoGridHorAlign.Right);
                    tbAlignVTop.IsChecked = (style.VAlign == ReoGridVerAlign.Top);
                    tbAlignVCenter.IsChecked = (style.VAlign == ReoGridVerAlign.Middle);
                    tbAlignVBottom.IsChecked = (style.VAlign == ReoGridVerAlign.Bottom);
                    _isCanTriger = true;
                })?.Invoke();
            }
        }

        /// <summary>
        /// Runs once from Loaded, after the worksheet events are hooked. It applies the theme, adds
        /// the end row and column, seeds the border controls, configures the sheet and draws the
        /// guide lines.
        /// </summary>
        private void InitTable()
        {
            GridControl.ControlStyle = InitTheme();
            if (_tablecolumns > 0 && _tablerows > 0)
            {
                // A 3 × 4 table becomes 4 rows and 5 columns. The last row is set 1 pixel high and
                // the last column 1 pixel wide, with their header labels blanked and their cells
                // made read-only.
                CurrentWorksheet.SetRows(_tablerows + 1);
                CurrentWorksheet.SetCols(_tablecolumns + 1);
                CurrentWorksheet.SetRowsHeight(CurrentWorksheet.RowCount - 1, 1, 1);
                CurrentWorksheet.SetColumnsWidth(CurrentWorksheet.ColumnCount - 1, 1, 1);
                CurrentWorksheet.ColumnHeaders[CurrentWorksheet.ColumnCount - 1].Text = "";
                CurrentWorksheet.RowHeaders[CurrentWorksheet.RowCount - 1].Text = "";
                SetEndlineReadonly();
            }
            _isCanTriger = false;//防止上一个winodw关闭时触发
            // The border controls start from the stored width, then from the bottom border of the
            // current selection when it has one.
            cellBorderComboBox.Text = _cellBoderWidth;
            var borders = CurrentWorksheet.GetRangeBorders(CurrentWorksheet.SelectionRange, BorderPositions.All);//初始化的时候空白只显示零线框
            if (borders.Bottom != null)
            {
                BorderColorPick = "#" + borders.Bottom.Color.ToStringHex();
                // The combo box shows the width label matching that border's line style.
                cellBorderComboBox.Text = borederStyletoString(borders.Bottom.Style);
            }
            else
                BorderColorPick = "#00000000";
            _isCanTriger = true;
            GridControl.SetSettings(WorkbookSettings.EDIT_AUTO_FORMULA, false);
            GridControl.SetSettings(WorkbookSettings.VIEW_AUTO_LINK, true);
            CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Range;
            CurrentWorksheet.SetSettings(WorksheetSettings.Edit_AllowEdit, true);
            CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
            UpdateMenuAndToolStrips();
            // Ranges takes row, column, row count and column count, so this covers every cell,
            // including the end row and column, and sets each one not to wrap text.
            var range = CurrentWorksheet.Ranges[0, 0, CurrentWorksheet.RowCount, CurrentWorksheet.ColumnCount];
            CurrentWorksheet.IterateCells(range, (row, col, cell) =>
            {
                cell.Style.TextWrap = TextWrapMode.NoWrap;//设置不换行
                return true;
            });
            // Guide lines are drawn last, after the sheet has its final size and settings.
            AddlintoTable();
        }

        /// <summary>
        /// Marks each cell of the last row and the last column read-only. The add commands call
        /// this again because inserting a row or column creates new cells in those lines.
        /// </summary>
        private void SetEndlineReadonly()
        {
            if (_tablerows > 0 && _tablecolumns > 0)
            {
                CurrentWorksheet.IterateCells(CurrentWorksheet.Ranges[CurrentWorksheet.RowCount - 1, 0, 1, CurrentWorksheet.ColumnCount], (row, col, cell) =>
                {
                    cell.IsReadOnly = true;
                    return true;
                });
                CurrentWorksheet.IterateCells(CurrentWorksheet.Ranges[0, CurrentWorksheet.ColumnCount - 1, CurrentWorksheet.RowCount, 1], (row, col, cell) =>
                {
                    cell.IsReadOnly = true;
                    return true;
                });
            }

        }


        #endregion




        /// <summary>
        /// Gets control UI object(unvell.Grid)
        /// </summary>
        public ReoGridControl GridControl
        {
            get
            {
                return grid;
            }
        }

        /// <summary>
        /// Gets current worksheet of control
        /// </summary>
        public Worksheet CurrentWorksheet
        {
            get
            {
                return grid.CurrentWorksheet;
            }
        }

        /// <summary>
        /// Gets or sets range of current worksheet
        /// </summary>
        public RangePosition CurrentSelectionRange
        {
            get
            {
                return grid.CurrentWorksheet.SelectionRange;
            }
            set
            {
                grid.CurrentWorksheet.SelectionRange = value;
            }
        }




        /// <summary>
        /// Init grid appearance style
        /// </summary>
        /// <returns>ControlAppearanceStyle instance</returns>
        public static ControlAppearanceStyle InitTheme()
        {

            // Dark theme for the grid: a near-black background, light header text and amber
            // selection highlights. GridLine uses the same color as GridBackground, so the default
            // grid lines blend in and only explicit cell borders stand out.
            ControlAppearanceStyle style = new ControlAppearanceStyle(
                SolidColor.Black,
                SolidColor.FromArgb(180, 120, 0),
               false);
            // lead header
            style[ControlAppearanceColors.LeadHeadNormal] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.LeadHeadHover] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.LeadHeadSelected] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.LeadHeadIndicatorStart] = SolidColor.FromArgb(188, 0xff, 0xc3, 0x4e);
            style[ControlAppearanceColors.LeadHeadIndicatorEnd] = SolidColor.FromArgb(188, 255, 178, 27);

            // column header
            style[ControlAppearanceColors.ColHeadSplitter] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadNormalStart] = SolidColor.FromArgb(0xff, 0x4c, 0x4c, 0x4c);
            style[ControlAppearanceColors.ColHeadNormalEnd] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadHoverStart] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadHoverEnd] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadSelectedStart] = SolidColor.FromArgb(180, 0xff, 0xc3, 0x4e);
            style[ControlAppearanceColors.ColHeadSelectedEnd] = SolidColor.FromArgb(180, 180, 120, 0);
            style[ControlAppearanceColors.ColHeadFullSelectedStart] = SolidColor.FromArgb(180, 0xff, 0xc3, 0x4e);
            style[ControlAppearanceColors.ColHeadFullSelectedEnd] = SolidColor.FromArgb(188, 0xff, 0xb2, 0x1b);
            style[ControlAppearanceColors.ColHeadInvalidStart] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadInvalidEnd] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.ColHeadText] = SolidColor.FromArgb(0xff, 0xee, 0xee, 0xee);

            // row header
            style[ControlAppearanceColors.RowHeadSplitter] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.RowHeadNormal] = SolidColor.FromArgb(0xff, 0x33, 0x33, 0x33);
            style[ControlAppearanceColors.RowHeadHover] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.RowHeadSelected] = SolidColor.FromArgb(180, 231, 153, 0);
            style[ControlAppearanceColors.RowHeadFullSelected] = SolidColor.FromArgb(180, 0xff, 0xb2, 0x1b);
            style[ControlAppearanceColors.RowHeadInvalid] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.RowHeadText] = SolidColor.FromArgb(0xff, 0xee, 0xee, 0xee);

            // selection
            style[ControlAppearanceColors.SelectionBorder] = SolidColor.FromArgb(188, 0xE7, 0x99, 0x00);
            style[ControlAppearanceColors.SelectionFill] = SolidColor.FromArgb(30, 129, 85, 0);

            // grid
            style[ControlAppearanceColors.GridBackground] = SolidColor.FromArgb(255, 17, 17, 17);
            // Cell text without a color of its own is drawn in red.
            style[ControlAppearanceColors.GridText] = SolidColor.Red;
            style[ControlAppearanceColors.GridLine] = SolidColor.FromArgb(255, 17, 17, 17);

            // outline
            style[ControlAppearanceColors.OutlinePanelBorder] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.OutlinePanelBackground] = SolidColor.FromArgb(0xff, 0x33, 0x33, 0x33);
            style[ControlAppearanceColors.OutlineButtonBorder] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.OutlineButtonText] = SolidColor.FromArgb(188, 120, 85, 0);

            // sheet tab
            style[ControlAppearanceColors.SheetTabBorder] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.SheetTabBackground] = SolidColor.FromArgb(0xff, 0x33, 0x33, 0x33);
            style[ControlAppearanceColors.SheetTabText] = SolidColor.FromArgb(0xff, 0, 0, 0);
            style[ControlAppearanceColors.SheetTabSelected] = SolidColor.FromArgb(0xff, 0x7f, 0x7f, 0x7f);

            style.SelectionBorderWidth = 2f;

            return style;
        }

        /// <summary>
        /// Pt转像素
        /// </summary>
        /// <param name="Pt">pt数值</param>
        /// <param name="window">接收控件</param>
        /// <returns>返回像素值</returns>
        public static int PtToPx(double Pt, Window window = null)
        {
            // With a window, the DPI of its handle is used; without one, 96 DPI is assumed. The
            // result is rounded half up: 10.5 pt gives 14.0, which is 14 px, and 11 pt gives
            // 14.67, which is 15 px.
            double Px = 1;
            if (window != null)
            {
                var graphics = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(window).Handle);
                var dpiX = graphics.DpiX;
                Px = Pt * dpiX / 72;
            }
            else
                Px = Pt * 96 / 72;
            return (int)(Px + 0.5);
        }

        /// <summary>
        /// 像素转Pt
        /// </summary>
        /// <param name="Px">像素数值</param>
        /// <param name="window">接收控件</param>
        /// <returns>返回Pt值</returns>
        public static float PxtoPt(int Px, Window window = null)
        {
            // Inverse of PtToPx, without rounding: 12 px gives 12 × 72 / 96 = 9 pt. The product Px
            // * 72 is computed as an integer and then divided by a float, so the result keeps its
            // fraction; for example, 13 px gives 9.75 pt.
            float Pt = 1;
            if (window != null)
            {
                var graphics = System.Drawing.Graphics.FromHwnd(new System.Windows.Interop.WindowInteropHelper(window).Handle);
                var dpiX = graphics.DpiX;
                Pt = Px * 72 / dpiX;
            }
            else
                Pt = Px * 72 / 96f;
            return Pt;
        }

        /// <summary>
        /// Called on closing, after the extra row and column are removed. The top border of cell
        /// (0,0), created if missing, serves as the template and is applied to the outer right and
        /// bottom edges of the whole used range. This gives the table's last column and last row an
        /// outer line in the same style.
        /// </summary>
        public static void RestoreEndlineBorder(Worksheet worksheet)
        {
            if (worksheet.RowCount == 0 || worksheet.ColumnCount == 0) return;//没有行列无法获取column，直接返回。
            RangeBorderStyle border = worksheet.CreateAndGetCell(0, 0).Border.Top;
            RangePosition rangePos = worksheet.Ranges[0, 0, worksheet.RowCount, worksheet.ColumnCount];//所有cell
            //设置右边竖线、下边横线 
            worksheet.SetRangeBorders(rangePos, BorderPositions.Right, border);
            worksheet.SetRangeBorders(rangePos, BorderPositions.Bottom, border);
        }

        /// <summary>
        /// Gives each cell in the range, from Row to EndRow and Col to EndCol inclusive, the given
        /// text color. Existing cells that already hold data keep their color. Missing cells are
        /// created so they carry the color.
        /// </summary>
        private void InitAndSetInputColor(RangePosition range, SolidColor color)
        {
            for (int row = range.Row; row <= range.EndRow; row++)
            {
                int col = range.Col;
                for (; col <= range.EndCol; col++)
                {
                    var cell = CurrentWorksheet.GetCell(row, col);
                    if (cell != null)
                    {
                        //不是输入单元格时才设置
                        if (cell.Data == null && cell.Style.TextColor != color)
                            cell.Style.TextColor = color;
                    }
                    else
                    {
                        cell = CurrentWorksheet.CreateAndGetCell(row, col);
                        cell.Style.TextColor = color;
                    }
                }
            }
        }

        /// <summary>
        /// Creates fresh line objects each time and overwrites the fields, so callers run
        /// RemoveLine first. Otherwise the previous lines stay on the sheet with no reference left
        /// to remove them.
        /// </summary>
        private void AddlintoTable()
        {
            if (line1 != null)
            {
                // Vertical line at x = _windowWidth from the top down to _windowHeight. The
                // horizontal line below runs along y = _windowHeight from x = 0, so together they
                // mark the right and bottom edges of the given size.
                line1 = new Line { StartPoint = new unvell.ReoGrid.Graphics.Point(_windowWidth, 0), EndPoint = new unvell.ReoGrid.Graphics.Point(_windowWidth, _windowHeight), Width = 1 };
                CurrentWorksheet.FloatingObjects.Add(line1);
            }

            if (line2 != null)
            {
                line2 = new Line { StartPoint = new unvell.ReoGrid.Graphics.Point(0, _windowHeight), EndPoint = new unvell.ReoGrid.Graphics.Point(_windowWidth, _windowHeight), Width = 1 };
                CurrentWorksheet.FloatingObjects.Add(line2);
            }
        }

        private void RemoveLine()
        {
            if (line1 != null) CurrentWorksheet.FloatingObjects.Remove(line1);
            if (line2 != null) CurrentWorksheet.FloatingObjects.Remove(line2);
        }

        /// <summary>
        /// Both this handler and the selection-change handler apply the chosen font to the whole
        /// selection. They go through DoAction, so the change lands on the grid's undo stack.
        /// </summary>
        private void cbxFontFamily_DropDownClosed(object sender, EventArgs e)
        {
            if (!IsCanTriger) return;
            if (!string.IsNullOrWhiteSpace(cbxFontFamily?.SelectedValue?.ToString()))
            {
                GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
                {
                    Flag = PlainStyleFlag.FontName,
                    FontName = cbxFontFamily.SelectedValue.ToString()
                }));
            }
        }

        private void cbxFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)//选择变化时也会触发下拉列表关闭
        {
            if (!IsCanTriger) return;
            if (!string.IsNullOrWhiteSpace(cbxFontFamily?.SelectedValue?.ToString()))
            {
                GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
                {
                    Flag = PlainStyleFlag.FontName,
                    FontName = cbxFontFamily.SelectedValue.ToString()
                }));
            }
        }

        /// <summary>
        /// Typed sizes are pixels. Empty text and "0" are ignored, and "16" becomes PxtoPt(16) = 12
        /// pt. A negative entry is raised to 1, and a fractional entry such as 12.5 is truncated to
        /// 12 by the int cast.
        /// </summary>
        private void FontSizeTextChanged(TableEditWindow TableEditWindow, object p)
        {
            if (!IsCanTriger) return;
            if (string.IsNullOrEmpty(cbxFontSize?.Text) || cbxFontSize?.Text == "0") return;
            float fontSize = 9;
            float.TryParse(cbxFontSize?.Text, out fontSize);
            if (fontSize < 0) fontSize = 1;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.FontSize,
                FontSize = PxtoPt((int)fontSize)
            }));
        }

        private void cbxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsCanTriger) return;
            // Like FontSizeTextChanged, this path turns the pixel value into points before it is
            // applied.
            float fontSize = 9;
            // The picked list item wins; the typed text is used only when nothing is selected.
            if (cbxFontSize?.SelectedValue != null)
                float.TryParse(cbxFontSize?.SelectedValue?.ToString(), out fontSize);
            else
                float.TryParse(cbxFontSize?.Text, out fontSize);
            if (fontSize < 0) fontSize = 1;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.FontSize,
                FontSize = PxtoPt((int)fontSize)
            }));
        }
        #region ColorPick
        // Using a DependencyProperty as the backing store for ColorPick.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ColorPickProperty =
            DependencyProperty.Register("ColorPick", typeof(string), typeof(TableEditWindow), new PropertyMetadata("#FF0000", OnColorPickPropertyChanged));

        /// <summary>
        /// An assignment made while the guard is on recolors the text of the whole selection. The
        /// value must be a color string the SolidColor constructor accepts, such as the default
        /// "#FF0000".
        /// </summary>
        private static void OnColorPickPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var _window = sender as TableEditWindow;
            if (!_window.IsCanTriger) return;
            var range = _window.CurrentSelectionRange;
            var color = new SolidColor(e.NewValue.ToString());
            _window.GridControl.DoAction(new SetRangeStyleAction(range, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.TextColor,
                TextColor = color
            }));
        }
        public string ColorPick
        {
            get { return (string)GetValue(ColorPickProperty); }
            set { SetValue(ColorPickProperty, value); }
        }
        #endregion
        #region BackColorPick
        // Using a DependencyProperty as the backing store for BackColorPick.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BackColorPickProperty =
            DependencyProperty.Register("BackColorPick", typeof(string), typeof(TableEditWindow), new PropertyMetadata("#00FFFFFF", OnBackColorPickPropertyChanged));

        /// <summary>
        /// Same flow as ColorPick, but for the cell background. The default "#00FFFFFF" has zero
        /// alpha.
        /// </summary>
        private static void OnBackColorPickPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var _window = sender as TableEditWindow;
            if (!_window.IsCanTriger) return;
            var range = _window.CurrentSelectionRange;
            var color = new SolidColor(e.NewValue.ToString());
            _window.GridControl.DoAction(new SetRangeStyleAction(range, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.BackColor,
                BackColor= color
            }));
        }
        public string BackColorPick
        {
            get { return (string)GetValue(BackColorPickProperty); }
            set { SetValue(BackColorPickProperty, value); }
        }
        #endregion

        /// <summary>
        /// Applies the toggle's state, as it stands after the click, to every cell in the
        /// selection.
        /// </summary>
        private void tbBold_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.FontStyleBold,
                Bold = tbBold.IsChecked.Value
            }));
        }

        private void tbItalic_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.FontStyleItalic,
                Italic = tbItalic.IsChecked.Value
            }));
        }

        private void tbUnderline_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.FontStyleUnderline,
                Underline = tbUnderline.IsChecked.Value
            }));
        }

        /// <summary>
        /// The three horizontal alignment toggles act as a group: checking one unchecks the other
        /// two before the alignment is applied to the selection.
        /// </summary>
        private void tbAlignLeft_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignLeft.IsChecked = true;
            tbAlignCenter.IsChecked = false;
            tbAlignRight.IsChecked = false;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.HorizontalAlign,
                HAlign = ReoGridHorAlign.Left
            }));
        }

        private void tbAlignCenter_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignLeft.IsChecked = false;
            tbAlignCenter.IsChecked = true;
            tbAlignRight.IsChecked = false;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.HorizontalAlign,
                HAlign = ReoGridHorAlign.Center
            }));
        }

        private void tbAlignRight_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignCenter.IsChecked = false;
            tbAlignLeft.IsChecked = false;
            tbAlignRight.IsChecked = true;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.HorizontalAlign,
                HAlign = ReoGridHorAlign.Right
            }));
        }

        /// <summary>
        /// Vertical alignment reacts to Click rather than Checked. Clicking an already pressed
        /// button toggles it off, this line presses it again, and the alignment is reapplied.
        /// </summary>
        private void tbAlignVTop_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignVTop.IsChecked = true;
            tbAlignVCenter.IsChecked = false;
            tbAlignVBottom.IsChecked = false;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.VerticalAlign,
                VAlign = ReoGridVerAlign.Top
            }));
        }

        private void tbAlignVCenter_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignVTop.IsChecked = false;
            tbAlignVCenter.IsChecked = true;
            tbAlignVBottom.IsChecked = false;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.VerticalAlign,
                VAlign = ReoGridVerAlign.Middle
            }));
        }

        private void tbAlignVBottom_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            tbAlignVTop.IsChecked = false;
            tbAlignVCenter.IsChecked = false;
            tbAlignVBottom.IsChecked = true;
            GridControl.DoAction(new SetRangeStyleAction(CurrentWorksheet.SelectionRange, new WorksheetRangeStyle()
            {
                Flag = PlainStyleFlag.VerticalAlign,
                VAlign = ReoGridVerAlign.Bottom
            }));
        }
        #region ColumWidth
        // Using a DependencyProperty as the backing store for ColumnWidth.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ColumnWidthProperty =
            DependencyProperty.Register("ColumnWidth", typeof(int), typeof(TableEditWindow), new PropertyMetadata(onColumnWidthPropertyChanged));

        /// <summary>
        /// Applies the value to every selected column, starting at the selection's first column,
        /// with the int cast to ushort. Selecting columns 2–4 and entering 80 sets all three to 80.
        /// </summary>
        private static void onColumnWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var _window = sender as TableEditWindow;
            if (!_window.IsCanTriger) return;
            _window.grid.DoAction(new SetColumnsWidthAction(_window.CurrentSelectionRange.Col, _window.CurrentSelectionRange.Cols, (ushort)_window.ColumnWidth));
        }

        public int ColumnWidth
        {
            get { return (int)GetValue(ColumnWidthProperty); }
            set { SetValue(ColumnWidthProperty, value); }
        }
        #endregion
        #region RowHeight
        // Using a DependencyProperty as the backing store for RowHeight.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty RowHeightProperty =
            DependencyProperty.Register("RowHeight", typeof(int), typeof(TableEditWindow), new PropertyMetadata(onRowHeightPropertyChanged));

        /// <summary>
        /// Row counterpart: every selected row gets the height, starting at the selection's first
        /// row.
        /// </summary>
        private static void onRowHeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var _window = sender as TableEditWindow;
            if (!_window.IsCanTriger) return;
            _window.grid.DoAction(new SetRowsHeightAction(_window.CurrentSelectionRange.Row, _window.CurrentSelectionRange.Rows, (ushort)_window.RowHeight));
        }

        public int RowHeight
        {
            get { return (int)GetValue(RowHeightProperty); }
            set { SetValue(RowHeightProperty, value); }
        }
        #endregion
        #region CommandKK
        /// <summary>
        /// Each read returns a new command whose can-execute check always allows it.
        /// </summary>
        public ICommand AddRowCommand
        {
            get
            {
                return new DelegateCommand<object>(OnAddRowCommand, arg => true);
            }
        }
        /// <summary>
        /// Inserts one row at the selected row, which pushes the existing rows down, and gives
        /// every cell of the new row red text.
        /// </summary>
        public void OnAddRowCommand(object obj)
        {
            int row = CurrentSelectionRange.Row;
            CurrentWorksheet.InsertRows(CurrentSelectionRange.Row, 1);
            RangePosition range = CurrentWorksheet.Ranges[row, 0, 1, CurrentWorksheet.ColumnCount];
            InitAndSetInputColor(range, SolidColor.Red);
            //刷新画在面刷上框
            if (BorderColorPick == "#00000000") return;//透明
            range = CurrentWorksheet.Ranges[row, 0, 1, CurrentWorksheet.ColumnCount - 1];//最后一列不加
            // The new row is bordered with the current border color and the line style for the
            // stored width.
            CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, new RangeBorderStyle() { Color = new SolidColor(BorderColorPick), Style = CellBorderStyle });
            // The new row is sized to _defaultHeight (20), and its cell in the end column is made
            // read-only.
            CurrentWorksheet.SetRowsHeight(row, 1, (ushort)_defaultHeight);
            SetEndlineReadonly();
        }
        public ICommand AddColumCommand
        {
            get
            {
                return new DelegateCommand<object>(OnAddColumCommand, arg => true);
            }
        }
        /// <summary>
        /// Column counterpart of OnAddRowCommand: one column is inserted at the selected column,
        /// colored, bordered on every row except the end row, widened to _defaultWidth (70), and
        /// its end-row cell is made read-only.
        /// </summary>
        public void OnAddColumCommand(object obj)
        {
            int col = CurrentSelectionRange.Col;
            CurrentWorksheet.InsertColumns(CurrentSelectionRange.Col, 1);
            RangePosition range = CurrentWorksheet.Ranges[0, CurrentSelectionRange.Col, CurrentWorksheet.RowCount, 1];
            InitAndSetInputColor(range, SolidColor.Red);
            //刷新画在面刷上框
            if (BorderColorPick == "#00000000") return;//透明
            range = CurrentWorksheet.Ranges[0, CurrentSelectionRange.Col, CurrentWorksheet.RowCount - 1, 1];//最后一行不加
            CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, new RangeBorderStyle() { Color = new SolidColor(BorderColorPick), Style = CellBorderStyle });
            CurrentWorksheet.SetColumnsWidth(col, 1, (ushort)_defaultWidth);
            SetEndlineReadonly();
        }

        public ICommand DeleteRowCommand
        {
            get
            {
                return new DelegateCommand<object>(OnDeleteRowCommand, arg => true);
            }
        }
        public void OnDeleteRowCommand(object obj)
        {
            // Refuses the deletion when the selection covers at least all table rows or starts on
            // the end row, so at least one table row and the end row remain. With 3 table rows
            // (RowCount 4), deleting 3 rows is refused and deleting 2 is allowed.
            if (CurrentSelectionRange.Rows >= CurrentWorksheet.RowCount - 1 || CurrentSelectionRange.Row == CurrentWorksheet.RowCount - 1) return;
            CurrentWorksheet.DeleteRows(CurrentSelectionRange.Row, CurrentSelectionRange.Rows);
            RemoveLine();
            AddlintoTable();
        }
        public ICommand DeleteColumCommand
        {
            get
            {
                return new DelegateCommand<object>(OnDeleteColumCommand, arg => true);
            }
        }
        public void OnDeleteColumCommand(object obj)
        {
            // Same rule for columns, using the worksheet's Columns count.
            if (CurrentSelectionRange.Cols >= CurrentWorksheet.Columns - 1 || CurrentSelectionRange.Col == CurrentWorksheet.Columns - 1) return;
            CurrentWorksheet.DeleteColumns(CurrentSelectionRange.Col, CurrentSelectionRange.Cols);
            RemoveLine();
            AddlintoTable();
        }
        #endregion
        #region BoderColorPick
        /// <summary>
        /// Line style for the width currently stored from the border combo box.
        /// </summary>
        public BorderLineStyle CellBorderStyle
        {
            get
            {
                return getBorderStyle(_cellBoderWidth);
            }
        }
        private BorderLineStyle getBorderStyle(string str)
        {
            if (String.IsNullOrEmpty(str) || str == "1px")
                return BorderLineStyle.Solid;
            else if (str == "2px")
                return BorderLineStyle.BoldSolid;
            else
                return BorderLineStyle.BoldSolidStrong;
        }
        /// <summary>
        /// Inverse of getBorderStyle; any other style falls back to "1px".
        /// </summary>
        public string borederStyletoString(BorderLineStyle style)
        {
            if (style == BorderLineStyle.Solid)
                return "1px";
            else if (style == BorderLineStyle.BoldSolid)
                return "2px";
            else if (style == BorderLineStyle.BoldSolidStrong)
                return "3px";
            else
                return "1px";
        }
        public static readonly DependencyProperty BorderColorPickProperty =
        DependencyProperty.Register("BorderColorPick", typeof(string), typeof(TableEditWindow), new PropertyMetadata("#FF0000", OnBoderColorPickPropertyChanged));

        /// <summary>
        /// Redraws all borders of the table area; the range leaves out the end row and column. The
        /// transparent value clears them. Any other color draws them with the current width style
        /// and then runs _tableBorderEditAction. Borders are set directly on the worksheet rather
        /// than through DoAction.
        /// </summary>
        private static void OnBoderColorPickPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var _window = sender as TableEditWindow;
            if (!_window.IsCanTriger) return;
            RangePosition range = _window.CurrentWorksheet.Ranges[0, 0, _window.CurrentWorksheet.RowCount - 1, _window.CurrentWorksheet.ColumnCount - 1];//不要最后一列
            string temp = "#00000000";
            if (temp.Equals(e.NewValue.ToString()))
            {
                _window.CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, RangeBorderStyle.Empty);
            }
            else
            {
                _window.CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, new RangeBorderStyle()
                {
                    Color = new SolidColor(e.NewValue.ToString()),
                    Style = _window.CellBorderStyle
                });
                _window._tableBorderEditAction.Invoke();
            }
        }
        public string BorderColorPick
        {
            get { return (string)GetValue(BorderColorPickProperty); }
            set { SetValue(BorderColorPickProperty, value); }
        }
        #endregion
        /// <summary>
        /// Reacts only when the chosen width differs from the stored one. The stored width is
        /// updated even when the borders are transparent, so a later color pick uses it. With
        /// transparent borders the table area is cleared and the callback is not run.
        /// </summary>
        private void BorderComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (_cellBoderWidth != (sender as ComboBox).SelectedValue.ToString())
                {
                    _cellBoderWidth = (sender as ComboBox).SelectedValue.ToString();
                    RangePosition range = CurrentWorksheet.Ranges[0, 0, CurrentWorksheet.RowCount - 1, CurrentWorksheet.ColumnCount - 1];//不要最后一列
                    string temp = "#00000000";
                    if (temp.Equals(BorderColorPick))
                    {
                        CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, RangeBorderStyle.Empty);
                        return;
                    }
                    CurrentWorksheet.SetRangeBorders(range, BorderPositions.All, new RangeBorderStyle() { Color = new SolidColor(BorderColorPick), Style = CellBorderStyle });
                    _tableBorderEditAction.Invoke();
                }
            }

        }
        #region cellMerge

        /// <summary>
        /// Merging a selection too small to merge raises RangeTooSmallException, which is ignored
        /// so the click has no effect.
        /// </summary>
        private void tableMergecellButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            try
            {
                GridControl.DoAction(new MergeRangeAction(CurrentWorksheet.SelectionRange));
            }
            catch (RangeTooSmallException) { }
        }

        /// <summary>
        /// After unmerging, the width from the combo box text is stored and the selection's borders
        /// are redrawn in the current color and style, so the split cells get their inner borders
        /// back.
        /// </summary>
        private void tableUnMergecellButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            GridControl.DoAction(new UnmergeRangeAction(CurrentWorksheet.SelectionRange));
            _cellBoderWidth = cellBorderComboBox.Text;
            CurrentWorksheet.SetRangeBorders(CurrentWorksheet.SelectionRange, BorderPositions.All, new RangeBorderStyle() { Color = new SolidColor(BorderColorPick), Style = CellBorderStyle });
        }
        #endregion

        /// <summary>
        /// Asks for confirmation in a modal dialog. A callback result of "1" clears the data of
        /// every table cell, leaving the end row and column, the styles and the borders as they
        /// are.
        /// </summary>
        private void tableClearAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (!IsCanTriger) return;
            RangePosition range = CurrentWorksheet.Ranges[0,0, CurrentWorksheet.RowCount - 1, CurrentWorksheet.ColumnCount - 1];//不要最后一列
            DialogWindow notimewindow = new DialogWindow();
            var notimewindowViewModel = (DialogBoxViewModel)notimewindow.DataContext;
            notimewindowViewModel.Content = ResourceDictionaryManager.GetResource("tableClearAllsure").ToString();
            notimewindowViewModel.Callback = res =>
            {
                if (res == "1")
                {
                    CurrentWorksheet.IterateCells(range, (row, col, cell) =>
                    {
                        cell.Data = null;
                        return true;
                    });
                }
            };
            notimewindow.ShowDialog();
        }
        #region update
        /// <summary>
        /// Update the binding.
        /// </summary>
        private void UpdateBinding()
        {
        }
        #endregion


        #region FunAndBar

        #region canvasEvents
        private void rtbContent_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void rtbContent_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
        #endregion

        #region DateContext
        void TableEditWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null)
            {
            }
        }
        #endregion







        private void tbHyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = new Hyperlink(new Run() { Text = "百度" });
            hyperlink.NavigateUri = new Uri("http://www.baodi/com", UriKind.Absolute);
        }
        #endregion


        private void Border_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// An image on the clipboard is discarded by clearing the clipboard. Otherwise the text is
        /// read, the clipboard is cleared, and only that text is put back, so any other formats are
        /// dropped. The routed command is marked handled in both cases. Clipboard calls can throw
        /// while another process holds the clipboard, and those failures are ignored.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                if (Clipboard.ContainsImage())
                {
                    e.Handled = true;
                    Clipboard.Clear();
                    return;
                }
                var pasteText = Clipboard.GetText();
                Clipboard.Clear();
                try
                {
                    Clipboard.SetDataObject(pasteText);
                }
                catch (Exception) { }
                e.Handled = true;
            }
            catch (Exception) { }
        }



        #region Release / Dispose

        /// <summary>
        /// Saves the window bounds under the same key that Loaded reads. It then removes the extra
        /// end row and column, restores the outer right and bottom border, resets the zoom and
        /// saves the sheet to _fileName. The file is written here so it is complete by the time
        /// Closed runs the save callback.
        /// </summary>
        private void userControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //============保存Windows位置==========
            StrokeableText.WindowsStartupLocation locationObj = new StrokeableText.WindowsStartupLocation
            {
                x = Left,
                y = Top,
                w = this.Width,
                h = this.Height,
            };
            var json = iJsonConvert.SerializeObject(locationObj, 1);
            ConfigFileManager.SetKeyAndValue("WindowsStartupLocation", json, 0);
            if (_tablecolumns > 0 && _tablerows > 0)
            {
                // At this point the last row and column are still the extra ones added by
                // InitTable; the delete commands refuse selections that start on them.
                CurrentWorksheet.DeleteRows(CurrentWorksheet.RowCount - 1, 1);
                CurrentWorksheet.DeleteColumns(CurrentWorksheet.ColumnCount - 1, 1);
                RestoreEndlineBorder(CurrentWorksheet);
            }
            CurrentWorksheet.ZoomReset();
            grid.Save(_fileName);
        }

        /// <summary>
        /// Lets through only digit keys, from either the number row or the keypad, plus Delete,
        /// Enter, Backspace, Tab and the left and right arrows. Every other key is marked handled
        /// and so does not reach the box.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key == Key.Delete || e.Key == Key.Enter || e.Key == Key.Back || e.Key == Key.Tab || e.Key == Key.Right || e.Key == Key.Left))
            { }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Hands the saved file name to the caller once the window has closed; when no callback was
        /// given, nothing happens.
        /// </summary>
        private void userControl_Closed(object sender, System.EventArgs e)
        {

           
            if (_tableSavedAction != null)
            {

                _tableSavedAction(_fileName);
            }

        }
        #endregion

    }
}
