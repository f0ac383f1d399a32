using System.Security.Cryptography;

namespace PrivetorLab.Util
{
	/// <summary>
	/// The maker's small helpers: the MD5 hash of a text, in hex.
	/// </summary>
	public static class KUtil
	{
		public static string getMD5Hash(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				return PrivetorUtilities.Utils.GetMd5Hash(md5, input);
			}
		}
	}
}
