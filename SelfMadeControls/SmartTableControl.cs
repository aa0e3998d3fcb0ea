/*
 * Wraps a SmartDataTable grid in a UserControl and adds an optional caption strip and two
 * page-break rulers. Most public members forward the grid's size, colors, cell content,
 * formatting, selection and Excel save, print and load calls to the grid. ResizeControl does all
 * layout: it stacks the caption, the top ruler and the left ruler inward from the control's edge
 * and gives the remaining rectangle to the table, and every show or hide setter goes through it.
 * Each ruler draws its page breaks onto its own bitmap and lets the user drag a break with the
 * left button; on release the break snaps to a position reported by the table. Two fields hold the
 * drag state and are shared by both rulers, and the Send...Notification methods turn calls into
 * this control's events.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GeneralHelpers;
using IxdeNix;
using IxdeNix.Events;

#endregion

namespace SelfMadeControls
{
    public partial class SmartTableControl : UserControl
    {
        /// <summary>
        /// Grid that holds the cells, headers, page-break lists and page properties. Nearly every
        /// public member forwards to it, so it must exist before any of them runs; the constructor
        /// creates it before it assigns ScrollBars for this reason.
        /// </summary>
        SmartDataTable MyTable;
        /// <summary>
        /// Caption strip across the top. The constructor creates it with this control as parent,
        /// and only ResizeControl positions and shows it.
        /// </summary>
        Label CaptionLabel;

        /// <summary>
        /// Backing flags for the Show... and EnableMove... properties. DoShowCaption starts false,
        /// so the caption stays hidden until ShowCaption is set to true.
        /// </summary>
        bool DoShowCaption;
        bool DoShowLeftRuler;
        bool DoShowTopRuler;
        bool DoEnableMoveVertPageBreaks;
        bool DoEnableMoveHorzPageBreaks;

        /// <summary>
        /// Mouse position in ruler coordinates, recorded by MouseDown on either ruler. A drag
        /// measures its offset from this point, and MouseUp resets it to (0,0).
        /// </summary>
        Point PntMouseDown;
        /// <summary>
        /// Index of the page break being dragged, or -1 when none is. One field serves both rulers:
        /// it indexes HPageBreaks during a drag on the left ruler and VPageBreaks during a drag on
        /// the top ruler.
        /// </summary>
        int GrabbedPBreak;

        // ==================================================================================
        public event ProgEventHandler_SmartTable Progress;

        // ==================================================================================
        [Browsable(false)]
        public new RightToLeft RightToLeft
        {
            // These shadowing members hide inherited properties from the designer's property grid
            // through Browsable(false). Getters and setters pass straight to base, so code that
            // sets them at runtime gets the normal base behaviour.
            get { return base.RightToLeft; }
            set { base.RightToLeft = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new bool UseWaitCursor
        {
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new ControlBindingsCollection DataBindings
        {
            // Only a getter is declared, matching the base property, which has no setter.
            get { return base.DataBindings; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }


        // ==================================================================================
        [Browsable(false)]
        public new bool CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new bool AutoScroll
        {
            get { return base.AutoScroll; }
            set { base.AutoScroll = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Size AutoScrollMargin
        {
            get { return base.AutoScrollMargin; }
            set { base.AutoScrollMargin = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Size AutoScrollMinSize
        {
            get { return base.AutoScrollMinSize; }
            set { base.AutoScrollMinSize = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new AutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { base.MaximumSize = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Padding Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            // The assigned value is discarded: every set writes SystemColors.ControlText to the
            // base property.
            set { base.ForeColor = SystemColors.ControlText; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            // Same pattern as ForeColor: every assignment resets the base background to
            // SystemColors.Control whatever the value. The grid's own colors are set through
            // BkgColor and TxtColor.
            set { base.BackColor = SystemColors.Control; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new string AccessibleName
        {
            get { return base.AccessibleName; }
            set { base.AccessibleName = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new string AccessibleDescription
        {
            get { return base.AccessibleDescription; }
            set { base.AccessibleDescription = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new AccessibleRole AccessibleRole
        {
            get { return base.AccessibleRole; }
            set { base.AccessibleRole = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new Cursor Cursor
        {
            get { return base.Cursor; }
            set { base.Cursor = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set { base.ContextMenu = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new AutoValidate AutoValidate
        {
            get { return base.AutoValidate; }
            set { base.AutoValidate = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        // ==================================================================================
        [Browsable(false)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool MyDoubleBuffered
        {
            // Double buffering here is a setting of the inner grid, not of this control; both
            // directions go through the table's helper methods.
            get { return MyTable.GetDoubleBuffered(); }
            set { MyTable.SetDoubleBuffered(value); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public DrawingHelpers.ThreeDStyle CellBorderThreeDStyle
        {
            // The setter calls the table's method rather than assigning the property, so the table
            // can apply the new style to its cells.
            get { return MyTable.CellBorderThreeDStyle; }
            set { MyTable.SetCellBorderThreeDStyle(value); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public string TableName
        {
            get
            {
                // The constructor builds the caption label, so this fallback only applies before
                // the label exists.
                if (CaptionLabel != null)
                    return CaptionLabel.Text;
                return "New Table";
            }

            // Changes the label text and repaints only the label. No new layout is needed because
            // the caption height is fixed at 15 pixels.
            set { UpdateCaptionText(value); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool ShowCellToolTip
        {
            get { return MyTable.ShowCellToolTips; }
            set { MyTable.ShowCellToolTips = value; }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool ShowCaption
        {
            get { return DoShowCaption; }
            // Goes through ShowHideCaption so the table moves down or up by the caption height.
            set { ShowHideCaption(value); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool ShowLeftRuler
        {
            get { return DoShowLeftRuler; }
            // Passes the current top-ruler flag unchanged so that only the left ruler toggles;
            // ShowHideRulers then lays out everything again.
            set { ShowHideRulers(value, DoShowTopRuler); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool ShowTopRuler
        {
            get { return DoShowTopRuler; }
            // Mirror of ShowLeftRuler: the left-ruler flag is kept and only the top ruler toggles.
            set { ShowHideRulers(DoShowLeftRuler, value); }
        }

        // ==================================================================================
        [Category("Appearance")]
        public ScrollBars ScrollBars
        {
            get { return MyTable.ScrollBars; }
            set
            {
                // Refresh repaints the grid at once with the new scroll bar setting.
                MyTable.ScrollBars = value;
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool RowHeadersVisible
        {
            get { return MyTable.RowHeadersVisible; }
            set
            {
                // Row header visibility also changes where vertical breaks appear on the top
                // ruler, because the ruler handlers add RowHeadersWidth only while the headers are
                // visible.
                MyTable.RowHeadersVisible = value;
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool ColHeadersVisible
        {
            get { return MyTable.ColumnHeadersVisible; }
            set
            {
                // Likewise, column header visibility decides whether ColumnHeadersHeight shifts
                // the markers on the left ruler.
                MyTable.ColumnHeadersVisible = value;
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool EnableMoveVertPageBreaks
        {
            get { return DoEnableMoveVertPageBreaks; }
            set
            {
                // The ruler paint and mouse handlers read this flag. Refresh repaints this control
                // together with its child rulers, so the markers switch between draggable bars and
                // plain lines.
                DoEnableMoveVertPageBreaks = value;
                Refresh();
            }
        }

        // ==================================================================================
        [Category("Appearance")]
        public bool EnableMoveHorzPageBreaks
        {
            get { return DoEnableMoveHorzPageBreaks; }
            set
            {
                DoEnableMoveHorzPageBreaks = value;
                Refresh();
            }
        }

        // ==================================================================================
        [Category("Color")]
        public Color BkgColor
        {
            get { return MyTable.BackgroundColor; }
            set { MyTable.SetBackColor(value); }
        }

        // ==================================================================================
        [Category("Color")]
        public Color TxtColor
        {
            get { return MyTable.ForeColor; }
            set { MyTable.SetForeColor(value); }
        }

        // ==================================================================================
        [Category("Color")]
        public Color GridColor
        {
            get { return MyTable.CellGridColor; }
            set
            {
                // Calls this control's Refresh rather than the grid's, so the rulers and the
                // caption are repainted along with the grid.
                MyTable.SetCellGridColor(value);
                Refresh();
            }
        }

        // ==================================================================================
        [Category("Color")]
        public Color HeaderBkgColor
        {
            // The getter reports only the column header color. The setter keeps row and column
            // headers equal, so the two normally match.
            get { return MyTable.ColumnHeadersDefaultCellStyle.BackColor; }
            set
            {
                MyTable.RowHeadersDefaultCellStyle.BackColor = value;
                MyTable.ColumnHeadersDefaultCellStyle.BackColor = value;
                // The selection back colors get the same value so that a header keeps its color
                // when its row or column is selected.
                MyTable.RowHeadersDefaultCellStyle.SelectionBackColor = value;
                MyTable.ColumnHeadersDefaultCellStyle.SelectionBackColor = value;
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Color")]
        public Color HeaderTxtColor
        {
            get { return MyTable.ColumnHeadersDefaultCellStyle.ForeColor; }
            set
            {
                MyTable.RowHeadersDefaultCellStyle.ForeColor = value;
                MyTable.ColumnHeadersDefaultCellStyle.ForeColor = value;
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Color")]
        public Color SelectionColor
        {
            get { return MyTable.DefaultCellStyle.SelectionBackColor; }
            set { MyTable.SetSelectionColor(value); }
        }

        // ==================================================================================
        [Category("Color")]
        public Color CaptionBkgColor
        {
            get { return CaptionLabel.BackColor; }

            set
            {
                CaptionLabel.BackColor = value;
                // The text color is worked out again from each new background, so the black
                // ForeColor set in the constructor does not survive a background change.
                AdaptCaptionTxtColor();
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Table Size")]
        public int RowCount
        {
            get { return MyTable.Rows.Count; }
            set
            {
                // Rows are resized at the end of the collection: extra rows are removed starting
                // from the last one, and missing rows are appended through the table's AddRow.
                // Negative values count as 0. Example: setting 5 rows to 3 removes indexes 4 and
                // 3, and setting 5 rows to 7 appends indexes 5 and 6.
                int PrevRowCount = MyTable.Rows.Count;
                value = Math.Max(0, value);

                // Remove rows
                for (int i = PrevRowCount - 1; i >= value; i--)
                    MyTable.Rows.RemoveAt(MyTable.Rows.Count - 1);

                // Add rows
                for (int i = PrevRowCount; i < value; i++)
                    MyTable.AddRow();

                // A single refresh follows all removals and additions.
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        [Category("Table Size")]
        public int ColCount
        {
            get { return MyTable.Columns.Count; }

            set
            {
                // Works like RowCount, but at least one column always remains because values below
                // 1 become 1. New columns are text columns 60 wide whose header text is their
                // index, so growing from 2 to 4 columns appends columns headed "2" and "3".
                int PrevColCount = MyTable.Columns.Count;
                value = Math.Max(1, value);

                // Remove cols
                for (int i = PrevColCount - 1; i >= value; i--)
                    MyTable.Columns.RemoveAt(MyTable.Columns.Count - 1);

                // Add cols
                for (int i = PrevColCount; i < value; i++)
                    MyTable.AddTextColumn(60, i.ToString());
                MyTable.Refresh();
            }
        }

        // ==================================================================================
        // Other than with C++, we can no more save and retrieve data directly by address
        // Accessing a cell's content must be done by this indexed property.
        // set for storing a new value

        public string this[int iRow, int iCol]
        {
            // Both directions take zero-based row and column indexes and go straight to the table.
            // Unlike the header accessors further down, nothing here checks the range.
            get { return MyTable.GetCellContent(iRow, iCol); }
            set { MyTable.FillCell(iRow, iCol, value); }
        }

        // ==================================================================================
        public dgvSmartCell GetCell(int IdxRow, int IdxCol)
        {
            // Returns the grid's own cell object, giving access to cell properties this control
            // does not forward.
            return MyTable.GetCell(IdxRow, IdxCol);
        }

        // ==================================================================================
        public SmartTableControl()
        {
            // Must run first because it creates the two ruler PictureBoxes that ResizeControl
            // positions at the end of the constructor.
            InitializeComponent();

            // The label is attached by setting Parent, so it becomes a child control beside the
            // two rulers from the designer code.
            CaptionLabel = new Label();
            CaptionLabel.Parent = this;
            CaptionLabel.BackColor = Color.WhiteSmoke;
            CaptionLabel.ForeColor = Color.Black;
            CaptionLabel.BorderStyle = BorderStyle.None;
            CaptionLabel.Text = "New Table";

            // The first table rectangle is the full client area. ResizeControl at the end of the
            // constructor replaces it with the area left over after caption and rulers.
            Rectangle MyRect = Rectangle.FromLTRB(ClientRectangle.Left, ClientRectangle.Top,
                ClientRectangle.Right, ClientRectangle.Bottom);
            MyTable = new SmartDataTable(this, MyRect);

            // Goes through the ScrollBars property, which writes to MyTable and refreshes it, so
            // this line must stay after the table is created.
            ScrollBars = ScrollBars.Vertical;
            // Replaces the designer's AutoScaleMode.None with DPI scaling measured against 96 dpi.
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96, 96);
            // Replaces the designer's Fixed3D border, so ResizeControl works with the 1-pixel
            // margin.
            BorderStyle = BorderStyle.None;

            PntMouseDown = new Point();
            // -1 means no page break is being dragged.
            GrabbedPBreak = -1;

            DoShowLeftRuler = false;
            DoShowTopRuler = false;


            // Lays out the control for the starting flags. Caption and both rulers are hidden, so
            // the table gets the client area inset by the border.
            ResizeControl();
        }

        // ==================================================================================
        private void AdaptCaptionTxtColor()
        {
            // DrawingHelpers chooses a text color suited to the given background color.
            var DH = new DrawingHelpers();
            CaptionLabel.ForeColor = DH.GetTxtColorFrmBkg(CaptionLabel.BackColor);
        }

        // ==================================================================================
        private void ShowHideCaption(bool DoShow)
        {
            // Stores the flag and then recomputes the whole layout, because the caption moves the
            // table's top edge by 15 pixels.
            DoShowCaption = DoShow;
            ResizeControl();
        }

        // ==================================================================================
        private void ShowHideRulers(bool DoShowLeft, bool DoShowTop)
        {
            // Both flags are set together because the top ruler pushes the left ruler and the
            // table down, and the left ruler pushes the table right.
            DoShowLeftRuler = DoShowLeft;
            DoShowTopRuler = DoShowTop;
            ResizeControl();
        }

        // ==================================================================================
        private void ResizeControl()
        {
            // Margin kept free on every side: 3 pixels with a Fixed3D border, 1 otherwise.
            int Border = 1; // and not zero, needed for pgBreak Controls
            if (BorderStyle == BorderStyle.Fixed3D)
                Border = 3;

            CaptionLabel.Location = new Point(Border, Border);
            // The caption fills the width between the two borders at a fixed height of 15.
            CaptionLabel.Size = new Size(ClientRectangle.Width - 2*Border, 15);
            CaptionLabel.Visible = DoShowCaption;

            // YOffset and XOffset track the top-left corner of the space not yet used; each
            // visible part moves it down or to the right.
            int YOffset = Border;
            if (DoShowCaption)
                YOffset += 15;

            int XOffset = Border;

          if (DoShowTopRuler)
            {
                // The top ruler starts just below the caption and reaches the right border. With
                // Border 1 and a client width of 300, Left is 1 and Width is 298.
                VPageBrkRuler.Left = ClientRectangle.Left + XOffset;
                VPageBrkRuler.Top = ClientRectangle.Top + YOffset;
                VPageBrkRuler.Width = ClientRectangle.Width - VPageBrkRuler.Left - Border;
                // The ruler is 18 pixels high but 20 are reserved below, leaving a 2-pixel gap
                // before the next part.
                VPageBrkRuler.Height = 18;
                // The ruler paints into its Image, so each layout builds a new bitmap of the new
                // size and disposes the old one to free its GDI memory.
                if (VPageBrkRuler.Image != null)
                    VPageBrkRuler.Image.Dispose();
                VPageBrkRuler.Image = new Bitmap(VPageBrkRuler.ClientRectangle.Width, VPageBrkRuler.ClientRectangle.Height);
                YOffset += 20;
                VPageBrkRuler.Show();
            }
            else
                VPageBrkRuler.Hide();


            // Horizontal Ruler
            if (DoShowLeftRuler)
            {
                HPageBrkRuler.Left = ClientRectangle.Left + Border;
                // The left ruler begins below the caption and the top ruler and reaches down to
                // the bottom border.
                HPageBrkRuler.Top = ClientRectangle.Top + YOffset;
                HPageBrkRuler.Width = 18;
                HPageBrkRuler.Height = ClientRectangle.Height - HPageBrkRuler.Top - Border;
                if (HPageBrkRuler.Image != null)
                    HPageBrkRuler.Image.Dispose();
                HPageBrkRuler.Image = new Bitmap(HPageBrkRuler.ClientRectangle.Width, HPageBrkRuler.ClientRectangle.Height);
                // The ruler is 18 pixels wide, and 20 are reserved to leave a 2-pixel gap before
                // the table.
                XOffset += 20;
                HPageBrkRuler.Show();
            }
            else
                HPageBrkRuler.Hide();

            // Set the Table Rect
            Rectangle TblRect = Rectangle.FromLTRB(XOffset, YOffset, ClientRectangle.Width - Border,
                ClientRectangle.Height - Border);
            MyTable.ResizeTableRect(TblRect);
            // Repaints the control and its children so the rulers draw into their new bitmaps.
            Refresh();
        }

        // ==================================================================================
        private void UpdateCaptionText(string TableName)
        {
            CaptionLabel.Text = TableName;
            CaptionLabel.Refresh();
        }

        // ==================================================================================
        public void DeleteAllCells()
        {
            // Shrinks the table to one column and no rows through the size properties, writes an
            // empty string to cell (0,0) and empties the vertical page-break list. This method
            // leaves the horizontal break list alone.
            ColCount = 1;
            RowCount = 0;
            this[0, 0] = "";
            MyTable.VPageBreaks.Clear();
        }

        // ==================================================================================
        public void ClearTable()
        {
            // No cell deletion but datacontent clearing
            MyTable.ClearTable();
        }

        // ==================================================================================
        public bool SaveTable(ref string FileName, string SheetName, bool SaveDirectly)
        {
            // One ExcelOut call handles both saving and printing, and the xlout value selects
            // which. FileName is passed by ref so the table can return the file name it used, and
            // the bool result is passed back to the caller.
            return MyTable.ExcelOut(ref FileName, xlout.Save, SheetName, SaveDirectly);
        }

        // ==================================================================================
        public void PrintTable(string SheetName)
        {
            // Printing passes an empty local string as the ref file name, and the result of
            // ExcelOut is not used.
            string PseudoFN = "";
            MyTable.ExcelOut(ref PseudoFN, xlout.Print, SheetName, false);
        }

        // ==================================================================================
        public bool AddTable(string DstFileName, string SrcFileName)
        {
            // Passes both file names to the table and returns the table's bool result.
            return MyTable.AddExcelWorkSheet(DstFileName, SrcFileName);
        }

        // ==================================================================================
        public void LoadTable(string FileName)
        {
            // The import goes entirely through the table, which fills the grid itself.
            MyTable.ExcelImport(FileName);
        }

        // ==================================================================================
        public void SetColHeaderValue(int IdxCol, string strVal)
        {
            // An index outside the existing columns is ignored without any error.
            if (IdxCol >= 0 && IdxCol < MyTable.Columns.Count)
                MyTable.Columns[IdxCol].HeaderCell.Value = strVal;
        }

        // ==================================================================================
        public string GetColHeaderValue(int IdxCol)
        {
            // Returns "" for an index outside the columns; for a valid index it returns the header
            // value converted with ToString.
            string strVal = "";
            if (IdxCol >= 0 && IdxCol < MyTable.Columns.Count)
                strVal = MyTable.Columns[IdxCol].HeaderCell.Value.ToString();
            return strVal;
        }

        // ==================================================================================
        public void SetRowHeaderValue(int IdxRow, string strVal)
        {
            // As with columns, an invalid row index does nothing.
            if (IdxRow >= 0 && IdxRow < MyTable.Rows.Count)
                MyTable.Rows[IdxRow].HeaderCell.Value = strVal;
        }

        // ==================================================================================
        public string GetRowHeaderValue(int IdxRow)
        {
            // Returns "" for a row index out of range.
            string strVal = "";
            if (IdxRow >= 0 && IdxRow < MyTable.Rows.Count)
                strVal = MyTable.Rows[IdxRow].HeaderCell.Value.ToString();
            return strVal;
        }

        // ==================================================================================
        public void SetRowHeaderWidth(float InWidth, CellSizeUnit InUnit)
        {
            // The row header width goes through the column width routine with index -1 and the
            // flag true. SetColumnWidth below passes the flag false for ordinary columns.
            MyTable.SetColumnWidth(-1, InWidth, InUnit, true);
        }

        // ==================================================================================
        public void SetCellBkgColor(int IdxRow, int IdxCol, Color InColor)
        {
            MyTable.SetCellBkgColor(InColor, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetCellTxtColor(int IdxRow, int IdxCol, Color InColor)
        {
            MyTable.SetCellTxtColor(InColor, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetCellTxtFont(int IdxRow, int IdxCol, Font InFont)
        {
            MyTable.SetCellTxtFont(InFont, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetMergeAreaTxtFont(int RowStart, int ColStart, int RowEnd, int ColEnd, Font InFont)
        {
            // Sets the font one cell at a time over the inclusive rectangle. Rows 2 to 3 with
            // columns 0 to 1 touch four cells; if a start is greater than its end, nothing is set.
            for (int r = RowStart; r <= RowEnd; r++)
			{
	        for (int c = ColStart; c <= ColEnd; c++)
	          MyTable.SetCellTxtFont(InFont, r, c);
      	  }
        }

        // ==================================================================================
        // for a whole range
        public void SetPadding( int RowStart, int RowEnd, Padding Padding)
        {
           // The row range is inclusive, and each row goes separately to the table's single-row
           // SetPadding.
           for (int r = RowStart; r <= RowEnd; r++)
             MyTable.SetPadding(r, Padding);        	  
        }

        // ==================================================================================
        public void SetPadding(int Row, Padding Padding)
        {
            MyTable.SetPadding(Row, Padding);        	  
        }

        // ==================================================================================
        public void SetColumnWidth(int IdxCol, float InWidth, CellSizeUnit InUnit)
        {
            // Ordinary columns pass false as the last argument, unlike the row header call above.
            MyTable.SetColumnWidth(IdxCol, InWidth, InUnit, false);
        }

        // ==================================================================================
        public int GetColumnWidth_Pixel(int IdxCol)
        {
            // The width comes back in pixels whatever unit it was set in.
            return MyTable.GetColumnWidth_Pixel(IdxCol);
        }

        // ==================================================================================
        public void SetRowHeight(int IdxRow, int InHeight, CellSizeUnit InUnit)
        {
            // The height is an int here, while SetColumnWidth takes a float width.
            MyTable.SetRowHeight(IdxRow, InHeight, InUnit);
        }

        // ==================================================================================
        public void SetColumnContentAlignment(DataGridViewContentAlignment InAlign, int IdxCol)
        {
            MyTable.SetColumnContentAlignment(InAlign, IdxCol);
        }

        // ==================================================================================
        public void SetCellContentAlignment(DataGridViewContentAlignment InAlign, int IdxRow, int IdxCol)
        {
            MyTable.SetCellContentAlignment(InAlign, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetCellReadOnlyState(bool ReadOnly, int IdxRow, int IdxCol)
        {
            MyTable.SetCellReadOnlyState(ReadOnly, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetCellTextWrapMode(bool DoWrap, int IdxRow, int IdxCol)
        {
            MyTable.SetCellTextWrapMode(DoWrap, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void SetCellLockState(bool InLocked, int IdxRow, int IdxCol)
        {
            MyTable.SetCellLockState(InLocked, IdxRow, IdxCol);
        }

        // ==================================================================================
        public void MergeCells(int IdxRowStart, int IdxColStart, int IdxRowEnd, int IdxColEnd)
        {
            MyTable.MergeCells(IdxRowStart, IdxColStart, IdxRowEnd, IdxColEnd);
        }

        // ==================================================================================
        public void SetCellBitmap(int IdxRow, int IdxCol, Bitmap InBitmap)
        {
            // Forwards to the table's SetImgBitmap with row before column, as it receives them.
            MyTable.SetImgBitmap(IdxRow, IdxCol, InBitmap);
        }

        // ==================================================================================
        public void SetSelectionMode(DataGridViewSelectionMode InMode, bool InMultiselect)
        {
            // Both settings are written straight to the grid.
            MyTable.SelectionMode = InMode;
            MyTable.MultiSelect = InMultiselect;
        }

        // ==================================================================================
        public int GetRangeHeight(int IdxFirstRow, int IdxLastRow)
        {
            return MyTable.GetRangeHeight(IdxFirstRow, IdxLastRow);
        }

        // ==================================================================================
        public int GetRangeWidth(int IdxFirstCol, int IdxLastCol)
        {
            return MyTable.GetRangeWidth(IdxFirstCol, IdxLastCol);
        }

        // ==================================================================================
        public Rectangle GetRangeRectangle(int IdxFirstCol, int IdxFirstRow, int IdxLastCol, int IdxLastRow)
        {
            // The arguments are passed through unchanged, column before row for each corner.
            return MyTable.GetRangeRectangle(IdxFirstCol, IdxFirstRow, IdxLastCol, IdxLastRow);
        }

        // ==================================================================================
        public DataGridViewSelectedRowCollection GetSelectedRows()
        {
            // Returns the grid's own SelectedRows collection.
            return MyTable.SelectedRows;
        }

        // ==================================================================================
        public void SetSelectedRows(int RowIndex, bool boolean)
        {
          // Selects or deselects a row by setting each of its cells. ColCount is read on every
          // pass, so the loop covers the grid's current columns.
          for (int i = 0; i < ColCount; i++)
            SetSelection(RowIndex, i, boolean);
        }

        // ==================================================================================
        public string GetCellContent(int IdxRow, int IdxCol)
        {
            return MyTable.GetCellContent(IdxRow, IdxCol);
        }


        // ==================================================================================
        public int HorizontalScrollingOffset
        {
            get { return MyTable.HorizontalScrollingOffset; }

            set { 
              // Negative offsets are raised to 0 before they reach the grid; any upper limit is
              // left to the grid.
              value = Math.Max(0, value);
              MyTable.HorizontalScrollingOffset = value;
            }
        }

        // ==================================================================================
        public void SetSelection(int IdxRow, int IdxCol, bool Selected)
        {
            MyTable.SetSelection(IdxRow, IdxCol, Selected);
        }

        // ==================================================================================
        public void ClearSelection()
        {
            MyTable.ClearSelection();
        }

        // ==================================================================================
        public void SetScrollPrevention(bool DoPrevent)
        {
            // Only stores the flag on the table; the table decides what it does.
            MyTable.DoPreventScrolling = DoPrevent;
        }

        // ==================================================================================
        public void SetPageFormatAndOrientation(PagePorperties.Format InFormat, PagePorperties.Orientation InOrientation)
        {
            // Both values are written into the table's MyPageProperties, which
            // GetPageFormatAndOrientation returns.
            MyTable.MyPageProperties.MyFormat = InFormat;
            MyTable.MyPageProperties.MyOrientation = InOrientation;
        }

        // ==================================================================================
        public PagePorperties GetPageFormatAndOrientation()
        {
            return MyTable.MyPageProperties;
        }

        // ==================================================================================
        public void SendProgressNotification(int InMax, int InPos, bool InStart, bool InEnd, string InDescr)
        {
            // The event arguments are built on every call, but the event is raised only when at
            // least one handler is attached.
            var PEA = new ProgEventArgs_SmartTable(InMax, InPos, InStart, InEnd, InDescr);
            if (Progress != null)
                Progress(this, PEA);
        }

        // ==================================================================================
        public void SendSelChangeNotification()
        {
            // Raises SelectionChanged through the virtual OnSelectionChanged, so a subclass can
            // override how it is raised.
            var ea = new SelEventArgs();
            OnSelectionChanged(ea);
        }

        // ==================================================================================
        protected virtual void OnSelectionChanged(SelEventArgs ea)
        {
            // The null check skips raising when no handler is attached.
            if (SelectionChanged != null)
                SelectionChanged(this, ea);
        }

        // ==================================================================================
        public event SelectionEventHandler SelectionChanged;

        // ==================================================================================
        public event DoubleClickEventHandler MyDoubleClick;

        // ==================================================================================
        public void SendDoubleClickNotification(int ColumnIndex, int RowIndex)
        {
            // The column index comes first, then the row, both in the method signature and in the
            // event arguments.
            var ea = new DoubleClickEventArgs(ColumnIndex, RowIndex);
            OnDoubleClick(ea);
        }

        // ==================================================================================
        protected virtual void OnDoubleClick(DoubleClickEventArgs ea)
        {
            if (MyDoubleClick != null)
                MyDoubleClick(this, ea);
        }

        // ==================================================================================
        public event CellMouseLeftClickEventHandler MyCellLeftMouseClick;

        // ==================================================================================
        public event CellMouseRightClickEventHandler MyCellRightMouseClick;

        // ==================================================================================
        public void SendClickNotification(int columnIndex, int rowIndex,
                                          int locationX, int locationY,
                                          MouseEventArgs mea)
        {
            // Only the right and left buttons raise an event; for any other button the arguments
            // are built and nothing is raised.
            var ea = new CellClickEventArgs(columnIndex, rowIndex, locationX, locationY, mea);

            if (mea.Button == MouseButtons.Right)
                OnRightClick(ea);
            else if (mea.Button == MouseButtons.Left)
                OnLeftClick(ea);
        }

        // ==================================================================================
        protected virtual void OnLeftClick(CellClickEventArgs ea)
        {
            // Same null-checked raise pattern as the other events.
            if (MyCellLeftMouseClick != null)
                MyCellLeftMouseClick(this, ea);
        }

        // ==================================================================================
        protected virtual void OnRightClick(CellClickEventArgs ea)
        {
            if (MyCellRightMouseClick != null)
                MyCellRightMouseClick(this, ea);
        }

        // ==================================================================================
        public event CellMouseEnterEventHandler MyCellMouseEnter;

        // ==================================================================================
        public event CellMouseLeaveEventHandler MyCellMouseLeave;

        // ==================================================================================
        public void SendCellMouseLeaveNotification(DataGridViewCellEventArgs ea)
        {
            // The grid's own event arguments are passed on unchanged.
            OnCellMouseLeave(ea);
        }

        // ==================================================================================
        protected virtual void OnCellMouseLeave(DataGridViewCellEventArgs ea)
        {
            if (MyCellMouseLeave != null)
                MyCellMouseLeave(this, ea);
        }

        // ==================================================================================
        public void SendCellMouseEnterNotification(DataGridViewCellEventArgs ea)
        {
            OnCellMouseEnter(ea);
        }

        // ==================================================================================
        protected virtual void OnCellMouseEnter(DataGridViewCellEventArgs ea)
        {
            if (MyCellMouseEnter != null)
                MyCellMouseEnter(this, ea);
        }

        // ==================================================================================
        private void SmartTableControl_Resize(object sender, EventArgs e)
        {
            // Every size change runs the full layout again, which also rebuilds both ruler
            // bitmaps.
            ResizeControl();
        }

        // ==================================================================================
        private void SmartTableControl_Paint(object sender, PaintEventArgs e)
        {
            // Painting this control forces immediate repaints of both rulers, the caption and the
            // grid.
            VPageBrkRuler.Refresh();
            HPageBrkRuler.Refresh();
            CaptionLabel.Refresh();
            MyTable.Refresh();
        }

        // ==================================================================================
        // MovePageBreak Horz. + Vert.
        // ==================================================================================
        private void HPageBrkRuler_MouseMove(object sender, MouseEventArgs e)
        {
            // detect pBreak
            bool IsOnPgBreak = false;
            // The coordinates are relative to the ruler, in the same space as the positions
            // GetWinPosFromShiftPos returns.
            var MouseRelPt = new Point(e.X, e.Y);

            // Note: We always send the mouse rel. positions -> Attention
            if (DoEnableMoveHorzPageBreaks)
            {
                // The left ruler marks row breaks, so the column header height shifts the grid
                // rows down. Together with the vertical scroll offset, it converts the break
                // position into ruler coordinates.
                int YOffset = 0;
                if (MyTable.ColumnHeadersVisible)
                    YOffset = MyTable.ColumnHeadersHeight;
                for (int i = 0; i < MyTable.HPageBreaks.Count; i++)
                {
                    var PB = (PageBreak) MyTable.HPageBreaks[i];
                    // Converts the break's stored position into ruler pixels, taking the vertical
                    // scroll offset and the header offset into account.
                    int PBreakPos = PB.GetWinPosFromShiftPos(MyTable.VerticalScrollingOffset, YOffset);

                    // The hit band covers the ruler's full width and runs 30 pixels from 15 above
                    // the break. For a break at y 120, pointer positions from 105 to 134 count as
                    // on it.
                    var PBreakRect = Rectangle.FromLTRB(0, PBreakPos - 15, HPageBrkRuler.Width,
                        PBreakPos + 15);
                    if (PBreakRect.Contains(MouseRelPt))
                    {
                        // Dragging starts here, not in MouseDown. The first move with the left
                        // button held over a band grabs that break, but only when no break is
                        // already grabbed.
                        IsOnPgBreak = true;

                        // Initiate move
                        if (e.Button == MouseButtons.Left && GrabbedPBreak == -1)
                            GrabbedPBreak = i;
                        // The loop stops at the first band that contains the point, so where bands
                        // overlap the break with the lower index wins.
                        break;
                    }
                }
            }

            // Cursor shape
            if (IsOnPgBreak)
                Cursor.Current = Cursors.HSplit;
            else
                Cursor.Current = Cursors.Default;

            // Move
            if (GrabbedPBreak >= 0)
            {
                // Once a break is grabbed, the drag goes on even after the pointer leaves the
                // band, until MouseUp clears the index.
                var PB = (PageBreak) MyTable.HPageBreaks[GrabbedPBreak];
                if (PB != null)
                {
                    // The delta is measured from the MouseDown point, not from where the grab
                    // began. Example: press at y 210 with the break stored at 200, pointer now at
                    // 240, gives a delta of 30 and a new position of 230.
                    int Delta = MouseRelPt.Y - PntMouseDown.Y;

                    // Do the shift
                    int ShiftedPos = PB.UnshiftedRulerPos + Delta;
                    // Positions outside ShiftRangeStart to ShiftRangeEnd are rejected, not
                    // clamped, so the marker stays at its last accepted position while the pointer
                    // is past a limit.
                    if (ShiftedPos >= PB.ShiftRangeStart && ShiftedPos <= PB.ShiftRangeEnd)
                    {
                        PB.ShiftedRulerPos = ShiftedPos;
                        HPageBrkRuler.Refresh();
                    }
                }
            }
        }

        // ==================================================================================
        private void HPageBrkRuler_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag and resets the reference point before any snapping, whether or not
            // moving is enabled.
            GrabbedPBreak = -1;
            PntMouseDown = new Point();

            if (DoEnableMoveHorzPageBreaks )
			{
	          if (MyTable.HPageBreaks.Count  > 0)
			  {
                // Every break whose shifted position differs from its stored position counts as
                // moved. The count is read again on each pass because UpdateHPageBreaksNew runs
                // inside the loop.
                for (int i = 0; i < MyTable.HPageBreaks.Count; i++)
                {
                    var PB = (PageBreak) MyTable.HPageBreaks[i];
                    if (PB.ShiftedRulerPos != PB.UnshiftedRulerPos)
                    {
                        int IdxCell = 0;
                        int NewRulerPos = 0;
                        // The table returns the row nearest to the dropped position together with
                        // that row's ruler position. Both the shifted and the stored position are
                        // set to that value, so the two match again and the next release skips
                        // this break.
                        MyTable.FindNearestRow(PB.ShiftedRulerPos, ref IdxCell, ref NewRulerPos);
                        PB.UnshiftedRulerPos = NewRulerPos;
                        PB.ShiftedRulerPos  = PB.UnshiftedRulerPos;
                        // The break is flagged as manual and gets the row index, and then the
                        // table recomputes its horizontal breaks, once for each snapped break.
                        PB.ManualBreak = true;
                        PB.IdxCell = IdxCell;
                        MyTable.UpdateHPageBreaksNew();
                    }
                }
                HPageBrkRuler.Refresh();
			  }
			}
        }

        // ==================================================================================
        private void HPageBrkRuler_MouseDown(object sender, MouseEventArgs e)
        {
            // Only records the press point; the drag itself begins in MouseMove.
            PntMouseDown = new Point(e.X, e.Y);
        }

        // ==================================================================================
        private void VPageBrkRuler_MouseDown(object sender, MouseEventArgs e)
        {
            // Same for the top ruler; both rulers write into the one shared field.
            PntMouseDown = new Point(e.X, e.Y);
        }

        // ==================================================================================
        private void VPageBrkRuler_MouseMove(object sender, MouseEventArgs e)
        {
            // detect pBreak
            bool IsOnPgBreak = false;
            var MouseRelPt = new Point(e.X, e.Y);

            // Note: We always send the mouse relative positions -> Attention
            if (DoEnableMoveVertPageBreaks)
            {
                // The top ruler marks column breaks, so visible row headers shift them right by
                // their width, just as the header height does on the left ruler.
                int XOffset = 0;
                if (MyTable.RowHeadersVisible)
                    XOffset = MyTable.RowHeadersWidth;
                for (int i = 0; i < MyTable.VPageBreaks.Count; i++)
                {
                    var PB = (PageBreak) MyTable.VPageBreaks[i];
                    // Converts the break's stored position into ruler pixels using the horizontal
                    // scroll offset.
                    int PBreakPos = PB.GetWinPosFromShiftPos(MyTable.HorizontalScrollingOffset, XOffset);
                    // The hit band is 30 pixels wide, from 15 left of the break across the full
                    // ruler height.
                    var PBreakRect = Rectangle.FromLTRB(PBreakPos - 15, 0, PBreakPos + 15,
                        VPageBrkRuler.Height);
                    if (PBreakRect.Contains(MouseRelPt))
                    {
                        IsOnPgBreak = true;

                        // Initiate move
                        if (e.Button == MouseButtons.Left && GrabbedPBreak == -1)
                            GrabbedPBreak = i;
                        // As on the left ruler, the first matching band wins and may grab the
                        // break.
                        break;
                    }
                }
            }

            // Cursor shape
            if (IsOnPgBreak)
                Cursor.Current = Cursors.VSplit;
            else
                Cursor.Current = Cursors.Default;

            // Move
            if (GrabbedPBreak >= 0)
            {
                var PB = (PageBreak) MyTable.VPageBreaks[GrabbedPBreak];
                if (PB != null)
                {
                    // Horizontal drags use the X distance from the press point.
                    int Delta = MouseRelPt.X - PntMouseDown.X;

                    // Do the shift
                    int ShiftedPos = PB.UnshiftedRulerPos + Delta;
                    // Positions outside the break's range are rejected, as on the left ruler.
                    if (ShiftedPos >= PB.ShiftRangeStart && ShiftedPos <= PB.ShiftRangeEnd)
                    {
                        PB.ShiftedRulerPos = ShiftedPos;
                        VPageBrkRuler.Refresh();
                    }
                }
            }
        }

        // ==================================================================================
        private void VPageBrkRuler_MouseUp(object sender, MouseEventArgs e)
        {
            GrabbedPBreak = -1;
            PntMouseDown = new Point();

            // The count is read once here, unlike in the left ruler's loop.
            int PgBrkCount = MyTable.VPageBreaks.Count;
            if (DoEnableMoveVertPageBreaks && PgBrkCount > 0)
            {
                for (int i = 0; i < PgBrkCount; i++)
                {
                    var PB = (PageBreak) MyTable.VPageBreaks[i];
                    if (PB.ShiftedRulerPos != PB.UnshiftedRulerPos)
                    {
                        int IdxCell = 0;
                        int NewRulerPos = 0;
                        // Snaps to the column the table reports as nearest. This handler updates
                        // only the position and the cell index; it sets no ManualBreak flag and
                        // calls no update on the table.
                        MyTable.FindNearestColumn(PB.ShiftedRulerPos, ref IdxCell, ref NewRulerPos);
                        PB.UnshiftedRulerPos = NewRulerPos;
                        PB.ShiftedRulerPos = PB.UnshiftedRulerPos;
                        PB.IdxCell = IdxCell;
                    }
                }
                VPageBrkRuler.Refresh();
            }
        }

        // ==================================================================================
        private void HPageBrkRuler_Paint(object sender, PaintEventArgs e)
        {
            // PageBreak Ruler wants paint: 
            if (HPageBrkRuler.Image != null)
            {
                var DH = new DrawingHelpers();

                // Draws into the ruler's Image bitmap rather than e.Graphics, and the PictureBox
                // then displays that bitmap. The Graphics object is disposed at the end of the
                // block.
                var g = Graphics.FromImage(HPageBrkRuler.Image);
                // The raised light gray background covers the old markers before the new ones are
                // drawn.
                DH.DrawSmartRectangle(g, HPageBrkRuler.ClientRectangle,
                    Color.LightGray, DrawingHelpers.ThreeDStyle.Raised);

                // Same header offset as in the mouse handlers, so the drawn markers line up with
                // the hit bands.
                int Offset = 0;
                if (MyTable.ColumnHeadersVisible)
                    Offset = MyTable.ColumnHeadersHeight;

                int PBrkCount = MyTable.HPageBreaks.Count;
                for (int i = 0; i < PBrkCount; i++)
                {
               	  Rectangle RulerRect = HPageBrkRuler.ClientRectangle;
               	  // Horizontal center used for the arrows, 9 on an 18-pixel-wide ruler.
               	  int XCenter = (int)Math.Round (RulerRect.Width / 2.0f );
                  var PageBrk = (PageBreak) MyTable.HPageBreaks[i];
                  int PBreakPos = PageBrk.GetWinPosFromShiftPos(MyTable.VerticalScrollingOffset, Offset);
                
                  if (EnableMoveHorzPageBreaks)
                  {
                      Rectangle clientRect = HPageBrkRuler.ClientRectangle;
                      // A movable break is drawn as a raised red bar from pos-2 to pos+2, inset by
                      // one pixel on each side.
                      var PBreakRect = Rectangle.FromLTRB(clientRect.Left +1, PBreakPos - 2, 
                                                          HPageBrkRuler.ClientRectangle.Right - 1, PBreakPos + 2);
                      // An arrow is drawn at opacity 100 instead of 255 once the break has reached
                      // that end of its shift range, which shows that it cannot move further that
                      // way.
                      int LeftOpacity = 255;
                      if (PageBrk.ShiftRangeStart >= PageBrk.ShiftedRulerPos)
                          LeftOpacity = 100;
                      int RightOpacity = 255;
                      if (PageBrk.ShiftRangeEnd <= PageBrk.ShiftedRulerPos)
                          RightOpacity = 100;

                      DH.DrawSmartRectangle(g, PBreakRect,
                                            Color.Red, DrawingHelpers.ThreeDStyle.Raised);

                      // The arrows sit 30 pixels above and 13 pixels below the break position.
                      DH.DrawSmartArrowTop(g, XCenter - 1, PBreakPos - 30, 8, 5, DrawingHelpers.ArrowDir.Right, Color.Red, LeftOpacity,false);
                      DH.DrawSmartArrowTop(g, XCenter - 1, PBreakPos + 13, 8, 5, DrawingHelpers.ArrowDir.Left, Color.Red, RightOpacity,false);
                  }
                  else
                  {
                       // While moving is disabled, a plain light line marks the break instead of
                       // the bar and arrows.
                       DH.DrawSmartLine( g,HPageBrkRuler.ClientRectangle.Left, PBreakPos, HPageBrkRuler.ClientRectangle.Right, PBreakPos, Color.FromArgb(230,230,230),255, DrawingHelpers.ThreeDStyle.Raised);
                  }

                  Rectangle FRectLeft = HPageBrkRuler.ClientRectangle;
                  // The two-digit number sits just above the break in the band from pos-20 to
                  // pos-2; the first break is labelled "01", the twelfth "12".
                  var FRect = Rectangle.FromLTRB(FRectLeft.Left, PBreakPos - 20, HPageBrkRuler.ClientRectangle.Right, PBreakPos - 2);
                  DH.DrawSmartText( (i+1).ToString("D2"),g,FRect,Color.Red, DrawingHelpers.ThreeDStyle.Raised,"Calibri",8,StringAlignment.Center,StringAlignment.Center,true);
                }
                g.Dispose();
            }
        }

        // ==================================================================================
        public void InsertHPageBreak(int IdxRow)
        {
            // Forwards to the table with the row index unchanged.
            MyTable.InsertHPageBreak(IdxRow);
        }

        // ==================================================================================
        private void VPageBrkRuler_Paint(object sender, PaintEventArgs e)
        {
            // PageBreak Ruler wants paint: 
            var DH = new DrawingHelpers();

            // Draws into the Image bitmap that ResizeControl creates when the top ruler is shown.
            var g = Graphics.FromImage(VPageBrkRuler.Image);
            DH.DrawSmartRectangle(g, VPageBrkRuler.ClientRectangle,
                Color.LightGray, DrawingHelpers.ThreeDStyle.Raised);

            int Offset = 0;
            // The row header width is the offset here, matching the top ruler's mouse handlers.
            if (MyTable.RowHeadersVisible)
                Offset = MyTable.RowHeadersWidth;

            int PBrkCount = MyTable.VPageBreaks.Count;
            for (int i = 0; i < PBrkCount; i++)
            {
          	  Rectangle RulerRect = VPageBrkRuler.ClientRectangle;
          	  // Vertical center used for the arrows, 9 on the 18-pixel-high ruler.
          	  int YCenter = (int)Math.Round (RulerRect.Height / 2.0f );
              var PageBrk = (PageBreak) MyTable.VPageBreaks[i];
              int PBreakPos = PageBrk.GetWinPosFromShiftPos(MyTable.HorizontalScrollingOffset, Offset);
            
              if (EnableMoveVertPageBreaks)
              {
                  Rectangle clientRect = VPageBrkRuler.ClientRectangle;
                  // A movable break is drawn as a gray vertical bar from pos-2 to pos+2, one pixel
                  // inside the top and bottom edges.
                  var PBreakRect = Rectangle.FromLTRB(PBreakPos - 2, clientRect.Top + 1, 
                                                      PBreakPos + 2,VPageBrkRuler.ClientRectangle.Bottom - 1);
                  
                  // Arrows are dimmed in the same way when the break has reached a limit of its
                  // range.
                  int LeftOpacity = 255;
                  if (PageBrk.ShiftRangeStart >= PageBrk.ShiftedRulerPos)
                      LeftOpacity = 100;
                  int RightOpacity = 255;
                  if (PageBrk.ShiftRangeEnd <= PageBrk.ShiftedRulerPos)
                      RightOpacity = 100;

                  DH.DrawSmartRectangle(g, PBreakRect,
                                        Color.FromArgb(170,170,170), DrawingHelpers.ThreeDStyle.Raised);

                  // The arrows sit 30 pixels left and 13 pixels right of the break position.
                  DH.DrawSmartArrowTop(g, PBreakPos - 30, YCenter - 1, 8, 5, DrawingHelpers.ArrowDir.Up, 
                      Color.FromArgb(170, 170, 170), LeftOpacity, false);
                  DH.DrawSmartArrowTop(g, PBreakPos + 13, YCenter - 1, 8, 5, DrawingHelpers.ArrowDir.Down, Color.FromArgb(170, 170, 170), RightOpacity, false);
              }
              else
              {
                  // While moving is disabled, a plain light vertical line marks the break.
                  DH.DrawSmartLine( g,PBreakPos, VPageBrkRuler.ClientRectangle.Top, PBreakPos, VPageBrkRuler.ClientRectangle.Bottom, Color.FromArgb(230,230,230),255, DrawingHelpers.ThreeDStyle.Raised);
              }

              Rectangle UpRect = VPageBrkRuler.ClientRectangle;
              // The number is drawn in gray to the left of the break, from pos-20 to pos-2 over
              // the full ruler height.
              var FRect = Rectangle.FromLTRB(PBreakPos - 20, UpRect.Top, PBreakPos - 2, VPageBrkRuler.ClientRectangle.Bottom);
              DH.DrawSmartText( (i+1).ToString("D2"),g,FRect,Color.Gray, DrawingHelpers.ThreeDStyle.Raised,"Calibri",8,StringAlignment.Center,StringAlignment.Center,true);
            }
            g.Dispose();
        }

        // ==================================================================================
    } // End Of class
} // End Of namespace
