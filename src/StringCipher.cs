using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The server's encodings: the score hash it checks, and the Base64 form of long names it sends.
/// </summary>
public class StringCipher
{
    //分數文字的MD5(小寫十六進位)
    public static string GetMd5Hash(int score)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(score.ToString()))).ToLowerInvariant();
    }

    public static string Decrypt(string text)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
