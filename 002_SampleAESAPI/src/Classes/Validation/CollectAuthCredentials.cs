/*
 * Fills the shared state in CommonClass on first use: token credentials from configuration, then a
 * random AES key and IV.
 */
using Microsoft.AspNetCore;
using Sample_AES_API.Common;
using System;
using System.Reflection;
using System.Security.Cryptography;

namespace Sample_AES_API.Classes.Validation
{
    public class CollectAuthCredentials

    {

        public void CollectInfo()
        {
            try
            {
                // An empty TokenUser marks credentials as not yet loaded. A missing "authUser"
                // setting leaves it empty, so later calls read configuration again.
                if (CommonClass.TokenUser.Length == 0)
                {  // these pull from the externally referenced global variables documented in appsettings.json

                    CommonClass.TokenUser = CommonClass.GetAppSetting("authUser");
                    CommonClass.TokenPass = CommonClass.GetAppSetting("authPw");
                }
            }
            catch (Exception ex)
            {

                CommonClass.RecordErrorMessage(CommonClass.programName, MethodInfo.GetCurrentMethod().Name, ex);
            }

            // Aes.Create yields a random 256-bit key and a 16-byte IV. Both stay for the life of
            // the process, since only an empty aesKey triggers this.
            if (CommonClass.aesKey.Length == 0)
            {
                using (Aes aesAlg = Aes.Create())
                {
                    CommonClass.aesKey = Convert.ToBase64String(aesAlg.Key);
                    CommonClass.aesIv = Convert.ToBase64String(aesAlg.IV);
                }


            }
        }
    }
}
