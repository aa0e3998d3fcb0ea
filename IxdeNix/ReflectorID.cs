namespace IxdeNix
{
  /* Changed for T3, adding subsequent entries */
    /// <summary>
    /// Defined reflector IDs for T2 equipments.
    /// </summary>
	public enum ReflectorIDT2
	{
		/// <summary>
		/// The order sets each reflector's numeric ID (ALRO07 = 0). Stored or transmitted IDs
		/// depend on it, so new entries go before Count only.
		/// </summary>
		ALRO07, 
		ALRO12, 
		ALRO30, 
		STRO07, 
		STRO12,
		STRO30,
		ALRE30x100,
		ALRE30x70,
		ALRE30x60,
		ALRE30x50,
		ALQU33,
		ALQU165,
		STQU14US,
        STRO30IOWA,
        Count
	}
    /// <summary>
    /// Defined reflector IDs for T3 equipments.
    /// </summary>
	public enum ReflectorIDT3
	{
        /// <summary>
        /// AUTO takes value 0 here, so every T3 ID is shifted relative to T2. For example, ALRO07
        /// is 0 in T2 but 1 in T3, which makes a direct cast between the two enums wrong.
        /// </summary>
        AUTO,
		ALRO07, 
		ALRO12, 
		ALRO30, 
		ALRE30x50,
		ALRE30x60,
		ALRE30x70,
		ALRE30x100,
        ALQU165,
        ALQU33,
        STRO07, 
		STRO12,
		STRO30,
		STQU14US,
        STRO12US,
        STRO30US,
        Count
	}


}
