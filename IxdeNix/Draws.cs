namespace IxdeNix
{
    /// <summary>
    /// Enumeration of different drawing styles.
    /// </summary>
    /// <seealso cref="DALVITIX_PLOT_Lib"/>
    /// <seealso cref="DALVITIX_SCAN_Lib"/>
    public enum Draws
    {
        DrawRect,
        DrawEllipse,
        FillRect,
        FillEllipse,
        Cross,
        /// <summary>
        /// Count is not a drawable kind. The switch statements in the series classes draw nothing
        /// for it.
        /// </summary>
        Count
    }
}
