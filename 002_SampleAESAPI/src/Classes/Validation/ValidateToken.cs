using Sample_AES_API.Common;
using System;




namespace Sample_AES_API.Classes.Validation
{
    public class ValidateToken
    {


        public static int ValidateHeaders(HttpRequest  Request)
        {  // inorder to utilize this codeblock you are to ensure the header parameter is passed into the controller endpoint you are utilizing i.e.  public async Task<IActionResult> GetData1([FromHeader(Name = "bearer")][Required] string requiredHeader)

            /* Considerations: Common is to provide one fetch endpoint to pull a token.  This is then leveraged across other services i.e this endpoint for the duration of the token to gain other access */
           
            {
                int resp1 = 0; // 0=nonAuth, 1=auth, 2=expired token
                if (Request.Headers != null)
                {
                    foreach(var h in Request.Headers)
                    {
                        string ActualKey = h.Key;
                        string ActualValue = h.Value;
                        if((ActualKey != null) && (ActualValue != null))
                        {
                            if (string.Equals(ActualKey, "bearer", StringComparison.OrdinalIgnoreCase))
                            {
                                resp1 = AuthKey(ActualValue);
                                return resp1;
                            }
                        }


                    }

                }

                return resp1;

            }



        }
        private static int AuthKey(string authVal)
        {
            int res = 0;
            try
            {
                //=============  step 1 decrypt the authVal – includes seconds, issue time, source and duration
                string authEncryptKey = ValidateToken.FetchMyEncryption("", "", false);
                Crypto crypto = new Crypto();
                string decryptvalue = crypto.Decrypt(authVal, authEncryptKey);
                string[] decriptText = decryptvalue.Split('|');
                if (decriptText.Length == 4)
                {
                    int seconds = int.Parse(decriptText[0]);
                    DateTime dcdDate = DateTime.Parse(decriptText[1]);
                    string src = decriptText[2];
                    int duration = int.Parse(decriptText[3]);

                    DateTime validateTime = dcdDate.AddMinutes(duration);


                    // ====== step 2 Check the Source Value, Duration & Token Validity
                    if (validateTime > DateTime.Now && src == CommonClass.TokenUser && duration == 30)
                    {
                        res = 1;
                        return res;
                    }
                    else
                    {
                        return 2; //expired token
                    }

                }
                else
                {
                    res = 0; // source is not valid
                    return res;
                }
            }
            catch (Exception ex)
            {

                CommonClass.RecordErrorMessage(CommonClass.programName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }



            res = 0;
            return res;

        }

        //========== generate new Token
        public static string generateAuthToken(string username, string password)
        {

            Crypto cryptor = new Crypto();

            string tokenKey = "";
            try
            {
                //a. Retrieve the encryption key for TOKENS
                string authEncryptKey = ValidateToken.FetchMyEncryption(username, password);

                if (authEncryptKey.Length > 0)
                {
                    System.DateTime currentTime = DateTime.Now;
                    int duration = 30;
                    string tokenText = currentTime.Second.ToString() + "|" + currentTime.ToString() + "|" + username + "|" + duration.ToString();
                    tokenKey = cryptor.Encrypt(tokenText, authEncryptKey);

                }

            }
            catch (Exception ex)
            {

                CommonClass.RecordErrorMessage(CommonClass.programName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return tokenKey;
        }


        public static string FetchMyEncryption(string username, string pw, bool validate = true)
        {   // this function is used to collect the proper encryption key to process the Token.
            // Validate == true returns the application key when the credentials match the configured token user.

            string str = "";
            if (CommonClass.aesKey.Length == 0)
            {
                CollectAuthCredentials credCollect = new CollectAuthCredentials();
                credCollect.CollectInfo();
            }

            try
            {
                // developers can use a shared service account credential to access the service and retrieve tokens. 
                if (validate == true) 
                {
                    if (username == CommonClass.TokenUser && pw == CommonClass.TokenPass)
                    { 
                        str = CommonClass.aesKey;//Encryption key set for the application.
                    
                    
                    }
                    
                    return str;
                }      
                 }
            catch (Exception ex)
            {

                CommonClass.RecordErrorMessage(CommonClass.programName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            return str;

        }


    }
}
