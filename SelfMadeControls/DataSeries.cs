/*
 * Holds a named, colored list of X/Y points with flags for drawing lines and point markers, and
 * widens caller-supplied ranges to cover the points' Y or X values.
 */
using System;
using System.Collections;
using System.Drawing;

namespace SelfMadeControls
{
	public class DataSeries
	{
		public ArrayList Points;
		public String SeriesName;
		public Color LineColor;
		public bool DrawLines,DrawPoints;
		
		public DataSeries(String InName,Color InLineColor,bool InDrawLines,bool InDrawPoints)
		{
			Points=new ArrayList();
			LineColor=InLineColor;
			DrawLines=InDrawLines;
			DrawPoints=InDrawPoints;
			this.SeriesName=InName;
			this.Reset();
		}
		public void Reset()
		{
			Points.Clear();
		}

		public void AddPoint(float InXVal,float InYVal)
		{
			DataPoint tempDataPoint=new DataPoint(InXVal,InYVal);
			this.Points.Add(tempDataPoint);
		
		}
		/// <summary>
		/// Only widens the range passed in and never resets it, so starting values matter: from 0
		/// and 0, Y values 3 and -2 give -2 and 3, and an empty list changes nothing.
		/// </summary>
		public void GetMinMaxVal(ref float MinVal,ref float MaxVal)
		{
			int PointCount=Points.Count;
			if(PointCount>0)
			{
				for(int i= 0 ; i < PointCount; i++)
				{
					DataPoint nDataPoint=(DataPoint)Points[i];
					if(MinVal>nDataPoint.YVal)MinVal=nDataPoint.YVal;
					if(MaxVal<nDataPoint.YVal)MaxVal=nDataPoint.YVal;
				}
			}
		}
		/// <summary>
		/// Widens the range the same way, over X values instead of Y.
		/// </summary>
		public void GetMinMaxArg(ref float MinArg,ref float MaxArg)
		{
			int PointCount=this.Points.Count;
			if(PointCount>0)
			{
				for(int i= 0 ; i < PointCount; i++)
				{
					DataPoint nDataPoint=(DataPoint)Points[i];
					if(MinArg>nDataPoint.XVal)MinArg=nDataPoint.XVal;
					if(MaxArg<nDataPoint.XVal)MaxArg=nDataPoint.XVal;
				}
			}
		}
	
	}
}
