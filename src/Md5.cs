using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The hash the score server checks an upload with.
/// </summary>
public class Md5
{
	public static string Md5Sum (string text)
	{
		return System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}
}
