/*
 * Encrypts a UTF-8 string to Base64 and decrypts it back, using Rijndael in CBC mode with PKCS7
 * padding. The key bytes are passed in, and the IV is the UTF-8 encoding of a string. The two
 * methods mirror each other, so text round-trips only when both calls get the same key and IV.
 */
using System.Text;
using System.Security.Cryptography;
using System;

public class AESEncryption {
    public static string AESEncrypt(string text, byte[] password, string iv) {
        // The IV string must encode to exactly 16 UTF-8 bytes, the default Rijndael block size, or
        // assigning aes.IV throws; the key must be 16, 24 or 32 bytes.
        byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
        byte[] textData = Encoding.UTF8.GetBytes(text);
        RijndaelManaged aes = new RijndaelManaged();
        aes.Key = password;
        aes.IV = ivBytes;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        byte[] bytes = aes.CreateEncryptor().TransformFinalBlock(textData, 0, textData.Length);
        //用base64格式输出Aes加密后数据
        return Convert.ToBase64String(bytes, 0, bytes.Length);
    }

    public static string AESDecrypt(string text, byte[] password, string iv) {
        byte[] ivBytes = Encoding.UTF8.GetBytes(iv);
        // FromBase64String throws on malformed input, and TransformFinalBlock throws when the
        // PKCS7 padding does not check out, as with a wrong key or IV.
        byte[] input = Convert.FromBase64String(text);
        RijndaelManaged aes = new RijndaelManaged();
        aes.Key = password;
        aes.IV = ivBytes;
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        byte[] bytes = aes.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
        return Encoding.UTF8.GetString(bytes);
    }
}
