using Microsoft.AspNetCore.Http;
using System.Security.Cryptography;
using System.Globalization;
using Microsoft.Extensions.Configuration;
using System.Security.Claims;
using Sample_AES_API.Common;
using Sample_AES_API.Classes.Validation;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Components;

namespace Sample_AES_API.Classes.Validation;

public class ValidateToken
{
    public static int ValidateHeaders(HttpRequest Request)
    {
        //validate headers here

        //the incoming headers from the request header
        Int32 headerCount = Request.Headers.Count;

        //check if headers count in the request match the required headers 
        if (headerCount < 1)
            return 99;

        //check incoming header keys and values for validation
        string token1 = Request.Headers["bearer"];

        //need to check if something bad was passed along
        //if something bad was passed along terminate process and report as bad
        if(string.IsNullOrEmpty(token1))
            return 99;

        if(token1.Length < 3)
            return 99;
        
        string myToken = string.Empty;

        try
        {
            //break down the token back into its proper components needed for validation
            myToken = FetchMyEncryption(Request.Headers["username"], token1);
        }
        catch(Exception ex)
        {
            Console.WriteLine(value:$"{ex.Message}\n{ex.StackTrace}");
        }
        
        int separator = string.IsNullOrEmpty(myToken) ? -1 : myToken.IndexOf('!');
        if(separator < 0 || myToken.Length < separator + 15)
        {
            //UNAUTHORIZED ACCESS
            //the token could not be broken down into its components
            //so we are assuming this is an illegal access.
            return 99;
        }

        #region check if token is valid

        DateTime expiryDate;
        if(!DateTime.TryParseExact(myToken.Substring(separator + 1, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate))
            return 99;

        if(expiryDate < DateTime.Now)
        {
            //expired
            return 1;
        }

        #endregion

        return 0; //token value will only be used in the incoming request
    }
    public static string generateAuthToken(
        string username,
        string password
    ){
        string uid = Guid.NewGuid().ToString();
        string dt = DateTime.Now.AddMinutes(60.0).ToString("yyyyMMddHHmmss");
        string token = uid + "!" + dt;
      
        return FetchMyEncryption(username, token, false);
    }

    public static string FetchMyEncryption(
        string username,
        string token,
        bool validate = true
    ){
        AESEncryption sec = new AESEncryption();

        if(validate){
            //the token is decrypted back into its components
            return sec.EncryptDecrypt(token, "decrypt");
        }

        // encryption
        return sec.EncryptDecrypt(token, "encrypt");
    }
}
