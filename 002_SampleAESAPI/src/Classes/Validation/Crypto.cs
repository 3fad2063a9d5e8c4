/*
 * Protects token text with AES under the shared key, a fresh IV per call and an HMAC-SHA256 tag. A
 * token is base64 of IV (16 bytes), ciphertext, then tag (32 bytes). Example: 11 ASCII characters
 * pad to 16 cipher bytes, giving 16+16+32 = 64 bytes, or 88 base64 characters.
 */
using System;
using System.Security.Cryptography;



namespace Sample_AES_API.Classes.Validation
{
    public class Crypto
    {

        public string Encrypt(string stringToEncrypt, string key)
        {
            byte[] aesEncryptionByte;
            byte[] aesKey = Convert.FromBase64String(Sample_AES_API.Common.CommonClass.aesKey);

            byte[] aesIv = RandomNumberGenerator.GetBytes(16); // a fresh IV for every token, sent before it
            Crypto2Aes aesCrypt = new Crypto2Aes();

            // The IV goes first so Decrypt can take it back out of the first 16 bytes.
            aesEncryptionByte = aesIv.Concat(aesCrypt.EncryptStringToBytes(stringToEncrypt, aesKey, aesIv)).ToArray();

            return (Convert.ToBase64String(aesEncryptionByte.Concat(MacOf(aesKey, aesEncryptionByte)).ToArray())); // the MAC lets Decrypt refuse an altered token
        }

        public string Decrypt(string encryptedString, string key)
        {
            string decryptedString = "";



            string str = Sample_AES_API.Common.CommonClass.aesKey;
            byte[] aesKey = Convert.FromBase64String(str);

            byte[] secureByte = Convert.FromBase64String(encryptedString);
            // Any input under 32 bytes makes this range throw.
            byte[] ivAndCipher = secureByte[..^HMACSHA256.HashSizeInBytes];
            // The tag is checked before decryption, so altered bytes never reach the AES padding
            // step.
            if (!CryptographicOperations.FixedTimeEquals(MacOf(aesKey, ivAndCipher), secureByte[^HMACSHA256.HashSizeInBytes..]))
                throw new CryptographicException("The token was altered");
            Crypto2Aes aesCrypt = new Crypto2Aes();

            decryptedString = aesCrypt.DecryptStringFromBytes(ivAndCipher[16..], aesKey, ivAndCipher[..16]);





            return decryptedString;
        }

        /// <summary>
        /// HKDF with info "mac" derives a separate 32-byte MAC key from the AES key. The same key
        /// always derives the same MAC key.
        /// </summary>
        private static byte[] MacOf(byte[] aesKey, byte[] ivAndCipher)
        {
            return HMACSHA256.HashData(HKDF.DeriveKey(HashAlgorithmName.SHA256, aesKey, HMACSHA256.HashSizeInBytes, info: System.Text.Encoding.UTF8.GetBytes("mac")), ivAndCipher);
        }
    }
}
