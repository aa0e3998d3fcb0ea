using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices; // access api
// =========================================================================
// required references
// =========================================================================
// required Excel reference from 'com' page
// located in ":\Programme\Microsoft Office\OFFICE11\MSO.DLL"
// =========================================================================

namespace SelfMadeControls
{
	#region "Class Diagram"
	//*******************************************************************************
	// class Diagram
	//*******************************************************************************
	public class Diagram
	{
		#region "Class data"
		//***************************************************************************
		// Class data
		//***************************************************************************
		
		// objects
		private         Rectangle   DisplayRect;  // defines display area
		public          ArrayList   Series;  // curves
		private         Color       []PredefColors;  // predefined colors
		/// <summary>
		/// Markers are boxed source values that PaintMarkers unboxes with (float). Anything added
		/// here must be a float, because an int or double fails that cast.
		/// </summary>
		public          ArrayList   HorizontalMarkers; // markers
		public          ArrayList   VerticalMarkers; // markers

		// offsets and zoom
		private         float       Dst_LeftOffset;  // horiz. dst. offset
		private         float       Dst_TopOffset;  // vert. dst. offset
		/// <summary>
		/// These are pixels per source unit, set by the Zoom methods and scaled by UpdateZoom.
		/// </summary>
		private         float       ManualZoomX, ManualZoomY;  // Zoommode = ZM_Manual: manual zoom factor
		// min and max values
		public          float       MinVal, MaxVal, MinArg, MaxArg; 
		// configuration
		public          bool        DrawHorizontalGrid;  
		public          bool        ShowToolTip;  
		public          bool        EnableMouseZoom;  
		public          bool        DrawPoints;  
		public          bool        DrawLines;  
		public          bool        FlipVertically;  
		/// <summary>
		/// The tick conversion factors scale only the printed axis labels, never the plotted
		/// positions.
		/// </summary>
		public          float       XAxis_TickConversionFactor;  
		public          float       YAxis_TickConversionFactor;  
		/// <summary>
		/// Six matches the six PredefColors entries and the 2x3 legend grid. AddSeries silently
		/// ignores any series beyond this.
		/// </summary>
		private const   byte        MAXSERIESCOUNT = 6;
		/// <summary>
		/// 10E6 is 10,000,000. UpdateMinMaxVals starts from these sentinels, so with no points Min
		/// stays above Max. The grid painters check for that case.
		/// </summary>
		private const   int         INITVAL = (int)10E6;  
		// SelectedSeries      
		public          int         PointRadius;
		public          int         SelectedSeries;
		private     System.Windows.Forms.ToolTip MyToolTip;
		// mouse
		private         Point       MouseStartPos, OldMousePos;
		#endregion

