namespace IxdeNix
{
    /// <summary>
    /// To keep in mind - alread superfluous. Designed to generate several Excel file (adv. presets) to generate a final Excel file.
    /// </summary>
    /// <seealso cref="DALVITIX_PLOT_Lib"/>
    /// <seealso cref="DALVITIX_SCAN_Lib"/>
    public enum xlout
    {
        /// <summary>
        /// Save is 0 and Print is 1; Count serves only as a bound.
        /// </summary>
        Save,
        Print,
        Count
    }
}
