using System.Drawing;
using System.Windows.Forms;

namespace DrareNo
{
	/// <summary>
	/// Header of a collapsible section: a flat line across the control with a +/- box and the
	/// section's text. Clicking it toggles Checked; checked means the section is expanded.
	/// </summary>
	public class Separator : CheckBox
	{
		private const int BoxSize = 9;

		public Separator()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor.A == 255 ? BackColor : SystemColors.Control);
			int middle = Height / 2;
			Rectangle box = new Rectangle(2, middle - BoxSize / 2, BoxSize - 1, BoxSize - 1);
			using (Pen line = new Pen(SystemColors.ControlDark))
			using (Pen mark = new Pen(ForeColor))
			using (Brush text = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
			{
				// The box shows "-" while expanded and "+" while collapsed.
				g.DrawRectangle(line, box);
				g.DrawLine(mark, box.Left + 2, middle, box.Right - 2, middle);
				if (!Checked)
					g.DrawLine(mark, box.Left + BoxSize / 2, box.Top + 2, box.Left + BoxSize / 2, box.Bottom - 2);

				SizeF size = g.MeasureString(Text, Font);
				float left = box.Right + 5;
				g.DrawString(Text, Font, text, left, middle - size.Height / 2);
				if (Focused && ShowFocusCues)
					ControlPaint.DrawFocusRectangle(g, Rectangle.Round(new RectangleF(left - 1, middle - size.Height / 2, size.Width + 2, size.Height)));

				// The header line runs from the text to the right edge.
				float lineStart = left + size.Width + 4;
				if (lineStart < Width - 2)
					g.DrawLine(line, lineStart, middle, Width - 2, middle);
			}
		}
	}
}