		#region "Interface to user32"
		//***************************************************************************
		// Interface to user32
		//***************************************************************************
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError=true)]
		public static extern bool BringWindowToTop(IntPtr hWnd);
		#endregion

		#region "Constructor"
		//***************************************************************************
		// Constructor
		//***************************************************************************
		public Diagram()
		{
			// predefined color list
			PredefColors = new Color[] {Color.Red, 
				Color.LimeGreen,
				Color.Orange,
				Color.Cyan,
				Color.Yellow,
				Color.White};

			// empty display area
			DisplayRect = Rectangle.FromLTRB(0,0,0,0);

			// no series
			Series = new ArrayList();
			MyToolTip = new ToolTip();

			// markers
			HorizontalMarkers = new ArrayList();
			VerticalMarkers = new ArrayList();

			// mouse position
			OldMousePos = new Point(0,0);
			MouseStartPos = new Point(0,0);

			// initialize
			Dst_LeftOffset = 0;
			Dst_TopOffset = 0;
			ManualZoomX = 1.0f;
			ManualZoomY = 1.0f;
			MinVal = 0;
			MaxVal = 0;
			MinArg = 0;
			MaxArg = 0;
			DrawHorizontalGrid = true;
			ShowToolTip = false;
			EnableMouseZoom = false;
			DrawPoints = false;
			DrawLines = true;
			FlipVertically = false;
			XAxis_TickConversionFactor = 1;
			YAxis_TickConversionFactor = 1;
			PointRadius = 3;
			SelectedSeries = 0;

			// init data
			ResetSeries();
		}
		#endregion

		#region "Configuration"
		//***************************************************************************
		// Configuration
		//***************************************************************************

		public void SetDisplayRect(Rectangle InDisplayRect)
		{
			DisplayRect = InDisplayRect;
		}

		public void ResetSeries()
		{
			for (int IdxSeries=0; IdxSeries < Series.Count; IdxSeries++)
			{
				DataSeries MyCurve = GetSeries(IdxSeries);
				if (MyCurve != null) MyCurve.Reset();
			}
		}
		public void ClearDiagram()
		// removes all series, markers and resets diagram
		{
			Series.Clear();
			ClearAllHorMarkers();
			ClearAllVertMarkers();
		}
		public void ClearAllHorMarkers()
		{
			HorizontalMarkers.Clear();
		}

		public void ClearAllVertMarkers()
		{
			VerticalMarkers.Clear();
		}

		public void OnMouseMove(int XPos, int YPos,
			bool LeftDown, System.Windows.Forms.IWin32Window CtrlWindow, 
			Graphics InCanvas, Rectangle ChartRect, Color BkgColor) 
		{
			// Move events at an unchanged position do nothing. OldMousePos is updated only while
			// no button is down, so during a drag each move is compared with the last hover
			// position.
			if (
				OldMousePos.Equals(new Point(XPos, YPos))==false
				)
			{
				// mouse drag for zoom region selection
				if (LeftDown)
				{
					if (IsInsideDisplayRect(XPos, YPos))
					{
						if (EnableMouseZoom)
						{
							// Each drag step repaints the whole chart first, so the previous
							// selection rectangle disappears before the new one is drawn.
							DrawSelRect(XPos, YPos, InCanvas, ChartRect, BkgColor);		
						}
					}
				}

				// show tool tips
				else
				{
					if (ShowToolTip)
					{
						if (IsInsideDisplayRect(XPos, YPos))
						{
							float SrcX=0, SrcY=0;
							DstCoordToSrcCoord(XPos, YPos, ref SrcX, ref SrcY);
							int XVal = (int)Math.Round(SrcX);
							int YVal = (int)Math.Round(SrcY);
							// Both values are rounded to integers and shown as "X;Y", 15 px up and
							// left of the cursor.
							MyToolTip.Show(XVal.ToString()+";"+YVal.ToString(), 
								CtrlWindow, XPos-15, YPos-15);
						}
						else MyToolTip.Hide(CtrlWindow);
					}

					OldMousePos = new Point(XPos, YPos);
				}
			}           
		}    
		public void OnMouseDown(int XPos, int YPos, 
			System.Windows.Forms.IWin32Window CtrlWindow)
		{
			MouseStartPos = new Point(XPos, YPos);
		}
		public void OnMouseUp(int XPos, int YPos, 
			System.Windows.Forms.IWin32Window CtrlWindow)
		{
			Point MouseEndPos = new Point(XPos, YPos);

			// zoom in
			if (MouseStartPos.X < MouseEndPos.X)
			{
				// Only a drag to the right zooms into the selected region. A release at or left of
				// the start X, including a plain click, resets both axes to fit the data.
				if (EnableMouseZoom)
				{
					// compute new display boundaries
					float DisplayMinArg=0f;
					float DisplayMaxArg=0f;
					float DisplayMinVal=0f;
					float DisplayMaxVal=0f;
					DstCoordToSrcCoord(MouseStartPos.X, MouseStartPos.Y, 
						ref DisplayMinArg, ref DisplayMinVal);
					DstCoordToSrcCoord(MouseEndPos.X, MouseEndPos.Y, 
						ref DisplayMaxArg, ref DisplayMaxVal);

					// set display range according to zoom area
					ZoomToArgs(DisplayMinArg, DisplayMaxArg);
					// Screen Y grows downward, so the drag start (normally the upper corner) holds
					// the larger value, or the smaller one on a flipped chart. The smaller value is
					// passed first. An upward drag gives a negative range, and ZoomToVals then
					// leaves the vertical zoom unchanged.
					if (!FlipVertically)
						ZoomToVals(DisplayMaxVal, DisplayMinVal);
					else
						ZoomToVals(DisplayMinVal, DisplayMaxVal);
				}	
			}

			// zoom out
			else
			{
				if (EnableMouseZoom)
				{
					ZoomToDisplayWidth();
					ZoomToDisplayHeight();
				}	
			}
		}

		private void DrawSelRect(int XPos, int YPos, 
			Graphics InCanvas, Rectangle ChartRect, Color BkgColor) 
		{
			// clear rectangle adding after resizing
			PaintChart(InCanvas, ChartRect, BkgColor);       

			// paint dotted rectangle            
			GeneralHelpers.DrawingHelpers MyHelpers = new GeneralHelpers.DrawingHelpers();       
			Rectangle SelRect = new Rectangle(MouseStartPos.X, MouseStartPos.Y, XPos, YPos);
			MyHelpers.DrawSmartLine(InCanvas, MouseStartPos.X, MouseStartPos.Y, 
				XPos, MouseStartPos.Y, Color.LightGray, 255, 
				GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);
			MyHelpers.DrawSmartLine(InCanvas, XPos, MouseStartPos.Y, 
				XPos, YPos, Color.LightGray, 255, 
				GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);
			MyHelpers.DrawSmartLine(InCanvas, MouseStartPos.X, YPos, 
				XPos, YPos, Color.LightGray, 255, 
				GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);
			MyHelpers.DrawSmartLine(InCanvas, MouseStartPos.X, MouseStartPos.Y, 
				MouseStartPos.X, YPos, Color.LightGray, 255, 
				GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);
		}

		public bool IsInsideDisplayRect(int XPos, int YPos) 
		{
			return DisplayRect.Contains(new Point(XPos, YPos));
		}
		#endregion

		#region "Series configuration"
		//***************************************************************************
		// Series configuration
		//***************************************************************************
		public void AddSeries(string InName)
		{
			// The default color is picked by position, so the n-th series always gets the n-th
			// predefined color.
			if (Series.Count < MAXSERIESCOUNT)
			{
				AddSeries(InName, PredefColors[Series.Count], true, false);
			}
		}

		public void AddSeries(string InName, Color InColor, bool InDrawLines, bool InDrawPoints)
		{
			if (Series.Count < MAXSERIESCOUNT)
			{
				DataSeries MySeries = new DataSeries(InName, InColor, InDrawLines, InDrawPoints);
				Series.Add(MySeries);
			}
		}

		public void AddPoint(int IdxSeries, float XVal, float YVal)
		{
			// check parameters
			if (IdxSeries >= 0 && IdxSeries < Series.Count)
			{
				// get point and add
				DataSeries MySeries = (DataSeries)Series[IdxSeries]; 
				MySeries.AddPoint(XVal, YVal);
			}
		}

		/// <summary>
		/// Out-of-range indices, including negative ones, return null here and 0 in GetPointCount.
		/// </summary>
		public DataSeries GetSeries(int IdxSeries)
		// return pointer to data series
		// return null if no data found
		{
			DataSeries MySeries = null;
			if (IdxSeries >= 0 && IdxSeries < Series.Count)
				MySeries = (DataSeries)Series[IdxSeries];
			return MySeries;
		}

		public int GetPointCount(int IdxSeries)
		{
			int Count = 0;
			DataSeries MySeries = GetSeries(IdxSeries);
			if (MySeries != null) Count = MySeries.Points.Count;
			return Count;
		}

		private float GetValueFromArg(int IdxSeries, float InArg)
		// returns YVal of all points with WVal = InArg
		{
			float ResVal=0;

			// check series
			if (IdxSeries < Series.Count) 
			{
				DataSeries MySeries = (DataSeries)Series[IdxSeries];

				// check if enough data
				if (MySeries.Points.Count > 0)
				{
					// search for data point with XVal=InArg
					DataPoint CurrPoint = (DataPoint)MySeries.Points[0];
					float LeftThreshold = 0;
					// Each point owns the argument interval (previous XVal, XVal], and the first
					// point owns (XVal-1, XVal]. For example, with points at 2, 5 and 9, an
					// argument of 4 returns the Y at 5, 1.5 returns the Y at 2, and 0.5 matches
					// nothing and returns 0. This relies on points being stored in ascending XVal
					// order.
					float RightThreshold = CurrPoint.XVal-1; // first point allways counts as right 
					for (int IdxPoint=0; IdxPoint < MySeries.Points.Count; IdxPoint++)
					{
						// search for data in the actual series with the smallest 
						// distance to InArg
						CurrPoint = (DataPoint)MySeries.Points[IdxPoint];

						LeftThreshold = RightThreshold;
						RightThreshold = CurrPoint.XVal;
						if (InArg > LeftThreshold && InArg <= RightThreshold)
						{
							ResVal = CurrPoint.YVal;
							break;
						}
					}
				}
			}

			return ResVal;
		}
		#endregion

		#region "MinMax values"
		//***************************************************************************
		// MinMax values
		//***************************************************************************
		public void UpdateMinMaxVals()
		{
			// init
			MinArg = INITVAL;
			MaxArg = -INITVAL;
			MinVal = INITVAL;
			MaxVal = -INITVAL;
			for (int IdxSeries=0; IdxSeries<Series.Count; IdxSeries++)
			{
				// Min- und Max-Werte in den Series suchen
				DataSeries MySeries = (DataSeries)Series[IdxSeries];
				// The running limits are passed by ref, so after the loop they cover all series
				// together rather than only the last one.
				MySeries.GetMinMaxArg(ref MinArg, ref MaxArg);
				MySeries.GetMinMaxVal(ref MinVal, ref MaxVal); 
			}
		}
		#endregion

		#region "Zoom and offset settings"
		//***************************************************************************
		// Zoom and offset settings
		//***************************************************************************
		public void SetZoomFactorX(float InXZoomFactor)
		// Sets zoom factor of manual zoom mode along the x axis
		// For usage values should be between 0.1 and 10
		{
			ManualZoomX = InXZoomFactor;
		}
		public void SetZoomFactorY(float InYZoomFactor)
		// Sets zoom factor of manual zoom mode along the y axis
		// For usage values should be between 0.1 and 10
		{
			ManualZoomY = InYZoomFactor;
		}

		public void ZoomToWidth(float Width)
		// sets the zoom along the x axis in a way that the width of the data
		// corresponds the given with
		// Designed for usage of zoom factors like 0.1 - 1000
		{
			UpdateMinMaxVals();
			double VisibleHorRange = MaxArg-MinArg;
			if (VisibleHorRange > 0)
				ManualZoomX = Width/(float)VisibleHorRange;
			else 
				ManualZoomX = 1;

			// The result is clamped to 0.001..1000 pixels per unit. A flat or empty data range
			// falls back to 1 before clamping. For example, 490 px over data 0..98 gives 5.
			ManualZoomX = System.Math.Max(0.001f, System.Math.Min(1000f, ManualZoomX));
		}
		public void ZoomToDisplayWidth()
		{
			Dst_LeftOffset = 5;
			// This leaves a 5 px margin on each side: the offset is 5 and the fitted width is
			// Width-10.
			ZoomToWidth(DisplayRect.Width-10);
		}

		public void ZoomToHeight(float Height)
		// sets the zoom along the y axis in a way that the height of the data
		// corresponds the given height
		// Designed for usage of zoom factors like 0.1 - 1000
		{
			UpdateMinMaxVals();
			double VisibleHorRange = MaxVal-MinVal;
			if (VisibleHorRange > 0)
				ManualZoomY = Height/(float)VisibleHorRange;
			else 
				ManualZoomY = 1;

			// The vertical clamp allows a smaller minimum (0.0001) than the horizontal one.
			ManualZoomY = System.Math.Max(0.0001f, System.Math.Min(1000f, ManualZoomY));
		}
		public void ZoomToDisplayHeight()
		{
			Dst_TopOffset = 10;
			// This leaves a 10 px margin at top and bottom: the offset is 10 and the fitted height
			// is Height-20.
			ZoomToHeight(DisplayRect.Height-20);
		}

		public void ZoomToArgs(float MinDisplayedArg, float MaxDisplayedArg)
		{
			// make sure that min and max values are updated
			UpdateMinMaxVals();

			// zoom
			float VisibleHorRange = MaxDisplayedArg-MinDisplayedArg;
			if (VisibleHorRange > 0)
			{
				// Unlike ZoomToWidth, this factor is not clamped. A zero or reversed range leaves
				// both zoom and offset as they were.
				ManualZoomX = DisplayRect.Width/VisibleHorRange;
				// The negative offset moves MinDisplayedArg onto DisplayRect.Left. For example,
				// with MinArg 0, zooming to 20..40 on a 400 px display gives a zoom of 20 and an
				// offset of -400, so SrcX 20 maps to Left + (-400) + 20*20 = Left.
				Dst_LeftOffset = -(int)Math.Round((MinDisplayedArg-MinArg)*ManualZoomX);
			}
		}
		public void ZoomToVals(float MinDisplVal, float MaxDisplVal)
		{
			// make sure that min and max values are updated
			UpdateMinMaxVals();

			// zoom
			float VisibleVertRange = MaxDisplVal-MinDisplVal;
			if (VisibleVertRange > 0)
			{
				ManualZoomY = DisplayRect.Height/VisibleVertRange;
				Dst_TopOffset = -(MinDisplVal-MinVal)*ManualZoomY;
			}
		}
		/// <summary>
		/// This keeps the visible data span when the control is resized. For example, zoom 1.5 with
		/// a width change from 400 to 800 becomes 3.0. An old size of 0 leaves that axis unchanged.
		/// </summary>
		public void UpdateZoom(
			int OldWidth, 
			int NewWidth, 
			int OldHeight,
			int NewHeight)
		{
			// adopt zoom of changed display
			if (OldWidth > 0) 
				ManualZoomX = ManualZoomX*NewWidth/OldWidth;
			if (OldHeight > 0) 
				ManualZoomY = ManualZoomY*NewHeight/OldHeight;
		}
		public int GetScrollRange(int DisplayWidth)
		// Get scroll range for destination units
		{
			float DstY = 0, DstA = 0, DstB = 0;
			SrcCoordToDstCoord(MinArg, 0, ref DstA, ref DstY); // minimum display position
			SrcCoordToDstCoord(MaxArg, 0, ref DstB, ref DstY); // maximum display position
			// Scrollable pixels are the data's pixel width minus the display width, plus 60 px of
			// slack. The result is never negative and is rounded up. For example, 1000 px of data
			// on an 800 px display gives 260. The current offset cancels out in the difference.
			int ScrollRange = (int)Math.Ceiling(Math.Max(0, DstB-DstA-DisplayWidth+60));
			return ScrollRange;
		}
		public void SetOffset(float Value, DiagramControl.OffsUnit InOffsUnit, 
			DiagramControl.OffsDir InOffsDir, int DisplayWidth)
		{
			if (InOffsDir == DiagramControl.OffsDir.Horiz)
			{
				if (InOffsUnit == DiagramControl.OffsUnit.Percent)
					SetDstHorOffsFromPercent(Value, DisplayWidth);
				else if (InOffsUnit == DiagramControl.OffsUnit.AbsSrc)
					SetDstHorOffsFromSrcPos(Value);
				else
					SetDstHorOffsFromDstPos(Value);
			}
			else
			{
				if (InOffsUnit == DiagramControl.OffsUnit.Percent)
					SetDstVertOffsFromPercent(Value);
				else if (InOffsUnit == DiagramControl.OffsUnit.AbsSrc)
					SetDstVertOffsFromSrcPos(Value);
				else
					SetDstVertOffsFromDstPos(Value);
			}
		}

		private void SetDstHorOffsFromPercent(float Percent, int DisplayWidth)
		{
			// compute complete scroll range of destination coordinates
			float FitZoomFactor = ManualZoomX;  // default value
			// FitZoomFactor is the zoom at which all data just fits. The scroll range is zero
			// unless zoomed in further. For example, width 500 and data 0..100 give a fit of 5. At
			// zoom 10 the range is 500, so 40% gives an offset of 200.
			if (MaxArg > MinArg) FitZoomFactor = DisplayWidth/(MaxArg-MinArg);
			float TotalDstScrollRange = (float)(DisplayWidth*
				Math.Max(0.0,ManualZoomX/FitZoomFactor-1f));
			
			// compute new dst offset value from percent
			Dst_LeftOffset  = 0.01f*Percent*TotalDstScrollRange;
		}
		private void SetDstHorOffsFromDstPos(float InDstHorizOffset)
		{
			Dst_LeftOffset  = InDstHorizOffset;
		}
		private void SetDstHorOffsFromSrcPos(float InSrcHorizOffset)
		{
			float DstA = 0, DstB = 0;
			SrcCoordToDstCoord(InSrcHorizOffset, 0, ref DstA, ref DstB);
			Dst_LeftOffset  = DstA;
		}
		private void SetDstVertOffsFromPercent(float Percent)
		{
			// convert percent value to src value
			float DstX=0, DstY=0;
			float SrcY = (float)(0.01*Percent*(MaxVal-MinVal));
			SrcCoordToDstCoord(0, SrcY, ref DstX, ref DstY);
			Dst_TopOffset = DstY;
		}
		private void SetDstVertOffsFromDstPos(float InDstVertOffset)
		{
			Dst_TopOffset = InDstVertOffset;
		}
		private void SetDstVertOffsFromSrcPos(float InSrcVertOffset)
		{
			// convert src value to dst value
			float DstX=0, DstY=0;
			SrcCoordToDstCoord(0, InSrcVertOffset, ref DstX, ref DstY);
			Dst_TopOffset = DstY;
		}
		#endregion

		#region "Coordinate conversions and data checking"
		//***************************************************************************
		// Coordinate conversions and data checking
		//***************************************************************************

		public void SrcCoordToDstCoord(float SrcX, float SrcY, ref float DstX, ref float DstY)
		{
			// ManualZoomX and ManualZoomY are pixels per source unit. By default the value axis
			// grows upward from DisplayRect.Bottom. For example, Bottom 300, TopOffset 10, MinVal
			// 0 and zoom 2 put value 50 at 300-10-100 = 190. Flipped, it sits at Top+10+100.
			DstX = DisplayRect.Left+Dst_LeftOffset+(SrcX-MinArg)*ManualZoomX;
			if (!FlipVertically)
				DstY = DisplayRect.Bottom-Dst_TopOffset-(SrcY-MinVal)*ManualZoomY;
			else
				// flip
				DstY = DisplayRect.Top+Dst_TopOffset+(SrcY-MinVal)*ManualZoomY;
		}

		public void DstCoordToSrcCoord(float DstX, float DstY, ref float SrcX, ref  float SrcY)
		{
			// This is the exact inverse of SrcCoordToDstCoord, flipped or not.
			SrcX = MinArg+(DstX-DisplayRect.Left-Dst_LeftOffset)/ManualZoomX;
			if (!FlipVertically)
				SrcY = MinVal+(DisplayRect.Bottom-Dst_TopOffset-DstY)/ManualZoomY;
			else
				// flip
				SrcY = MinVal+(DstY-DisplayRect.Top-Dst_TopOffset)/ManualZoomY;
		}
		#endregion

		#region "Chart"
		//***************************************************************************
		// Chart
		//***************************************************************************
		public void PaintChart(Graphics InCanvas, Rectangle ChartRect, Color BkgColor)
		{
			// do nothing if no width and no height
			if (ChartRect.Width > 0 && ChartRect.Height > 0) 
			{
				// draw diagram background
				// setting this color to transparent leads to a speed up of 
				// drawing the markers
				GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();
				// ChartRect is a struct copy, so the Inflate below shrinks only this local area.
				// It shrinks by PointRadius so circles drawn at the edge stay inside the caller's
				// rectangle.
				MyHelper.DrawSmartRectangle(InCanvas, 
					ChartRect, BkgColor, GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
			
				// adjust ChartRect to compensate points at the boarder
				ChartRect.Inflate(-PointRadius, -PointRadius);
			
				// update value range
				UpdateMinMaxVals();
			
				// loop over all curves
				for (int IdxSeries=0; IdxSeries<Series.Count; IdxSeries++)
				{
					// init variable
					int DstXVal1=0, DstXVal2=0, DstYVal1=0, DstYVal2=0;
					float CurrDstXVal=0, CurrDstYVal=0; 
					DataSeries MySeries = (DataSeries)Series[IdxSeries];

					// test if series contains data
					if (MySeries.Points.Count > 0)
					{
						// get pen
						Pen MyPen = new Pen(MySeries.LineColor);
				
						// get first point
						DataPoint CurrPoint = (DataPoint)MySeries.Points[0];
						SrcCoordToDstCoord(CurrPoint.XVal, CurrPoint.YVal, 
							ref CurrDstXVal, ref CurrDstYVal);
						DstXVal2 = (int)System.Math.Round(CurrDstXVal);
						DstYVal2 = (int)System.Math.Round(CurrDstYVal);

						// try to find line to next point if any
						int NrOfPoints = MySeries.Points.Count;
						// This loop starts at the second point, so a series with a single point
						// draws nothing.
						for (int IdxPoint=1; IdxPoint<NrOfPoints; IdxPoint++)
						{
							// get data of the following point
							CurrPoint = (DataPoint)MySeries.Points[IdxPoint];
							SrcCoordToDstCoord(CurrPoint.XVal, CurrPoint.YVal, 
								ref CurrDstXVal, ref CurrDstYVal);
							DstXVal1 = DstXVal2;
							DstYVal1 = DstYVal2;
							DstXVal2 = (int)System.Math.Round(CurrDstXVal);
							DstYVal2 = (int)System.Math.Round(CurrDstYVal);

							// draw point1, point2 and the line in between
							// if enabled
							Point MyPoint1 = new Point(DstXVal1, DstYVal1);
							Point MyPoint2 = new Point(DstXVal2, DstYVal2);
							bool Draw1 = true, Draw2 = true;
							// Lines are never clipped. A segment is drawn only when both rounded
							// end points lie inside the shrunken ChartRect. Each point's circle is
							// drawn while it is the first end of a segment, and the final point is
							// drawn separately.
							if (ChartRect.Contains(MyPoint1) == false) Draw1 = false;
							if (MySeries.DrawLines == true && 
								ChartRect.Contains(MyPoint2) == false) Draw2 = false;
							if (IdxPoint == NrOfPoints-1 &&
								ChartRect.Contains(MyPoint2) == false) Draw2 = false;
							if (MySeries.DrawLines==true &&
								Draw1!=false && Draw2!=false)
								InCanvas.DrawLine(MyPen, 
									DstXVal1, DstYVal1, DstXVal2, DstYVal2);
					
							// draw points...
							if (MySeries.DrawPoints)
							{
								// ...of the first point...
								if (Draw1!=false) 
									MyHelper.DrawSmartCircle(InCanvas, 
										new Point(DstXVal1, DstYVal1), 
										PointRadius, 
										MySeries.LineColor, 
										GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);

								// ...of the last point...
								if (IdxPoint == NrOfPoints-1 && Draw2 != false)
									MyHelper.DrawSmartCircle(InCanvas, 
										new Point(DstXVal2, DstYVal2), 
										PointRadius, 
										MySeries.LineColor, 
										GeneralHelpers.DrawingHelpers.ThreeDStyle.Lowered);
							}
					
						} // for all points
						MyPen.Dispose();
					}
				} // for all curves
			}
		}
		#endregion

		#region "Markers"
		//***************************************************************************
		// Markers
		//***************************************************************************
		public void PaintMarkers(Graphics InCanvas, Rectangle ChartRect)
		// draws horizontal and vertical markers
		{
			GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();

			// paint horizontal markers
			int NumberOfMarkers = HorizontalMarkers.Count;
			for (int IdxMarker=0; IdxMarker<NumberOfMarkers; IdxMarker++)
			{
				// init
				float MarkerVal = (float)HorizontalMarkers[IdxMarker];
				float DstX=0; 
				float DstY=0; 

				// compute line position
				SrcCoordToDstCoord(0, MarkerVal, ref DstX, ref DstY);
				int YPos = (int)Math.Round(DstY);

				// paint line
				MyHelper.DrawSmartLine(InCanvas, ChartRect.Left, YPos,
					ChartRect.Right, YPos, Color.YellowGreen, 100,
					GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
			}

			// paint vertical markers
			NumberOfMarkers = VerticalMarkers.Count;
			for (int IdxMarker=0; IdxMarker<NumberOfMarkers; IdxMarker++)
			{
				// init
				float MarkerVal = (float)VerticalMarkers[IdxMarker];
				float DstX=0; 
				float DstY=0; 

				// compute line position
				SrcCoordToDstCoord(MarkerVal, 0, ref DstX, ref DstY);
				int XPos = (int)Math.Round(DstX);

				// paint line
				MyHelper.DrawSmartLine(InCanvas, XPos, ChartRect.Top, 
					XPos, ChartRect.Bottom, Color.YellowGreen, 100,
					GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
			}
		}
		//***************************************************************************
		// Grids and axes...
		//***************************************************************************
		public void DrawVerticalGrid(
			Graphics InCanvas, Rectangle ChartRect, Rectangle AxisRect, int VertGridSpacing)
		{
			// init variable
			GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();
			int SrcPos = 0;
			int DstPos = 0;
			int LastDstPos = -1000;

			// quit function if range invalid
			if (MaxArg < MinArg) return;

			// if parameter InVertGridSpacing == 0, the vertical grid is 
			// computed in a way 10 grid lines are displayed
			int VertSpacing = VertGridSpacing;
			// Grid lines start at source 0 and go upward in steps, so negative arguments never get
			// a line. The default step is a tenth of the argument range, at least 1. For example,
			// 0..250 gives a step of 25.
			if (VertGridSpacing <= 0)
				VertSpacing = (int)System.Math.Max(1,System.Math.Floor((MaxArg-MinArg)/10));

			// paint vertical grid
			bool DrawFinished = false;
			while (DrawFinished == false)
			{
				// find position on screen 
				float DstX=0, DstY=0;
				SrcCoordToDstCoord(SrcPos, SrcPos, ref DstX, ref DstY);
				DstPos = (int)System.Math.Round(DstX);

				// check position
				Rectangle MarkerBox = Rectangle.FromLTRB(
					DstPos-25, AxisRect.Top+4+2, DstPos+25, AxisRect.Top+4+22);
				// The label box is 50 px wide and centered on the line. Positions left of the
				// display are skipped but still advance. The loop ends only once a box reaches
				// past DisplayRect.Right.
				if (DisplayRect.Left < MarkerBox.Left)
				{
					if (DisplayRect.Right > MarkerBox.Right)
					{
						// conventional axis values
						if (DstPos > LastDstPos+50)
						{
							// draw axis text
							LastDstPos = DstPos;
							// Only the label is scaled by the conversion factor; grid positions
							// stay in source units. For example, factor 0.5 at SrcPos 30 prints
							// 15.
							int TickValue = (int)System.Math.Round(SrcPos*
								XAxis_TickConversionFactor);
							String TickText = System.Convert.ToString(TickValue);
							// draw grid line
							MyHelper.DrawSmartLine(InCanvas, 
								DstPos, ChartRect.Top, DstPos, ChartRect.Bottom, 
								Color.DimGray, 150, 
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
							// draw small component on axis
							MyHelper.DrawSmartLine(InCanvas,
								DstPos, AxisRect.Top, DstPos, AxisRect.Top+4, 
								Color.Salmon, 200,
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
							// draw text
							MyHelper.DrawSmartText(TickText, InCanvas, MarkerBox, Color.White, 
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised, 
								"Arial Narrow", 10, StringAlignment.Center,
								StringAlignment.Near, true);
						}
						else
						{
							// draw grid line
							MyHelper.DrawSmartLine(InCanvas, 
								DstPos, ChartRect.Top, DstPos, ChartRect.Bottom, 
								Color.DimGray, 150, 
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
							// draw small component on axis
							MyHelper.DrawSmartLine(InCanvas, 
								DstPos, AxisRect.Top, DstPos, AxisRect.Top+4, 
								Color.White, 200,
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
						}
					}
					else DrawFinished = true;
				}

				//increment source position
				SrcPos = SrcPos+VertSpacing;		
			}
		}

		public void DrawHorizGrid(Graphics InCanvas, Rectangle ChartRect, 
			Rectangle AxisRect, int HorizGridSpacing)
		// compute and draw horizontal axis values
		// adopt the grid spacing to the visible value range of the data
		{
			// variable declaration
			int SrcPosY = 0;
			float DstPosX=0f, DstPosY=0f;	
			GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();
			int HorGridSpacing = HorizGridSpacing;
			if (HorizGridSpacing <= 0)
			{
				if (MaxVal<MinVal) return;
				double InitialSpacing = (MaxVal-MinVal)/5;
				if (InitialSpacing>1)
				{
					// The automatic step is a fifth of the value range, rounded to a multiple of
					// its leading power of ten. For example, range 730 gives 146, then 100 times
					// round(1.46) = 100. Range 3700 gives 740, then 700. A range of 5 or less
					// keeps 0 here and becomes 1 below.
					int Log10Val = (int)System.Math.Floor(System.Math.Log10(InitialSpacing));
					int DecVal = (int)System.Math.Round(System.Math.Pow(10,Log10Val));
					HorGridSpacing = (int)(DecVal*System.Math.Round(InitialSpacing/DecVal));
				}
				if (HorGridSpacing <= 0) HorGridSpacing = 1;
			}

			// set reference point in the middle of the vertical axis so that every
			// grid line gets a unique position on the vertical axis
			SrcCoordToDstCoord(0, SrcPosY, ref DstPosX, ref DstPosY);
			int LastDstPosY = (int)System.Math.Floor(DstPosY);
			int DstPosYInc = 50;
			if (FlipVertically) DstPosYInc = -50;
			// Starting 50 px away from the zero line guarantees it passes the 20 px spacing test,
			// so the zero line always gets a label.
			LastDstPosY = LastDstPosY+DstPosYInc;

			// always display the 0-axis 
			DrawHorizontalGridLine(SrcPosY, (int)System.Math.Floor(DstPosY), 
				ref LastDstPosY, InCanvas, ChartRect, AxisRect);

			// paint horizontal grid places with increasing dst. coordinates = 
			// decreasing src coordinates
			bool DrawFinished = false;
			while (DrawFinished == false)
			{
				// scan all points starting from the middle of the vertical axis
				// and increasing y dst coordinates
				SrcPosY = SrcPosY+HorGridSpacing;
				SrcCoordToDstCoord(0, SrcPosY, ref DstPosX, ref DstPosY);
				DrawFinished = DrawHorizontalGridLine(SrcPosY, (int)System.Math.Floor(DstPosY), 
					ref LastDstPosY, InCanvas, ChartRect, AxisRect);
			}

			// paint horizontal grid with increasing dst. coordinates = 
			// finished if value is < zero
			SrcPosY = 0;
			SrcCoordToDstCoord(0, SrcPosY, ref DstPosX, ref DstPosY);
			LastDstPosY = (int)System.Math.Ceiling(DstPosY);
			DrawFinished = false;
			// The second pass walks from zero toward negative values. LastDstPosY is reset to the
			// zero line so spacing is measured from there again.
			HorGridSpacing = -HorGridSpacing;
			while (DrawFinished == false)
			{
				SrcPosY = SrcPosY+HorGridSpacing;
				SrcCoordToDstCoord(0, SrcPosY, ref DstPosX, ref DstPosY);
				DrawFinished = DrawHorizontalGridLine(SrcPosY, (int)System.Math.Floor(DstPosY), 
					ref LastDstPosY, InCanvas, ChartRect, AxisRect);
			}
		}
		private bool DrawHorizontalGridLine(int SrcPosY, int DstPosY, ref int LastDstPosY, 
			Graphics InCanvas, Rectangle ChartRect, Rectangle AxisRect)
		{
			// variable declaration
			bool Res = false;
			GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();

			// Compute position of horizontal marks
			int TickValue = (int)System.Math.Round(SrcPosY*YAxis_TickConversionFactor);
			String TickText = System.Convert.ToString(TickValue);
			Rectangle MarkerBox = Rectangle.FromLTRB(
				AxisRect.Left, DstPosY-10, 
				AxisRect.Right-10, DstPosY+10);

			// draw only if Posiotion is inside AxisRect
			int DeltaPosY = DstPosY-LastDstPosY;
			// A true result stops the caller's loop. That happens only when the label box lies
			// outside AxisRect on the side the walk is moving toward, judged by the sign of
			// DeltaPosY. A line outside AxisRect on the other side lets the walk continue toward
			// the visible area.
			if (AxisRect.Top < MarkerBox.Top) 
			{   
				if (AxisRect.Bottom > MarkerBox.Bottom) 
				{
					// 2 lines shoud have at least a distance of 20 Pixeln 
					if (Math.Abs(DstPosY-LastDstPosY) >= 20)
					{
						// descriptions
						LastDstPosY = DstPosY;
						MyHelper.DrawSmartLine(InCanvas, 
							ChartRect.Left, DstPosY, ChartRect.Right, DstPosY, 
							Color.DimGray, 100, 
							GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
						MyHelper.DrawSmartLine(InCanvas, 
							AxisRect.Right-4, DstPosY, 
							AxisRect.Right, DstPosY, Color.Salmon, 200,
							GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
						MyHelper.DrawSmartText(TickText, InCanvas, MarkerBox, Color.White, 
							GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised, 
							"Arial Narrow", 10, StringAlignment.Far, StringAlignment.Center, true);
					}
					else
					{
						// no desriptions
						MyHelper.DrawSmartLine(InCanvas, 
							ChartRect.Left, DstPosY, ChartRect.Right, DstPosY, 
							Color.DimGray, 70, 
							GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
						MyHelper.DrawSmartLine(InCanvas, 
							AxisRect.Right-4, DstPosY, 
							AxisRect.Right, DstPosY, Color.White, 200,
							GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);
					}
				}
				else
				{
					// stop if invisible grid line due to small positions
					if (DeltaPosY >= 0) Res = true;
				}
			}
			else
			{
				// stop if grid line is too big for window
				if (DeltaPosY <= 0) Res = true;
			}
			return Res;
		}

		public void DrawLegend(Graphics InCanvas, Rectangle LegendRect, Color InColor)
		{
			// variable declaration
			GeneralHelpers.DrawingHelpers MyHelper = new GeneralHelpers.DrawingHelpers();       

			// compute expected size of a single legend
			// 3 rectangles per row, 2 rows
			int SingleRectWidth = (int)System.Math.Floor((LegendRect.Width-4)/3F);
			// The legend is a fixed 2x3 grid with a 2 px outer margin, so only the first six
			// series can appear. For example, width 304 gives 100 px cells. The last row and
			// column stretch to absorb rounding.
			int SingleRectHeight = (int)System.Math.Floor((LegendRect.Height-4)/2F);

			// draw legend table: 2 rows, 3 cols
			for (int IdxRow=0; IdxRow<2; IdxRow++) 
			{
				for (int IdxCol=0; IdxCol<3; IdxCol++)
				{
					// compute series index
					int IdxSeries = IdxRow*3+IdxCol;

					// calculate SingleRect
					Rectangle SingleRect;
					int SingleRectLeft   = LegendRect.Left+2+IdxCol*SingleRectWidth+1;
					int SingleRectTop    = LegendRect.Top+2+IdxRow*SingleRectHeight+1;
					int SingleRectRight  = SingleRectLeft+SingleRectWidth; 
					int SingleRectBottom = SingleRectTop+SingleRectHeight; 
					if (IdxRow==1) SingleRectBottom = LegendRect.Bottom-2-1;
					if (IdxCol==2) SingleRectRight  = LegendRect.Right-2-1;
					SingleRect = Rectangle.FromLTRB(SingleRectLeft, SingleRectTop, 
						SingleRectRight, SingleRectBottom);

					// draw little internal series rectangle
					MyHelper.DrawSmartRectangle(InCanvas, SingleRect, InColor,
						GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised);

					// draw series color and series text
					if (IdxSeries < Series.Count)
					{
						int YPos = (int)System.Math.Round(SingleRectTop+0.5*(SingleRectBottom-SingleRectTop));
						Rectangle ColorRect = Rectangle.FromLTRB(
							SingleRectLeft+5, YPos-4, 
							SingleRectLeft+5+8, YPos+4); 
						Rectangle TextRect = Rectangle.FromLTRB(
							SingleRectLeft+17, YPos-6, 
							SingleRectRight-5, YPos+6); 

						DataSeries MySeries = (DataSeries)Series[IdxSeries];
						if (MySeries != null)
						{
							MyHelper.DrawSmartRectangle(InCanvas, ColorRect, MySeries.LineColor,
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Flat);
							MyHelper.DrawSmartText(MySeries.SeriesName, InCanvas, TextRect, 
								MyHelper.GetTxtColorFrmBkg(InColor),
								GeneralHelpers.DrawingHelpers.ThreeDStyle.Raised,
								"Calibri", 10, 
								StringAlignment.Near, 
								StringAlignment.Center, true);     
						}
					}
				}
			}  
		}
		public void DrawLastPoint(Rectangle DrawRect, int IdxSeries)
		// draws point coordinate at the end of a data curve
		{

		}
		#endregion

		#region "Data storage"
		//***************************************************************************
		// Data storage
		//***************************************************************************
		private void ReleaseObject(object obj)
		// Destroys the Excel instance
		{
			try 
			{
				if (System.Runtime.InteropServices.Marshal.IsComObject(obj))
					System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
				obj=null;
			}
			catch (Exception ex) 
			{
				obj=null;
				// Failures are reported to the user instead of thrown, so the caller's cleanup
				// continues.
				MessageBox.Show("Exception occured while releasing object " + ex.ToString());
			}
			finally 
			{
				// Collecting here finalizes any remaining runtime wrappers, so the hidden Excel
				// process can end.
				GC.Collect();
			}
		}
		public bool ExcelOut(ref string FileName, xlout Destination, string SheetName, bool SaveDirectly)
		// Prints data to an easy to read excel file and output to print, save or work
		// result: false if an error occured or the file could not be saved
		{
			// variable declaration
			bool Result = false;

			// create new instance
			object missing = System.Reflection.Missing.Value;
			Microsoft.Office.Interop.Excel.Application xlApp =
				new Microsoft.Office.Interop.Excel.ApplicationClass();
			xlApp.Visible = false;
			xlApp.ScreenUpdating = false;
			Microsoft.Office.Interop.Excel.Workbook wkbk =
				xlApp.Workbooks.Add(missing);
			Microsoft.Office.Interop.Excel.Worksheet worksheet = 
				(Microsoft.Office.Interop.Excel.Worksheet) wkbk.Worksheets[1];
			try
			{
				worksheet.Name = SheetName;

				// set content to excel sheet
				SetExcelContentAndFormatting(worksheet);
				// Only the saved file is protected. The print path leaves the sheet unprotected.
				if (Destination == xlout.Save)
				{
					// fill Excel sheet and send protection
					worksheet.Protect(
						"SHEET_PROTECTION_PASSWORD",		//object Password, 
						true,				//object DrawingObjects, 
						true,				//object Contents, 
						false,				//object Scenarios, 
						false,				//object UserInterfaceOnly, 
						false,				//object AllowFormattingCells, 
						false,				//object AllowFormattingColumns, 
						false,				//object AllowFormattingRows, 
						false,				//object AllowInsertingColumns, 
						false,				//object AllowInsertingRows, 
						false,				//object AllowInsertingHyperlinks, 
						false,				//object AllowDeletingColumns, 
						false,				//object AllowDeletingRows, 
						false,				//object AllowSorting, 
						false,				//object AllowFiltering, 
						false);				//object AllowUsingPivotTables

					// try to save under the selected filename
					FileName = FileName.ToUpper();
					// Upper-casing first makes the removal of ".HDF" case-insensitive. Replace removes
					// every occurrence in the path, not only a trailing extension. The workbook format
					// comes from xlOpenXMLWorkbook.
					FileName = FileName.Replace(".HDF", "");

					// check type of saveing proccedure
					if (SaveDirectly)
					{
						// directly save the content
						wkbk.SaveAs(FileName, 
							Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, 
							missing, missing, missing, missing,
							Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, 
							missing, missing, missing, missing, missing );
						// This is set without any check; a failing SaveAs throws instead of returning
						// false.
						Result = true;
					}
					else
					{
						// show save dialog and save the content
						BringWindowToTop((System.IntPtr)xlApp.Hwnd);
						// Excel is hidden, so its window is raised first to keep the save dialog from
						// opening behind the application. Result is true only if the user confirms.
						if (xlApp.Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogSaveAs].Show(
							FileName, 
							missing, missing, missing, missing, missing, 
							Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, 
							missing, missing, missing, missing, missing, missing, missing,
							missing, missing, missing, missing, missing, missing, missing,
							missing, missing, missing, missing, missing, missing, missing,
							missing, missing)) Result = true;
						// After a cancelled dialog this returns the workbook's current name, not the
						// requested path.
						FileName = wkbk.FullName;
					}
				}
				else if (Destination == xlout.Print)
				{
					// directly send the content to the printer
					xlApp.Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogPrint
						].Show(missing,missing,missing,missing,missing,missing,
						missing, missing,missing,missing,missing,missing,
						missing, missing, missing, missing, missing, missing,
						missing, missing, missing, missing, missing, missing,
						missing, missing, missing, missing, missing, missing);
				}
			}
			finally
			{
				// close workbook, also after an exception, so that no hidden Excel is left running
				xlApp.ScreenUpdating = true;
				// Closing without saving discards anything not already written by SaveAs or the
				// dialog. On the print path Result stays false.
				wkbk.Close(false, missing, missing);		// close this wkbk

				// close instance and release memory
				xlApp.Quit();
				// Objects are released from child to parent (sheet, then workbook, then application)
				// after Quit.
				ReleaseObject(worksheet);
				ReleaseObject(wkbk);
				ReleaseObject(xlApp);
			}

			// return result
			return Result;
		} 

		private void SetExcelPageStyle(Microsoft.Office.Interop.Excel.Worksheet InWorkSheet)
		{



		}
		private void SetExcelContentAndFormatting(Microsoft.Office.Interop.Excel.Worksheet InWorkSheet)
		// Set content to excel worksheet
		{
			// variable declaration
			System.Reflection.Missing Missing = System.Reflection.Missing.Value;

			// collect information
			UpdateMinMaxVals();

			// create 2 dimensional array with correct dimension
			int NrOfCols = Series.Count+1;
			// One row per integer argument from MinArg to MaxArg, plus a title row. For example,
			// MinArg 3 and MaxArg 10 give Ceiling(9) = 9 rows. With no points at all, MinArg stays
			// above MaxArg, so this count is negative and allocating the array throws.
			int NrOfRows = (int)System.Math.Ceiling(MaxArg-MinArg+2);
			object [,] MyArray = new object[NrOfRows,NrOfCols];

			// fill first column with index numbers starting with 0
			MyArray[0,0] = "Idx";
			for (int IdxRow=1; IdxRow<NrOfRows; IdxRow++)
			{
				MyArray[IdxRow,0] = IdxRow;
			}

			// fill following columns with defect names and defect amounts
			int[] SrcValueIsZero = new int[NrOfRows];
			// The title row starts at 1, so the delete loop below never removes it.
			SrcValueIsZero[0] = 1;  // offset one for title string
			for (int IdxSeries=0; IdxSeries<Series.Count; IdxSeries++)
			{
				// define actual series points and column
				int CurrCol = IdxSeries+1; 
				DataSeries MySeries = (DataSeries)Series[IdxSeries];

				// insert title
				MyArray[0,IdxSeries+1] = MySeries.SeriesName;

				// insert data
				int NrOfPoints = MySeries.Points.Count;
				for (int IdxPoint=0; IdxPoint<NrOfPoints; IdxPoint++)
				{
					DataPoint CurrPoint = (DataPoint)MySeries.Points[IdxPoint];
					// Each point goes to the row of its rounded distance from MinArg, so
					// fractional arguments snap to the nearest row. If two points fall on the same
					// row, the later value overwrites the cell, but both still add to the row's
					// zero counter.
					int CurrRow = (int)Math.Round(CurrPoint.XVal-MinArg+1);
					MyArray[CurrRow, CurrCol] = Math.Round(CurrPoint.YVal);
					
					// save value
					SrcValueIsZero[CurrRow] += 
						(int)Math.Abs(Math.Round(CurrPoint.YVal));
				}
			}

			// select range and enter data
			Microsoft.Office.Interop.Excel.Range MyRange;
			MyRange = InWorkSheet.get_Range(
				InWorkSheet.Cells[1,1],InWorkSheet.Cells[NrOfRows,NrOfCols]); 
			MyRange.set_Value(Missing, MyArray);

			// delete rows where all sources are zero
			for (int IdxRow=NrOfRows; IdxRow>=2; IdxRow--)
			{
				// Excel rows are 1-based and the array is 0-based, hence IdxRow-1. Deleting from
				// the bottom up keeps the numbers of the rows still to be checked unchanged. A row
				// goes only if every series rounded to 0 there or had no point there.
				if (SrcValueIsZero[IdxRow-1] == 0) 
					((Microsoft.Office.Interop.Excel.Range)MyRange.Cells[IdxRow,2]).EntireRow.Delete(
					Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
			}

			// set formats
			MyRange.Borders.Color = ColorTranslator.ToOle(Color.Lavender);
			MyRange.Interior.Color = ColorTranslator.ToOle(Color.Azure);
			MyRange.Font.Color = ColorTranslator.ToOle(Color.Lavender);
			MyRange.Font.Size = 10;
			MyRange.Font.Name = "Arial";
			MyRange.VerticalAlignment = GetExcelVAlignment(StringAlignment.Center);
			MyRange.HorizontalAlignment = GetExcelHAlignment(StringAlignment.Center);

			// add chart object
			Microsoft.Office.Interop.Excel.ChartObjects MyChartObjs;
			Microsoft.Office.Interop.Excel.ChartObject MyChartObj;
			Microsoft.Office.Interop.Excel.Chart MyChart;
			MyChartObjs = (Microsoft.Office.Interop.Excel.ChartObjects) 
				InWorkSheet.ChartObjects(System.Type.Missing) ;
			// The chart is placed at (5,5) and is 300 pt high. Its width is 20 pt per argument
			// unit, capped at 800.
			MyChartObj = MyChartObjs.Add(5, 5, 
				(int)System.Math.Min(800, 20*(MaxArg-MinArg)), 300);
			MyChart = MyChartObj.Chart;

			// chart type..
			MyChart.ChartType = Microsoft.Office.Interop.Excel.XlChartType.xlXYScatterLines;

			// fill chart
			MyChart.SetSourceData(MyRange, 
				Microsoft.Office.Interop.Excel.XlRowCol.xlColumns);
			for (int IdxSeries=0; IdxSeries<Series.Count; IdxSeries++)
			{
				// define blank chart and access series
				DataSeries MySeries = (DataSeries)Series[IdxSeries];
				// Chart series are 1-based and assumed to follow the order of Series.
				Microsoft.Office.Interop.Excel.Series ChartSeries = 
					(Microsoft.Office.Interop.Excel.Series)
					MyChart.SeriesCollection(IdxSeries+1);

				// set properties
				ChartSeries.Border.Color = 
					ColorTranslator.ToOle(MySeries.LineColor);
				ChartSeries.Border.Weight = 
					Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
				if (MySeries.DrawLines) 
					ChartSeries.Border.LineStyle = 
					Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
				else
					ChartSeries.Border.LineStyle = 
						Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
				ChartSeries.MarkerBackgroundColor =
					ColorTranslator.ToOle(MySeries.LineColor);
				ChartSeries.MarkerForegroundColor = 
					ColorTranslator.ToOle(MySeries.LineColor);
				ChartSeries.MarkerSize = 2;
				ChartSeries.MarkerStyle = 
					Microsoft.Office.Interop.Excel.XlMarkerStyle.xlMarkerStyleCircle;
				// Without DrawPoints the circle markers are replaced by dots.
				if (MySeries.DrawPoints == false) 
					ChartSeries.MarkerStyle = 
						Microsoft.Office.Interop.Excel.XlMarkerStyle.xlMarkerStyleDot;
			}

			// access axis..
			Microsoft.Office.Interop.Excel.Axis MyChartAxis;
			MyChartAxis = (Microsoft.Office.Interop.Excel.Axis)
				MyChart.Axes(
				Microsoft.Office.Interop.Excel.XlAxisType.xlValue, 
				Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
			// The value axis is widened to whole tens plus a 10 margin on each side. For example,
			// MinVal 23 and MaxVal 87 give 10..100.
			MyChartAxis.MinimumScale = Math.Floor(MinVal/10)*10-10;
			MyChartAxis.MaximumScale = Math.Ceiling(MaxVal/10)*10+10;
			// The value axis is drawn upside down.
			MyChartAxis.ReversePlotOrder = true;
		}

		private Microsoft.Office.Interop.Excel.XlHAlign GetExcelHAlignment
			(StringAlignment InAlignment)
		{
			Microsoft.Office.Interop.Excel.XlHAlign MyExcelAlignment =
				Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
			switch (InAlignment)
			{
				// Near maps to left and Far to right; anything else stays centered. The Table
				// methods below do the reverse mapping.
				case StringAlignment.Near:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
					break;
				case StringAlignment.Center:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
					break;
				case StringAlignment.Far:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
					break;
			}
			return MyExcelAlignment;
		}
		private Microsoft.Office.Interop.Excel.XlVAlign GetExcelVAlignment
			(StringAlignment InAlignment)
		{
			Microsoft.Office.Interop.Excel.XlVAlign MyExcelAlignment =
				Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
			switch (InAlignment)
			{
				case StringAlignment.Near:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;
					break;
				case StringAlignment.Center:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
					break;
				case StringAlignment.Far:
					MyExcelAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
					break;
			}
			return MyExcelAlignment;
		}
		private StringAlignment GetTableHAlignment(Microsoft.Office.Interop.Excel.XlHAlign InAlignment)
		{
			StringAlignment MyGDIAlignment = StringAlignment.Center;
			switch (InAlignment)
			{
				case Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft:
					MyGDIAlignment = StringAlignment.Near;
					break;
				case Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter:
					MyGDIAlignment = StringAlignment.Center;
					break;
				case Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight:
					MyGDIAlignment = StringAlignment.Far;
					break;
			}
			return MyGDIAlignment;
		}
		private StringAlignment GetTableVAlignment(Microsoft.Office.Interop.Excel.XlVAlign InAlignment)
		{
			StringAlignment MyGDIAlignment = StringAlignment.Center;
			switch (InAlignment)
			{
				case Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop:
					MyGDIAlignment = StringAlignment.Near;
					break;
				case Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter:
					MyGDIAlignment = StringAlignment.Center;
					break;
				case Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom:
					MyGDIAlignment = StringAlignment.Far;
					break;
			}
			return MyGDIAlignment;
		}

		#endregion
	}
	#endregion
}
