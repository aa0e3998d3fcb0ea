namespace IxdeNix
{
    /// <summary>
    /// Velocity factors for T3
    /// 
    /// </summary>
    public struct UFactor
    {
        /// <summary>
        /// T3 uses 7.8 and 60.8, while T2 uses 11 and 121. Apply the pair that matches the device
        /// type.
        /// </summary>
        public const double First = 7.8;
        public const double Second = 60.8;
    }
}
