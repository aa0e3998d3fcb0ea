namespace IxdeNix
{
    /// <summary>
    /// Constant IDs for the Formsheet. Valid for T2 and T3.
    /// </summary>
    /// <seealso cref="TransferTableConst"/>
	public enum TransferFormsheetConst
	{
        /// <summary>
        /// Count is 9, and the members serve as column indices. Inserting a member in the middle
        /// shifts every later column.
        /// </summary>
        StationID,
        Location,
        Position, // location as track
        FirstDepth,
        SecondMeas,
        SecondDepth,
        ThirdMeas,
        ThirdDepth,
        Comment,
        Count, // just for (ir)regularities
	}
}
