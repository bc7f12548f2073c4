/*
 * Scales fonts so that a string's measured size fits a layout box, keeping the size between a
 * minimum and a maximum.
 */
using System.Drawing;

namespace DrareNo
{
	public static class FontToolkit
	{
		public static Font Resize(Font f, float emSize)
		{
			return new Font(f.FontFamily, emSize, f.Style);
		}
		
		public static Font AppropriateFont(Graphics g, float minFontSize, float maxFontSize, Size layoutSize, string s, Font f, out SizeF extent) {
			
			if (maxFontSize == minFontSize)
				f = new Font(f.FontFamily, minFontSize, f.Style);
			
			extent = g.MeasureString(s, f);
			
			if (maxFontSize <= minFontSize)
				return f;
			
	        float hRatio = layoutSize.Height / extent.Height;
	        float wRatio = layoutSize.Width / extent.Width;
	
	        // The smaller ratio keeps both dimensions inside the box. For example, a height ratio
	        // of 2 and a width ratio of 1.25 scale a 10pt font to 12.5pt before clamping.
	        float ratio = (hRatio < wRatio) ? hRatio : wRatio;
	
	        float newSize = f.Size * ratio;
	
	        if (newSize < minFontSize)
	            newSize = minFontSize;
	        else if (newSize > maxFontSize)
	            newSize = maxFontSize;
	
	        f = new Font(f.FontFamily, newSize, f.Style);
			
			// Measures again so that extent matches the returned font.
			extent = g.MeasureString(s, f);
	
	        return f;
	    }
	}
}
