/*
 * Holds one X and Y float value pair for a data series.
 */
namespace SelfMadeControls
{
	public class DataPoint
	{
		public float XVal,YVal;
		
		public DataPoint(float InXVal,float InYVal)
		{
			XVal=InXVal;
			YVal=InYVal;
		}
	}
}
