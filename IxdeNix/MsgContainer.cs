namespace IxdeNix
{
    /// <summary>
    /// Enumeration of the modus, how error/warning/run-time messages are visualised to the user.
    /// </summary>
	public enum MsgContainer: byte
	{
        /// <summary>
        /// <list type="definition">
        /// <description>Use the windows system messagebox.</description>
        /// </list>
        /// </summary>
      simpleDlg,
        /// <summary>
        /// <list type="definition">
        /// <description>Use the custom dialog (ProAsphaltDialog). See DALVITIX_FUNCTION for implementation.</description>
        /// </list>
        /// </summary>
      smartDlg,
        /// <summary>
        /// <list type="definition">
        /// <description>Not supported anymore. Validness is unknown.</description>
        /// </list>
        /// </summary>
      statBar,
        /// <summary>
        /// <list type="definition">
        /// <description>Use custom screen labels for error messages.</description>
        /// </list>
        /// </summary>
      nothing, // z.B. MessageBox Fenster existiert bereits
	}
}
