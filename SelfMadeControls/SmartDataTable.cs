using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;
using GeneralHelpers;

namespace SelfMadeControls
{
	// http://support.microsoft.com/kb/301982
	
	public class SmartDataTable : DataGridView
	{
		// -------------------------- WINAPI functions -----------------------------------------

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool BringWindowToTop(IntPtr hWnd);

		// -------------------------- IVars ----------------------------------------------------
		public GeneralHelpers.DrawingHelpers.ThreeDStyle CellBorderThreeDStyle = GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeD;
		/// <summary>
		/// Kept in step with the static dgvSmartCell.CellGridColor by SetCellGridColor; because the
		/// cell-side value is static, every table in the process shares one grid colour.
		/// </summary>
		public Color CellGridColor = Color.Black;
		/// <summary>
		/// When true, OnScroll copies OldValue into NewValue and skips the base handler and the
		/// ruler refresh.
		/// </summary>
		public bool DoPreventScrolling;
		/// <summary>
		/// PageBreak objects ordered by row index, each IdxCell being the last row of a page; after
		/// UpdateHPageBreaksNew the final entry sits on the table's last row and marks the end of
		/// the table.
		/// </summary>
		public ArrayList HPageBreaks;
		/// <summary>
		/// PageBreak objects ordered by column, each IdxCell being the last column of a page;
		/// UpdateVPageBreaks only appends, so UpdateVPageBreaksAfterCol trims the tail before
		/// rebuilding it.
		/// </summary>
		public ArrayList VPageBreaks;
		/// <summary>
		/// Supplies the effective printable height in pixels for horizontal breaks and the
		/// orientation, paper format and margins for the Excel page setup.
		/// </summary>
		public PagePorperties MyPageProperties;

		// -------------------------- Init -----------------------------------------------------
		public SmartDataTable(Control InParent, Rectangle InRect)
		{
			// Every handler wired here casts Parent to SmartTableControl, so InParent must be of
			// that type or the first event throws InvalidCastException.
			SelectionChanged += new EventHandler(this.SmartTable_OnSelectionChanged);
			CellDoubleClick += new DataGridViewCellEventHandler(SmartDataTable_CellDoubleClick);
			CellMouseClick += new DataGridViewCellMouseEventHandler(SmartDataTable_CellMouseClick);
			CellMouseEnter += new DataGridViewCellEventHandler(SmartDataTable_CellMouseEnter);
			CellMouseLeave += new DataGridViewCellEventHandler(SmartDataTable_CellMouseLeave);
			DoPreventScrolling = false;
			this.Parent = InParent;
			// ApplyStandardSettings runs later and sets ScrollBars to None, so None is the value
			// that holds after construction.
			this.ScrollBars = ScrollBars.Vertical;
			// The lists and MyPageProperties must exist before ApplyStandardSettings: its
			// InitCellDimensions adds columns and rows, which call UpdateVPageBreaksAfterCol and,
			// through OnRowsAdded, UpdateHPageBreaksNew, both reading these fields.
			HPageBreaks = new ArrayList();
			VPageBreaks = new ArrayList();
			MyPageProperties = new PagePorperties();
			ResizeTableRect(InRect);
			ApplyStandardSettings();
		}

		// -------------------------- ApplyStandardSettings -----------------------------------------------------
		private void ApplyStandardSettings()
		{
			this.BorderStyle = BorderStyle.Fixed3D;
			this.ScrollBars = ScrollBars.None;
			this.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
			this.MultiSelect = false;
			// At this point the grid has no columns, so these two calls only set the control's
			// colours; AddTextColumn copies them into every column it creates afterwards.
			this.SetForeColor(Color.Black);
			this.SetBackColor(Color.LightGray);
			// AddTextColumn and AddRow copy this value into each cell's SelBkgColor; it equals the
			// background colour set just above.
			this.DefaultCellStyle.SelectionBackColor = Color.LightGray;
			this.ColumnHeadersDefaultCellStyle.BackColor = Color.DimGray;
			this.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.DimGray;
			this.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
			this.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White;
			this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
			this.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
			this.RowHeadersDefaultCellStyle.BackColor = Color.DimGray;
			this.RowHeadersDefaultCellStyle.SelectionBackColor = Color.DimGray;
			this.RowHeadersDefaultCellStyle.ForeColor = Color.White;
			this.RowHeadersDefaultCellStyle.SelectionForeColor = Color.White;
			this.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.RowHeadersWidth = 30;
			// With the placeholder new row switched off, Rows.Add appends at the end, which AddRow
			// relies on when it styles the row at RowCount - 1.
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.ColumnHeadersVisible = true;
			this.RowHeadersVisible = true;

			// Builds the initial 2 by 2 grid of 60-pixel columns; it must come after
			// AllowUserToAddRows is false for the reason noted above.
			InitCellDimensions(2, 2);
		}

		// -------------------------- DoubleBuffered -----------------------------------------------
		public void SetDoubleBuffered(bool buff)
		{
			// DoubleBuffered is protected on Control, so these two methods expose it to callers
			// outside the class.
			this.DoubleBuffered = buff;
		}

		public bool GetDoubleBuffered()
		{
			return this.DoubleBuffered;
		}

		// -------------------------- Resize -----------------------------------------------
		public void ResizeTableRect(Rectangle ControlRect)
		{
			// Each bound is set on its own, so the control may process up to four separate
			// location or size changes.
			this.Left = ControlRect.Left;
			this.Top = ControlRect.Top;
			this.Width = ControlRect.Width;
			this.Height = ControlRect.Height;
		}

		/// <summary>
		/// Assumes 96 pixels per inch and 25.4 mm per inch, rounding once at the end: 10 mm gives
		/// 10 / 25.4 * 96 = 37.80, returned as 38.
		/// </summary>
		public int MMToPixel(float InMM)
		{
			int RetVal = 0;
			RetVal = (int)Math.Round((InMM / 25.4F) * 96F);
			return RetVal;
		}

		/// <summary>
		/// Converts to pixels at 96 dpi and then divides by 1.3333 pixels per point, rounding only
		/// at the end: 10 mm gives 37.80 / 1.3333 = 28.35, returned as 28.
		/// </summary>
		public int MMToPoint(float InMM)
		{
			int RetVal = 0;
			RetVal = (int)Math.Round((InMM / 25.4) * 96 / 1.3333);
			return RetVal;
		}

		/// <summary>
		/// Divides by 1.3333 pixels per point and rounds to a whole point: 100 px gives 75.0019,
		/// returned as 75. Callers that sum many values convert the running total instead, to avoid
		/// compounding this rounding.
		/// </summary>
		public int PixelToPoint(float InPixels)
		{
			int RetVal = 0;
			RetVal = (int)Math.Round(InPixels / 1.3333);
			return RetVal;
		}

		/// <summary>
		/// Multiplies by 1.3333 and rounds: 75 points gives 99.9975, returned as 100.
		/// </summary>
		public int PointToPixel(float InPoints)
		{
			int RetVal = 0;
			RetVal = (int)Math.Round(InPoints * 1.3333);
			return RetVal;
		}

