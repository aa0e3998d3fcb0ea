/*
 * Holds how one chart series is drawn, using the Excel-valued line, weight and marker enums from
 * General.
 */
using System.Drawing;

namespace PELMEVO
{
    public class dgvDiagramSeriesProps
    {
        #region ATTRIBUTES

        //Marker style
        public Color SeriesColor;
        public XlsLineStyle LineStyle;
        public XlsBorderWeight LineWeight;

        public XlsMarkerStyle MarkerStyle;
        public int MarkerSize;
 
        #endregion

        //constructor
        public dgvDiagramSeriesProps()
        {
            // Defaults are a black, thin, continuous line with circle markers of size 3.
            SeriesColor = Color.Black;
            LineStyle = XlsLineStyle.xlContinuous;
            LineWeight = XlsBorderWeight.xlThin;
            MarkerStyle = XlsMarkerStyle.xlMarkerStyleCircle;
            MarkerSize = 3;
        }
    }
}
