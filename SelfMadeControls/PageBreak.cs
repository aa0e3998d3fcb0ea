/*
 * Holds one page break of a table: the cell index where it falls, its ruler position in table
 * coordinates before and after shifting, the range it may be shifted in, and whether it was set by
 * hand. The conversions go from table to window position by adding the header offset and
 * subtracting the scroll offset, and back.
 */
#region Usings


#endregion Usings

namespace SelfMadeControls
{
	public class PageBreak
	{
		public const int ParNotSet = -10000;
		public const int MinDistance = 40;
		public int IdxCell;
		public int UnshiftedRulerPos;
		public int ShiftedRulerPos;
		public int ShiftRangeStart;
		public int ShiftRangeEnd;
		public bool ManualBreak;

		public PageBreak(int InIdxCell, int InTablePos, int InRangeStart, int InRangeEnd)
		{
			IdxCell = InIdxCell;
			UnshiftedRulerPos = InTablePos;
		  ShiftedRulerPos = InTablePos;
      ShiftRangeStart = InRangeStart;
      ShiftRangeEnd = InRangeEnd;
		}

    /// <summary>
    /// A manual break has no ruler position yet: both positions start at -1 and the shift range is
    /// 0 to 0.
    /// </summary>
    public PageBreak(int InIdxCell, bool IsManualBreak)
    {
      IdxCell = InIdxCell;
      ManualBreak = IsManualBreak;
      UnshiftedRulerPos = -1;
      ShiftedRulerPos = -1;
      ShiftRangeStart = 0;
      ShiftRangeEnd = 0;
    }

    /// <summary>
    /// Table to window: the header is added and the scroll offset subtracted, as in the shifted
    /// conversion below.
    /// </summary>
    public int GetWinPosFromTablePos(int ScrollOffs, int HeaderOffs)
    {
      int WinPos = this.UnshiftedRulerPos + HeaderOffs - ScrollOffs;
      return WinPos;
    }

    public int GetWinPosFromShiftPos(int ScrollOffs, int HeaderOffs)
    {
      int WinPos = this.ShiftedRulerPos + HeaderOffs - ScrollOffs;
      return WinPos;
    }

    /// <summary>
    /// Inverse of GetWinPosFromTablePos; e.g. window 220, scroll 100, header 20 gives 300. Only the
    /// unshifted position is updated.
    /// </summary>
    public void SetTablePosFromWinPos(int WinPos, int ScrollOffs, int HeaderOffs)
    {
      this.UnshiftedRulerPos = WinPos + ScrollOffs - HeaderOffs;
    }
  }
}
