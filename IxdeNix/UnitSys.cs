namespace IxdeNix
{
    /// <summary>
    /// Enumeration of unit systems. Notice that they depend still on metric or imperial unit system. 
    /// </summary>
    public enum UnitSys
    {
        /// <summary>
        /// Count is 4 and can size unit-dependent tables, so new entries belong before it.
        /// </summary>
        InternationalMM,
        InternationalCM,
        ImperialFeet,
        ImperialMile,
        Count
    }
}
