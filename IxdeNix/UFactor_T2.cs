namespace IxdeNix
{
    /// <summary>
    /// Velocity factors for T2
    /// 
    /// </summary>
    public struct UFactor_T2
    {
        /// <summary>
        /// These are the T2 pair. The T3 values are in UFactor.
        /// </summary>
        public const double First = 11;
        public const double Second = 121;
    }
}
