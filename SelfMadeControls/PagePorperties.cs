/*
 * Gives page size and margins for a US Letter or DIN A4 page, in millimetres or in pixels, with
 * width and height swapped for landscape. A new instance defaults to US Letter landscape, and the
 * effective pixel sizes subtract the margins from the pixel result.
 */
namespace SelfMadeControls
{
	public class PagePorperties
	{
		public enum Format : byte { USLetter, DINA4 };
		public enum Orientation : byte { Portrait, Landscape };

		public Format MyFormat;
		public Orientation MyOrientation;

		public PagePorperties()
		{
			MyFormat = Format.USLetter;
			MyOrientation = Orientation.Landscape;
		}

		/// <summary>
		/// Results come back only through the ref parameters, whose incoming values are ignored.
		/// The margins depend on neither format nor orientation: 25 on the left and 13 on each
		/// other edge.
		/// </summary>
		public void GetParams_mm(ref int Width, ref int Height, ref int LeftEdge, ref int OtherEdges)
		{
			int ShortEdge_mm = 210;
			int LongEdge_mm = 297;		
			if( MyFormat == Format.USLetter)
			{
				ShortEdge_mm = 215;
				LongEdge_mm = 279;
			}

			if(MyOrientation == Orientation.Landscape )
			{
				Width = LongEdge_mm;
				Height = ShortEdge_mm;
			}
			else
			{
				Width = ShortEdge_mm;
				Height = LongEdge_mm;					
			}			
			LeftEdge = 25;
			OtherEdges = 13;
		}

		public void GetParams_px(ref int Width, ref int Height, ref int LeftEdge, ref int OtherEdges)
		{
			int ShortEdge_px = 793; //210
			int LongEdge_px = 1122; //297

			if( MyFormat == Format.USLetter)
			{
				LongEdge_px = 1056;
				ShortEdge_px = 816;
			}
			if(MyOrientation == Orientation.Landscape )
			{
				Width = LongEdge_px;
				Height = ShortEdge_px;
			}
			else
			{
				Width = ShortEdge_px;
				Height = LongEdge_px;					
			}
			LeftEdge = 95;
			OtherEdges =  50;
		}
		public int GetEffectivWidth_px()
		{
			int Width = 0;
			int Height = 0;
			int LeftEdge = 0;
			int OtherEdges = 0;
			this.GetParams_px(ref Width, ref Height, ref LeftEdge, ref OtherEdges);
			return Width - LeftEdge - OtherEdges;
		}
		/// <summary>
		/// Subtracts OtherEdges twice, for top and bottom. For example, US Letter landscape gives
		/// 816 - 2 * 50 = 716, while the effective width is 1056 - 95 - 50 = 911.
		/// </summary>
		public int GetEffectiveHeight_px()
		{
			int Width = 0;
			int Height = 0;
			int LeftEdge = 0;
			int OtherEdges = 0;
			this.GetParams_px(ref Width, ref Height, ref LeftEdge, ref OtherEdges);
			return Height - OtherEdges * 2;
		}
	}
}
