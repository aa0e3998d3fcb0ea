namespace IxdeNix
{
    /// <summary>
    /// Enumeration of pavement layer names, i.e. 
    /// binary combinations (& bitwise AND) of single layers (<see cref="SingleLayerName"/>).
    /// </summary>
    /// <seealso cref="LayerName4Layer"/>
    /// <seealso cref="SingleLayerName"/>
    public enum LayerName
    {
        /// <summary>
        /// These values are consecutive (0 to 7), not bit flags. Combinations like DeckBinder are
        /// separate members, not ORed from SingleLayerName.
        /// </summary>
        Nothing,
        Deck,
        DeckBinder,
        Binder,
        BinderTrag,
        Trag,
        DeckTrag,
        DeckBinderTrag,
        Count, // just for (ir)regularities
    }
}
