namespace SelfMadeControls
{
	/// <summary>
	/// Units and directions of an offset passed to Diagram.SetOffset.
	/// </summary>
	public class DiagramControl
	{
		// percent of the scroll range, absolute source units, absolute screen pixels
		public enum OffsUnit { Percent, AbsSrc, AbsDst }
		public enum OffsDir { Horiz, Vert }
	}
}
