/*
 * Draws a DataGridView text cell with its own colors, alignment and font, and lets a rectangular
 * block of cells act as one merged area. Each cell in a block stores the block's first and last
 * row and column. Paint then renders the block's whole content, either the anchor cell's bitmap or
 * the anchor's text over the block's full size, and copies out only the slice under this cell, as
 * computed by SrcRectFromCellIdx. The value, colors and image of a merged block are read from its
 * top-left anchor cell, so they must be set there. Cells outside a merge paint their own
 * background and value directly.
 */
#region Usings

	using System;
	using System.Drawing;
	using System.Windows.Forms;

#endregion Usings


namespace SelfMadeControls
{
  /// <summary>
  /// A dgvSmartCell cell.
  /// </summary>
  public class dgvSmartCell : System.Windows.Forms.DataGridViewTextBoxCell
  {
      /// <summary>
      /// These statics are shared by every cell, so changing this color or the border style below
      /// alters the borders of all cells on their next paint.
      /// </summary>
      public static Color CellGridColor = Color.Black;
      public static GeneralHelpers.DrawingHelpers.ThreeDStyle CellBorderThreeDStyle = GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeD;

      public Color BkgColor;
      public Color TxtColor;
      public Color SelBkgColor;
      /// <summary>
      /// Merge bounds are grid row and column indices, with -1 meaning not merged (see
      /// IsMergedCell). Paint and the anchor lookups index the grid with them, so all four must be
      /// valid indices or all -1.
      /// </summary>
      public int MergedFirstRow;
      public int MergedLastRow;
      public int MergedFirstCol;
      public int MergedLastCol;
      /// <summary>
      /// The cell owns this image: Reset and SetBitmap dispose it. In a merged block only the
      /// anchor's image is drawn.
      /// </summary>
      public Bitmap ImgBitmap;

      public StringAlignment HorzAlign;
      public StringAlignment VertAlign;
      public bool TrimText;
      public bool Locked;

      /// <summary>
      /// Each cell creates its own Tahoma font of 12 pixels. If Font is set to null, Paint falls
      /// back to Arial Narrow at size 10.
      /// </summary>
      public Font Font = new Font(new FontFamily("Tahoma"), 12, FontStyle.Regular, GraphicsUnit.Pixel);

 
      /// <summary>
      /// A dgvSmartCell cell with params.
      /// </summary>
      public dgvSmartCell(Color InBkgColor, Color InTxtColor, Color InSelBkgColor)
      {
          // Reset runs first so that the merge bounds, alignment and image get their defaults. The
          // three given colors then replace the default colors it sets.
          this.Reset();
          this.BkgColor = InBkgColor;
          this.TxtColor = InTxtColor;
          this.SelBkgColor = InSelBkgColor;

          this.Locked = false;
      }
      /// <summary>
      /// Construcor  
      /// </summary>
     public dgvSmartCell()
      {
          this.Reset();
      }


      /// <summary>
      /// Returns the cell to an unmerged, centered state with a white background and black text,
      /// and releases its image, so the old bitmap is not kept alive.
      /// </summary>
      public void Reset()
      {
          this.BkgColor = System.Drawing.Color.White;
          this.TxtColor = System.Drawing.Color.Black;
          this.SelBkgColor = System.Drawing.Color.White;
          this.MergedFirstRow = -1;
          this.MergedLastRow = -1;
          this.MergedFirstCol = -1;
          this.MergedLastCol = -1;
          this.HorzAlign = StringAlignment.Center;
          this.VertAlign = StringAlignment.Center;
          if (this.ImgBitmap != null)
          {
              this.ImgBitmap.Dispose();
              this.ImgBitmap = null;
          }
          this.TrimText = true;
      }



      public void SetTextTrim(bool DoTrim)
      {
          this.TrimText = DoTrim;
      }


