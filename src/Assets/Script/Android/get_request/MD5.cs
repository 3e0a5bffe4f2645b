/*
 * Hashes a string with a fixed key appended using MD5 and compares the result with an expected
 * digest. The provider is created on first use and shared by every later call.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class MD5
{
    private static MD5CryptoServiceProvider MD5CSP;
    private static readonly string MD5Key = "MD5_KEY_PLACEHOLDER";

    public static bool CheckMD5(string CheckStr, string MD5Str)
    {
        if (!BuildMD5String(CheckStr).Equals(MD5Str.ToLower()))
        {
            return false;
        }
        return true;
    }

    public static string BuildMD5String(string BuildStr)
    {
        if (MD5CSP == null)
        {
            MD5CSP = new MD5CryptoServiceProvider();
        }
        byte[] Data = Encoding.UTF8.GetBytes((BuildStr + MD5Key).Trim());
        // The 16 hash bytes become 32 lowercase hex digits without dashes, which is why CheckMD5
        // lowercases the expected value before comparing.
        return System.BitConverter.ToString(MD5CSP.ComputeHash(Data)).Replace("-", string.Empty).ToLower();
    }
}
