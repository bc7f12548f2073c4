using System.Text;

namespace DrareNo
{
	/// <summary>
	/// Conversions the device protocols share.
	/// </summary>
	public static class Toolkit
	{
		/// <summary>
		/// The text as ASCII bytes, padded with spaces to minLength and cut to maxLength; null gives
		/// the padding alone.
		/// </summary>
		public static byte[] StringToBytes_ASCII(string s, int minLength, int maxLength)
		{
			string text = s ?? "";
			if (text.Length > maxLength)
				text = text.Substring(0, maxLength);
			return Encoding.ASCII.GetBytes(text.PadRight(minLength));
		}
	}
}
