namespace IxdeNix
{
    /// <summary>
    /// Enumeration of numerical notations. Print to files are adjusted after
    /// this static setting.
    /// </summary>
	public enum ConstrNotation
	{
        /// <summary>
        /// User's point notation.
        /// </summary>
        Plus,
        /// <summary>
        /// User's decimal comma notation.
        /// </summary>
        Comma,
        /// <summary>
        /// Count is 2 and stays last so that values can be checked against it.
        /// </summary>
        Count, // just for (ir)regularities
	}

}
