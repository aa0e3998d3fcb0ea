namespace IxdeNix
{
    /// <summary>
    /// Enumeration of on/off switches. See also <see cref="Enabled"/>.
    /// </summary>
    /// <seealso cref="Enabled"/>
	public enum State
	{
        /// <summary>
        /// Off.
        /// </summary>
        Off,
        /// <summary>
        /// On.
        /// </summary>
        On,
        /// <summary>
        /// Off is 0 and On is 1, which matches the numbering of Enabled.
        /// </summary>
        Count
	}
}