		/// <summary>
		/// A unit outside the three handled cases leaves the result at 0.
		/// </summary>
		public int ConvertCellSizeToPoint(float InLength, CellSizeUnit InUnit)
		{
			int RetVal = 0;
			switch(InUnit)
			{
				case CellSizeUnit.MM:
					RetVal = MMToPoint(InLength);
					break;
				case CellSizeUnit.Pixel:
					RetVal = PixelToPoint(InLength);
					break;
				case CellSizeUnit.Point:
					RetVal = (int)Math.Round(InLength);
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// Same dispatch as ConvertCellSizeToPoint but towards pixels; a unit outside the three
		/// handled cases returns 0.
		/// </summary>
		public int ConvertCellSizeToPixel(float InLength, CellSizeUnit InUnit)
		{
			int RetVal = 0;
			switch(InUnit)
			{
				case CellSizeUnit.MM:
					RetVal = MMToPixel(InLength);
					break;
				case CellSizeUnit.Point:
					RetVal = PointToPixel(InLength);
					break;
				case CellSizeUnit.Pixel:
					RetVal = (int)Math.Round(InLength);
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// With IsHeaderCol true, the row-header column width is set and IdxCol is ignored; an
		/// out-of-range data column index is ignored silently. A data column change raises
		/// OnColumnWidthChanged, which rebuilds the vertical breaks from that column.
		/// </summary>
		public void SetColumnWidth(int IdxCol, float InWidth, CellSizeUnit InUnit, bool IsHeaderCol)
		{
			int width_sel_col = ConvertCellSizeToPixel(InWidth, InUnit);
			if(IsHeaderCol == true)
			{
				this.RowHeadersWidth = width_sel_col;
				return;
			}
			if((IdxCol >= 0) && (IdxCol < this.Columns.Count))
			{
				Columns[IdxCol].Width = width_sel_col;
			}
		}

		/// <summary>
		/// The size is converted only for a valid row; an out-of-range index does nothing. The new
		/// height raises OnRowHeightChanged, which recomputes all horizontal breaks.
		/// </summary>
		public void SetRowHeight(int IdxRow, float InHeight, CellSizeUnit InUnit)
		{
			if((IdxRow >= 0) && (IdxRow < this.Rows.Count))
			{
				int height_sel_row = ConvertCellSizeToPixel(InHeight, InUnit);
				Rows[IdxRow].Height = height_sel_row;
			}
		}

		/// <summary>
		/// Returns -1 as a marker for an index outside the columns.
		/// </summary>
		public int GetColumnWidth_Pixel(int IdxCol)
		{
			int RetVal = -1;
			if((IdxCol >= 0) && (IdxCol < this.Columns.Count))
			{
				RetVal = Columns[IdxCol].Width;
			}
			return RetVal;
		}

		/// <summary>
		/// Sums widths over the inclusive range, clamped to existing columns, and returns 0 when
		/// the clamped end lies before the start. With widths 60, 60 and 80, range (1, 5) sums
		/// columns 1 and 2 to 140. Each width is also written to the console.
		/// </summary>
		public int GetRangeWidth(int IdxFirstCol, int IdxLastCol)
		{
			int Width = 0;
			for(int iCol = Math.Max(0, IdxFirstCol); iCol <= Math.Min (IdxLastCol, this.ColCount - 1); iCol++)
			{
				Width = Width + Columns[iCol].Width;
				Console.WriteLine("this.Columns[iCol].Width: " + this.Columns[iCol].Width);
			}
			return Width;
		}

		/// <summary>
		/// Inclusive, clamped sum of row heights, like GetRangeWidth; rows 0 to -1 give 0, which
		/// callers use for the edge above the first row.
		/// </summary>
		public int GetRangeHeight(int IdxFirstRow, int IdxLastRow)
		{
			int Height = 0;
			for(int iRow = Math.Max(0, IdxFirstRow); iRow <= Math.Min (IdxLastRow, this.RowCount - 1); iRow++)
			{
				Height = Height + Rows[iRow].Height;
			}
			return Height;
		}
		
		/// <summary>
		/// Built from the on-screen rectangles of the two corner cells, so the result is in client
		/// coordinates and shifts with scrolling; a corner cell that is not displayed contributes
		/// GetCellDisplayRectangle's empty rectangle.
		/// </summary>
		public Rectangle GetRangeRectangle(int IdxFirstCol, int IdxFirstRow, int IdxLastCol, int IdxLastRow)
		{
			Rectangle RectTL = base.GetCellDisplayRectangle(IdxFirstCol, IdxFirstRow, true);
			Rectangle RectBR = base.GetCellDisplayRectangle(IdxLastCol, IdxLastRow, true);
			Rectangle Rect = new Rectangle(RectTL.Left, RectTL.Top, RectBR.Right - RectTL.Left, RectBR.Bottom - RectTL.Top);
			return Rect;
		}

		/// <summary>
		/// Clearing the columns also removes all rows, then the grid is rebuilt column by column
		/// and row by row so every cell gets its colours and alignment; each added row recomputes
		/// the horizontal breaks. The break lists are not emptied here.
		/// </summary>
		public void InitCellDimensions(int RowCount, int ColCount)
		{
			this.Columns.Clear();
			for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
			{
				AddTextColumn(60, IdxCol.ToString());
			}
			for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
			{
				AddRow();
			}
		}

		/// <summary>
		/// The column is read-only and cannot be resized by the user; its default style takes the
		/// table's current background colour, foreground colour and top-centre alignment.
		/// </summary>
		public void AddTextColumn(int ColWidth, String InName)
		{
			dgvSmartColumn MyCol = new dgvSmartColumn();
			MyCol.Width = ColWidth;
			MyCol.ReadOnly = true;
			MyCol.Resizable = DataGridViewTriState.False;
			MyCol.Name = InName;
			MyCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

			MyCol.DefaultCellStyle.BackColor = this.BackgroundColor;
			MyCol.DefaultCellStyle.ForeColor = this.ForeColor;

			// Columns.Add appends, so the new column is at ColCount - 1; the name passed in is
			// stored as the column Name while the visible header text is set empty.
			Columns.Add(MyCol);
			int IdxCol = ColCount - 1;
			Columns[IdxCol].HeaderCell.Value = "";
			// Cells created for existing rows get the column's colours, the table's selection
			// colour and the column alignment one by one, since the dgvSmartCell properties are
			// separate from the style objects.
			for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
			{
				SetCellBkgColor(Columns[IdxCol].DefaultCellStyle.BackColor, IdxRow, IdxCol);
				SetCellTxtColor(Columns[IdxCol].DefaultCellStyle.ForeColor, IdxRow, IdxCol);
				SetCellSelBkgColor(this.DefaultCellStyle.SelectionBackColor, IdxRow, IdxCol);
				SetCellContentAlignment(Columns[IdxCol].DefaultCellStyle.Alignment, IdxRow, IdxCol);
			}
			// check if it is necessary to initiate change of page breaks!
			UpdateVPageBreaksAfterCol(ColCount - 1);
		}

		/// <summary>
		/// Nothing happens without columns, because DataGridView refuses rows while it has no
		/// columns.
		/// </summary>
		public void AddRow()
		{
			if(ColCount > 0)
			{
				DataGridViewRow RowToAdd = new DataGridViewRow();
				RowToAdd.Resizable = DataGridViewTriState.False;
				// Rows.Add raises OnRowsAdded, so the horizontal breaks are recomputed before the
				// loop below styles the new cells.
				Rows.Add(RowToAdd);
				for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
				{
					SetCellBkgColor(Columns[IdxCol].DefaultCellStyle.BackColor, RowCount - 1, IdxCol);
					SetCellTxtColor(Columns[IdxCol].DefaultCellStyle.ForeColor, RowCount - 1, IdxCol);
					SetCellSelBkgColor(this.DefaultCellStyle.SelectionBackColor, RowCount - 1, IdxCol);
					SetCellContentAlignment(Columns[IdxCol].DefaultCellStyle.Alignment, RowCount - 1, IdxCol);
				}
			}
		}

		/// <summary>
		/// Every cell in the inclusive rectangle stores the same four bounds and loses its text,
		/// the anchor included. Start indices above end indices make the loops do nothing, and
		/// cells outside the grid are skipped. For example, (1, 1, 2, 3) marks six cells with rows
		/// 1..2 and columns 1..3.
		/// </summary>
		public void MergeCells(int IdxRowStart, int IdxColStart, int IdxRowEnd, int IdxColEnd)
		{
			for(int IdxRow = IdxRowStart; IdxRow <= IdxRowEnd; IdxRow++)
			{
				for(int IdxCol = IdxColStart; IdxCol <= IdxColEnd; IdxCol++)
				{
					dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
					if(Cell != null)
					{
						Cell.MergedFirstCol = IdxColStart;
						Cell.MergedLastCol =  IdxColEnd;
						Cell.MergedFirstRow = IdxRowStart;
						Cell.MergedLastRow = IdxRowEnd;
						Cell.TrimText = false;
						FillCell(IdxRow, IdxCol, "");
					}
				}
			}
		}

		/// <summary>
		/// Scans in list order and relies on the breaks being sorted by UnshiftedRulerPos; returns
		/// the index of the last break at or before PointPos, or -1 for an empty list or when the
		/// first break already lies beyond it. Positions 700 and 1400 with point 900 give 0.
		/// </summary>
		private int FindLastVBreakBeforePoint(int PointPos)
		{
			int RetVal = -1;
			int PageBreakCount = VPageBreaks.Count;
			for(int i = 0; i < PageBreakCount; i++)
			{
				PageBreak MyPageBreak =  (PageBreak)VPageBreaks[i];
				if(MyPageBreak.UnshiftedRulerPos > PointPos)
				{
					break;
				}
				else
				{
					RetVal = i;
				}
			}
			return RetVal;
		}

		/// <summary>
		/// Horizontal counterpart of FindLastVBreakBeforePoint, with the same ordering requirement
		/// and the same -1 result.
		/// </summary>
		private int FindLastHBreakBeforePoint(int PointPos)
		{
			int RetVal = -1;
			int PageBreakCount = HPageBreaks.Count;
			for(int i = 0; i < PageBreakCount; i++)
			{
				PageBreak MyPageBreak =  (PageBreak)HPageBreaks[i];
				if(MyPageBreak.UnshiftedRulerPos > PointPos)
				{
					break;
				}
				else
				{
					RetVal = i;
				}
			}
			return RetVal;
		}

		/// <summary>
		/// The cell-side value is assigned through the type, so the style applies to all tables;
		/// Refresh repaints with it.
		/// </summary>
		public void SetCellBorderThreeDStyle(GeneralHelpers.DrawingHelpers.ThreeDStyle InCellStyle)
		{
			this.CellBorderThreeDStyle = InCellStyle;
			dgvSmartCell.CellBorderThreeDStyle = InCellStyle;
			this.Refresh();
		}

		/// <summary>
		/// Packs columns from StartCol greedily into pages no wider than 718 pixels. When a column
		/// does not fit, a break is appended after the previous column and a new page starts with
		/// the current column. Widths 300, 300 and 300 fill 600, then 900 exceeds 718, so a break
		/// at column 1 is created with the accumulated width 600 and the next page starts at 300.
		/// </summary>
		private void UpdateVPageBreaks(int StartCol)
		{
			int CurPageWidth = 0;
			for(int IdxCol = StartCol; IdxCol < this.ColCount; IdxCol++)
			{
				int CurColumnWidth = Columns[IdxCol].Width;
				if(CurPageWidth + CurColumnWidth <= 718)
				{
					CurPageWidth = CurPageWidth + CurColumnWidth;
				}
				else
				{
					// The shift given to a new break is the first column's width, or 40 pixels
					// past the previous break's ruler position when one exists.
					int NewPageShift = Columns[0].Width;
					if(VPageBreaks.Count > 0)
					{
						PageBreak PreviousPageBreak = (PageBreak)VPageBreaks[VPageBreaks.Count - 1];
						NewPageShift = PreviousPageBreak.UnshiftedRulerPos + 40;
					}
					// The width passed to the break is measured from column 0, not from StartCol,
					// so positions stay absolute. A single column wider than 718 pixels gets a
					// break just before it, at index -1 when it is column 0.
					CurPageWidth = GetRangeWidth(0, IdxCol - 1);
					PageBreak MyPageBreak = new PageBreak(IdxCol - 1, CurPageWidth, NewPageShift, CurPageWidth);
					VPageBreaks.Add(MyPageBreak);
					CurPageWidth = CurColumnWidth;
				}
			}		

		}

		/// <summary>
		/// ModifyPos is the left edge of column IdxCol, the sum of all widths before it. With
		/// widths 300, 300 and 300 and a break at column 1 (position 600), changing column 2 gives
		/// 600 and keeps that break, while changing column 0 gives 0 and rebuilds everything.
		/// </summary>
		private void UpdateVPageBreaksAfterCol(int IdxCol)
		{
			int ModifyPos = 0;
			if(IdxCol > 0)
			{
				ModifyPos = GetRangeWidth(0, IdxCol - 1);
			}
			int IdxModBreak = FindLastVBreakBeforePoint(ModifyPos);

			// Breaks after IdxModBreak are dropped and rebuilt from the column after it. If no
			// break lies at or before the point, all are dropped and rebuilding starts at column
			// 0.
			int StartCol = 0;
			// The range and null checks cover the -1 result of FindLastVBreakBeforePoint.
			if((IdxModBreak >= 0) && (IdxModBreak < VPageBreaks.Count))
			{
				PageBreak MyPageBreak = (PageBreak)VPageBreaks[IdxModBreak];
				if(MyPageBreak != null)
				{
					StartCol = MyPageBreak.IdxCell + 1;
				}
			}
            // Remove Breaks that must be updated
			for (int NumBreak = VPageBreaks.Count - 1; NumBreak > IdxModBreak; NumBreak--)
			{
				VPageBreaks.RemoveAt(NumBreak);
			}
			UpdateVPageBreaks(StartCol);
		}

		/// <summary>
		/// Returns, through the refs, the row boundary nearest to InPixels measured from the top of
		/// row 0; ties go to the upper boundary, and IdxRow -1 with height 0 means the top edge.
		/// With two 20-pixel rows and 25 pixels, boundary 20 lies 5 away and 40 lies 15 away, so
		/// row 0 and 20 are returned. A position at or past the table's bottom leaves both refs
		/// unchanged.
		/// </summary>
		public void FindNearestRow(int InPixels, ref int IdxRow, ref int HeightPix)
		{
			for(int ActualRow = 0; ActualRow < this.RowCount; ActualRow++)
			{
				int RangeHeight = GetRangeHeight(0, ActualRow);
				if(RangeHeight > InPixels)
				{
					int RangeHeightBefore = 0;
					if(ActualRow > 0)
					{
						RangeHeightBefore = GetRangeHeight(0, ActualRow - 1);
					}
					if(Math.Abs(RangeHeightBefore - InPixels) <= Math.Abs(RangeHeight - InPixels))
					{
						IdxRow = ActualRow - 1;
						HeightPix = RangeHeightBefore;
						return;
					}
					else
					{
						IdxRow = ActualRow;
						HeightPix = RangeHeight;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same nearest-boundary search across columns; ties go to the left boundary, and a
		/// position at or beyond the total width leaves both refs unchanged.
		/// </summary>
		public void FindNearestColumn(int InPixels, ref int IdxCol, ref int WidthPix)
		{
			for(int ActualCol = 0; ActualCol < this.ColCount; ActualCol++)
			{
				int RangeWidth = GetRangeWidth(0, ActualCol);
				if(RangeWidth > InPixels)
				{
					int RangeWidthBefore = 0;
					if(ActualCol > 0)
					{
						RangeWidthBefore = GetRangeWidth(0, ActualCol - 1);
					}
					if(Math.Abs(RangeWidthBefore - InPixels) <= Math.Abs(RangeWidth - InPixels))
					{
						IdxCol = ActualCol - 1;
						WidthPix = RangeWidthBefore;
						return;
					}
					else
					{
						IdxCol = ActualCol;
						WidthPix = RangeWidth;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds HPageBreaks in three steps: drop automatic breaks and manual ones beyond the
		/// last row, make sure a break sits on the last row, then split every page that is taller
		/// than the effective height. It ends by computing ruler positions. Only breaks flagged
		/// ManualBreak survive the first step, so breaks created here are replaced on every call.
		/// </summary>
		public void UpdateHPageBreaksNew()
		{
			// get effective printing space in px:
			int EffectiveHeight = MyPageProperties.GetEffectiveHeight_px();
			// first remove all not manual breaks and those higher than max RowCount - 1
			for(int i = HPageBreaks.Count - 1; i >= 0; i--)
			{
				PageBreak MyPageBreak = (PageBreak)HPageBreaks[i];
				if((MyPageBreak.ManualBreak == false) || (MyPageBreak.IdxCell > RowCount - 1))
				{
					HPageBreaks.RemoveAt(i);
				}
			}
			// check if if last breakline has to be inserted 
			bool DoInsertBreakAtEnd = false;
			if(HPageBreaks.Count > 0)
			{
				PageBreak LastBreak = (PageBreak)HPageBreaks[HPageBreaks.Count - 1];
				if(LastBreak.IdxCell == RowCount - 1)
				{
					LastBreak.ManualBreak = true;
				}
				else
				{
					DoInsertBreakAtEnd = true;
				}
			}
			else
			{
				DoInsertBreakAtEnd = true;
			}
			// if so, add it
			if(DoInsertBreakAtEnd == true)
			{				
				// A missing end-of-table break is created here; the block after
				// SetTablePosAndRange flags it as not manual once the ruler positions have been
				// computed.
				PageBreak MyPageBreak = new PageBreak(RowCount - 1, true);
				HPageBreaks.Add(MyPageBreak);
			}
			// only create new, not manually created breaks
			int CurRowIdx = 0;
			int CurBreakIdx = 0;
			bool DoFinish = false;
			// FINAL LOOP
			while(DoFinish == false)
			{
				// HPageBreaks is never empty here, because an end-of-table break was just ensured.
				// GetClampedRangeHeight counts both end rows.
				PageBreak HPageBreak = (PageBreak)HPageBreaks[CurBreakIdx];
				// The page runs from CurRowIdx to the break's row. When it is too tall, a break is
				// inserted before the current one at the last row that fits, and after
				// CurBreakIdx++ the same original break is checked again with the rows that
				// remain.
				int CurRangeHeight = GetClampedRangeHeight(CurRowIdx, HPageBreak.IdxCell);
				if(CurRangeHeight > EffectiveHeight)
				{
					// insert new pagebreak
					int NewIdxCell = GetLastRowIdx(CurRowIdx, EffectiveHeight);
					// Example with a 100-pixel page and ten 30-pixel rows: the end break sits at
					// row 9; rows 0..9 give 300, so a break goes in at row 2; then rows 3..9 give
					// 210 and a break at 5; rows 6..9 give 120 and a break at 8; row 9 alone fits,
					// leaving breaks 2, 5, 8 and 9.
					PageBreak EffPageBreak = new PageBreak(NewIdxCell, false);
					HPageBreaks.Insert(CurBreakIdx, EffPageBreak);
					CurRowIdx = NewIdxCell + 1;
				}
				else
				{
					CurRowIdx = HPageBreak.IdxCell + 1;
				}
				CurBreakIdx++;

				// The second condition also ends the loop once there are as many breaks as rows.
				// This bounds the case of a row taller than the page, where GetLastRowIdx returns
				// the row before CurRowIdx and CurRowIdx does not advance.
				if(CurBreakIdx >= HPageBreaks.Count || HPageBreaks.Count >= RowCount)
				{
					DoFinish = true;
				}
			}
		SetTablePosAndRange();

			// The end break added in this call is flagged not manual, so the next call drops it
			// and places it again on whatever is then the last row.
			if(DoInsertBreakAtEnd == true)
			{
				PageBreak LastBreak = (PageBreak)HPageBreaks[HPageBreaks.Count - 1];
				if(LastBreak.IdxCell == RowCount - 1)
				{
					LastBreak.ManualBreak = false;
				}
			}
		}

		/// <summary>
		/// For each break except the last, three rolling indices track the previous break's row (0
		/// for the first page), this break's row and the next break's row. UnshiftedRulerPos is the
		/// bottom edge of this break's row. ShiftRangeStart is the bottom of the row three after
		/// the previous break. ShiftRangeEnd is the smaller of this break's edge plus the page's
		/// spare height and the bottom of the row three before the next break.
		/// </summary>
		private void SetTablePosAndRange()
		{
			if(HPageBreaks.Count > 0)
			{
				int EffectiveHeight = MyPageProperties.GetEffectiveHeight_px();
				PageBreak HPageBreak = (PageBreak)HPageBreaks[0];
				int BreakFrontIdx = 0;
				int BreakIdx = 0;
				int BreakBackIdx = HPageBreak.IdxCell;
				// The loop stops one short of the end, so each iteration can read the following
				// break; the last break is handled after the loop.
				for(int i = 0; i < HPageBreaks.Count - 1; i++)
				{
					HPageBreak = (PageBreak)HPageBreaks[i];
					PageBreak NextHPageBreak = (PageBreak)HPageBreaks[i + 1];
					BreakFrontIdx = BreakIdx;
					BreakIdx = BreakBackIdx;
					BreakBackIdx = NextHPageBreak.IdxCell;
					HPageBreak.UnshiftedRulerPos = GetClampedRangeHeight(0, BreakIdx);
					HPageBreak.ShiftedRulerPos = HPageBreak.UnshiftedRulerPos;

					// GetClampedRangeHeight clamps its indices, so the +3 and -3 offsets stay inside the
					// table even for short pages.
					int frontborder = GetClampedRangeHeight(0, BreakFrontIdx + 3);
					int midborder = GetClampedRangeHeight(0, BreakIdx);
					int backborder = GetClampedRangeHeight(0, BreakBackIdx - 3);
					int CurRangeHeight = GetClampedRangeHeight(BreakFrontIdx, BreakIdx + 1);
					// Spare height is the effective page height minus the rows from the previous
					// break's row through the row after this break, floored at 0.
					int pos = Math.Max(0, EffectiveHeight - CurRangeHeight);
					HPageBreak.ShiftRangeStart = frontborder;
					HPageBreak.ShiftRangeEnd = Math.Min(midborder + pos, backborder);
				}
				// The end-of-table break gets its ruler position at the bottom of its row, and its
				// shift range collapses to that single point.
				PageBreak LastHPageBreak = (PageBreak)HPageBreaks[HPageBreaks.Count - 1];
				LastHPageBreak.UnshiftedRulerPos = GetRangeHeight(0, LastHPageBreak.IdxCell);
				LastHPageBreak.ShiftedRulerPos = LastHPageBreak.UnshiftedRulerPos;
				LastHPageBreak.ShiftRangeStart = LastHPageBreak.UnshiftedRulerPos;
				LastHPageBreak.ShiftRangeEnd = LastHPageBreak.UnshiftedRulerPos;
				
			}
		}

		/// <summary>
		/// Manual breaks at or after RowIdx move down or up by one; the list's last entry is
		/// excluded, and automatic breaks are left alone because UpdateHPageBreaksNew rebuilds
		/// them. Each call shifts by exactly one row.
		/// </summary>
		private void AdaptManualPageBreaksForInsertedOrDeletedBar(int RowIdx, bool IsInserted)
		{
			// if there is any HPageBreakLine on or after the RowIdx change the breaks' ids
			for(int i = 0; i < HPageBreaks.Count - 1; i++)
			{
				PageBreak HPageBreak = (PageBreak)HPageBreaks[i];
				if(HPageBreak.IdxCell >= RowIdx && HPageBreak.ManualBreak)
				{
					if(IsInserted == true)
					{
						HPageBreak.IdxCell++;
					}
					else
					{
						HPageBreak.IdxCell--;
					}
				}
			}
			UpdateHPageBreaksNew();
		}

		/// <summary>
		/// Clamps EndRowIdx into the existing rows and then StartRowIdx into 0..EndRowIdx, summing
		/// both ends inclusively; an empty table gives 0. With ten rows, (5, 20) sums rows 5..9 and
		/// (8, 3) sums only row 3.
		/// </summary>
		private int GetClampedRangeHeight(int StartRowIdx, int EndRowIdx)
		{
			int Height = 0;
			if(RowCount > 0)
			{
				EndRowIdx = Math.Max(0, Math.Min( RowCount - 1, EndRowIdx));
				StartRowIdx = Math.Max(0, Math.Min( EndRowIdx, StartRowIdx));
				for(int i = StartRowIdx; i <= EndRowIdx; i++)
				{
					Height = Height + Rows[i].Height;
				}
			}
			return Height;
		}

		/// <summary>
		/// Returns the last row such that rows StartRowIdx through it fit within InRangeHeight.
		/// With 30-pixel rows, start 0 and 100 pixels, the total passes 100 at row 3, so 2 is
		/// returned. It returns RowCount - 1 when everything left fits, and StartRowIdx - 1 when
		/// the first row alone is too tall.
		/// </summary>
		private int GetLastRowIdx(int StartRowIdx, int InRangeHeight)
		{
			int RetVal = RowCount - 1;
			int RangeHeight = 0;
			for(int i = StartRowIdx; i < RowCount; i++)
			{
				RangeHeight = RangeHeight + Rows[i].Height;
				if(RangeHeight > InRangeHeight)
				{
					RetVal = i - 1;
					break;
				}
			}
			return RetVal;
		}

		/// <summary>
		/// Finds the page holding IdxRow, meaning the previous break's row is less than IdxRow and
		/// the current break's row is greater than or equal to it. Because the first page's lower
		/// bound starts at 0, a request for row 0 matches no page when the first break lies below
		/// it, and only the recompute at the end runs.
		/// </summary>
		public void InsertHPageBreak(int IdxRow)
		{
			int PreviousBreakIdxRow = 0;
			int BreakIdxRow = 0;
			Boolean BreakFound = false;

			for(int i = 0; i < HPageBreaks.Count; i++)
			{
				PageBreak MyBreak = (PageBreak)HPageBreaks[i];
				PreviousBreakIdxRow = BreakIdxRow;
				BreakIdxRow = MyBreak.IdxCell;

				if(PreviousBreakIdxRow < IdxRow && IdxRow <= BreakIdxRow)
				{
					BreakFound = true;
					// A request that lands on an existing break only flags it as manual, so
					// UpdateHPageBreaksNew keeps it.
					if(IdxRow == BreakIdxRow)
					{
						MyBreak.ManualBreak = true;
						break;
					}
					else
					{
						PageBreak NewPageBreak = new PageBreak(IdxRow, true);
						// Inserting at index i keeps the list ordered, since the new row lies
						// between the previous and current breaks.
						HPageBreaks.Insert(i, NewPageBreak);
						if(i > 0)
						{
							// A new break fewer than five rows after the previous one moves that
							// previous break to five rows above the new one, but not above row 1:
							// previous at 10 and new at 12 moves the previous to 7. This lasts
							// only when the previous break is manual, since automatic breaks are
							// rebuilt.
							if((IdxRow - PreviousBreakIdxRow) < 5)
							{
								int NewIdx = Math.Max(1, IdxRow - 5);
								PageBreak PreBreakToChange = (PageBreak)HPageBreaks[i - 1];
								PreBreakToChange.IdxCell = NewIdx;
							}
						}
						break;
					}
				}                       
			}
			// A row that the loop placed on no page: the last break itself or a row below it.
			if (BreakFound == false && IdxRow >= BreakIdxRow)
			{
				if(IdxRow == BreakIdxRow)
				{
					PageBreak MyBreak = (PageBreak)HPageBreaks[HPageBreaks.Count - 1];
					MyBreak.ManualBreak = true;
				}
				else
				{
					PageBreak NewPageBreak = new PageBreak(IdxRow, true);
					HPageBreaks.Add(NewPageBreak);
				}
			}
			UpdateHPageBreaksNew();
		}
		
		/// <summary>
		/// SetSelectedCellCore takes the column first, so this wrapper swaps the row-first
		/// arguments.
		/// </summary>
		public void SetSelection(int IdxRow, int IdxCol, Boolean Selected)
		{
			this.SetSelectedCellCore(IdxCol, IdxRow, Selected);
		}

		/// <summary>
		/// BackgroundColor is the area behind the cells; each column default and each cell are also
		/// set, and SetCellBkgColor spreads the colour across merged regions.
		/// </summary>
		public void SetBackColor(Color InColor)
		{
			base.BackgroundColor = InColor;
			for(int IdxCol = 0; IdxCol < this.ColCount; IdxCol++)
			{
				Columns[IdxCol].DefaultCellStyle.BackColor = InColor;
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					SetCellBkgColor(InColor, IdxRow, IdxCol);
				}
			}
		}

		/// <summary>
		/// Each column default and every cell's TxtColor are updated, so both existing and later
		/// cells use the new colour.
		/// </summary>
		public void SetForeColor(Color InColor)
		{
			this.ForeColor = InColor;
			for(int IdxCol = 0; IdxCol < this.ColCount; IdxCol++)
			{
				Columns[IdxCol].DefaultCellStyle.ForeColor = InColor;
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					SetCellTxtColor(InColor, IdxRow, IdxCol);
				}
			}
		}

		/// <summary>
		/// Shared through the static cell-side value like SetCellBorderThreeDStyle, followed by a
		/// repaint.
		/// </summary>
		public void SetCellGridColor(Color InColor)
		{
			this.CellGridColor = InColor;
			dgvSmartCell.CellGridColor = InColor;
			this.Refresh();
		}

		/// <summary>
		/// Stored in the table's default style as well as in every cell, because AddTextColumn and
		/// AddRow copy it from there into new cells.
		/// </summary>
		public void SetSelectionColor(Color InColor)
		{
			this.DefaultCellStyle.SelectionBackColor = InColor;
			for(int IdxCol = 0; IdxCol < this.ColCount; IdxCol++)
			{
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					SetCellSelBkgColor(InColor, IdxRow, IdxCol);
				}
			}
		}

		public Color GetBackColor()
		{
			return this.BackgroundColor;
		}

		/// <summary>
		/// A cell counts as merged only when all four merge bounds differ from -1; its colour is
		/// then written into every cell of the region, so a merged region keeps one background
		/// colour.
		/// </summary>
		public void SetCellBkgColor(Color InColor, int IdxRow, int IdxCol)
		{
			dgvSmartCell MyCell = null;
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.BkgColor = InColor;
				if(Cell.MergedFirstCol != -1 &&
				Cell.MergedLastCol != -1 &&
				Cell.MergedFirstRow != -1 &&
				Cell.MergedLastRow != -1)
				{
					for(int Row = Cell.MergedFirstRow; Row <= Cell.MergedLastRow; Row++)
					{
						for(int Col = Cell.MergedFirstCol; Col <= Cell.MergedLastCol; Col++)
						{
							MyCell = GetCell(Row, Col);
							if(MyCell != null)
							{
								MyCell.BkgColor = InColor;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike the background colour, the text colour is applied to this cell alone even inside
		/// a merged region.
		/// </summary>
		public void SetCellTxtColor(Color InColor, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.TxtColor = InColor;
			}
		}

		public void SetCellTxtFont(Font InFont, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.Font = InFont;
			}
		}


		/// <summary>
		/// There is no range check here as in the cell setters, so a bad Row index fails in the row
		/// collection's indexer.
		/// </summary>
		public void SetPadding(int Row, Padding Padding)
		{
			Rows[Row].DefaultCellStyle.Padding = Padding;

		}

		private void SetCellSelBkgColor(Color InColor, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.SelBkgColor = InColor;
			}
		}

		/// <summary>
		/// Every cell in the column takes the new alignment, and the header cell takes the top-row
		/// alignment with the same horizontal part: MiddleRight gives a TopRight header.
		/// Out-of-range indices are ignored.
		/// </summary>
		public void SetColumnContentAlignment(DataGridViewContentAlignment InAlign, int IdxCol)
		{
			if((IdxCol >= 0) && (IdxCol < this.Columns.Count))
			{
				Columns[IdxCol].DefaultCellStyle.Alignment = InAlign;
				for(int i = 0; i < RowCount; i++)
				{
					SetCellContentAlignment(Columns[IdxCol].DefaultCellStyle.Alignment, i, IdxCol);
				}
				if(InAlign == DataGridViewContentAlignment.TopLeft ||
					InAlign == DataGridViewContentAlignment.MiddleLeft ||
					InAlign == DataGridViewContentAlignment.BottomLeft)
				{
					Columns[IdxCol].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
				}
				if(InAlign == DataGridViewContentAlignment.TopCenter ||
					InAlign == DataGridViewContentAlignment.MiddleCenter ||
					InAlign == DataGridViewContentAlignment.BottomCenter)
				{
					Columns[IdxCol].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
				}
				if(InAlign == DataGridViewContentAlignment.TopRight ||
					InAlign == DataGridViewContentAlignment.MiddleRight ||
					InAlign == DataGridViewContentAlignment.BottomRight)
				{
					Columns[IdxCol].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopRight;
				}
			}
		}

		public void SetCellContentAlignment(DataGridViewContentAlignment InAlign, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.SetAlignment(InAlign);
			}
		}

		/// <summary>
		/// Sets the cell's own style wrap mode, overriding the column and table defaults for this
		/// cell only.
		/// </summary>
		public void SetCellTextWrapMode(Boolean DoWrap, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				if(DoWrap == true)
				{
					Cell.Style.WrapMode = DataGridViewTriState.True;
				}
				else
				{
					Cell.Style.WrapMode = DataGridViewTriState.False;
				}
			}
		} 

		public void SetCellReadOnlyState(Boolean ReadOnly, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.ReadOnly = ReadOnly;
			}
		}

		/// <summary>
		/// The Locked flag of row 0 decides during export whether the whole Excel column stays
		/// locked when the saved sheet is protected.
		/// </summary>
		public void SetCellLockState(Boolean InLocked, int IdxRow, int IdxCol)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.Locked = InLocked;
			}
		}

		/// <summary>
		/// Out-of-range indices are ignored; the value is stored as a string.
		/// </summary>
		public void FillCell(int IdxRow, int IdxCol, String Text)
		{
			if((IdxRow >= 0) && (IdxRow < RowCount) && (IdxCol >= 0) && (IdxCol < ColCount))
			{
				Rows[IdxRow].Cells[IdxCol].Value = Text;
			}
		}

		/// <summary>
		/// Returns an empty string for indices outside the grid or an empty cell, otherwise the
		/// value's ToString, so numbers loaded by ExcelImport come back formatted as text.
		/// </summary>
		public string GetCellContent(int IdxRow, int IdxCol)
		{
			string RetVal = "";
			if((IdxRow >= 0) && (IdxRow < RowCount) && (IdxCol >= 0) && (IdxCol < ColCount))
			{
				if(Rows[IdxRow].Cells[IdxCol].Value != null)
				{
					RetVal = Rows[IdxRow].Cells[IdxCol].Value.ToString();
				}
			}
			return RetVal;
		}

		/// <summary>
		/// The bitmap is what SetExcelContentAndFormatting pastes into the sheet over the cell or
		/// its merged region.
		/// </summary>
		public void SetImgBitmap(int IdxRow, int IdxCol, Bitmap InBitmap)
		{
			dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
			if(Cell != null)
			{
				Cell.SetBitmap(InBitmap);
			}
		}

		/// <summary>
		/// Rows, columns and sizes stay; each cell loses its text and is reset. Both break lists
		/// are emptied and are rebuilt only when a later row, height or column change runs the
		/// update methods.
		/// </summary>
		public void ClearTable()
		{
			for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
			{
				for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
				{
					FillCell(IdxRow, IdxCol, "");
					dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
					if(Cell != null)
					{
						Cell.Reset();
					}
				}
			}
			HPageBreaks.Clear();
			VPageBreaks.Clear();
		}

		// http://support.microsoft.com/kb/317109
		private void ReleaseObject(object obj)
		{
			// Releases the COM wrapper when obj is one; an exception is shown in a message box
			// instead of being rethrown, and a garbage collection is forced after each release.
			try
			{
				if(Marshal.IsComObject(obj))
				{
					Marshal.ReleaseComObject(obj);
				}
				obj = null;
			}
			catch (Exception ex)
			{
				obj = null;
				MessageBox.Show("Exception occured while releasing object "+ ex.ToString());
			}
			finally
			{
				GC.Collect();
			}
		}

		/// <summary>
		/// Returns true only after a direct SaveAs or a confirmed Save As dialog. FileName is
		/// rewritten: upper-cased with the two extensions stripped, and in the dialog case replaced
		/// by the workbook's full name.
		/// </summary>
		public bool ExcelOut(ref string FileName, xlout Destination, string SheetName, Boolean SaveDirectly)
		{
			bool RetVal = false;

			// Get the "System.Reflection.Missing.Value" as an object type.
			// This is necessary to pass in other procedure calls. 
			object misValue = System.Reflection.Missing.Value;
			// Starts a separate Excel process, kept hidden with screen updating off while the
			// sheet is built.
			Excel.Application MyExcelApp = new Excel.Application();

			// Get a new workbook. 
			MyExcelApp.Visible = false;
			MyExcelApp.ScreenUpdating = false;
			Excel.Workbook MyExcelWorkBook = MyExcelApp.Workbooks.Add(misValue);
			// delete all worksheets except the first:
			int WorkSheetCount = MyExcelWorkBook.Worksheets.Count;
			// Sheets are deleted from the highest index down, so the indices still to be visited
			// stay valid.
			for(int WorkSheetNum = WorkSheetCount; WorkSheetNum > 1; WorkSheetNum--)
			{
				((Excel.Worksheet) MyExcelWorkBook.Worksheets[WorkSheetNum]).Delete();
			}

			// Get Sheet1
			Excel.Worksheet MyExcelSheet = (Excel.Worksheet)MyExcelWorkBook.Worksheets.get_Item(1);
			
			try
			{
				// get Name
				MyExcelSheet.Name = SheetName;

				// Content and formatting come first, then page setup, whose manual breaks are
				// placed on the rows the content step filled.
				this.SetExcelContentAndFormatting(MyExcelSheet);
				this.SetExcelPageStyle(MyExcelSheet);

					if(Destination == xlout.Save)
					{
						// ".HDFX" is removed before ".HDF", otherwise "A.HDFX" would leave "AX";
						// with this order it becomes "A". Replace removes every occurrence
						// anywhere in the upper-cased path.
						FileName = FileName.ToUpper();
						FileName = FileName.Replace(".HDFX", "");
						FileName = FileName.Replace(".HDF", "");
					
						// Only file output is protected. Columns unlocked in
						// SetExcelContentAndFormatting stay editable.
						MyExcelSheet.Protect("SHEET_PROTECTION_PASSWORD", true, true, false, false,
							false, false, false, false, false, false, false, false, false, false, false);
					
						// SaveAs writes the Open XML workbook format under FileName without
						// showing any dialog.
						if(SaveDirectly == true)
						{
							MyExcelWorkBook.SaveAs(FileName,
								Excel.XlFileFormat.xlOpenXMLWorkbook,
								misValue, misValue, misValue, misValue,
								Excel.XlSaveAsAccessMode.xlNoChange,
								misValue, misValue, misValue, misValue, misValue);
							RetVal = true;
						}
						else
						{
							// The hidden Excel window is raised before the Save As dialog with
							// FileName proposed; Show returns true when the user confirms.
							BringWindowToTop((IntPtr)MyExcelApp.Hwnd);
							if(MyExcelApp.Dialogs[Excel.XlBuiltInDialog.xlDialogSaveAs].Show(FileName,
								misValue, misValue, misValue,
								misValue, misValue, 
								Excel.XlSaveAsAccessMode.xlNoChange,
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue, 
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue))
							{
								RetVal = true;
							}
							// Read back so the caller learns the path actually used, or the
							// workbook's current name when the dialog was cancelled.
							FileName = MyExcelWorkBook.FullName;
						}
				}
				else if(Destination == xlout.Print)
				{
					//xlDialogPrinterSetup
					MyExcelApp.Dialogs[Excel.XlBuiltInDialog.xlDialogPrinterSetup].Show(misValue, misValue, misValue,
								misValue, misValue, misValue, 
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue, 
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue,
								misValue, misValue, misValue, misValue);

					// The printer setup dialog has already been shown; the print dialog follows
					// with the window raised, and neither dialog's result is checked.
					BringWindowToTop((IntPtr)MyExcelApp.Hwnd);
					//xlDialogPrint
					MyExcelApp.Dialogs[Excel.XlBuiltInDialog.xlDialogPrint].Show(misValue, misValue, misValue,
						misValue, misValue, misValue, 
						misValue, misValue, misValue, misValue,
						misValue, misValue, misValue, misValue, 
						misValue, misValue, misValue, misValue,
						misValue, misValue, misValue, misValue,
						misValue, misValue, misValue, misValue,
						misValue, misValue, misValue, misValue);
				}
			}
			finally
			{
				// Excel is closed also after an exception, so that no hidden instance is left.
				// The print path never sets RetVal, so printing returns false.
				MyExcelApp.ScreenUpdating = true;
				// Changes are discarded because a save, if any, has already happened; closing the
				// workbook before Quit keeps Excel from asking about unsaved work.
				MyExcelWorkBook.Close(false, misValue, misValue);
				MyExcelApp.Quit();

				// References are released from sheet up to application, children before the object
				// that owns them.
				this.ReleaseObject(MyExcelSheet);
				this.ReleaseObject(MyExcelWorkBook);
				this.ReleaseObject(MyExcelApp);
			}

			return RetVal;
		}

		// copy the first worksheet of the source file into the destination file
		public bool AddExcelWorkSheet(String XLSFileNameDst, String XLSFileNameSrc)
		{
			// Every step's exceptions are swallowed, so false is all the caller learns about any
			// failure: opening either file, reaching a first sheet, copying or saving.
			bool RetVal = false;

			System.Reflection.Missing missed = System.Reflection.Missing.Value;

			// Start Excel and get Application Object.
			Excel.Application MyExcelApp = new Excel.Application();
			if(MyExcelApp != null)
			{
				MyExcelApp.Visible = false;
				MyExcelApp.ScreenUpdating = false;
				Excel.Workbook MyExWBDst = null;
				Excel.Workbook MyExWBSrc = null;
				try
				{
					// Open both workbooks.
					MyExWBDst = MyExcelApp.Workbooks.Open(XLSFileNameDst, missed, missed, missed, missed, missed, missed,
						Excel.XlPlatform.xlWindows, "\t", false, false,
						missed, false, missed, false);
					// Both workbooks open in the same hidden instance, which Worksheet.Copy needs
					// to move a sheet between them.
					MyExWBSrc = MyExcelApp.Workbooks.Open(XLSFileNameSrc, missed, missed, missed, missed, missed, missed,
						Excel.XlPlatform.xlWindows, "\t", false, false,
						missed, false, missed, false);
				}
				catch
				{
				}
				if(MyExWBDst != null && MyExWBSrc != null)
				{
					
					Excel.Worksheet MyExWSDst = null;
					Excel.Worksheet MyExWSSrc = null;
					
					try
					{
						MyExWSDst = (Excel.Worksheet)MyExWBDst.Worksheets[1];
						MyExWSSrc = (Excel.Worksheet)MyExWBSrc.Worksheets[1];
					}
					catch
					{
					}
					
					if(MyExWSDst != null && MyExWSSrc != null)
					{
						try
						{
							// Copy with After set to the destination's first sheet places the copy
							// second; Sheets[1] on the next line is therefore the original first
							// sheet, which is selected before the destination file is saved in
							// place.
							MyExWSSrc.Copy(missed, MyExWSDst);
							Excel.Worksheet MyExWSCpy = (Excel.Worksheet)MyExWBDst.Sheets[1];
							MyExWSCpy.Select(missed);
							MyExWBDst.Save();
							RetVal = true;
						}
						catch
						{
						}
						try
						{
							Marshal.ReleaseComObject (MyExWSSrc);
							MyExWSSrc = null;
						}
						catch
						{
						}
					}
					try
					{
						Marshal.ReleaseComObject (MyExWBDst);
						MyExWBDst = null;
						Marshal.ReleaseComObject (MyExWBSrc);
						MyExWBSrc = null;
					}
					catch
					{
					}
				}

				// Excel is quit and released whether or not the files opened.
				try
				{
					MyExcelApp.Quit();
					Marshal.ReleaseComObject (MyExcelApp);
					MyExcelApp = null;
				}
				catch
				{
				}
			}
			return RetVal;
		}

		/// <summary>
		/// Any format other than DINA4 becomes Letter. The four pixel values from GetParams_px are
		/// converted to points and assigned as passed: the left margin from Hsize and the right,
		/// top and bottom margins from Vsize.
		/// </summary>
		private void SetExcelPageStyle(Excel.Worksheet InWorkSheet)
		{
			object misValue = System.Reflection.Missing.Value;
			// orientation
			if(MyPageProperties.MyOrientation == PagePorperties.Orientation.Landscape)
			{
				InWorkSheet.PageSetup.Orientation = Excel.XlPageOrientation.xlLandscape;
			}
			else
			{
				InWorkSheet.PageSetup.Orientation = Excel.XlPageOrientation.xlPortrait;
			}
			// format
			if(MyPageProperties.MyFormat == PagePorperties.Format.DINA4)
			{
				InWorkSheet.PageSetup.PaperSize = Excel.XlPaperSize.xlPaperA4;
			}
			else
			{
				InWorkSheet.PageSetup.PaperSize = Excel.XlPaperSize.xlPaperLetter;
			}
			// margins
			int Hpos = 0;
			int Vpos = 0;
			int Hsize = 0;
			int Vsize = 0;
			MyPageProperties.GetParams_px(ref Hpos, ref Vpos, ref Hsize, ref Vsize);
			InWorkSheet.PageSetup.LeftMargin = PixelToPoint(Hsize);
			InWorkSheet.PageSetup.RightMargin = PixelToPoint(Vsize);
			InWorkSheet.PageSetup.TopMargin = PixelToPoint(Vsize);
			InWorkSheet.PageSetup.BottomMargin = PixelToPoint(Vsize);

			// clear all breaks:
			for(int i = 1; i < RowCount; i++)
			{
				// Clears existing page breaks on sheet rows 2 through RowCount before the manual
				// ones are written.
				Excel.Range c = (Excel.Range)InWorkSheet.Cells[i+1,1];
				c.PageBreak = (int)Excel.XlPageBreak.xlPageBreakNone;
			}
			int BreaksCount = HPageBreaks.Count;
			// Grid row r lands on sheet row r + 1, or r + 2 below the header row.
			int RowIncrement = 0;
			if(ColumnHeadersVisible == true)
			{
				RowIncrement++;
			}
			// Every break except the last, which only marks the table end, is written as a manual
			// break above the sheet row after the break row. Grid row 4 with a header row sits on
			// sheet row 6, so the break goes on row 7.
			for(int IdxBreak = 0; IdxBreak < BreaksCount - 1; IdxBreak++)
			{
				PageBreak CurPageBreak = (PageBreak)HPageBreaks[IdxBreak];
				Excel.Range c = (Excel.Range)InWorkSheet.Cells[CurPageBreak.IdxCell + 2 + RowIncrement,1];
				c.PageBreak = (int)Excel.XlPageBreak.xlPageBreakManual;
			}
		}

		/// <summary>
		/// ProgressValue counts every notification: one for the base format, one per column, one
		/// each for row heights, merges and pictures, one per column in the override pass and one
		/// for the values, giving 2 * ColCount + 5. With three columns that is 11. Parent must be a
		/// SmartTableControl.
		/// </summary>
		private void SetExcelContentAndFormatting(Excel.Worksheet InWorkSheet)
		{
			int CurCol = 1;
			object misValue = System.Reflection.Missing.Value;

			int Steps = 0;
			int ProgressValue = 2 * (ColCount) + 5;
			int RowIncrement = 0;
			if(ColumnHeadersVisible == true)
			{
				RowIncrement++;
			}
			int ColIncrement = 0;
			if(RowHeadersVisible == true)
			{
				ColIncrement++;
			}
			// ------------------------------------------------------------------------------------------------
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps, true, false, "Formating Excel sheet");
			// set formatting of all cells
			Excel.Range MyExcelRange = InWorkSheet.get_Range(InWorkSheet.Cells[1,1], InWorkSheet.Cells[RowCount + RowIncrement, ColCount + ColIncrement]); //UsedRange; view wrong ranges!
			// all borders black:
			MyExcelRange.Borders.Color = System.Drawing.ColorTranslator.ToOle(Color.Black);
			// set text and Backgrund color to standard color:

			Color StdFColor = this.ForeColor;
			// These defaults are written to the whole range, headers included; the override pass
			// later touches only cells whose colours differ from them.
			Color StdBColor = this.BackgroundColor;
			MyExcelRange.Interior.Color = System.Drawing.ColorTranslator.ToOle(StdBColor);
			MyExcelRange.Font.Color = System.Drawing.ColorTranslator.ToOle(StdFColor);
			MyExcelRange.Font.Size = 10;
			MyExcelRange.Font.Name = "Arial Narrow";
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			// ------------------------------------------------------------------------------------------------
			// set com width for columns
			Excel.Range c;
			// Column A takes the row-header width when row headers are shown, which is why data
			// columns are offset by ColIncrement.
			if(RowHeadersVisible == true)
			{
				c = (Excel.Range)(InWorkSheet.Columns["A", misValue]);
				this.SetXLSColumnWidth(c, RowHeadersWidth);
			}
			// Alignment and lock state are read from row 0 and applied to the whole sheet column;
			// cells that differ from row 0 get their own alignment in the override pass.
			for(CurCol = 0; CurCol < ColCount; CurCol++)
			{
				string column = ColIdxToColString(CurCol + ColIncrement);
				c = (Excel.Range)InWorkSheet.Columns[column, misValue];
				dgvSmartCell SmartCell = GetCell(0, CurCol);
				this.SetXLSColumnWidth(c, Columns[CurCol].Width);
				c.VerticalAlignment = GetExcelVAlignment(SmartCell.VertAlign);
				c.HorizontalAlignment = GetExcelHAlignment(SmartCell.HorzAlign);
				// Unlocking matters only on the save path, where ExcelOut protects the sheet;
				// unlocked columns stay editable there.
				if(SmartCell.Locked != true)
				{
					c.Locked = false;
				}
				c.WrapText = true;
				((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			}
			// ------------------------------------------------------------------------------------------------
			// set row height:
			int curheight_pix = 0;
			int curheight_pts = 0;
			int prevheight_pts = 0;
			// The running pixel total is converted and the difference taken, so rounding does not
			// pile up: three 21-pixel rows give cumulative points 16, 32 and 47, hence heights 16,
			// 16 and 15, where rounding each row alone would total 48.
			for(int CurRow = 0; CurRow < RowCount; CurRow++)
			{
				curheight_pix = curheight_pix + Rows[CurRow].Height;
				prevheight_pts = curheight_pts;
				curheight_pts = PixelToPoint(curheight_pix);
				int Height_pts = curheight_pts - prevheight_pts;
				int RowPos = CurRow + 1 + RowIncrement;
				Excel.Range RowRange = (Excel.Range)MyExcelRange.Rows[RowPos, misValue];
				RowRange.RowHeight = Height_pts;
			}
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			// ------------------------------------------------------------------------------------------------
			// alignments have to be done before merging cells
			for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
			{
				// Only the anchor cell of a merged region triggers the merge, so each region is
				// merged once and framed with a black outline.
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
					if(Cell != null)
					{
						if(Cell.IsMergedAnchor() == true)
						{
							int RowFirstPos = Cell.MergedFirstRow + RowIncrement + 1;
							int RowLastPos = Cell.MergedLastRow + RowIncrement + 1;
							int ColFirstPos = Cell.MergedFirstCol + ColIncrement + 1;
							int ColLastPos = Cell.MergedLastCol + ColIncrement + 1;
							Excel.Range MyCellRange;
							MyCellRange = InWorkSheet.get_Range(InWorkSheet.Cells[RowFirstPos,ColFirstPos], InWorkSheet.Cells[RowLastPos, ColLastPos]);
							MyCellRange.Merge(false);
							this.BorderAround(MyCellRange, Color.Black);
						}
					}
				}
			}
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			// ------------------------------------------------------------------------------------------------
			// include picture(s):
			for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
			{
				// The bitmap goes through the clipboard because the sheet pastes it at the
				// top-left cell; this replaces whatever the clipboard held, and the clipboard is
				// overwritten again after the paste.
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					dgvSmartCell Cell = GetCell(IdxRow, IdxCol);
					if(Cell.ImgBitmap != null)
					{
						int RowFirstPos = IdxRow + RowIncrement + 1;
						int ColFirstPos = IdxCol + ColIncrement + 1;
						// a cell that is not merged holds its picture alone
						int RowLastPos = RowFirstPos;
						int ColLastPos = ColFirstPos;
						if(Cell.IsMergedCell() == true)
						{
							RowLastPos = Cell.MergedLastRow + RowIncrement + 1;
							ColLastPos = Cell.MergedLastCol + ColIncrement + 1;
						}
						Excel.Range CellRange;
						Excel.Range MyCellRange;
						CellRange = (Excel.Range)InWorkSheet.Cells[RowFirstPos, ColFirstPos];
						MyCellRange = InWorkSheet.get_Range(InWorkSheet.Cells[RowFirstPos,ColFirstPos], InWorkSheet.Cells[RowLastPos, ColLastPos]);

						Clipboard.SetDataObject(Cell.ImgBitmap, true);
						
						InWorkSheet.Paste(CellRange, misValue);
						Clipboard.SetData(".", "."); //Overwrite the clipboard

						// The newest picture is taken as the last item of the Pictures collection
						// and is inset by one point on each side of the cell or merged range.
						Excel.Pictures pictures = (Excel.Pictures)InWorkSheet.Pictures(misValue);
						Excel.Picture oPicture = (Excel.Picture)pictures.Item(pictures.Count);

						oPicture.Top = oPicture.Top + 1;
						oPicture.Left = oPicture.Left + 1;
						oPicture.Height = (double)MyCellRange.Height - 2.0;
						oPicture.Width = (double)MyCellRange.Width - 2.0;

					}
				}
			}
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			// ------------------------------------------------------------------------------------------------
			for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
			{
				// Row 0's alignment was applied to the whole column, so a cell needs its own
				// setting only where it differs from row 0 or from the table's standard colours;
				// this keeps the number of COM calls down.
				dgvSmartCell SmartCell0 = GetCell(0, IdxCol);
				string column = ColIdxToColString(IdxCol);
				c = (Excel.Range)InWorkSheet.Columns[column, misValue];
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					dgvSmartCell SmartCell = GetCell(IdxRow, IdxCol);
					Boolean DoSetBkg = false;
					Boolean DoSetTxt = false;
					Boolean DoSetHAlign = false;
					Boolean DoSetVAlign = false;
					if(SmartCell.BkgColor != StdBColor)
					{
						DoSetBkg = true;
					}
					if(SmartCell.TxtColor != StdFColor)
					{
						DoSetTxt = true;
					}
					if(SmartCell.HorzAlign != SmartCell0.HorzAlign)
					{
						DoSetHAlign = true;
					}
					if(SmartCell.VertAlign != SmartCell0.VertAlign)
					{
						DoSetVAlign = true;
					}
					if(DoSetBkg == true || DoSetTxt == true || DoSetHAlign == true || DoSetVAlign == true)
					{
						int RowPos = IdxRow + RowIncrement + 1;
						int ColPos = IdxCol + ColIncrement + 1;
						Excel.Range MyCell = (Excel.Range)InWorkSheet.Cells[RowPos, ColPos];
						if(DoSetBkg == true) { MyCell.Interior.Color = System.Drawing.ColorTranslator.ToOle(SmartCell.BkgColor); }
						if(DoSetTxt == true) { MyCell.Font.Color = System.Drawing.ColorTranslator.ToOle(SmartCell.TxtColor); }
						if(DoSetHAlign == true) { MyCell.HorizontalAlignment = GetExcelHAlignment(SmartCell.HorzAlign); }
						if(DoSetVAlign == true) { MyCell.VerticalAlignment = GetExcelVAlignment(SmartCell.VertAlign); }
					}
				}
				((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");
			}
			// ------------------------------------------------------------------------------------------------				
			// Set Content + header values:
			// get all values into an array
			object[,] tableArray = new object[RowCount + RowIncrement, ColCount + ColIncrement];
			// The array matches MyExcelRange in size, so set_Value writes all values and headers
			// in a single COM call; the corner at [0,0] stays empty when both header kinds are
			// shown.
			for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
			{
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					tableArray[IdxRow + RowIncrement, IdxCol + ColIncrement] = this.Rows[IdxRow].Cells[IdxCol].Value;
				}
			}
			// row with column headers
			if(ColumnHeadersVisible == true)
			{
				for(int IdxCol = 0; IdxCol < ColCount; IdxCol++)
				{
					tableArray[0, IdxCol + ColIncrement] = this.Columns[IdxCol].HeaderCell.Value;
				}
			}
			if(RowHeadersVisible == true)
			{
				for(int IdxRow = 0; IdxRow < RowCount; IdxRow++)
				{
					tableArray[IdxRow + RowIncrement, 0] = this.Rows[IdxRow].HeaderCell.Value;
				}
			}
			// Values are written last, after merging and formatting.
			MyExcelRange.set_Value(misValue, tableArray);
			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, Steps++, false, false, "Formating Excel sheet");

			((SmartTableControl)this.Parent).SendProgressNotification(ProgressValue, 0, false, true, "");
		}

		/// <summary>
		/// Draws a continuous outer frame in the given colour and removes inner and diagonal lines,
		/// so a merged range shows only its edge.
		/// </summary>
		private void BorderAround(Excel.Range Range, System.Drawing.Color Color)
		{
			Excel.Borders borders = Range.Borders;
			borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
			borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
			borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
			borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
			borders.Color = System.Drawing.ColorTranslator.ToOle(Color);
			borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
			borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
			borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
			borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
			borders = null;
		}

		/// <summary>
		/// Near maps to left and Far to right; any other value keeps the centre default.
		/// </summary>
		private Excel.XlHAlign GetExcelHAlignment(StringAlignment InAlignment)
		{
			Excel.XlHAlign RetVal = Excel.XlHAlign.xlHAlignCenter;
			switch(InAlignment)
			{
				case StringAlignment.Near:
					RetVal = Excel.XlHAlign.xlHAlignLeft;
					break;
				case StringAlignment.Center:
					RetVal = Excel.XlHAlign.xlHAlignCenter;
					break;
				case StringAlignment.Far:
					RetVal = Excel.XlHAlign.xlHAlignRight;
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// Near maps to top and Far to bottom; any other value keeps the centre default.
		/// </summary>
		private Excel.XlVAlign GetExcelVAlignment(StringAlignment InAlignment)
		{
			Excel.XlVAlign RetVal = Excel.XlVAlign.xlVAlignCenter;
			switch(InAlignment)
			{
				case StringAlignment.Near:
					RetVal = Excel.XlVAlign.xlVAlignTop;
					break;
				case StringAlignment.Center:
					RetVal = Excel.XlVAlign.xlVAlignCenter;
					break;
				case StringAlignment.Far:
					RetVal = Excel.XlVAlign.xlVAlignBottom;
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// Reverse of GetExcelHAlignment; other Excel alignments such as justify fall back to
		/// Center.
		/// </summary>
		private StringAlignment GetTableHAlignment(Excel.XlHAlign InAlignment)
		{
			StringAlignment RetVal = StringAlignment.Center;
			switch(InAlignment)
			{
				case Excel.XlHAlign.xlHAlignLeft:
					RetVal = StringAlignment.Near;
					break;
				case Excel.XlHAlign.xlHAlignCenter:
					RetVal = StringAlignment.Center;
					break;
				case Excel.XlHAlign.xlHAlignRight:
					RetVal = StringAlignment.Far;
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// Reverse of GetExcelVAlignment, with the same Center fallback.
		/// </summary>
		private StringAlignment GetTableVAlignment(Excel.XlVAlign InAlignment)
		{
			StringAlignment RetVal = StringAlignment.Center;
			switch(InAlignment)
			{
				case Excel.XlVAlign.xlVAlignTop:
					RetVal = StringAlignment.Near;
					break;
				case Excel.XlVAlign.xlVAlignCenter:
					RetVal = StringAlignment.Center;
					break;
				case Excel.XlVAlign.xlVAlignBottom:
					RetVal = StringAlignment.Far;
					break;
			}
			return RetVal;
		}

		/// <summary>
		/// Loads the first worksheet's used range into the grid, replacing all columns and rows.
		/// Parent must be a SmartTableControl for the progress messages.
		/// </summary>
		public void ExcelImport(string FileName)
		{
			System.Reflection.Missing missed = System.Reflection.Missing.Value;
			// Start Excel and get Application Object.
			Excel.Application MyExcelApp = new Excel.Application();
			if(MyExcelApp != null)
			{
				MyExcelApp.Visible = false;
				MyExcelApp.ScreenUpdating = false;
				Excel.Workbook MyExWB = null;
				try
				{
					MyExWB = MyExcelApp.Workbooks.Open(FileName, false, false, missed, missed, missed, true,
						Excel.XlPlatform.xlWindows, "\t", false, false,
						missed, false, missed, false);
				}
				catch
				{
					// a file that cannot be opened leaves no hidden Excel running
					MyExcelApp.Quit();
					// The exception still reaches the caller after Excel has been quit.
					throw;
				}
				
				if(MyExWB != null)
				{
					Excel.Worksheet MyExWS = (Excel.Worksheet)MyExWB.Worksheets[1];
					if(MyExWS != null)
					{
						// The grid's cell (0, 0) maps to the first cell of UsedRange, which need
						// not be A1, so a sheet whose data starts lower or further right loads
						// shifted to the top left.
						Excel.Range MyTmpRange = MyExWS.UsedRange;
						// set visual table to the same size as the array:
						this.InitCellDimensions(MyTmpRange.Rows.Count, MyTmpRange.Columns.Count);

						((SmartTableControl)this.Parent).SendProgressNotification(this.ColCount, 0, true, false, "Loading Excel file");
						// get_Value returns a one-based array, hence the loops starting at 1. A single
						// cell comes back as its value alone and is put into such an array.
						object RangeValue = MyTmpRange.get_Value(missed);
						object[,] arrayAllCells = RangeValue as object[,];
						if(arrayAllCells == null)
						{
							arrayAllCells = (object[,])Array.CreateInstance(typeof(object), new int[] {1, 1}, new int[] {1, 1});
							arrayAllCells[1, 1] = RangeValue;
						}
						// get Data from Excel and put it into the Cells
						for(int IdxCol = 1; IdxCol <= ColCount; IdxCol++)
						{
							// Anything that converts to a number is stored as a double rounded to
							// one decimal: 3.14159 becomes 3.1, and numeric text converts too.
							// Content that cannot be converted, dates included, throws and is
							// stored unchanged.
							for(int IdxRow = 1; IdxRow <= RowCount; IdxRow++)
							{
								dgvSmartCell Cell = GetCell(IdxRow-1, IdxCol-1);
								object CellContent = arrayAllCells[IdxRow, IdxCol];
								if(Cell != null && CellContent != null)
								{
										try
										{
											Double val = System.Convert.ToDouble(CellContent);
											Cell.Value = System.Math.Round(val, 1);
										}
										catch
										{
											Cell.Value = CellContent;
										}
								}
							}
							((SmartTableControl)this.Parent).SendProgressNotification(this.ColCount, IdxCol, false, false, "Loading Excel file");
						}
						MyExcelApp.UserControl = false;
						try
						{
							Marshal.ReleaseComObject (MyExWS);
							MyExWS = null;
						}
						catch
						{
						}
					}
					try
					{
						Marshal.ReleaseComObject (MyExWB);
						MyExWB = null;
					}
					catch
					{
					}
				}

				try
				{
					// Quit runs whether or not the workbook opened; the final notification passes
					// true as its fourth argument, as the export does at its end.
					MyExcelApp.Quit();
					Marshal.ReleaseComObject (MyExcelApp);
					MyExcelApp = null;
				}
				catch
				{
				}
			}
			((SmartTableControl)this.Parent).SendProgressNotification(0, 0, false, true, "");
		}

		/// <summary>
		/// Turns a zero-based index into one or two column letters: 0 gives A, 25 gives Z, 26 gives
		/// AA and 52 gives BA. The leading space used for single letters is trimmed, and indices 0
		/// through 701 cover A through ZZ.
		/// </summary>
		private string ColIdxToColString(int InIdx)
		{
			int FirstIdx = InIdx / 26;
			char FirstChar = ' ';
			if(FirstIdx > 0)
			{
				FirstChar = System.Convert.ToChar(65 + FirstIdx - 1);
			}
			int SecondIdx = InIdx % 26;
			char SecondChar;
			SecondChar = System.Convert.ToChar(65 + SecondIdx);
			string RetVal = FirstChar.ToString() + SecondChar.ToString();
			RetVal = RetVal.Trim();
			return RetVal;
		}

		/// <summary>
		/// ColumnWidth is set in character units while Width reads back in points, so the width is
		/// found by search. It starts at 2, grows by 1 until it is at least the target, shrinks by
		/// 0.5 until at most, grows by 0.2 and shrinks by 0.1 the same way, then adds 0.1, ending
		/// at or just above the target. Each probe is a COM call.
		/// </summary>
		private void SetXLSColumnWidth(Excel.Range InColumnRange, int InPixels)
		{
			int Points = PixelToPoint(InPixels);
			// first run: larger than Points
			InColumnRange.ColumnWidth =  2;
			
			while((double)InColumnRange.Width < Points)
			{
				InColumnRange.ColumnWidth = (double)InColumnRange.ColumnWidth + 1;
			}
			while((double)InColumnRange.Width > Points)
			{
				InColumnRange.ColumnWidth = (double)InColumnRange.ColumnWidth - 0.5;
			}
			while((double)InColumnRange.Width < Points)
			{
				InColumnRange.ColumnWidth = (double)InColumnRange.ColumnWidth + 0.2;
			}
			while((double)InColumnRange.Width > Points)
			{
				InColumnRange.ColumnWidth = (double)InColumnRange.ColumnWidth - 0.1;
			}
			InColumnRange.ColumnWidth = (double)InColumnRange.ColumnWidth + 0.1;
		}

		/// <summary>
		/// Same width search as SetXLSColumnWidth, with the column letter taken from IdxCol without
		/// any row-header offset.
		/// </summary>
		private void SetColumnWidth(Excel.Worksheet MySheet, int IdxCol, int InPixels)
		{
			string column = ColIdxToColString(IdxCol);
			Excel.Range c;
			c = (Excel.Range)MySheet.Columns[column, System.Type.Missing];
			int Points = PixelToPoint(InPixels);
			// first run: larger than Points
			c.ColumnWidth =  2;
			
			while((double)c.Width < Points)
			{
				c.ColumnWidth = (double)c.ColumnWidth + 1;
			}
			while((double)c.Width > Points)
			{
				c.ColumnWidth = (double)c.ColumnWidth - 0.5;
			}
			while((double)c.Width < Points)
			{
				c.ColumnWidth = (double)c.ColumnWidth + 0.2;
			}
			while((double)c.Width > Points)
			{
				c.ColumnWidth = (double)c.ColumnWidth - 0.1;
			}
			c.ColumnWidth = (double)c.ColumnWidth + 0.1;
		}

		/// <summary>
		/// Returns null outside the grid; the cast throws InvalidCastException if a cell is not a
		/// dgvSmartCell.
		/// </summary>
		public dgvSmartCell GetCell(int IdxRow, int IdxCol)
		{
			if((IdxRow >= 0) && (IdxRow < RowCount) && (IdxCol >= 0) && (IdxCol < ColCount))
			{
				return (dgvSmartCell)Rows[IdxRow].Cells[IdxCol];
			}
			return null;
		}

		/// <summary>
		/// Declared without override, so it hides DataGridView.RowCount with a read-only value
		/// equal to Rows.Count.
		/// </summary>
		public int RowCount
		{
			get{ return Rows.Count; }
		}

		/// <summary>
		/// Shorthand for Columns.Count used throughout the class.
		/// </summary>
		public int ColCount
		{
			get{ return Columns.Count; }
		}

		// -------------------------- Events -----------------------------------------------
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			// The base handler runs first, so the row already counts in Rows when the manual
			// breaks shift and the pages are recomputed; every added row triggers a full
			// recompute.
			base.OnRowsAdded (e);
			AdaptManualPageBreaksForInsertedOrDeletedBar(e.RowIndex, true);
		}

		protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
		{
			// Manual breaks at or after the removed row move up one before the recompute.
			base.OnRowsRemoved (e);
			AdaptManualPageBreaksForInsertedOrDeletedBar(e.RowIndex, false);
		}

		protected override void OnRowHeightChanged(DataGridViewRowEventArgs e)
		{
			base.OnRowHeightChanged (e);
			UpdateHPageBreaksNew();
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged (e);
			// Only breaks from the changed column's page onward are rebuilt, as
			// UpdateVPageBreaksAfterCol works from that column's left edge.
			UpdateVPageBreaksAfterCol(e.Column.Index);
		}

		protected override void OnColumnHeadersHeightChanged(EventArgs e)
		{
			base.OnColumnHeadersHeightChanged (e);
			// Header height changes also rerun the full horizontal break computation.
			UpdateHPageBreaksNew();
		}
		
		protected override void OnScroll(System.Windows.Forms.ScrollEventArgs e)
		{
			// When scrolling is prevented, the scroll value is held at its old value and the base
			// handler is skipped, so no Scroll event is raised.
			if(this.DoPreventScrolling == true)
			{
				e.NewValue = e.OldValue;
			}
			else
			{
				// After a normal scroll, the parent's break ruler and the parent itself are
				// repainted to follow the new offset.
				base.OnScroll (e);
				((SmartTableControl)this.Parent).HPageBrkRuler.Refresh();
				this.Parent.Refresh();
			}
		}

		/// <summary>
		/// Forwards every selection change to the parent without arguments.
		/// </summary>
		private void SmartTable_OnSelectionChanged(object sender, EventArgs e)
		{
			((SmartTableControl)this.Parent).SendSelChangeNotification();
		}

		/// <summary>
		/// The parent receives the column index first, then the row.
		/// </summary>
		void SmartDataTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			((SmartTableControl)this.Parent).SendDoubleClickNotification(e.ColumnIndex, e.RowIndex);
		}

		void SmartDataTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// X and Y are relative to the clicked cell; they are passed both as separate arguments
			// and inside the new MouseEventArgs.
			MouseEventArgs MouseArgs = new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
			((SmartTableControl)this.Parent).SendClickNotification(e.ColumnIndex, e.RowIndex, e.X, e.Y, MouseArgs);
		}

		/// <summary>
		/// Forwards the cell-enter arguments to the parent unchanged.
		/// </summary>
		void SmartDataTable_CellMouseEnter(object sender, DataGridViewCellEventArgs ea)
		{
			((SmartTableControl)this.Parent).SendCellMouseEnterNotification(ea);
		}

		/// <summary>
		/// Forwards the cell-leave arguments to the parent unchanged.
		/// </summary>
		void SmartDataTable_CellMouseLeave(object sender, DataGridViewCellEventArgs ea)
		{
			((SmartTableControl)this.Parent).SendCellMouseLeaveNotification(ea);
		}
	}
}
