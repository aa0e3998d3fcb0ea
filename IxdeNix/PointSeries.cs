using System;
using System.Drawing;

namespace IxdeNix
{
    /// <summary>
    /// Two-dimensional point series drawn as symbols.
    /// </summary>
    public class PointSeries
    {
        /// <summary>
        /// Member modfier for 2D PointSeries
        /// </summary>
        public double[,] data;
        public Draws drawKind;
        public Rectangle drawRect;
        public Color drawColor;

        /// <summary>
        /// Contructor for a PointSeries. No ErrorHandling.
        /// </summary>
        /// <param name="data">Two dimensional array of data</param>
        /// <param name="drawKind">kind of symbol to draw</param>
        /// <param name="drawRect">rectangle of the symbol</param>
        /// <param name="drawColor">color of the symbol</param>
        public PointSeries(double[,] data, Draws drawKind, Rectangle drawRect, Color drawColor)
        {
            this.data = data;
            this.drawKind = drawKind;
            this.drawRect = drawRect;
            this.drawColor = drawColor;
        }

        /// <summary>
        /// Method to draw the symbol of the point into its rectangle.
        /// </summary>
        /// <param name="G">graphics environment to draw into</param>
        public void drawIt(ref Graphics G)
        {
            try
            {

                // Drawing happens only when the rectangle's X and Y are both above int.MinValue.
                // An OverflowException raised while drawing is caught below and nothing is drawn.
                if (drawRect.X > int.MinValue && drawRect.Y > int.MinValue)
                    switch (drawKind)
                    {
                        case Draws.DrawRect:
                            G.DrawRectangle(new Pen(drawColor), drawRect);
                            break;
                        case Draws.DrawEllipse:
                            G.DrawEllipse(new Pen(drawColor), drawRect);
                            break;
                        // The fill goes first and the black outline second, so the outline is not
                        // covered by the fill.
                        case Draws.FillRect:
                            G.FillRectangle(new SolidBrush(drawColor), drawRect);
                            G.DrawRectangle(new Pen(Color.Black), drawRect);
                            break;
                        case Draws.FillEllipse:
                            G.FillEllipse(new SolidBrush(drawColor), drawRect);
                            G.DrawEllipse(new Pen(Color.Black), drawRect);
                            break;
                        // Cross joins opposite corners of drawRect. Example: X=10, Y=20, Width=4,
                        // Height=4 gives lines (10,20)-(14,24) and (10,24)-(14,20).
                        case Draws.Cross:
                            G.DrawLine(new Pen(drawColor), new Point(drawRect.X, drawRect.Y), new Point(drawRect.X + drawRect.Width, drawRect.Y + drawRect.Height));
                            G.DrawLine(new Pen(drawColor), new Point(drawRect.X, drawRect.Y + drawRect.Height), new Point(drawRect.X + drawRect.Width, drawRect.Y));
                            break;
                    }

            }
            catch (System.OverflowException e)
            {
            }

        }
    }
}
