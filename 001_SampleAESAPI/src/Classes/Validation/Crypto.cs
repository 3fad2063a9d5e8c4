/*
 * Encrypts strings with a caller-supplied key and a fresh random 16-byte IV for each message,
 * leaving the AES work to Crypto2Aes. The Base64 output is the IV followed by the ciphertext, and
 * Decrypt splits it back apart at byte 16.
 */
using Microsoft.AspNetCore.Http;
using System.Security.Cryptography;
using System.Text;

namespace Sample_AES_API.Classes.Validation;

public class Crypto
{
     public string Encrypt(string stringToEncrypt, string key)
     {
        Crypto2Aes crypto = new Crypto2Aes();
        byte[] iv = RandomNumberGenerator.GetBytes(16); // a fresh IV for every message, sent before it
        var encBytes = crypto.EncryptStringToBytes(stringToEncrypt, 
                       System.Text.Encoding.UTF8.GetBytes(key), 
                       iv);
                       
        return Convert.ToBase64String(iv.Concat(encBytes).ToArray());
     }
     
     
     public string Decrypt(string encryptedString, string key)
     {
        Crypto2Aes crypto2aes = new Crypto2Aes();
        byte[] ivAndCipher = Convert.FromBase64String(encryptedString);
        // Decoded input shorter than 16 bytes makes these slices throw.
        return crypto2aes.DecryptStringFromBytes(ivAndCipher[16..],
                       System.Text.Encoding.UTF8.GetBytes(key), 
                       ivAndCipher[..16]);
    }
}
