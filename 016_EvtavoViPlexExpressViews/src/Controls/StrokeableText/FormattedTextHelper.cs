/*
 * Lays out styled text into pages that fit a fixed rectangle and renders each page to a PNG file
 * with WPF. Callers add text through AddChar, AddString or AddStringAll and line ends through
 * AddNewLineFlag. Each call measures the text with FormattedText and appends Blocks to the last
 * GDILine of the last Page. It wraps to a new line when the width runs out and starts a new Page
 * when the next line would exceed the rectangle height. Layout positions leave out the stretch
 * gaps and alignment; StartDraw adds them once through FlushStretchSize, draws backgrounds and
 * then text, and writes each page to the output path or a numbered sibling. All text must
 * therefore be added before StartDraw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using FontFamily = System.Windows.Media.FontFamily;

namespace Evtavo.ViPlex.Express.Views.Controls.StrokeableText
{
    /// <summary>
    /// Holds the whole layout state: the pages list only grows as text is added, and block
    /// positions are rewritten in place by layout and drawing, so one instance serves one rendering
    /// pass.
    /// </summary>
    public class FormattedTextHelper
    {
        /// <summary>
        /// The colour is used as given, alpha included, to fill each page before anything else is
        /// drawn.
        /// </summary>
        public FormattedTextHelper(string _path, Rectangle _rectangle, Color _backgroundColor)
        {
            this.path = _path;
            this.rectangle = _rectangle;
            this.backgroundColor = _backgroundColor;
        }

        /// <summary>
        /// Takes the background as an HTML-style colour string, parsed by ColorTranslator.FromHtml,
        /// which accepts forms such as "#RRGGBB" and known colour names.
        /// </summary>
        public FormattedTextHelper(string _path, Rectangle _rectangle, string _backgroundColor)
        {
            this.path = _path;
            this.rectangle = _rectangle;
            this.backgroundColor = System.Drawing.ColorTranslator.FromHtml(_backgroundColor);
        }
        /// <summary>
        /// Output file for the first page; later pages go beside it with their index before the
        /// extension, e.g. out.png, out1.png, out2.png.
        /// </summary>
        public string path { get; set; }
        /// <summary>
        /// Width and Height bound each page for wrapping and page breaks and set the size of the
        /// rendered bitmap.
        /// </summary>
        public Rectangle rectangle { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        private Color backgroundColor { get; set; }
        /// <summary>
        /// 文本的字符串
        /// </summary>
        private string TotalContent { get; set; }
        /// <summary>
        /// 页的集合
        /// </summary>
        public List<Page> pages { get; set; } = new List<Page>();
        /// <summary>
        /// 偏移量
        /// </summary>
        private int offset = 1;
        /// <summary>
        /// Extra horizontal gap added after every block: it is reserved in the wrap test, added to
        /// block lefts by FlushStretchSize, and widens background rectangles and underlines.
        /// </summary>
        public int HorStretchSize { get; set; } = 0;
        /// <summary>
        /// Extra vertical gap per line; the page-break tests count it once per line, and
        /// FlushStretchSize moves line j down by j times this value.
        /// </summary>
        public int VerStretchSize { get; set; } = 0;
        /// <summary>
        /// Compared case-sensitively with "CENTER", "TOP" and "BOTTOM" in FlushStretchSize; any
        /// other value leaves the page unshifted vertically.
        /// </summary>
        public string TextVerAlignment { get; set; } = "TOP";
        public string TextHorAlignment { get; set; } = "LEFT";
        /// <summary>
        /// 最大的向上的偏移量
        /// </summary>
        private double MaxOverhangAfter { get; set; } = 0;
        /// <summary>
        /// 最大的下划线高度
        /// </summary>
        private double MaxUnderLineThiness { get; set; } = 0;
        /// <summary>
        /// 添加字符
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ignore"></param>
        /// <param name="strokeThickness"></param>
        /// <param name="fontSize"></param>
        /// <param name="brush"></param>
        /// <param name="stroke"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontWeight"></param>
        /// <param name="fontStretch"></param>
        public void AddChar(string s, bool ignore, double strokeThickness, double fontSize, Brush brush, Brush backgroudBrush, Brush stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor)
        {
            // Brushes are stored on the block as given, and at draw time they are rebuilt from
            // their string form by BrushConverter, so they must be brushes whose ToString parses
            // back, such as a SolidColorBrush.
            this.GetPageList(s, ignore, strokeThickness, fontSize, brush, backgroudBrush, stroke, fontFamily, fontStyle, fontWeight, fontStretch, isUnderGDILine, hor);
        }
         
        public void AddChar(string s, bool ignore, double strokeThickness, double fontSize, Color brush, Color backgroudBrush, Color stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor)
        {
            // The System.Drawing colours are rebuilt with FromRgb, so their alpha is dropped and
            // each brush is fully opaque, even for a transparent background colour.
            Brush _brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(brush.R, brush.G, brush.B));
            Brush _backgroudBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroudBrush.R, backgroudBrush.G, backgroudBrush.B));
            Brush _stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(stroke.R, stroke.G, stroke.B)); ;
            this.GetPageList(s, ignore, strokeThickness, fontSize, _brush , _backgroudBrush, _stroke, fontFamily, fontStyle, fontWeight, fontStretch, isUnderGDILine,hor);
        }
        /// <summary>
        /// 换行
        /// </summary>
        public void AddNewLineFlag(System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle, System.Windows.FontWeight fontWeight, double fontSize)
        {
            // The newline marker goes on the last line of the last page, and the page is created
            // first if none exists yet.
            Page page = this.pages.LastOrDefault();
            if (page == null)
            {
                page = new Page();
                this.pages.Add(page);
            }
            GDILine GDILine = page.GDILines.LastOrDefault();
            // An empty page gets a first line whose height is the measured height of a newline in
            // the given font, so a leading blank line still takes vertical space.
            if (GDILine == null)
            {
                System.Windows.Media.Typeface f = null;
                f = new System.Windows.Media.Typeface(fontFamily, fontStyle, fontWeight, default(System.Windows.FontStretch));
                var size = GetTextSize(Environment.NewLine, f, fontSize);
                GDILine = new GDILine()
                {
                    GDILineHeight = size.Height
                };
                page.GDILines.Add(GDILine);
            }
            // Newline markers are Blocks whose content is Environment.NewLine, with zero width and
            // height and a transparent background. The add methods check whether a line ends with
            // this marker to decide that the next text starts a new line.
            Block lastBlock = GDILine.content.LastOrDefault();
            if (lastBlock == null)
            {
                lastBlock = new Block()
                {
                    content = Environment.NewLine,
                    fontBackgroudBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(System.Drawing.Color.Transparent.A, System.Drawing.Color.Transparent.R, System.Drawing.Color.Transparent.G, System.Drawing.Color.Transparent.B))
                };
                GDILine.content.Add(lastBlock);
            }
            else
            {
                // A second marker in a row means an empty line: a new line holding only a marker
                // is appended with the current line's height, so consecutive newlines give visible
                // blank lines. This line gets no alignment value and no page-height check.
                // Otherwise the marker is appended to the current line, ending it.
                if (lastBlock.content == Environment.NewLine)
                {
                    page.GDILines.Add(new GDILine()
                    {
                        content = new List<Block>()
                        {
                            new Block()
                            {
                                content = Environment.NewLine,
                                fontBackgroudBrush =new SolidColorBrush(System.Windows.Media.Color.FromArgb( System.Drawing.Color.Transparent.A, System.Drawing.Color.Transparent.R, System.Drawing.Color.Transparent.G, System.Drawing.Color.Transparent.B))
                            }
                        },
                        GDILineHeight = GDILine.GDILineHeight
                    });
                }
                else
                {
                    GDILine.content.Add(new Block()
                    {
                        content = Environment.NewLine,
                        fontBackgroudBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(System.Drawing.Color.Transparent.A, System.Drawing.Color.Transparent.R, System.Drawing.Color.Transparent.G, System.Drawing.Color.Transparent.B))
                    });
                }

            }
        }
        /// <summary>
        /// 根据
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ignore"></param>
        /// <param name="strokeThickness"></param>
        /// <param name="fontSize"></param>
        /// <param name="brush"></param>
        /// <param name="stroke"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontWeight"></param>
        /// <param name="fontStretch"></param>
        private void GetPageList(string s, bool ignore, double strokeThickness, double fontSize,
            Brush brush, Brush backgroudBrush, Brush stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle,
            System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor)
        {
            //Flag标识是否新出现的一页 若新出现的一页 GDILine部分是需要手动添加的
  

            bool Flag = false;

            // Flag records that this call created the page, so its first line is the empty
            // placeholder made just below; if the text wraps, that placeholder is replaced rather
            // than kept as a zero-height first line.
            Page page = this.pages.LastOrDefault();
            if (page == null)
            {
                Flag = true;
                page = new Page();
                this.pages.Add(page);
            }
            // A placeholder line takes this call's alignment; lines created later take the
            // alignment passed with their first block.
            GDILine GDILine = page.GDILines.LastOrDefault();
            if (GDILine == null)
            {
                GDILine = new GDILine();
                GDILine.GDILineHorAligement = hor;
                page.GDILines.Add(GDILine);
            }

            // Only exact Italic and Bold are kept on the block. Other styles and weights affect
            // measurement here but are drawn as normal, because drawing rebuilds the typeface from
            // these two flags and the default stretch.
            bool IsItalic = fontStyle != null && fontStyle.Equals(FontStyles.Italic);
            bool IsBold = fontWeight != null && fontWeight.Equals(FontWeights.Bold);
         

            float ymax = 0;
            System.Windows.Media.Typeface f = null;
            f = new System.Windows.Media.Typeface(fontFamily, fontStyle, fontWeight, fontStretch);

            // Width includes trailing whitespace, so a space block gets a real width and moves the
            // next block right.
            CustomSize customSize = this.GetTextSize(s.ToString(), f, fontSize);
            Block lastblock = new Block(brush, s.ToString(), IsItalic, IsBold, isUnderGDILine, fontFamily.ToString(), fontSize, backgroudBrush);
            lastblock.OverhangAfter = customSize.OverhangAfter;
            lastblock.UnderLineThiness = customSize.UnderLineThiness;
            // Marks the block as single-character content.
            lastblock.type = 0;
            lastblock.width = (float)customSize.Width;
            lastblock.height = (float)customSize.Height;


            // If the current line ends with a newline marker, the block must start a fresh line
            // whatever width is left.
            Block lastBlock = GDILine.content.LastOrDefault();
            GDILine GdiLine = null;
            if (lastBlock == null)
            {
            }
            else
            {
                if (lastBlock.content == Environment.NewLine)
                {
                    // The new line's top is the sum of all line heights on the page; the stretch
                    // gaps are left out here because FlushStretchSize adds them later.
                    ymax = (float)page.GDILines.Sum(x => x.GDILineHeight);
                    GdiLine = new GDILine();
                    GdiLine.GDILineHorAligement = hor;
                    GdiLine.Add(lastblock);
                    GDILine = GdiLine;
                    FlushGDILineData(ymax, ref GDILine);
                    if (GdiLine != null)
                    {
                        // Page-break test: existing line heights plus one VerStretchSize per line,
                        // plus the new line and its gap, must fit rectangle.Height. Example: three
                        // lines of 20 with gap 4 total 72; a 20-high line brings it to 96, which
                        // exceeds a 90-high rectangle, so the line opens a new page.
                        var totalgdiheight = page.GDILines.Sum(x => x.GDILineHeight) + VerStretchSize * page.GDILines.Count;
                        if (totalgdiheight + (GdiLine.GDILineHeight + VerStretchSize) > rectangle.Height)
                        {
                            // The line becomes the first line of the new page, so every block's
                            // top is set to 0.
                            foreach (var block in GdiLine.content)
                            {
                                block.top = 0;
                            }
                            Page newPage = new Page()
                            {
                                GDILines = new List<GDILine>() { GdiLine }
                            };
                            pages.Add(newPage);
                            page = newPage;
                            ymax = 0;
                        }
                        else
                        {
                            page.Add(GdiLine);
                        }


                    }
                    // The newline case is fully handled here, so the width test below is skipped.
                    return;
                }
            }

            // Wrap test: the space left is the rectangle width minus the line width and one
            // HorStretchSize per existing block, and the new block needs its width plus its own
            // gap. Example: rectangle 100, line width 80 with 3 blocks and gap 2 leaves 14; a
            // 12-wide block needs 14, which is not greater, so it stays on the line.
            if (customSize.Width + HorStretchSize > (rectangle.Width - (GDILine.GDILineWidth + HorStretchSize * GDILine.content.Count)))
            {
                ymax = (float)page.GDILines.Sum(x => x.GDILineHeight);
                GdiLine = new GDILine();
                GdiLine.GDILineHorAligement = hor;
                GdiLine.Add(lastblock);
                GDILine = GdiLine;
            }
            else
            {
                // When the block stays on the current line, its top is the page's total height
                // minus that last line's own height, which is the top of the last line.
                ymax = (float)(page.GDILines.Sum(x => x.GDILineHeight)-page.GDILines.LastOrDefault().GDILineHeight);
                GDILine.Add(lastblock);
            }

            // Re-lays out the whole line, so a taller new block pushes shorter earlier blocks down
            // to share its bottom edge.
            FlushGDILineData(ymax, ref GDILine);
            if (GdiLine != null)
            {
                // On a page this call created, the empty placeholder is discarded and the wrapped
                // line becomes the only line. No height check is made, so a single line taller
                // than the rectangle still gets a page.
                if (Flag == true)
                {
                    page.GDILines.Clear();
                    page.Add(GdiLine);
                }
                else
                {


                    // Same fit test as in the newline case; a line that does not fit starts a new
                    // page with its blocks at top 0.
                    var totalgdiheight = page.GDILines.Sum(x => x.GDILineHeight) + VerStretchSize * page.GDILines.Count;

                    if (totalgdiheight + (GdiLine.GDILineHeight + VerStretchSize) > rectangle.Height)
                    {
                        foreach (var block in GdiLine.content)
                        {
                            block.top = 0;
                        }
                        Page newPage = new Page()
                        {
                            GDILines = new List<GDILine>() { GdiLine }
                        };
                        pages.Add(newPage);
                        page = newPage;
                        ymax = 0;
                    }
                    else
                    {
                        page.Add(GdiLine);
                    }
                }

            }
        }
        /// <summary>
        /// 各行累加拉宽值 和拉高值
        /// </summary>
        private void FlushStretchSize()
        {
            // Block k of line j moves right by k gaps and down by j gaps. Positions are
            // incremented in place, so running this twice shifts every block twice. Example: with
            // HorStretchSize 2, the fourth block (k = 3) moves right by 6.
            for (int i = 0; i < pages.Count; i++)
            {
                for (int j = 0; j < pages[i].GDILines.Count; j++)
                {
                    for (int k = 0; k < pages[i].GDILines[j].content.Count; k++)
                    {
                        if (k != 0)
                        {
                            pages[i].GDILines[j].content[k].left += HorStretchSize * k;
                        }
                        else
                        {
                            pages[i].GDILines[j].content[k].left += 0;
                        }
                        if (j != 0)
                        {
                            pages[i].GDILines[j].content[k].top += VerStretchSize * j;
                        }
                        else
                        {
                            pages[i].GDILines[j].content[k].top += 0;
                        }
                    }
                }
            }

            // Second pass: shifts each page vertically and each line horizontally inside the
            // rectangle.
            foreach (var p in pages)
            {
                int _t = 0;
                int _s = 0;
                double __h = p.GDILines.Sum(x => x.GDILineHeight);
                switch (TextVerAlignment)
                {
                    case "CENTER":
                        // Centre uses half the height left after the lines and one gap per line.
                        // Example: rectangle 100, lines totalling 60, and two lines with gap 5
                        // leave 30, so every block moves down 15. A negative leftover moves blocks
                        // up.
                        _t = (int)((rectangle.Height - __h - p.GDILines.Count * VerStretchSize) / 2);
                        break;
                    case "TOP":
                        _t = 0;
                        break;
                    case "BOTTOM":
                        _t = (int)(rectangle.Height - __h - p.GDILines.Count * VerStretchSize);
                        break;
                }
                foreach (var gdi in p.GDILines)
                {
                    // Horizontal alignment is per line and upper-cased first. _s is declared once
                    // per page, so a line whose alignment is null or unrecognised keeps the shift
                    // of the line before it on that page, or 0 for the first line.
                    double _w = gdi.GDILineWidth;
                    if (gdi.GDILineHorAligement != null)
                    {
                        switch (gdi.GDILineHorAligement.ToUpper())
                        {
                            case "CENTER":
                                // The leftover width counts one HorStretchSize per block, newline
                                // markers included.
                                _s = (int)((rectangle.Width - _w - gdi.content.Count * HorStretchSize) / 2);
                                break;
                            case "LEFT":
                                _s = 0;
                                break;
                            case "RIGHT":
                                _s = (int)(rectangle.Width - _w - gdi.content.Count * HorStretchSize);
                                break;
                        }
                    }
                    foreach (var block in gdi.content)
                    {
                        // Offsets are added to the positions already moved by the gap pass above.
                        block.top += _t;
                        block.left += _s;
                    }
                }
            }
        }
        /// <summary>
        /// 完整文字模式输出
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ignore"></param>
        /// <param name="strokeThickness"></param>
        /// <param name="fontSize"></param>
        /// <param name="brush"></param>
        /// <param name="backgroudBrush"></param>
        /// <param name="stroke"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontWeight"></param>
        /// <param name="fontStretch"></param>
        /// <param name="isUnderGDILine"></param>
        /// <param name="hor"></param>
        public void AddStringAll(string s, bool ignore, double strokeThickness, double fontSize,
            Brush brush, Brush backgroudBrush, Brush stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle,
            System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor)
        {
            // Type 1: the whole string becomes one block measured as a unit.
            this.GetPageListEng(s, ignore, strokeThickness, fontSize, brush, backgroudBrush, stroke, fontFamily, fontStyle, fontWeight, fontStretch, isUnderGDILine, hor, 1);
        }
        public void AddString(string s, bool ignore, double strokeThickness, double fontSize,
            Brush brush, Brush backgroudBrush, Brush stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle,
            System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor)
        {
            // Type 0: each character becomes its own block, but the characters wrap together as
            // one group.
            this.GetPageListEng(s, ignore, strokeThickness, fontSize, brush, backgroudBrush, stroke, fontFamily, fontStyle, fontWeight, fontStretch, isUnderGDILine, hor, 0);
        }

        /// <summary>
        /// 根据英文 得到页的集合  Type为0表示字符模式 Type为1表示字符串模式
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ignore"></param>
        /// <param name="strokeThickness"></param>
        /// <param name="fontSize"></param>
        /// <param name="brush"></param>
        /// <param name="stroke"></param>
        /// <param name="fontFamily"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontWeight"></param>
        /// <param name="fontStretch"></param>
        private void GetPageListEng(string s, bool ignore, double strokeThickness, double fontSize,
            Brush brush, Brush backgroudBrush, Brush stroke, System.Windows.Media.FontFamily fontFamily, System.Windows.FontStyle fontStyle,
            System.Windows.FontWeight fontWeight, System.Windows.FontStretch fontStretch, bool isUnderGDILine,string hor, int type = 0)
        {
            // As in GetPageList, Flag marks a page created by this call, whose placeholder first
            // line is replaced if the group wraps.
            bool Flag = false;
            Page page = this.pages.LastOrDefault();
            if (page == null)
            {
                Flag = true;
                page = new Page();
                this.pages.Add(page);
            }
            GDILine GDILine = page.GDILines.LastOrDefault();
            if (GDILine == null)
            {
                GDILine = new GDILine();
                GDILine.GDILineHorAligement = hor;
                page.GDILines.Add(GDILine);
            }

            bool IsItalic = fontStyle != null && fontStyle.Equals(FontStyles.Italic);
            bool IsBold = fontWeight != null && fontWeight.Equals(FontWeights.Bold);

            float ymax = 0;
            System.Windows.Media.Typeface f = null;
            f = new System.Windows.Media.Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
            List<Block> bl = new List<Block>();
            // Each character is measured separately, and the group width used below is the sum of
            // those widths.
            if (type == 0)
            { 
                foreach (var c in s)
                {
                    CustomSize customSize = this.GetTextSize(c.ToString(), f, fontSize);
                    Block lastblock = new Block(brush, c.ToString(), IsItalic, IsBold, isUnderGDILine, fontFamily.ToString(), fontSize, backgroudBrush);
                    lastblock.OverhangAfter = customSize.OverhangAfter;
                    lastblock.UnderLineThiness = customSize.UnderLineThiness;
                    lastblock.width = (float)customSize.Width;
                    lastblock.height = (float)customSize.Height; 
                    bl.Add(lastblock);
                }
            }
            else if (type == 1)
            {
                // The whole string is measured and stored as a single block, so it is drawn and
                // underlined as one run.
                CustomSize customSize = this.GetTextSize(s, f, fontSize);
                Block lastblock = new Block(brush, s, IsItalic, IsBold, isUnderGDILine, fontFamily.ToString(), fontSize, backgroudBrush);
                lastblock.OverhangAfter = customSize.OverhangAfter;
                lastblock.UnderLineThiness = customSize.UnderLineThiness;
                lastblock.width = (float)customSize.Width;
                lastblock.height = (float)customSize.Height; 
                bl.Add(lastblock);
            }

            // Group width, truncated to an integer. The group moves as a whole, so it is never
            // split across lines, even when it is wider than the rectangle.
            var stringWidths =  (int)bl.Sum(x => x.width);

            Block lastBlock = GDILine.content.LastOrDefault();
            GDILine GdiLine = null;
            if (lastBlock == null)
            {
            }
            else
            {
                // After a newline marker the whole group goes onto a fresh line, and the same
                // page-fit test as below decides whether that line opens a new page.
                if (lastBlock.content == Environment.NewLine)//为换行符号的时候 直接换行
                {
                    ymax = (float)page.GDILines.Sum(x => x.GDILineHeight);
                    GdiLine = new GDILine();
                    GdiLine.GDILineHorAligement = hor;
                    GDILine = GdiLine;
                    foreach (var blockk in bl)
                    {
                        GDILine.content.Add(blockk);
                    }
                    FlushGDILineData(ymax, ref GDILine);
                    if (GdiLine != null)
                    {
                        var totalgdiheight = page.GDILines.Sum(x => x.GDILineHeight) + VerStretchSize * page.GDILines.Count;
                        if (totalgdiheight + (GdiLine.GDILineHeight + VerStretchSize) > rectangle.Height)
                        {
                            foreach (var block in GdiLine.content)
                            {
                                block.top = 0;
                            }
                            Page newPage = new Page()
                            {
                                GDILines = new List<GDILine>() { GdiLine }
                            };
                            pages.Add(newPage);
                            page = newPage;
                            ymax = 0;
                        }
                        else
                        {
                            page.Add(GdiLine);
                        }


                    }
                    return;
                }
            }
            // The wrap test reserves gaps only for blocks already on the line, not for the group's
            // own blocks. Example: rectangle 100 and line width 70 with 5 blocks and gap 2 leave
            // 20; a 20-wide group fits, and a 21-wide group wraps.
            if (stringWidths > rectangle.Width - (GDILine.GDILineWidth + GDILine.content.Count * HorStretchSize))
            {
                ymax = (float)page.GDILines.Sum(x => x.GDILineHeight);
                GdiLine = new GDILine();
                GdiLine.GDILineHorAligement = hor;
                GDILine = GdiLine;
            }
            else
            {
                // Staying on the current line: the top is that line's top, which is the page total
                // minus its own height.
                ymax = (float)(page.GDILines.Sum(x => x.GDILineHeight) - page.GDILines.LastOrDefault().GDILineHeight);
            }
            // Appends the group to whichever line was chosen; FlushGDILineData then repositions
            // every block in that line.
            foreach (var blockk in bl)
            {
                GDILine.content.Add(blockk);
            }
            FlushGDILineData(ymax, ref GDILine);
            if (GdiLine != null)
            {
                // A placeholder line on a freshly created page is replaced by the wrapped line,
                // without a height check.
                if (Flag == true)
                {
                    page.GDILines.Clear();
                    page.Add(GdiLine);
                }
                else
                {

                    // Page-break test: existing heights plus one VerStretchSize per line, plus the
                    // new line and its gap, must fit rectangle.Height, or the line opens a new
                    // page at top 0.
                    var totalgdiheight = page.GDILines.Sum(x => x.GDILineHeight) + VerStretchSize * page.GDILines.Count;

                    if (totalgdiheight + (GdiLine.GDILineHeight + VerStretchSize) > rectangle.Height)
                    {
                        foreach (var block in GdiLine.content)
                        {
                            block.top = 0;
                        }
                        Page newPage = new Page()
                        {
                            GDILines = new List<GDILine>() { GdiLine }
                        };
                        pages.Add(newPage);
                        page = newPage;
                        ymax = 0;
                    }
                    else
                    {
                        page.Add(GdiLine);
                    }
                }

            }
        }

        /// <summary>
        /// 计算字符串的范围
        /// </summary>
        /// <param name="s"></param>
        /// <param name="f"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        CustomSize GetTextSize(string s, System.Windows.Media.Typeface f, double fontSize)
        {
            // Measures with FormattedText in Display formatting mode, for the current UI culture,
            // left to right; the brush only satisfies the constructor. OverhangAfter is stored as
            // an absolute value, and the underline thickness comes from the typeface as a fraction
            // of the em size.
            System.Windows.Media.FormattedText ft = new System.Windows.Media.FormattedText(s, CultureInfo.CurrentUICulture, System.Windows.FlowDirection.LeftToRight, f, fontSize, System.Windows.Media.Brushes.Red, null, TextFormattingMode.Display);
            return new CustomSize()
            {
                Width = ft.WidthIncludingTrailingWhitespace,
                Height = ft.Height,
                OverhangAfter = Math.Abs(ft.OverhangAfter),
                UnderLineThiness = f.UnderlineThickness
            }; ;
        }
        /// <summary>
        /// GDI measurement: an empty string returns 1 by 1 without measuring; otherwise
        /// TextRenderer measures with NoPadding against a zero proposed size.
        /// </summary>
        System.Drawing.Size GetTextSize(string s, System.Drawing.Font f, System.Drawing.Graphics g)
        {
            System.Drawing.Size size = new System.Drawing.Size(1, 1);
            if (s != "")
            {
                size = System.Windows.Forms.TextRenderer.MeasureText(g, s, f, new System.Drawing.Size(0, 0), System.Windows.Forms.TextFormatFlags.NoPadding);

            }
            return size;
        }
        /// <summary>
        /// 更新GDILine的信息
        /// </summary>
        /// <param name="top"></param>
        /// <param name="GDILine"></param>
        private void FlushGDILineData(float top, ref GDILine GDILine)
        {
            // Lays blocks left to right from 0 with no gaps and bottom-aligns them to the tallest
            // block. Example: with top 40 and heights 20 and 30, the tops are 50 and 40 and the
            // line height is 30. An empty line gets width and height 0.
            float _left = 0;
            float _maxHeight = (float)GDILine.content.Select(x => x.height).DefaultIfEmpty(0).Max();
            foreach (var c in GDILine.content)
            {
                c.left = _left;
                c.top = top + (_maxHeight - c.height);
                _left += c.width;
            }
            GDILine.GDILineWidth = _left;
            GDILine.GDILineHeight = _maxHeight;
        }
        /// <summary>
        /// 开始绘图
        /// </summary>
        /// <param name="IsDrawingAll">是否全部绘图</param>
        public void StartDraw(int yOffset, bool IsDrawingAll = false)
        {
            // A rectangle with no area skips everything: no stretch pass runs and no file is
            // deleted or written.
            if (rectangle.Width <= 0 || rectangle.Height <= 0)
            {

            }
            else
            {

                // Must run before drawing because layout positions leave out gaps and alignment;
                // calling StartDraw again shifts the blocks a second time.
                FlushStretchSize();//更新累计的宽度

                int iIndex = 0;//用于拼接文件名称

                // In draw-all mode, numbered files from earlier runs are removed from both the
                // output folder and its Temp subfolder. Deletion starts at index 1 and stops at
                // the first index where neither file exists; the unnumbered first file is
                // overwritten later instead.
                if (IsDrawingAll)
                {
                    for (int i = 1; i < 65535; i++)
                    {
                        string temppath = "";
                        string pathToCreate = "";
                        string _spath = Path.Combine(Path.GetDirectoryName(path), "Temp");//如果是要删除files中的.png 就使用temp
                        if (i == 0)
                        {
                            pathToCreate = path;
                            temppath = Path.Combine(_spath, Path.GetFileNameWithoutExtension(path) + i.ToString() + Path.GetExtension(path));
                        }
                        else
                        {
                            pathToCreate = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + i.ToString() + Path.GetExtension(path));
                            temppath = Path.Combine(_spath, Path.GetFileNameWithoutExtension(path) + i.ToString() + Path.GetExtension(path));
                        }
                        
                        bool flag = false;
                        //删除temp中的文件
                        if (File.Exists(temppath))
                        {
                            File.Delete(temppath);
                            flag = true;
                        }

                        //删除files中的文件
                        if (File.Exists(pathToCreate))
                        {
                            File.Delete(pathToCreate);
                            flag = true;
                        }

                        if(!flag)
                        {
                            break;
                        }
                    }
                }

                // Each page is rendered to its own DrawingVisual; without IsDrawingAll only the
                // first page is rendered and written.
                foreach (var page in this.pages)
                {//添加一个画板

                    DrawingVisual vis = new DrawingVisual();
                    using (var dc = vis.RenderOpen())
                    {
                        var brush = new System.Windows.Media.SolidColorBrush(
                                 System.Windows.Media.Color.FromArgb(backgroundColor.A, backgroundColor.R, backgroundColor.G, backgroundColor.B));

                        // Fills the whole page with the background colour before any block is
                        // drawn.
                        dc.DrawRectangle(brush, null, new System.Windows.Rect(0, 0, rectangle.Width, rectangle.Height));

                        BrushConverter bc = new BrushConverter();
                        // 背景绘制
                        foreach (var gdiLine in page.GDILines)
                        {
                            foreach (var block in gdiLine.content)
                            {
                                // Converts the brush through its string form, which for a
                                // SolidColorBrush is its #AARRGGBB colour.
                                System.Windows.Media.Brush bgBrush = (System.Windows.Media.Brush)bc.ConvertFromString(block.fontBackgroudBrush.ToString());
                                // Blocks were bottom-aligned in their line, so subtracting the
                                // line height minus the block height moves the rectangle up to the
                                // line's top. It spans the full line height and the block width
                                // plus its gap, so the backgrounds of neighbouring blocks meet.
                                double Offset = gdiLine.GDILineHeight - block.height;
                                dc.DrawRectangle(bgBrush, null, new System.Windows.Rect((int)block.left, (int)block.top - Offset + yOffset, block.width + HorStretchSize, gdiLine.GDILineHeight));
                            }
                        }
                        // 文字绘制
                        foreach (var gdiLine in page.GDILines)
                        {
                            // Walks the line from its end, skipping newline markers and turning
                            // off underline on whitespace blocks until the first visible block, so
                            // underlines stop at the last visible character. The block flags stay
                            // changed afterwards.
                            for (int k = gdiLine.content.Count-1;k>=0;k--)
                            {
                                var block = gdiLine.content[k];
                                if (block.content == Environment.NewLine)
                                { 
                                }
                                else if (string.IsNullOrWhiteSpace(block.content))
                                {
                                    block.isUnderGDILine = false;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            int jIndex = 0;
                            foreach (var block in gdiLine.content)
                            {
                                if (block.content == Environment.NewLine)
                                {
                                    continue;
                                }

                                // The typeface is rebuilt from the block's family name and bold
                                // and italic flags with the default stretch, because the stretch
                                // passed to the add methods is not stored on the block.
                                System.Windows.Media.FontFamily fontFamily = new System.Windows.Media.FontFamily(block.fontFamilyName);
                                System.Windows.FontStyle fontStyle = new System.Windows.FontStyle();
                                System.Windows.FontWeight fontWeight = new System.Windows.FontWeight();
                                if (block.isUnderGDILine)
                                { }
                                if (block.isItalic)
                                { fontStyle = System.Windows.FontStyles.Italic; }

                                if (block.isBold)
                                { fontWeight = System.Windows.FontWeights.Bold; }

                                System.Windows.Media.Typeface f = null;
                                f = new System.Windows.Media.Typeface(fontFamily, fontStyle, fontWeight, default(System.Windows.FontStretch));

                                System.Windows.Media.Brush fbrush = (System.Windows.Media.Brush)bc.ConvertFromString(block.fontColor.ToString());
                                // Passing block.width makes the underline span the measured width
                                // plus HorStretchSize. yOffset shifts every block on the page
                                // vertically, and left and top are truncated to integers.
                                DrawReport(dc, f, block.fontSize, fbrush, block.isUnderGDILine, block.content, (int)block.left, (int)block.top + yOffset, block.width, false);
                                jIndex++;
                            }
                        }
                        dc.Close();

                        float dpiX, dpiY;
                        // Reads the screen DPI from a Graphics created for the desktop window
                        // handle.
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                        {
                            dpiX = g.DpiX;
                            dpiY = g.DpiY;
                        }

                        // Converts the page size from 96-dpi units to pixels at the screen DPI.
                        // Example: a 200 by 100 rectangle at 144 dpi gives a 300 by 150 bitmap,
                        // which at that DPI still spans 200 by 100 units.
                        int _w = (int)(rectangle.Width * dpiX / 96);//图片实际显示尺寸
                        int _h = (int)(rectangle.Height * dpiY / 96);

                        // Renders with premultiplied-alpha BGRA at the screen DPI, so the visual
                        // is drawn at its unit size.
                        RenderTargetBitmap rtb = new RenderTargetBitmap(_w, _h, dpiX, dpiY, PixelFormats.Pbgra32);
                        rtb.Render(vis);

                        string spath = "";
                        string tempFilePath = "";
                        string _spath = Path.Combine(Path.GetDirectoryName(path), "Temp");//如果是要删除files中的.png 就使用temp
                        // Creates the Temp subfolder next to the output file if it is missing.
                        if (!Directory.Exists(_spath))
                        {
                            Directory.CreateDirectory(_spath);
                        }

                        // The first page is written to path itself; later pages get their index
                        // appended to the file name.
                        if (iIndex == 0)
                        {
                            spath = path;
                            tempFilePath = Path.Combine(_spath, Path.GetFileNameWithoutExtension(path) + iIndex.ToString() + Path.GetExtension(path));
                        }
                        else
                        {
                            spath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + iIndex.ToString() + Path.GetExtension(path));
                            tempFilePath = Path.Combine(_spath, Path.GetFileNameWithoutExtension(path) + iIndex.ToString() + Path.GetExtension(path));
                        }

                        var crop = new PngBitmapEncoder();
                        crop.Frames.Add(BitmapFrame.Create(rtb));
                        // FileMode.Create overwrites any existing file of that name.
                        using (var stm = new FileStream(spath, FileMode.Create))
                        {
                            crop.Save(stm);
                        }
                        iIndex++;
                    }
                    if (!IsDrawingAll)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 绘图工具函数
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="f"></param>
        /// <param name="fontSize"></param>
        /// <param name="b"></param>
        /// <param name="isUnderLine"></param>
        /// <param name="s"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void DrawReport(System.Windows.Media.DrawingContext dc, System.Windows.Media.Typeface f, double fontSize, Brush b, bool isUnderLine, string s, double x, double y, double lineWidth = 0, bool isLineLast = false)
        {
            // The text brush is also used for the underline rectangle below.
            System.Windows.Media.FormattedText wt = new System.Windows.Media.FormattedText(s, CultureInfo.CurrentUICulture, System.Windows.FlowDirection.LeftToRight, f, fontSize, b, null, TextFormattingMode.Display);

            if (isUnderLine)//绘制下划线
            {
                double _lineThiness = 0;
                // The underline is a filled rectangle one twentieth of the text height thick,
                // resting on the bottom of the text box. Example: a height of 40 gives a thickness
                // of 2, drawn from y + 38.
                _lineThiness = wt.Height / 20;
                double _width = 0;
                // With a given width, the underline spans that width plus HorStretchSize. With 0,
                // it spans the measured width, leaving out trailing whitespace when isLineLast is
                // set.
                if (lineWidth == 0)
                {
                    if (isLineLast)
                    {
                        _width = wt.Width + HorStretchSize;
                    }
                    else
                    {
                        _width = wt.WidthIncludingTrailingWhitespace + HorStretchSize;
                    }
                }
                else
                {
                    _width = lineWidth + HorStretchSize;
                }

                dc.DrawRectangle(b, null, new System.Windows.Rect(x, y + wt.Height - _lineThiness, _width, _lineThiness));
            }
            //绘制左上角的起点坐标
            dc.DrawText(wt, new System.Windows.Point(x, y));
        }
    }

    /// <summary>
    /// GDILine 抽象类 
    /// 一行的数据
    /// </summary>
    public class GDILine
    {
        public GDILine() { }

        /// <summary>
        /// Appends without repositioning; FlushGDILineData must run afterwards to set the lefts,
        /// tops, width and height.
        /// </summary>
        public void Add(Block block)
        {
            this.content.Add(block);
        }
        /// <summary>
        /// Blocks in drawing order, possibly including newline marker blocks.
        /// </summary>
        public List<Block> content = new List<Block>();

        /// <summary>
        /// Sum of block widths without gaps, as set by FlushGDILineData.
        /// </summary>
        public double GDILineWidth { get; set; }

        /// <summary>
        /// Height of the tallest block as set by FlushGDILineData, or the copied height of a blank
        /// line.
        /// </summary>
        public double GDILineHeight { get; set; }
        /// <summary>
        /// Alignment such as LEFT, CENTER or RIGHT, matched case-insensitively; null for blank
        /// lines made by AddNewLineFlag.
        /// </summary>
        public string GDILineHorAligement {get;set;}
    }

    /// <summary>
    /// 块对象 意味着一个字符 抑或是一个颜色值相同的字符串 
    /// </summary>
    public class Block
    {
        public Block() { }

        /// <summary>
        /// The edges are still 0 here, so width and height come out 0; the add methods assign them
        /// from the measured size afterwards.
        /// </summary>
        public Block(Brush _fontColor, string _content, bool _isItalic, bool _isBold, bool _isUnderGDILine, string _fontFamilyName, double _fontSize, Brush _fontBackgroudBrush)
        {
            this.content = _content;
            this.width = this.right - this.left;
            this.height = this.bottom - this.top;
            this.fontColor = _fontColor;
            this.isBold = _isBold;
            this.isItalic = _isItalic;
            this.isUnderGDILine = _isUnderGDILine;
            this.fontSize = _fontSize;
            this.fontFamilyName = _fontFamilyName;
            this.fontBackgroudBrush = _fontBackgroudBrush;
        }
        /// <summary>
        /// Width and height are derived from the given edges.
        /// </summary>
        public Block(float _left, float _top, float _right, float _bottom, Brush _fontColor, bool _isItalic, bool _isBold, bool _isUnderGDILine, string _fontFamilyName, double _fontSize, Brush _fontBackgroudBrush)
        {
            this.right = _right;
            this.top = _top;
            this.left = _left;
            this.bottom = _bottom;
            this.width = this.right - this.left;
            this.height = this.bottom - this.top;
            this.fontColor = _fontColor;
            this.isBold = _isBold;
            this.isItalic = _isItalic;
            this.isUnderGDILine = _isUnderGDILine;
            this.fontSize = _fontSize;
            this.fontFamilyName = _fontFamilyName;
            this.fontBackgroudBrush = _fontBackgroudBrush;
        }
        /// <summary>
        /// Grows the block by one character: right extends by the character width, and the height
        /// grows only when the character is taller. Example: a 10 by 20 block plus a 6 by 24
        /// character becomes 16 by 24.
        /// </summary>
        public void Add(char character, float characterWidth, float characterHeight)
        {
            this.content += character.ToString();
            this.right += characterWidth;
            if (this.bottom - this.top < characterHeight)
            {
                this.bottom = this.top + characterHeight;
            }
            this.width = this.right - this.left;
            this.height = this.bottom - this.top;
        }

        /// <summary>
        /// Text drawn for the block, or Environment.NewLine for a line-end marker.
        /// </summary>
        public string content = null;
        /// <summary>
        /// Top-left corner within the page, rewritten by FlushGDILineData, FlushStretchSize and the
        /// page-break steps.
        /// </summary>
        public float left = 0;
        public float top = 0;
        public float right = 0;
        public float bottom = 0;
        public float width = 0;
        public float height = 0;
        public Brush fontColor = null;
        public Brush fontBackgroudBrush = null;
        public bool isItalic = false;
        public bool isBold = false;
        /// <summary>
        /// Underline flag; StartDraw clears it on trailing whitespace blocks.
        /// </summary>
        public bool isUnderGDILine = false;
        public string fontFamilyName = null;
        public double fontSize = 0;
        public double OverhangAfter { get; set; }
        public double UnderLineThiness { get; set; }
        /// <summary>
        /// Set to 0 for single characters in GetPageList; the other add paths leave the default.
        /// </summary>
        public int type { get; set; }//0 为字符 1为字符串
    }

    /// <summary>
    /// One page becomes one output image; its lines are stacked in list order.
    /// </summary>
    public class Page
    {

        public Page() { }

        public void Add(GDILine GDILine)
        {
            this.GDILines.Add(GDILine);
        }
        public List<GDILine> GDILines = new List<GDILine>();
    }

    /// <summary>
    /// Measurement result filled by GetTextSize.
    /// </summary>
    public class CustomSize
    {
        public CustomSize() { }

        public double Width { get; set; }
        public double Height { get; set; }
        public double UnderLinePostion { get; set; }
        public double UnderLineThiness { get; set; }
        public double OverhangAfter { get; set; }
    }
    /// <summary>
    /// Plain holder for a position (x, y) and size (w, h) with no behaviour of its own.
    /// </summary>
    public class WindowsStartupLocation
    {
        public WindowsStartupLocation() { }

        public double x { get; set; }
        public double y { get; set; }
        public double w { get; set; }
        public double h { get; set; }
    }
}
