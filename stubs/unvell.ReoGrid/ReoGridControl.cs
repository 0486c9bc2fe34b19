// Plain stand-in for the ReoGrid spreadsheet control (not served): a WPF control that draws nothing and keeps one sheet's rows, columns, sizes and cells in memory, with only the members 016's TableEditWindow uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Drawing;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.Graphics;

namespace unvell.ReoGrid
{
    public enum WorkbookSettings { EDIT_AUTO_FORMULA, VIEW_FORMULA, VIEW_AUTO_LINK }

    public enum WorksheetSettings { Edit_AllowEdit, Edit_Readonly }

    public enum WorksheetSelectionMode { Range }

    public enum TextWrapMode { NoWrap }

    public enum ReoGridHorAlign { Left, Center, Right }

    public enum ReoGridVerAlign { Top, Middle, Bottom }

    public enum BorderLineStyle { Solid, BoldSolid, BoldSolidStrong }

    [Flags]
    public enum BorderPositions { Right = 1, Bottom = 2, All = 15 }

    public enum PlainStyleFlag
    {
        FontName, FontSize, TextColor, BackColor, FontStyleBold, FontStyleItalic, FontStyleUnderline, HorizontalAlign, VerticalAlign
    }

    public class RangeTooSmallException : Exception { }

    /// <summary>The spreadsheet control: one worksheet; files are neither read nor written.</summary>
    public class ReoGridControl : Control
    {
        public Worksheet CurrentWorksheet { get; } = new Worksheet();

        public ControlAppearanceStyle ControlStyle { get; set; }

        /// <summary>
        /// Does nothing in this stub, unlike ReoGrid, where the call turns the given workbook
        /// setting on or off.
        /// </summary>
        public void SetSettings(WorkbookSettings settings, bool value) { }

        /// <summary>
        /// Reads nothing in this stub, unlike ReoGrid, which loads the workbook file at the path
        /// into the control.
        /// </summary>
        public void Load(string path) { }

        /// <summary>
        /// Writes nothing in this stub, unlike ReoGrid, which saves the workbook to the path.
        /// </summary>
        public void Save(string path) { }

        public void DoAction(WorksheetAction action)
        {
            action.Do(CurrentWorksheet);
        }
    }

    public struct CellPosition
    {
        public CellPosition(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
    }

    public struct RangePosition
    {
        public RangePosition(int row, int col, int rows, int cols) { Row = row; Col = col; Rows = rows; Cols = cols; }
        public int Row { get; }
        public int Col { get; }
        public int Rows { get; }
        public int Cols { get; }
        public int EndRow => Row + Rows - 1;
        public int EndCol => Col + Cols - 1;
        public CellPosition StartPos => new CellPosition(Row, Col);
    }

    /// <summary>Ranges[row, col, rows, cols] of a sheet.</summary>
    public class RangeCollection
    {
        public RangePosition this[int row, int col, int rows, int cols] => new RangePosition(row, col, rows, cols);
    }

    public class Header
    {
        public string Text { get; set; }
    }

    public class HeaderCollection
    {
        private readonly Dictionary<int, Header> headers = new Dictionary<int, Header>();

        public Header this[int index] => headers.TryGetValue(index, out var h) ? h : (headers[index] = new Header());
    }

    public class RangeBorderStyle
    {
        public static readonly RangeBorderStyle Empty = new RangeBorderStyle();
        public SolidColor Color { get; set; }
        public BorderLineStyle Style { get; set; }
    }

    /// <summary>The borders found on a range (null where none is set).</summary>
    public class RangeBorders
    {
        public RangeBorderStyle Top { get; set; }
        public RangeBorderStyle Bottom { get; set; }
    }

    public class CellStyle
    {
        public TextWrapMode TextWrap { get; set; }
        public SolidColor TextColor { get; set; }
    }

    public class Cell
    {
        public object Data { get; set; }
        public bool IsReadOnly { get; set; }
        public CellStyle Style { get; } = new CellStyle();
        public RangeBorders Border { get; } = new RangeBorders();
    }

    /// <summary>The style fields a range takes; Flag names the one that is set.</summary>
    public class WorksheetRangeStyle
    {
        public PlainStyleFlag Flag { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; } = 9;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public SolidColor TextColor { get; set; } = SolidColor.Black;
        public SolidColor BackColor { get; set; }
        public ReoGridHorAlign HAlign { get; set; }
        public ReoGridVerAlign VAlign { get; set; }
    }

