namespace IxdeNix
{
    /// <summary>
    /// System modal values
    /// </summary>
	public struct ModalVals
	{
        /// <summary>
        /// MB_SYSTEMMODAL (0x1000) and MB_TOPMOST (0x40000) are Win32 MessageBox style flags and
        /// can be ORed together.
        /// </summary>
        public const uint MB_SYSTEMMODAL = 4096;
        public const uint MB_TOPMOST = 0x40000;
    }
}
