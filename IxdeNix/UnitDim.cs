namespace IxdeNix
{
    /// <summary>
    /// Enumeration of unit dimensions.
    /// </summary>
    public enum UnitDim: byte
    {
        /// <summary>
        /// Members take byte values 0..4, and Count is 5.
        /// </summary>
        Inch,
        Inch2,
        Foot,
        Yard,
        Mile,
        Count
    }
}
