using System;
using System.Drawing;

namespace IxdeNix
{
    /// <summary>
    /// Two-dimensional line series together with the symbol drawn for it.
    /// </summary>
    public class LineSeries2
    {
        /// <summary>
        /// Member modfier for 2D LineSeries
        /// </summary>
        public double[,] data;
        public int penWidth;
        public Draws drawKind;
        public Rectangle drawRect;
        public Color drawColor;
        public bool drawSymbol;

        /// <summary>
        /// Contructor for a LineSeries. No ErrorHandling.
        /// </summary>
        /// <param name="data">Two dimensional array of data</param>
        /// <param name="penWidth">pen width of the line</param>
        /// <param name="drawKind">kind of symbol to draw</param>
        /// <param name="drawRect">rectangle of the symbol</param>
        /// <param name="drawColor">color of the symbol</param>
        /// <param name="drawSymbol">boolean if the symbol should be drawn</param>
        public LineSeries2(double[,] data, int penWidth, Draws drawKind, Rectangle drawRect, Color drawColor, bool drawSymbol)
        {
            this.data = data;
            this.penWidth = penWidth;
            this.drawKind = drawKind;
            this.drawRect = drawRect;
            this.drawColor = drawColor;
            this.drawSymbol = drawSymbol;
        }

        /// <summary>
        /// Method to draw the symbol of the series into its rectangle, if enabled.
        /// </summary>
        /// <param name="g">graphics environment to draw into</param>
        public void drawLineSeries(ref Graphics g)
        {
            try
            {

                // Symbols are drawn only when drawSymbol is set and the rectangle's X and Y are
                // above int.MinValue, so a corner left at int.MinValue skips drawing. The data
                // array and penWidth are not used here.
                if (drawRect.X > int.MinValue && drawRect.Y > int.MinValue && drawSymbol)
                switch (drawKind)
                {
                    // Each case draws only into drawRect; the data array does not affect what is
                    // drawn. A drawKind of Cross or Count falls through the switch and nothing is
                    // drawn.
                    case Draws.DrawRect:
                        g.DrawRectangle(new Pen(drawColor), drawRect);
                        break;
                    case Draws.DrawEllipse:
                        g.DrawEllipse(new Pen(drawColor), drawRect);
                        break;
                    // The fill goes first and the black outline second, so the outline stays
                    // visible over the filled area.
                    case Draws.FillRect:
                        g.FillRectangle(new SolidBrush(drawColor), drawRect);
                        g.DrawRectangle(new Pen(Color.Black), drawRect);
                        break;
                    // The fill goes first and the black outline second, so the edge stays visible
                    // on top.
                    case Draws.FillEllipse:
                        g.FillEllipse(new SolidBrush(drawColor), drawRect);
                        g.DrawEllipse(new Pen(Color.Black), drawRect);
                        break;

                }

            }
            catch (System.OverflowException e)
            {
            }

        }
    }
}