    /// <summary>A sheet: its size, row heights, column widths and the cells created so far.</summary>
    public class Worksheet
    {
        private readonly List<ushort> heights = new List<ushort>();
        private readonly List<ushort> widths = new List<ushort>();
        private readonly Dictionary<Tuple<int, int>, Cell> cells = new Dictionary<Tuple<int, int>, Cell>();

        public Worksheet()
        {
            SetRows(1);
            SetCols(1);
        }

        public event EventHandler<RowsHeightChangedEventArgs> RowsHeightChanged;
        public event EventHandler<ColumnsWidthChangedEventArgs> ColumnsWidthChanged;
        public event EventHandler<BeforeSelectionChangeEventArgs> BeforeSelectionRangeChange;
        public event EventHandler<RangeEventArgs> SelectionRangeChanged;

        public int RowCount => heights.Count;
        public int ColumnCount => widths.Count;
        public int Columns => widths.Count;
        public int MaxContentRow => cells.Count == 0 ? 0 : cells.Keys.Max(k => k.Item1);
        public int MaxContentCol => cells.Count == 0 ? 0 : cells.Keys.Max(k => k.Item2);

        public RangeCollection Ranges { get; } = new RangeCollection();
        public HeaderCollection ColumnHeaders { get; } = new HeaderCollection();
        public HeaderCollection RowHeaders { get; } = new HeaderCollection();
        public List<DrawingObject> FloatingObjects { get; } = new List<DrawingObject>();
        public WorksheetSelectionMode SelectionMode { get; set; }

        private RangePosition selection = new RangePosition(0, 0, 1, 1);
        public RangePosition SelectionRange
        {
            get { return selection; }
            set
            {
                var e = new BeforeSelectionChangeEventArgs { StartRow = value.Row, StartCol = value.Col, EndRow = value.EndRow, EndCol = value.EndCol };
                BeforeSelectionRangeChange?.Invoke(this, e);
                selection = new RangePosition(e.StartRow, e.StartCol, e.EndRow - e.StartRow + 1, e.EndCol - e.StartCol + 1);
                SelectionRangeChanged?.Invoke(this, new RangeEventArgs());
            }
        }

        /// <summary>
        /// The setting is ignored in this stub, unlike ReoGrid, which applies it to the sheet.
        /// </summary>
        public void SetSettings(WorksheetSettings settings, bool value) { }

        /// <summary>
        /// Does nothing in this stub, unlike ReoGrid, which sets the sheet's zoom back to 100%.
        /// </summary>
        public void ZoomReset() { }

        public void SetRows(int rows) => Resize(heights, rows, 20);

        public void SetCols(int cols) => Resize(widths, cols, 70);

        private static void Resize(List<ushort> sizes, int count, ushort size)
        {
            if (count < sizes.Count) sizes.RemoveRange(count, sizes.Count - count);
            while (sizes.Count < count) sizes.Add(size);
        }

        public ushort GetRowHeight(int row) => row < heights.Count ? heights[row] : (ushort)0;

        public ushort GetColumnWidth(int col) => col < widths.Count ? widths[col] : (ushort)0;

        public void SetRowsHeight(int row, int count, ushort height)
        {
            for (int i = row; i < row + count && i < heights.Count; i++)
            {
                heights[i] = height;
                RowsHeightChanged?.Invoke(this, new RowsHeightChangedEventArgs { Row = i, Height = height });
            }
        }

        public void SetColumnsWidth(int col, int count, ushort width)
        {
            for (int i = col; i < col + count && i < widths.Count; i++)
            {
                widths[i] = width;
                ColumnsWidthChanged?.Invoke(this, new ColumnsWidthChangedEventArgs { Index = i, Width = width });
            }
        }

        public void InsertRows(int row, int count) { heights.InsertRange(row, Enumerable.Repeat((ushort)20, count)); Shift(row, count, true); }

        public void InsertColumns(int col, int count) { widths.InsertRange(col, Enumerable.Repeat((ushort)70, count)); Shift(col, count, false); }

        public void DeleteRows(int row, int count) { heights.RemoveRange(row, count); Shift(row, -count, true); }

