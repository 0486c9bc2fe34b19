using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// One run of text in one look, as FormatedText and ColorfulTextMediaControl lay it out.
    /// </summary>
    internal class TextPiece
    {
        public string Text;
        public Typeface Typeface;
        public double Size;
        public Brush Fill;
        public bool Underline;
    }

    /// <summary>
    /// Lays lines of text pieces into a box and draws them glyph by glyph: letterSpacing is added
    /// after each character, lineSpacing after each line, the block is aligned by hor
    /// ("LEFT"/"CENTER"/"RIGHT") and ver ("TOP"/"CENTER"/"BOTTOM") and moved down by yOffset.
    /// Each glyph is filled with its piece's brush and outlined with stroke when one is given.
    /// </summary>
    internal static class OutlinedTextPainter
    {
        private class Glyph
        {
            public FormattedText Text;
            public TextPiece Piece;
        }

        private class Line
        {
            public List<Glyph> Glyphs = new List<Glyph>();
            public double Width;
            public double Height;
            public double Baseline;
        }

        private static List<Line> Layout(List<List<TextPiece>> lines, double letterSpacing, double pixelsPerDip, double emptyLineSize)
        {
            List<Line> result = new List<Line>();
            foreach (List<TextPiece> pieces in lines)
            {
                Line line = new Line();
                foreach (TextPiece piece in pieces)
                {
                    foreach (char c in piece.Text ?? string.Empty)
                    {
                        FormattedText ft = new FormattedText(c.ToString(), CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                            piece.Typeface, piece.Size, piece.Fill ?? Brushes.Black, pixelsPerDip);
                        line.Glyphs.Add(new Glyph() { Text = ft, Piece = piece });
                        line.Width += ft.WidthIncludingTrailingWhitespace;
                        line.Height = Math.Max(line.Height, ft.Height);
                        line.Baseline = Math.Max(line.Baseline, ft.Baseline);
                    }
                }
                if (line.Glyphs.Count > 1)
                    line.Width += letterSpacing * (line.Glyphs.Count - 1);
                if (line.Glyphs.Count == 0)
                {
                    // An empty line keeps the height of a space in the first piece's look.
                    TextPiece first = pieces.FirstOrDefault();
                    FormattedText ft = new FormattedText(" ", CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                        first?.Typeface ?? new Typeface("Arial"), first?.Size ?? emptyLineSize, Brushes.Black, pixelsPerDip);
                    line.Height = ft.Height;
                    line.Baseline = ft.Baseline;
                }
                result.Add(line);
            }
            return result;
        }

        public static Size Measure(Visual visual, List<List<TextPiece>> lines, double letterSpacing, double lineSpacing)
        {
            List<Line> laid = Layout(lines, letterSpacing, VisualTreeHelper.GetDpi(visual).PixelsPerDip, 12);
            if (laid.Count == 0)
                return new Size(0, 0);
            return new Size(laid.Max(l => l.Width), laid.Sum(l => l.Height) + lineSpacing * (laid.Count - 1));
        }

        public static void Draw(DrawingContext dc, Visual visual, List<List<TextPiece>> lines, Size area, string hor, string ver,
            double letterSpacing, double lineSpacing, double yOffset, Pen stroke)
        {
            List<Line> laid = Layout(lines, letterSpacing, VisualTreeHelper.GetDpi(visual).PixelsPerDip, 12);
            if (laid.Count == 0)
                return;
            double total = laid.Sum(l => l.Height) + lineSpacing * (laid.Count - 1);
            double y = ver == "CENTER" ? (area.Height - total) / 2 : ver == "BOTTOM" ? area.Height - total : 0;
            y += yOffset;
            foreach (Line line in laid)
            {
                double x = hor == "CENTER" ? (area.Width - line.Width) / 2 : hor == "RIGHT" ? area.Width - line.Width : 0;
                foreach (Glyph glyph in line.Glyphs)
                {
                    double width = glyph.Text.WidthIncludingTrailingWhitespace;
                    Point origin = new Point(x, y + line.Baseline - glyph.Text.Baseline);
                    dc.DrawGeometry(glyph.Piece.Fill ?? Brushes.Black, stroke, glyph.Text.BuildGeometry(origin));
                    if (glyph.Piece.Underline)
                    {
                        double thickness = Math.Max(1, glyph.Piece.Size / 15);
                        dc.DrawRectangle(glyph.Piece.Fill ?? Brushes.Black, null, new Rect(x, y + line.Baseline + thickness, width + letterSpacing, thickness));
                    }
                    x += width + letterSpacing;
                }
                y += line.Height + lineSpacing;
            }
        }

        /// <summary>
        /// "12px", "12" or "1.5" as a number; anything else is 0.
        /// </summary>
        public static double ParsePx(string value)
        {
            double result;
            if (value == null || !double.TryParse(value.Replace("px", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return 0;
            return result;
        }

        /// <summary>
        /// A colour string such as "#FF0000" as a brush; null for an empty or unknown one.
        /// </summary>
        public static Brush ToBrush(string color)
        {
            if (string.IsNullOrWhiteSpace(color))
                return null;
            try
            {
                return (Brush)new BrushConverter().ConvertFromString(color);
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