      /// <summary>
      /// Paints the cell.
      /// </summary>
      protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
        object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
        {
            GeneralHelpers.DrawingHelpers drawhelp = new GeneralHelpers.DrawingHelpers();

            // Paint takes one of three paths: merged with an image, merged with text, or a plain
            // cell.
            if (this.IsMergedCell())
            {
                if (this.IsBitmapCell())
                {
                    int MergedLeft = cellBounds.Left;
                    int MergedWidth = cellBounds.Width;
                    int MergedTop = cellBounds.Top;
                    int MergedHeight = cellBounds.Height;
                   drawhelp.DrawSmartRectangle(graphics, cellBounds, BkgColor, CellGridColor, CellBorderThreeDStyle);
                  
                    // Each cell copies its own slice of the anchor's image to its top-left corner
                    // at the slice's pixel size, without scaling. For example, in a block starting
                    // at row 2 with rows 20 pixels high, row 3 copies source rows 20 to 40.
                    Rectangle SrcRect = SrcRectFromCellIdx(this.RowIndex, this.ColumnIndex);
                    // in case of bitmaps, we always use the bitmap of the anchor cell
                    Bitmap ImgBmp = this.GetImgBitmap();
                    graphics.DrawImage(ImgBmp, MergedLeft, MergedTop, SrcRect, GraphicsUnit.Pixel);


                    // Edge lines are drawn only where this cell lies on the block's border: light
                    // lines on the first column and first row, shadow lines on the last column and
                    // last row. Together the cells show one framed block, not separate cells.
                    Color LightCol = drawhelp.GetLightColor(BkgColor);
                    Color ShadowCol = drawhelp.GetShadowColor(BkgColor);
                    if (this.ColumnIndex == MergedFirstCol)
                    {
                        drawhelp.DrawSmartLine(graphics, MergedLeft, MergedTop,
                          MergedLeft, MergedTop + MergedHeight, LightCol, 255, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat);
                    }
                    if (this.RowIndex == MergedFirstRow)
                    {
                        drawhelp.DrawSmartLine(graphics, MergedLeft, MergedTop,
                          MergedLeft + MergedWidth, MergedTop, LightCol, 255, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat);
                    }
                    if (this.ColumnIndex == MergedLastCol)
                    {
                        drawhelp.DrawSmartLine(graphics, MergedLeft + MergedWidth - 1, MergedTop,
                          MergedLeft + MergedWidth - 1, MergedTop + MergedHeight, ShadowCol, 255, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat);
                    }

                    if (this.RowIndex == MergedLastRow)
                    {
                        drawhelp.DrawSmartLine(graphics, MergedLeft, MergedTop + MergedHeight - 1,
                          MergedLeft + MergedWidth, MergedTop + MergedHeight - 1, ShadowCol, 255, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat);
                    }
                }
                else
                {   
                    // draw no bitmap, merged cell
                    Size MergedAreaSize = this.GetMergedAreaSize();
                    // The text is laid out over the full merged size in an offscreen bitmap, so it
                    // can span the block instead of being clipped to this cell. The size comes
                    // from GetMergedAreaSize, which also clamps the merge bounds first.
                    Bitmap MergedAreaBitmap = new Bitmap(MergedAreaSize.Width, MergedAreaSize.Height);
                    Rectangle LocalRect = Rectangle.FromLTRB(0, 0, MergedAreaSize.Width - 1, MergedAreaSize.Height - 1);
                    Graphics LocalGraphics = Graphics.FromImage(MergedAreaBitmap);

                    // Background, text, text color and alignment come from the anchor cell; only
                    // the font is taken from the cell being painted.
                    dgvSmartCell AnchorCell = (dgvSmartCell)this.DataGridView.Rows[MergedFirstRow].Cells[MergedFirstCol];
                    if (AnchorCell != null)
                    {
                        drawhelp.DrawSmartRectangle(LocalGraphics, LocalRect, AnchorCell.BkgColor, CellGridColor, CellBorderThreeDStyle);
                        if (this.Font != null)
                        {
                            drawhelp.DrawSmartText(Convert.ToString(AnchorCell.Value), LocalGraphics, LocalRect, AnchorCell.TxtColor, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat,
                              Font, AnchorCell.HorzAlign, AnchorCell.VertAlign, true, false);
                        }
                        else
                        {
                            drawhelp.DrawSmartText(Convert.ToString(AnchorCell.Value), LocalGraphics, LocalRect, AnchorCell.TxtColor, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat,
                              "Arial Narrow", 10, AnchorCell.HorzAlign, AnchorCell.VertAlign, true);
                        }

                    }
                    else
                    {
                        drawhelp.DrawSmartRectangle(LocalGraphics, LocalRect, BkgColor, CellGridColor, CellBorderThreeDStyle);
                    }
                   


                    // DrawImage scales this cell's slice of the offscreen image into cellBounds if
                    // their sizes differ. The offscreen Graphics and Bitmap are created and
                    // disposed on every paint.
                    Rectangle SrcRect = SrcRectFromCellIdx(this.RowIndex, this.ColumnIndex);
                    Rectangle DstRect = cellBounds;
                    graphics.DrawImage(MergedAreaBitmap, DstRect, SrcRect, GraphicsUnit.Pixel);
                    LocalGraphics.Dispose();
                    MergedAreaBitmap.Dispose();
                }
            }

