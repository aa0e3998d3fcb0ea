/*
 * Paints lines, filled rectangles, circles, text and triangular arrows on a GDI+ Graphics in one
 * colour, optionally with a one-pixel bevel. Each Smart method first draws or fills the shape.
 * When GetBevelColors reports a bevelled style (Raised, Lowered or ThreeD), it adds edges in a
 * lighter and a darker shade of that same colour, taken from ControlPaint. Lowered swaps the two
 * shades, so the dark edge falls top-left. Every pen, brush, font and string format the methods
 * create is disposed within the call, so the class keeps no state between calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GeneralHelpers
{
    /// <summary>
    /// GDI+ drawing toolkit of the chart and table controls: lines, rectangles, circles, text and
    /// small arrows in a given colour, plain (Flat) or as a bevel of a light and a shadow edge.
    /// </summary>
    public class DrawingHelpers
    {
        /// <summary>
        /// Only Raised, Lowered and ThreeD get bevel edges; ThreeD paints exactly like Raised, and
        /// Flat and ThreeDFlat paint the same plain shape.
        /// </summary>
        public enum ThreeDStyle { Flat, Raised, Lowered, ThreeD, ThreeDFlat }

        /// <summary>
        /// The direction the tip points; DrawSmartArrowTop treats every value other than Left,
        /// Right and Up as Down.
        /// </summary>
        public enum ArrowDir { Left, Right, Up, Down }

        // ==================================================================================
        public Color GetLightColor(Color InColor)
        {
            return ControlPaint.Light(InColor);
        }

        // ==================================================================================
        public Color GetShadowColor(Color InColor)
        {
            return ControlPaint.Dark(InColor);
        }

        // ==================================================================================
        public Color GetTxtColorFrmBkg(Color BkgColor)
        {
            // perceived brightness 0..255: dark text on bright backgrounds, white on dark ones
            int Brightness = (BkgColor.R * 299 + BkgColor.G * 587 + BkgColor.B * 114) / 1000;
            // Example: pure red (255, 0, 0) gives 76245 / 1000 = 76 and white text, yellow (255,
            // 255, 0) gives 225 and black text; the alpha channel is not considered.
            return Brightness >= 128 ? Color.Black : Color.White;
        }

        // ==================================================================================
        // Light and shadow colour of a bevel; Lowered swaps them, Flat styles have none.
        private bool GetBevelColors(Color InColor, ThreeDStyle Style, out Color First, out Color Second)
        {
            // Both shades are computed for every style, so the out parameters hold usable colours
            // even when the method returns false.
            First = GetLightColor(InColor);
            Second = GetShadowColor(InColor);
            if (Style == ThreeDStyle.Lowered)
            {
                // First now holds the shadow, so the light shade is computed again for Second.
                First = Second;
                Second = GetLightColor(InColor);
            }
            // True only for the three bevelled styles; callers skip their edge drawing on false.
            return Style == ThreeDStyle.Raised || Style == ThreeDStyle.Lowered || Style == ThreeDStyle.ThreeD;
        }

        // ==================================================================================
        public void DrawSmartLine(Graphics g, int X1, int Y1, int X2, int Y2, Color LineColor, int Alpha, ThreeDStyle Style)
        {
            Color First, Second;
            if (GetBevelColors(LineColor, Style, out First, out Second))
            {
                // bevel edges one pixel above/left and below/right of the line
                int DX = 0, DY = 0;
                // A mostly horizontal line gets its edges one pixel above and below, a steeper one
                // left and right; from (0, 0) to (10, 3), |dx| 10 is at least |dy| 3, so the edges
                // run at y − 1 and y + 1.
                if (Math.Abs(X2 - X1) >= Math.Abs(Y2 - Y1)) DY = 1; else DX = 1;
                // Alpha also applies to the bevel pens; Color.FromArgb throws ArgumentException
                // for an alpha outside 0 to 255.
                using (Pen FirstPen = new Pen(Color.FromArgb(Alpha, First)), SecondPen = new Pen(Color.FromArgb(Alpha, Second)))
                {
                    g.DrawLine(FirstPen, X1 - DX, Y1 - DY, X2 - DX, Y2 - DY);
                    g.DrawLine(SecondPen, X1 + DX, Y1 + DY, X2 + DX, Y2 + DY);
                }
            }
            // The line itself is drawn last, so it covers the middle between the two edges.
            using (Pen LinePen = new Pen(Color.FromArgb(Alpha, LineColor)))
            {
                g.DrawLine(LinePen, X1, Y1, X2, Y2);
            }
        }

        // ==================================================================================
        public void DrawSmartRectangle(Graphics g, Rectangle Rect, Color FillColor, ThreeDStyle Style)
        {
            // Color.Empty as grid colour means no grid lines are drawn.
            DrawSmartRectangle(g, Rect, FillColor, Color.Empty, Style);
        }

        // ==================================================================================
        public void DrawSmartRectangle(Graphics g, Rectangle Rect, Color FillColor, Color GridColor, ThreeDStyle Style)
        {
            using (SolidBrush Fill = new SolidBrush(FillColor))
            {
                g.FillRectangle(Fill, Rect);
            }
            // Rectangle.Right and Bottom lie one past the area, hence the −1: a rectangle at (10,
            // 10) of size 20 × 5 gives Right 29 and Bottom 14.
            int Left = Rect.Left, Top = Rect.Top, Right = Rect.Right - 1, Bottom = Rect.Bottom - 1;

            // grid lines on the right and bottom edge, as the table grid has them
            if (!GridColor.IsEmpty)
            {
                using (Pen GridPen = new Pen(GridColor))
                {
                    g.DrawLine(GridPen, Right, Top, Right, Bottom);
                    g.DrawLine(GridPen, Left, Bottom, Right, Bottom);
                }
                // The bevel moves one pixel inward so it does not paint over the grid lines; in
                // the example above its right edge lands on x = 28.
                Right--;
                Bottom--;
            }

            Color First, Second;
            // The bevel shades come from the fill colour, and are drawn after the fill so they
            // stay visible.
            if (GetBevelColors(FillColor, Style, out First, out Second))
            {
                using (Pen FirstPen = new Pen(First), SecondPen = new Pen(Second))
                {
                    g.DrawLine(FirstPen, Left, Top, Right, Top);
                    g.DrawLine(FirstPen, Left, Top, Left, Bottom);
                    g.DrawLine(SecondPen, Right, Top, Right, Bottom);
                    g.DrawLine(SecondPen, Left, Bottom, Right, Bottom);
                }
            }
        }

        // ==================================================================================
        public void DrawSmartCircle(Graphics g, Point Center, int Radius, Color CircleColor, ThreeDStyle Style)
        {
            // Bounding square of the circle: centre (20, 20) with radius 5 gives (15, 15, 10, 10).
            Rectangle Rect = new Rectangle(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
            using (SolidBrush Fill = new SolidBrush(CircleColor))
            {
                g.FillEllipse(Fill, Rect);
            }

            Color First, Second;
            if (GetBevelColors(CircleColor, Style, out First, out Second))
            {
                using (Pen FirstPen = new Pen(First), SecondPen = new Pen(Second))
                {
                    // GDI+ measures angles clockwise from the positive x axis with y pointing
                    // down, so 135° over 180° covers the upper-left half and 315° over 180° the
                    // lower-right half.
                    g.DrawArc(FirstPen, Rect, 135, 180);
                    g.DrawArc(SecondPen, Rect, 315, 180);
                }
            }
        }

        // ==================================================================================
        public void DrawSmartText(string Text, Graphics g, Rectangle Rect, Color TxtColor, ThreeDStyle Style,
            string FontName, int FontSize, StringAlignment HAlign, StringAlignment VAlign, bool NoClip, bool Wrap = false)
        {
            // The size is in points, the Font constructor's default unit; the font lives only for
            // this one call.
            using (Font TxtFont = new Font(FontName, FontSize))
            {
                DrawSmartText(Text, g, Rect, TxtColor, Style, TxtFont, HAlign, VAlign, NoClip, Wrap);
            }
        }

        // ==================================================================================
        public void DrawSmartText(string Text, Graphics g, Rectangle Rect, Color TxtColor, ThreeDStyle Style,
            Font TxtFont, StringAlignment HAlign, StringAlignment VAlign, bool NoClip, bool Wrap)
        {
            using (StringFormat Format = new StringFormat())
            {
                Format.Alignment = HAlign;
                Format.LineAlignment = VAlign;
                // NoClip lets glyphs extend beyond Rect instead of being cut at its border.
                if (NoClip) Format.FormatFlags |= StringFormatFlags.NoClip;
                if (!Wrap) Format.FormatFlags |= StringFormatFlags.NoWrap;

                // a raised text casts a shadow to the lower right, a lowered one a light edge
                Color First, Second;
                if (GetBevelColors(TxtColor, Style, out First, out Second))
                {
                    // Rectangle is a struct, so Offset moves only this copy and Rect stays
                    // unchanged for the main text.
                    Rectangle ShadowRect = Rect;
                    ShadowRect.Offset(1, 1);
                    // Only the second bevel shade is used, the shadow for Raised and ThreeD and
                    // the light shade for Lowered; it is drawn first so the text covers all but
                    // its offset pixel.
                    using (SolidBrush ShadowBrush = new SolidBrush(Second))
                    {
                        g.DrawString(Text, TxtFont, ShadowBrush, ShadowRect, Format);
                    }
                }
                using (SolidBrush TxtBrush = new SolidBrush(TxtColor))
                {
                    g.DrawString(Text, TxtFont, TxtBrush, Rect, Format);
                }
            }
        }

        // ==================================================================================
        // Filled arrow whose tip is at (X, Y): Width is its base, Height its length.
        public void DrawSmartArrowTop(Graphics g, int X, int Y, int Width, int Height, ArrowDir Dir, Color ArrowColor, int Alpha, bool Outline)
        {
            // Integer division: an odd Width such as 7 gives Half 3, so the base is drawn 6 pixels
            // wide.
            int Half = Width / 2;
            Point[] Corners;
            switch (Dir)
            {
                case ArrowDir.Left:
                    // The tip is the first corner and the base lies Height pixels away on the
                    // opposite side; Left puts the base to the right of the tip.
                    Corners = new[] { new Point(X, Y), new Point(X + Height, Y - Half), new Point(X + Height, Y + Half) };
                    break;
                case ArrowDir.Right:
                    Corners = new[] { new Point(X, Y), new Point(X - Height, Y - Half), new Point(X - Height, Y + Half) };
                    break;
                case ArrowDir.Up:
                    Corners = new[] { new Point(X, Y), new Point(X - Half, Y + Height), new Point(X + Half, Y + Height) };
                    break;
                // Down and any undefined direction: the base lies above the tip.
                default:
                    Corners = new[] { new Point(X, Y), new Point(X - Half, Y - Height), new Point(X + Half, Y - Height) };
                    break;
            }
            using (SolidBrush Fill = new SolidBrush(Color.FromArgb(Alpha, ArrowColor)))
            {
                g.FillPolygon(Fill, Corners);
            }
            if (Outline)
            {
                // The outline uses the shadow shade of the arrow colour with the same alpha as the
                // fill.
                using (Pen OutlinePen = new Pen(Color.FromArgb(Alpha, GetShadowColor(ArrowColor))))
                {
                    g.DrawPolygon(OutlinePen, Corners);
                }
            }
        }
    }
}
