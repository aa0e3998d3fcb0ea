using System;

namespace IxdeNix
{
    /// <summary>
    /// Constant IDs for the transferdata thickness table. Valid for T2 and T3.
    /// </summary>
    /// <seealso cref="CalibTableConst"/>
	public enum TransferTableConst
	{
        /// <summary>
        /// Count is 10; the members are column indices, and their order matters to whoever lays out
        /// the table.
        /// </summary>
        DataSetID,
        DateTime,
        ClockTime,
        Location,
        Depth,
        Reflector,
        Layer,
        Position,
        GPS,
        Error,
        Count, // just for (ir)regularities
	}

}
