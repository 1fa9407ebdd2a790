using System.Drawing;

namespace Utils
{
	public class Images
	{
		public Images()
		{

		}

		/// <summary>
		/// Starts at 12 o'clock (270 degrees) and runs clockwise. Yellow fills up to HilitePercent,
		/// blue from there to Percent, and light blue the rest. For example, Hilite 25 and Percent
		/// 60 give 90, 126 and 144 degrees. Angles are truncated to whole degrees.
		/// </summary>
		public static Bitmap GetPie(int Size, float Percent, float HilitePercent)
		{
			Bitmap bmp = null;

			Brush border, fillsecond, fillfirst;
			Graphics g;

			fillfirst = Brushes.Blue;
			fillsecond = Brushes.Yellow;
			border = Brushes.DarkSlateGray;
			Brush cover = Brushes.LightBlue;
			
			g = null;

			bmp = new Bitmap(Size, Size);
			g = System.Drawing.Graphics.FromImage(bmp);
			// The gray ellipse sits one pixel right and two pixels down from the pie, so it shows
			// along the right and bottom edges.
			g.FillEllipse(border, 1,2,Size-1,Size-2);

			g.FillPie(fillsecond, 0,0,Size-1,Size-2,270,(int)(HilitePercent/100d*360d));
			g.FillPie(fillfirst, 0,0,Size-1,Size-2,(int)(HilitePercent/100d*360d)+270,(int)(((double)Percent - HilitePercent)/100d*360d));
			g.FillPie(cover, 0,0,Size-1,Size-2,(int)(Percent/100d*360d)+270,360-(int)(Percent/100d*360d));

			// Only the Graphics is disposed here; the caller owns the returned Bitmap.
			g.Dispose();

			return bmp;
		}

		public static Bitmap GetPie(int Size, float Percent)
		{
			Bitmap bmp = null;

			Brush border, fill;
			Graphics g;

			fill = Brushes.Blue;
			border = Brushes.DarkSlateGray;
			Brush cover = Brushes.LightBlue;
			
			g = null;

			bmp = new Bitmap(Size, Size);
			g = System.Drawing.Graphics.FromImage(bmp);
			g.FillEllipse(border, 1,2,Size-1,Size-2);

			g.FillPie(fill, 0,0,Size-1,Size-2,270,(int)(Percent/100d*360d));
			g.FillPie(cover, 0,0,Size-1,Size-2,(int)(Percent/100d*360d)+270,360-(int)(Percent/100d*360d));

			g.Dispose();

			return bmp;
		}

		/// <summary>
		/// Draws a full light-gray disc with the same gray edge and no progress.
		/// </summary>
		public static Bitmap GetGhostPie(int Size)
		{
			Bitmap bmp = null;

			Brush border, fill;
			Graphics g;

			g = null;

			bmp = new Bitmap(Size, Size);
			border = Brushes.DarkSlateGray;
			fill = Brushes.LightGray;

			g = System.Drawing.Graphics.FromImage(bmp);
			g.FillEllipse(border, 1,2,Size-1,Size-2);

			g.FillPie(fill, 0,0,Size-1,Size-2,0,360);

			g.Dispose();

			return bmp;
		}
	}
}
