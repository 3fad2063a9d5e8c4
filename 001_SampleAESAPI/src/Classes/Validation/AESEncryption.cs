/*
 * Turns strings into Base64 AES ciphertext followed by an HMAC-SHA256 tag, and back again, using
 * the key and IV strings that CollectAuthCredentials puts in CommonClass. Decrypt checks the tag
 * before it decrypts anything. EncryptDecrypt is the entry point ValidateToken uses: it picks the
 * direction and turns any exception into a logged empty string.
 */
using Microsoft.AspNetCore.Http;
using Sample_AES_API.Common;
using System.Security.Cryptography;
using System.Text;

namespace Sample_AES_API.Classes.Validation;

public class AESEncryption
{
    /// <summary>
    /// Returns keyBitSize/8 random bytes as Base64; the default 256 gives 32 bytes, a 44-character
    /// string.
    /// </summary>
    public string generateNewKey(int keyBitSize = 256){
        
        using (var RNG = new RNGCryptoServiceProvider())
        {
            var key = new byte[keyBitSize/8];
            RNG.GetBytes(key);
            return Convert.ToBase64String(key);
        }
    }
    
    public string Encrypt(string stringToEncrypt)
    {
        // The UTF-8 bytes of the configured strings are used directly as key and IV, so the Aes
        // setters below accept them only if the key comes to 16, 24 or 32 bytes and the IV to 16.
        var key = Encoding.UTF8.GetBytes(CommonClass.aesKey);
        var iv = Encoding.UTF8.GetBytes(CommonClass.aesIv);
        
        if(stringToEncrypt == null || stringToEncrypt.Length <= 0)
        {
            throw new ArgumentNullException(nameof(stringToEncrypt));
        }
        
        if(key == null || key.Length <= 0)
        {
            throw new ArgumentNullException(nameof(key));
        }
            
        if(iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException(nameof(iv));
        }
        
        byte[] encrypted;
        using(Aes aesAlgo = Aes.Create())
        {
            aesAlgo.Key = key;
            aesAlgo.IV = iv;
            ICryptoTransform encryptor = aesAlgo.CreateEncryptor(aesAlgo.Key, aesAlgo.IV);
            
            using(MemoryStream memoryStream = new MemoryStream())
            {
                using(CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using(StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(stringToEncrypt);
                    }
                    
                    // Read only after the writer is disposed, because disposing it closes the
                    // CryptoStream, which writes the final padded block.
                    encrypted = memoryStream.ToArray();
                }
            }
        }
        
        //Return Encrypted Data followed by its MAC, so that Decrypt refuses altered data
        return Convert.ToBase64String(encrypted.Concat(MacOf(key, encrypted)).ToArray());
    }
    public string Decrypt(string encryptedString)
    {
        byte[] sealedText = Convert.FromBase64String(encryptedString);
        // All but the trailing 32 tag bytes are ciphertext; a decoded input shorter than 32 bytes
        // makes this range throw.
        byte[] cipherText = sealedText[..^HMACSHA256.HashSizeInBytes];
        var key = Encoding.UTF8.GetBytes(CommonClass.aesKey);
        var iv = Encoding.UTF8.GetBytes(CommonClass.aesIv);
        
        if(encryptedString == null || encryptedString.Length <= 0)
        {
            throw new ArgumentNullException(nameof(encryptedString));
        }
        
        if(key == null || key.Length <= 0)
        {
            throw new ArgumentNullException(nameof(key));
        }
        
        if(iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException(nameof(iv));
        }
        
        // The tag is recomputed from the same key and compared in constant time, so any altered
        // byte fails here before decryption starts.
        if(!CryptographicOperations.FixedTimeEquals(MacOf(key, cipherText), sealedText[^HMACSHA256.HashSizeInBytes..]))
        {
            throw new CryptographicException("The encrypted data was altered");
        }
        
        string plainText = null;
        using(Aes aesAlgo = Aes.Create())
        {
           aesAlgo.Key = key;
           aesAlgo.IV = iv;
           
           ICryptoTransform decryptor = aesAlgo.CreateDecryptor(aesAlgo.Key, aesAlgo.IV);
           
           using(MemoryStream memoryStream = new MemoryStream(cipherText))
           {
            using(CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
            {
                using(StreamReader streamReader = new StreamReader(cryptoStream))
                {
                    plainText = streamReader.ReadToEnd();
                }
            }
           }
        }
        
        return plainText;
    }
    private static byte[] MacOf(byte[] key, byte[] cipherText)
    {
        // The HMAC key is derived from the AES key with HKDF-SHA256 and info "mac", so the MAC and
        // the cipher use different keys.
        return HMACSHA256.HashData(HKDF.DeriveKey(HashAlgorithmName.SHA256, key, HMACSHA256.HashSizeInBytes, info: Encoding.UTF8.GetBytes("mac")), cipherText);
    }
    public string EncryptDecrypt(string inputString, string Direction){
        try
        {
            // The comparison ignores case; any Direction other than "encrypt" decrypts, and a null
            // Direction throws into the catch.
            if (Direction.ToLower() == "encrypt") { return Encrypt(inputString);
            } else { return Decrypt(inputString); }
        }
        catch(Exception ex)
        {
            CommonClass.RecordErrorMessage(CommonClass.programName, nameof(EncryptDecrypt), ex);
            
            // An empty result is the failure signal; GetToken, for example, answers 500 on it.
            return string.Empty;
        }
    }
}
