namespace IxdeNix
{
    /// <summary>
    /// Structure to handwrite about an error's occurring. How it is handled and shown to the user.
    /// </summary>
    /// <seealso cref="MsgContainer"/>
	public struct ErrorHandlingPar
	{
        /// <summary>
        /// <list type="definition">
        /// <description>Specifiy the error's visualization to the user. E.g. alert window, statusbar item ...</description>
        /// </list>
        /// </summary>
        public MsgContainer myMsgContainer;
        /// <summary>
        /// <list type="definition">
        /// <description>Give the resource name of the resource file the error string is stored in.</description>
        /// </list>
        /// <list type="bullet">
        /// <item>
        /// <description>e.g. txtResourceID="TextingPRGRessource", to access resource file "TextintPRGResource.resx".</description>
        /// </item>
        /// </list>
        /// </summary>
        public string txtResourceID;
	}
}