            else
            {
                // Only a plain cell switches to SelBkgColor when selected; both merged paths
                // ignore selection.
                Color Bkg = BkgColor;
                if (this.Selected)
                {
                    Bkg = SelBkgColor;
                }
                drawhelp.DrawSmartRectangle(graphics, cellBounds, Bkg, CellGridColor, CellBorderThreeDStyle);

                // The text starts 2 pixels inside the left and right border, so the width shrinks
                // by 4 while the height is unchanged.
                cellBounds.Inflate(new Size(-2, 0));
                bool WrapText = false;
                // Wrapping follows this cell's own Style: NotSet or False both mean no wrap.
                if (this.Style.WrapMode == DataGridViewTriState.True)
                {
                    WrapText = true;
                }

                // A null value leaves only the background and border.
                if (value != null)
                {
                    if (this.Font != null)
                    {
                        drawhelp.DrawSmartText(value.ToString(), graphics, cellBounds, TxtColor, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat,
                          Font, this.HorzAlign, this.VertAlign, false, WrapText);
                    }
                    else
                    {
                        drawhelp.DrawSmartText(value.ToString(), graphics, cellBounds, TxtColor, GeneralHelpers.DrawingHelpers.ThreeDStyle.ThreeDFlat,
                          "Arial Narrow", 10, HorzAlign, VertAlign, false, WrapText);
                    }
                }
            }
        }


