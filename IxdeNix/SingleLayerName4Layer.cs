namespace IxdeNix
{
    /// <summary>
    /// Enumeration of pavement layer names for systems with additional subgrade, i.e. 
    /// single layer of a layer structure (not as overlays, <see cref="LayerName4Layer">).
    /// </summary>
    /// <seealso cref="LayerName"/>
    /// <seealso cref="LayerName4Layer"/>
	public enum SingleLayerName4Layer
	{
        /// <summary>
        /// Trag1 and Trag2 replace the single Trag of SingleLayerName. Values 0..4 are not
        /// interchangeable with that enum.
        /// </summary>
        Nothing,
        Deck,
        Binder,
        Trag1,
        Trag2,
        Count, // just for (ir)regularities
	}
}