        public void DeleteColumns(int col, int count) { widths.RemoveRange(col, count); Shift(col, -count, false); }

        /// <summary>Moves the cells at or after index by delta rows (or columns); cells deleted are dropped.</summary>
        private void Shift(int index, int delta, bool rows)
        {
            foreach (var pair in cells.ToList())
            {
                int at = rows ? pair.Key.Item1 : pair.Key.Item2;
                if (at < index) continue;
                cells.Remove(pair.Key);
                if (delta < 0 && at < index - delta) continue;
                cells[rows ? Tuple.Create(at + delta, pair.Key.Item2) : Tuple.Create(pair.Key.Item1, at + delta)] = pair.Value;
            }
        }

        public Cell GetCell(int row, int col) => cells.TryGetValue(Tuple.Create(row, col), out var cell) ? cell : null;

        public Cell CreateAndGetCell(int row, int col) => GetCell(row, col) ?? (cells[Tuple.Create(row, col)] = new Cell());

        /// <summary>Calls iterator for each cell of the range, creating missing ones; false stops.</summary>
        public void IterateCells(RangePosition range, Func<int, int, Cell, bool> iterator)
        {
            for (int r = range.Row; r <= range.EndRow; r++)
                for (int c = range.Col; c <= range.EndCol; c++)
                    if (!iterator(r, c, CreateAndGetCell(r, c))) return;
        }

        /// <summary>
        /// Only the cell's text colour is filled in here, and every other field keeps its default;
        /// ReoGrid returns the cell's actual font, alignment and colours.
        /// </summary>
        public WorksheetRangeStyle GetCellStyles(CellPosition pos)
        {
            var cell = GetCell(pos.Row, pos.Col);
            return new WorksheetRangeStyle { TextColor = cell?.Style.TextColor ?? SolidColor.Black };
        }

        public RangeBorders GetRangeBorders(RangePosition range, BorderPositions positions)
        {
            var cell = GetCell(range.EndRow, range.Col);
            return new RangeBorders { Top = GetCell(range.Row, range.Col)?.Border.Top, Bottom = cell?.Border.Bottom };
        }

        public void SetRangeBorders(RangePosition range, BorderPositions positions, RangeBorderStyle style)
        {
            IterateCells(range, (r, c, cell) =>
            {
                if (positions == BorderPositions.All) cell.Border.Top = style;
                if (positions == BorderPositions.All || (positions == BorderPositions.Bottom && r == range.EndRow)) cell.Border.Bottom = style;
                return true;
            });
        }
    }

    /// <summary>Colours of the control's parts, set by index.</summary>
    public class ControlAppearanceStyle
    {
        private readonly Dictionary<ControlAppearanceColors, SolidColor> colors = new Dictionary<ControlAppearanceColors, SolidColor>();

        /// <summary>
        /// All three arguments are ignored in this stub, so every part reads Black until it is set
        /// through the indexer; ReoGrid derives the part colours from the two theme colours.
        /// </summary>
        public ControlAppearanceStyle(SolidColor mainTheme, SolidColor salientTheme, bool useSystemHighlight) { }

        public SolidColor this[ControlAppearanceColors key]
        {
            get { return colors.TryGetValue(key, out var c) ? c : SolidColor.Black; }
            set { colors[key] = value; }
        }

        public float SelectionBorderWidth { get; set; }
    }

    public enum ControlAppearanceColors
    {
        LeadHeadNormal, LeadHeadHover, LeadHeadSelected, LeadHeadIndicatorStart, LeadHeadIndicatorEnd,
        ColHeadSplitter, ColHeadNormalStart, ColHeadNormalEnd, ColHeadHoverStart, ColHeadHoverEnd, ColHeadSelectedStart, ColHeadSelectedEnd,
        ColHeadFullSelectedStart, ColHeadFullSelectedEnd, ColHeadInvalidStart, ColHeadInvalidEnd, ColHeadText,
        RowHeadSplitter, RowHeadNormal, RowHeadHover, RowHeadSelected, RowHeadFullSelected, RowHeadInvalid, RowHeadText,
        SelectionBorder, SelectionFill, GridBackground, GridText, GridLine,
        OutlinePanelBorder, OutlinePanelBackground, OutlineButtonBorder, OutlineButtonText,
        SheetTabBorder, SheetTabBackground, SheetTabText, SheetTabSelected
    }
}