        /// <summary>
        /// Maps the nine DataGridView alignments onto a vertical and a horizontal StringAlignment.
        /// Top and Left become Near, Bottom and Right become Far, and Middle and Center become
        /// Center. NotSet or any other value falls back to centered both ways.
        /// </summary>
        public void SetAlignment(DataGridViewContentAlignment InAlign)
        {
            switch (InAlign)
            {
                case (DataGridViewContentAlignment.TopCenter):
                    this.VertAlign = StringAlignment.Near;
                    this.HorzAlign = StringAlignment.Center;
                    break;
                case (DataGridViewContentAlignment.MiddleCenter):
                    this.VertAlign = StringAlignment.Center;
                    this.HorzAlign = StringAlignment.Center;
                    break;
                case (DataGridViewContentAlignment.BottomCenter):
                    this.VertAlign = StringAlignment.Far;
                    this.HorzAlign = StringAlignment.Center;
                    break;
                case (DataGridViewContentAlignment.TopLeft):
                    this.VertAlign = StringAlignment.Near;
                    this.HorzAlign = StringAlignment.Near;
                    break;
                case (DataGridViewContentAlignment.MiddleLeft):
                    this.VertAlign = StringAlignment.Center;
                    this.HorzAlign = StringAlignment.Near;
                    break;
                case (DataGridViewContentAlignment.BottomLeft):
                    this.VertAlign = StringAlignment.Far;
                    this.HorzAlign = StringAlignment.Near;
                    break;
                case (DataGridViewContentAlignment.TopRight):
                    this.VertAlign = StringAlignment.Near;
                    this.HorzAlign = StringAlignment.Far;
                    break;
                case (DataGridViewContentAlignment.MiddleRight):
                    this.VertAlign = StringAlignment.Center;
                    this.HorzAlign = StringAlignment.Far;
                    break;
                case (DataGridViewContentAlignment.BottomRight):
                    this.VertAlign = StringAlignment.Far;
                    this.HorzAlign = StringAlignment.Far;
                    break;
                default:
                    this.VertAlign = StringAlignment.Center;
                    this.HorzAlign = StringAlignment.Center;
                    break;
            }
        }
        
        /// <summary>
        /// Checks if the cell is part of a merged area.
        /// </summary>
        public bool IsMergedCell()
        {
            bool Res = false;
            // All four bounds must be set, so a partly set merge counts as unmerged.
            if ((this.MergedFirstCol != -1) && (this.MergedLastCol != -1)
              && (this.MergedFirstRow != -1) && (this.MergedLastRow != -1))
            {
                Res = true;
            }
            return Res;
        }

        /// <summary>
        /// Valid only on a merged cell, because the anchor lookup indexes the grid with the merge
        /// bounds and -1 would fail. Returns true when the anchor holds an image, whatever this
        /// cell's own ImgBitmap is.
        /// </summary>
        public bool IsBitmapCell()
        {
            bool Res = false;
            dgvSmartCell AnchorCell = (dgvSmartCell)this.DataGridView.Rows[this.MergedFirstRow].Cells[this.MergedFirstCol];
            if (AnchorCell.ImgBitmap != null)
            {
                Res = true;
            }
            return Res;
        }
                
        /// <summary>
        /// Returns the anchor's image, not this cell's, under the same precondition as
        /// IsBitmapCell.
        /// </summary>
        public Bitmap GetImgBitmap()
        {
            dgvSmartCell AnchorCell = (dgvSmartCell)this.DataGridView.Rows[this.MergedFirstRow].Cells[this.MergedFirstCol];
            return AnchorCell.ImgBitmap;
        }

        /// <summary>
        /// Checks if the cell is the anchor/primary cell of the merged area.
        /// </summary>
        public bool IsMergedAnchor()
        {
            bool Res = false;
            // An unmerged cell has bounds of -1 and so never counts as an anchor.
            if ((this.ColumnIndex == this.MergedFirstCol) && (this.RowIndex == this.MergedFirstRow))
            {
                Res = true;
            }
            return Res;
        }

