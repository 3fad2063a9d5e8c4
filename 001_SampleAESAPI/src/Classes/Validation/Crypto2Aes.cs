/*
 * Performs AES encryption and decryption for Crypto: text goes in and comes out as UTF-8,
 * ciphertext as raw bytes, and the caller supplies the key and IV. Each method builds its own Aes
 * instance, so calls share no state.
 */
using System.Text;
using System.Security.Cryptography;

namespace Sample_AES_API.Classes.Validation;

class Crypto2Aes
{
    public byte[] EncryptStringToBytes(string plainText, byte[] key, byte[] iv)
    {
        // Null or empty inputs are rejected with ArgumentNullException before any Aes object is
        // created, so an empty string cannot be encrypted.
        if(plainText == null || plainText.Length <= 0)
        {
            throw new ArgumentNullException(nameof(plainText));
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
            // Aes.Create defaults to CBC with PKCS7 padding, so the output is the UTF-8 length
            // rounded up to the next multiple of 16: 5 bytes give 16, and 16 bytes give 32.
            aesAlgo.Key = key;
            aesAlgo.IV = iv;
            ICryptoTransform encryptor = aesAlgo.CreateEncryptor(aesAlgo.Key, aesAlgo.IV);
            
            using(MemoryStream memoryStream = new MemoryStream())
            {
                using(CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    using(StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(plainText);
                    }
                    
                    // Taken after disposing the writer has flushed the last padded block through
                    // the CryptoStream.
                    encrypted = memoryStream.ToArray();
                }
            }
        }
        
        //Return Encrypted Data
        return encrypted;
    }
    
    public string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
    {
        if(cipherText == null || cipherText.Length <= 0)
        {
            throw new ArgumentNullException(nameof(cipherText));
        }
        
        if(key == null || key.Length <= 0)
        {
            throw new ArgumentNullException(nameof(key));
        }
        
        if(iv == null || iv.Length <= 0)
        {
            throw new ArgumentNullException(nameof(iv));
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
                    // A wrong key typically fails here with a padding CryptographicException,
                    // while a wrong IV only garbles the first 16 bytes of text.
                    plainText = streamReader.ReadToEnd();
                }
            }
           }
        }
        
        return plainText;
    }
    
    public string CreateKey(int KeySizeBits = 256)
    {
        using(var RNG = new RNGCryptoServiceProvider())
        {
            // Same scheme as generateNewKey: KeySizeBits/8 random bytes, Base64-encoded.
            var key = new byte[KeySizeBits / 8];
            RNG.GetBytes(key);
            
            return Convert.ToBase64String(key);
        }
    }
}
