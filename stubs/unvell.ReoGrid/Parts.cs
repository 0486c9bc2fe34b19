// Plain stand-in for the ReoGrid spreadsheet control (not served): its colours, drawing objects, events and undoable actions, only what 016's TableEditWindow uses.
using System;
using System.Globalization;
using unvell.ReoGrid.Graphics;

namespace unvell.ReoGrid.Graphics
{
    /// <summary>An ARGB colour; the string form is "#RRGGBB" or "#AARRGGBB".</summary>
    public struct SolidColor : IEquatable<SolidColor>
    {
        public static readonly SolidColor Black = FromArgb(255, 0, 0, 0);
        public static readonly SolidColor Red = FromArgb(255, 255, 0, 0);

        public byte A, R, G, B;

        public SolidColor(string hex)
        {
            uint v = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            A = hex.TrimStart('#').Length > 6 ? (byte)(v >> 24) : (byte)255;
            R = (byte)(v >> 16); G = (byte)(v >> 8); B = (byte)v;
        }

        public static SolidColor FromArgb(int a, int r, int g, int b) => new SolidColor { A = (byte)a, R = (byte)r, G = (byte)g, B = (byte)b };

        public static SolidColor FromArgb(int r, int g, int b) => FromArgb(255, r, g, b);

        /// <summary>"AARRGGBB", without the '#'.</summary>
        public string ToStringHex() => $"{A:X2}{R:X2}{G:X2}{B:X2}";

        public bool Equals(SolidColor o) => A == o.A && R == o.R && G == o.G && B == o.B;
        public override bool Equals(object obj) => obj is SolidColor c && Equals(c);
        public override int GetHashCode() => (A << 24) | (R << 16) | (G << 8) | B;
        public static bool operator ==(SolidColor a, SolidColor b) => a.Equals(b);
        public static bool operator !=(SolidColor a, SolidColor b) => !a.Equals(b);
    }

    public struct Point
    {
        public Point(float x, float y) { X = x; Y = y; }
        public float X { get; }
        public float Y { get; }
    }
}

namespace unvell.ReoGrid.Drawing
{
    /// <summary>An object floating over a sheet.</summary>
    public abstract class DrawingObject
    {
        public float Width { get; set; }
    }
}

namespace unvell.ReoGrid.Drawing.Shapes
{
    public class Line : DrawingObject
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }
}

namespace unvell.ReoGrid.IO
{
    /// <summary>The file formats a grid reads and writes (this stand-in does neither).</summary>
    public enum FileFormat { ReoGridFormat }
}

namespace unvell.ReoGrid.Events
{
    public class RangeEventArgs : EventArgs { }

    /// <summary>The selection about to be made; a handler may move its ends.</summary>
    public class BeforeSelectionChangeEventArgs : EventArgs
    {
        public int StartRow { get; set; }
        public int StartCol { get; set; }
        public int EndRow { get; set; }
        public int EndCol { get; set; }
    }

    public class RowsHeightChangedEventArgs : EventArgs
    {
        public int Row { get; set; }
        public ushort Height { get; set; }
    }

    public class ColumnsWidthChangedEventArgs : EventArgs
    {
        public int Index { get; set; }
        public ushort Width { get; set; }
    }
}

namespace unvell.ReoGrid.Actions
{
    /// <summary>A change the control applies to its current sheet.</summary>
    public abstract class WorksheetAction
    {
        internal abstract void Do(Worksheet sheet);
    }

    /// <summary>Sets the range's style; this stand-in keeps only the text colour.</summary>
    public class SetRangeStyleAction : WorksheetAction
    {
        private readonly RangePosition range;
        private readonly WorksheetRangeStyle style;

        public SetRangeStyleAction(RangePosition range, WorksheetRangeStyle style) { this.range = range; this.style = style; }

        internal override void Do(Worksheet sheet)
        {
            if (style.Flag == PlainStyleFlag.TextColor)
                sheet.IterateCells(range, (r, c, cell) => { cell.Style.TextColor = style.TextColor; return true; });
        }
    }

    public class SetColumnsWidthAction : WorksheetAction
    {
        private readonly int col, count;
        private readonly ushort width;

        public SetColumnsWidthAction(int col, int count, ushort width) { this.col = col; this.count = count; this.width = width; }

        internal override void Do(Worksheet sheet) => sheet.SetColumnsWidth(col, count, width);
    }

    public class SetRowsHeightAction : WorksheetAction
    {
        private readonly int row, count;
        private readonly ushort height;

        public SetRowsHeightAction(int row, int count, ushort height) { this.row = row; this.count = count; this.height = height; }

        internal override void Do(Worksheet sheet) => sheet.SetRowsHeight(row, count, height);
    }

    /// <summary>Merges the range's cells; this stand-in draws no cells, so it changes nothing.</summary>
    public class MergeRangeAction : WorksheetAction
    {
        public MergeRangeAction(RangePosition range) { }

        internal override void Do(Worksheet sheet) { }
    }

    public class UnmergeRangeAction : WorksheetAction
    {
        public UnmergeRangeAction(RangePosition range) { }

        internal override void Do(Worksheet sheet) { }
    }
}
