namespace IxdeNix
{
    /// <summary>
    /// Measurement locations as their technical codes. 
    /// </summary>
    /// <example>
    /// <code>
    /// 
    /// public Loc DecodeLocation(byte code)
    /// {
    ///   Loc dummyLoc;
    ///
    ///   switch (code)
    ///   {
    ///     case (byte)Loc.FlatLeft:
    ///       dummyLoc = Loc.FlatLeft;
    ///       break;
    ///     case (byte)Loc.FlatMid:
    ///       dummyLoc = Loc.FlatMid;
    ///       break;
    ///     case (byte)Loc.FlatRight:
    ///       dummyLoc = Loc.FlatRight;
    ///       break;
    ///     case (byte)Loc.Deep:
    ///       dummyLoc = Loc.Deep;
    ///       break;
    ///     default:
    ///       dummyLoc = Loc.Nothing;
    ///       break;
    ///   }
    ///   return dummyLoc;
    /// }
    //</code>
    /// </example>
	public enum Loc
	{
        /** Measured data from Flat Left position, value = 0 */
        FlatLeft,
        /** Measured data from Flat Mid position, value = 1 */
        FlatMid,
        /** Measured data from Flat Right position, value = 2 */
        FlatRight,
        /** Measured data from End-to-End position, value = 3 */
        Deep,

        /** Just for regularities, nothing to initialize at all, value = 4 */
        Count
	}
}
