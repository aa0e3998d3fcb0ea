namespace IxdeNix
{
    /// <summary>
    /// Enumeration of pavement layer names for systems with additional subgrade, i.e. 
    /// binary combinations (& bitwise AND) of single layers (<see cref="SingleLayerName4Layer"/> = SL4L).
    /// </summary>
    /// <seealso cref="LayerName"/>
    /// <seealso cref="SingleLayerName4Layer"/>
    public enum LayerName4Layer
    {
        /// <summary>
        /// Values run 0 to 12 in sequence. Combined layers are their own members, and reordering
        /// them changes stored numbers.
        /// </summary>
        Nothing,
        Deck,
        DeckBinder,
        Binder,
        BinderTrag1,
        Trag1,
        DeckTrag1,
        DeckBinderTrag1,
        BinderTrag1Trag2,
        Trag1Trag2,
        Trag2,
        DeckTrag1Trag2,
        DeckBinderTrag1Trag2,
        Count, // just for (ir)regularities
    }
}
