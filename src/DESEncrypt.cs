/*
 * Converts strings to and from Base64 text using DES in ECB mode with PKCS7 padding. The key is
 * built from the ASCII bytes of KEY, and decrypt(encrypt(s)) returns s.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;

/// <summary>
/// 函数encrypt(string input)：密码加密
/// 参数：需要加密的字符串
/// 返回值：加密后的字符串
/// 函数decrypt(string input)：密码解密
/// 参数：需要解密的字符串
/// 返回值：解密后的字符串
/// </summary>
public class DESEncrypt
{
    /// <summary>
    /// DES needs an 8-byte key, so KEY must stay exactly eight ASCII characters or setting DES.Key
    /// throws.
    /// </summary>
    private static string KEY = "CHANGEME";

    public static string encrypt(string input)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.PKCS7;
        byte[] inputByteArray = Encoding.UTF8.GetBytes(input);
        MemoryStream ms = new MemoryStream();
        DES.Key = Encoding.ASCII.GetBytes(KEY);
        DES.IV = Encoding.ASCII.GetBytes(KEY);
        var cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        byte[] array = ms.ToArray();
        // PKCS7 always adds 1 to 8 padding bytes, so a 5-byte input encrypts to 8 bytes and an
        // 8-byte input to 16 before Base64.
        return Convert.ToBase64String(array);
    }
    public static string decrypt(string input)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Mode = CipherMode.ECB;
        DES.Padding = PaddingMode.PKCS7;
        DES.Key = Encoding.ASCII.GetBytes(KEY);
        DES.IV = Encoding.ASCII.GetBytes(KEY);
        using (var ms = new MemoryStream())
        {
            // Malformed Base64 throws FormatException, and bad padding after decryption throws
            // CryptographicException from FlushFinalBlock.
            var inputByteArray = Convert.FromBase64String(input);
            using (var cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
            }
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }


}