      /// calculates the size of the merged area. must be the size of each cell in the direction
      /// of the merge. 
        private Size GetMergedAreaSize()
        {
            int RowCount = this.DataGridView.Rows.Count;
            int ColCount = this.DataGridView.Columns.Count;
            // An empty grid gives a zero size before any bound is touched.
            if (RowCount == 0)
            {
                return new Size(0, 0);
            }
            if (ColCount == 0)
            {
                return new Size(0, 0);
            }

            // This clamps the stored merge bounds to the grid and changes this cell's fields, so
            // bounds beyond the last row or column no longer index past the end.
            this.MergedFirstRow = Math.Min(this.MergedFirstRow, RowCount - 1);
            this.MergedLastRow = Math.Min(this.MergedLastRow, RowCount - 1);
            this.MergedFirstCol = Math.Min(this.MergedFirstCol, ColCount - 1);
            this.MergedLastCol = Math.Min(this.MergedLastCol, ColCount - 1);

            // Heights are summed down the first merged column and widths along the first merged
            // row, each sum starting at 1. For example, two rows of 20 and three columns of 50
            // give a size of 151 by 41.
            int RowSum = 1;
            for (int i = this.MergedFirstRow; i <= this.MergedLastRow; i++)
            {
                dgvSmartCell MergedPrimaryCell = (dgvSmartCell)this.DataGridView.Rows[i].Cells[this.MergedFirstCol];
                if (MergedPrimaryCell != null)
                {
                    RowSum += MergedPrimaryCell.Size.Height;
                }
            }
            int ColSum = 1;
            for (int i = this.MergedFirstCol; i <= this.MergedLastCol; i++)
            {
                dgvSmartCell MergedPrimaryCell = (dgvSmartCell)this.DataGridView.Rows[this.MergedFirstRow].Cells[i];
                if (MergedPrimaryCell != null)
                {
                    ColSum += MergedPrimaryCell.Size.Width;
                }
            }
            return new Size(ColSum, RowSum);
        }

        /// <summary>
        /// Finds this cell's rectangle within the merged area's image. Its left and top are the
        /// summed widths and heights of the merged columns and rows before it, and its right and
        /// bottom add its own size.
        /// </summary>
        private Rectangle SrcRectFromCellIdx(int IdxRow, int IdxCol)
        {
            dgvSmartCell CurrentCell = null;

            int UpperBound = 0;
            for (int i = MergedFirstRow; i < IdxRow; i++)
            {
                CurrentCell = (dgvSmartCell)this.DataGridView.Rows[i].Cells[MergedFirstCol];
                if (CurrentCell != null)
                {
                    UpperBound += CurrentCell.Size.Height;
                }
            }
            CurrentCell = (dgvSmartCell)this.DataGridView.Rows[IdxRow].Cells[MergedFirstCol];
            int LowerBound = UpperBound + CurrentCell.Size.Height;
            // A cell in grid row 0 or column 0 gets one extra pixel of height or width, whichever
            // row or column the merge starts at.
            if (IdxRow == 0)
                LowerBound += 1;

            int LeftBound = 0;
            for (int i = MergedFirstCol; i < IdxCol; i++)
            {
                CurrentCell = (dgvSmartCell)this.DataGridView.Rows[MergedFirstRow].Cells[i];
                if (CurrentCell != null)
                {
                    LeftBound += CurrentCell.Size.Width;
                }
            }
            CurrentCell = (dgvSmartCell)this.DataGridView.Rows[MergedFirstRow].Cells[IdxCol];
            int RightBound = LeftBound + CurrentCell.Size.Width;
            if (IdxCol == 0)
                RightBound += 1;

            Rectangle SrcRect = Rectangle.FromLTRB(LeftBound, UpperBound, RightBound, LowerBound);
            return SrcRect;
        }

        /// <summary>
        /// The cell takes ownership of the bitmap: Reset, or a new bitmap, disposes it.
        /// </summary>
        public void SetBitmap(Bitmap InBitmap)
        {
            // The identity check keeps a repeated call with the same bitmap from disposing the
            // image being kept. Passing null disposes the old image and clears the field.
            if (ImgBitmap != null && ImgBitmap != InBitmap)
                ImgBitmap.Dispose();
            ImgBitmap = InBitmap;
        }


        /// <summary>
        /// Handles the mouse enter event.
        /// </summary>
        protected override void OnMouseEnter(int rowIndex)
        {
            // Invalidates only this cell, so it repaints when the pointer enters or leaves; the
            // base handler is not called.
            this.DataGridView.InvalidateCell(this);
        }

        /// <summary>
        /// Handles the mouse leave event.
        /// </summary>
        protected override void OnMouseLeave(int rowIndex)
        {
            this.DataGridView.InvalidateCell(this);
        }

  } // class
} // namespace
