/*
 * Encrypts and decrypts strings with AES using the process-wide base64 key and IV kept in
 * CommonClass, which CollectAuthCredentials.CollectInfo must fill first. Each public method
 * decodes both values, hands the work to Crypto2Aes, and exchanges ciphertext as base64 text.
 */
using System;

namespace Sample_AES_API.Classes.Validation
{
    public class AESEncryption

    {
        /// <summary>
        /// Returns a base64 key of the requested size without storing it. Crypto2Aes.CreateKey sets
        /// Aes.KeySize, so AES accepts only 128, 192 or 256.
        /// </summary>
        public string generateNewKey(int keyBitSize = 256) // provide the key size expectation  
        {
            Crypto2Aes aesCrypt = new Crypto2Aes();
            return aesCrypt.CreateKey(keyBitSize);
        }
        /// <summary>
        /// Every call reuses the same key and IV, so text encrypted here decrypts only in a process
        /// holding those same CommonClass values.
        /// </summary>
        public string Encrypt(string stringToEncrypt)
        {
            byte[] aesEncryptionByte;
            string str = Sample_AES_API.Common.CommonClass.aesKey;

            byte[] aesKey = Convert.FromBase64String(str);
            string strIv = Sample_AES_API.Common.CommonClass.aesIv;

            byte[] aesIv = Convert.FromBase64String(strIv);

            Crypto2Aes aesCrypt = new Crypto2Aes();

            aesEncryptionByte = aesCrypt.EncryptStringToBytes(stringToEncrypt, aesKey, aesIv);

            return (Convert.ToBase64String(aesEncryptionByte));
        }

        public string Decrypt(string encryptedString)
        {
            string decryptedString = "";


            string str = Sample_AES_API.Common.CommonClass.aesKey;
            byte[] aesKey = Convert.FromBase64String(str);
            string strIv = Sample_AES_API.Common.CommonClass.aesIv;
            byte[] aesIv = Convert.FromBase64String(strIv);

            // Input must be base64; other text makes Convert throw.
            byte[] secureByte = Convert.FromBase64String(encryptedString);

            Crypto2Aes aesCrypt = new Crypto2Aes();

            decryptedString = aesCrypt.DecryptStringFromBytes(secureByte, aesKey, aesIv);
            return decryptedString;
        }
        public string EncryptDecrypt(string inputString, string Direction)
        {
            string outputString = "";

            string str = Sample_AES_API.Common.CommonClass.aesKey;
            byte[] aesKey = Convert.FromBase64String(str);
            string strIv = Sample_AES_API.Common.CommonClass.aesIv;
            byte[] aesIv = Convert.FromBase64String(strIv);
            Crypto2Aes aesCrypt = new Crypto2Aes();
            // Only the exact, case-sensitive "Encrypt" encrypts; any other Direction, including
            // null, decrypts.
            if (Direction == "Encrypt")
            {
                byte[] aesEncryptedString = aesCrypt.EncryptStringToBytes(inputString, aesKey, aesIv);
                outputString = Convert.ToBase64String(aesEncryptedString);
            }
            else
            {
                byte[] secureByte = Convert.FromBase64String(inputString);
                outputString = aesCrypt.DecryptStringFromBytes(secureByte, aesKey, aesIv);
            }


            return outputString;
        }


    }
}
