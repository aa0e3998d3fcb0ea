namespace IxdeNix
{
    /// <summary>
    /// Pavement layer names.
    /// </summary>
    /// <seealso cref="LayerName"/>
	public enum SingleLayerName
	{
        /// <summary>
        /// Nothing is 0, so a zero-initialized field means no layer.
        /// </summary>
        Nothing,
        Deck,
        Binder,
        Trag,
        Count, // just for (ir)regularities
	}
}
