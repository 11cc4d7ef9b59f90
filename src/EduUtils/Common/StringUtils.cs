using System;
using System.Text;

namespace EduUtils.Common
{
	public static class StringUtils
	{
		public static string Base64Encode(string plainText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
		}

		/// <summary>
		/// Throws FormatException when the text is not Base64.
		/// </summary>
		public static string Base64Decode(string base64Text)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64Text));
		}
	}
}
