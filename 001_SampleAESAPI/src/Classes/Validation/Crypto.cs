using Microsoft.AspNetCore.Http;
using System.Text;

namespace Sample_AES_API.Classes.Validation;

public class Crypto
{
     public string Encrypt(string stringToEncrypt, string key)
     {
        Crypto2Aes crypto = new Crypto2Aes();
        var encBytes = crypto.EncryptStringToBytes(stringToEncrypt, 
                       System.Text.Encoding.UTF8.GetBytes(key), 
                       System.Text.Encoding.UTF8.GetBytes("kKz8aPyFgdsd3425"));
                       
        return Convert.ToBase64String(encBytes);
     }
     
     
     public string Decrypt(string encryptedString, string key)
     {
        Crypto2Aes crypto2aes = new Crypto2Aes();
        return crypto2aes.DecryptStringFromBytes(Convert.FromBase64String(encryptedString),
                       System.Text.Encoding.UTF8.GetBytes(key), 
                       System.Text.Encoding.UTF8.GetBytes("kKz8aPyFgdsd3425"));
    }
}
