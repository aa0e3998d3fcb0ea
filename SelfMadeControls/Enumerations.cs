namespace SelfMadeControls
{
  /// <summary>
  /// Helps to assign different coordinate systems.
  /// </summary>
  public enum CellSizeUnit : byte
  {
    /// <summary>
    /// Scaling unit as in Excel.
    /// </summary>
    MM,
    /// <summary>
    /// DTP scaling unit like in Excel.
    /// </summary>
    Point,
    /// <summary>
    /// Pixel unit like in dgvSmart.
    /// </summary>
    Pixel
  }

  /// <summary>
  /// Use Excel interop function. In order to print or to safe, specific function were called.
  /// </summary>
  public enum xlout : byte
  {
    /// <summary>
    /// Save the excellsheet.
    /// </summary>
    Save,
    /// <summary>
    /// Excel sheet is eitear printer or printed.
    /// </summary>
    Print
  }

  /// <summary>
  /// listing the item within a compound cell or just O=img,1=txt.
  /// </summary>
  public enum CellBmpType : byte
  {
    /// <summary>
    /// Corresponding cell conmtains an interopbitmap.
    /// </summary>
    Img,
    /// <summary>
    /// Corrsponinding cell contains a string.
    /// </summary>
    Txt
  }
}
