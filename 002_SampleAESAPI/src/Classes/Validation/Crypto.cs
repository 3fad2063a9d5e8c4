using System;



namespace Sample_AES_API.Classes.Validation
{
    public class Crypto
    {

        public string Encrypt(string stringToEncrypt, string key)
        {
            byte[] aesEncryptionByte;
            byte[] aesKey = Convert.FromBase64String(Sample_AES_API.Common.CommonClass.aesKey);

            byte[] aesIv = Convert.FromBase64String(Sample_AES_API.Common.CommonClass.aesIv);
            Crypto2Aes aesCrypt = new Crypto2Aes();

            aesEncryptionByte = aesCrypt.EncryptStringToBytes(stringToEncrypt, aesKey, aesIv);

            return (Convert.ToBase64String(aesEncryptionByte));
        }

        public string Decrypt(string encryptedString, string key)
        {
            string decryptedString = "";



            string str = Sample_AES_API.Common.CommonClass.aesKey;
            byte[] aesKey = Convert.FromBase64String(str);

            string strIv = Sample_AES_API.Common.CommonClass.aesIv;
            byte[] aesIv = Convert.FromBase64String(strIv);


            byte[] secureByte = Convert.FromBase64String(encryptedString);
            Crypto2Aes aesCrypt = new Crypto2Aes();

            decryptedString = aesCrypt.DecryptStringFromBytes(secureByte, aesKey, aesIv);





            return decryptedString;
        }
    }
}
