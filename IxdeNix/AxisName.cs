namespace IxdeNix
{
    /// <summary>
    /// Enumeration of axis names, or axis locations on the road 
    /// (link, center, right).
    /// </summary>
    /// <seealso cref="SingleLayerName"/>
	public enum AxisName
	{
        Nothing,
        Links,
        Mitte,
        Rechts,
        /// <summary>
        /// Count equals the number of real entries (4) and can size arrays indexed by this enum.
        /// </summary>
        Count, // just for (ir)regularities
	}
}
