namespace SelfMadeControls
{
	/// <summary>
	/// Spreadsheet export mode, stored as a byte.
	/// </summary>
	public enum xlout : byte
	
	{
		Save=0,
		Print=1,		
	}
	
}
