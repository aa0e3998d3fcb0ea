namespace IxdeNix
{
    /// <summary>
    /// Constant IDs for the calibration thickness table. Valid for T2 and T3.
    /// </summary>
    /// <seealso cref="TransferTableConst"/>
	public enum CalibTableConst
	{
        Setpoint,
        ActualValue,
        FirstMeas,
        SecondMeas,
        ThirdMeas,
        LastMeas,
        MeanDeviation,
        /// <summary>
        /// Count is 7 and can size per-column arrays, so new columns belong before it.
        /// </summary>
        Count, // just for (ir)regularities
	}
}
