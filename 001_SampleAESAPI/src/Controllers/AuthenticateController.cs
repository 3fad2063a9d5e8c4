/*
 * Issues access tokens: GetToken checks the name and password against the configured pair, asks
 * ValidateToken for an encrypted token carrying a 60-minute expiry, and returns it in a
 * TokenResponse.
 */
using Microsoft.AspNetCore.Mvc;
using Sample_AES_API.Models;
using Sample_AES_API.Common;
using Sample_AES_API.Classes.Validation;
using System.Security.Cryptography;
using System.Text;

namespace Sample_AES_API.Controllers
{
        [ApiController, ApiVersion("1.0"), Route("api/v{version:apiVersion}/Authorise"),]
    public class AuthenticateController: Controller
    {
        [HttpGet("GetAccessToken"),]
        public async Task<IActionResult> GetToken(string username, string password)
        {
            try
            {
                if (!CredentialsMatch(username, password))
                {
                    return Problem("Unauthorized", "Program 000", 401, CommonClass.programName);
                }

                string token = ValidateToken.generateAuthToken(username, password);
                // An empty token means EncryptDecrypt caught an error, such as missing or wrongly
                // sized key material.
                if (string.IsNullOrEmpty(token))
                {
                    return Problem("The token could not be created", "Program 000", 500, CommonClass.programName);
                }
                
                TokenResponse tokenResponse = new TokenResponse();
                tokenResponse.Token = token;
                // Computed separately from the timestamp inside the token, so the two can differ
                // by the time that passes between the calls.
                tokenResponse.ExpiryDate = DateTime.Now.AddMinutes(60);
                tokenResponse.ExpiryDuration = 60;

                return Ok(tokenResponse);
            }
            catch (Exception e)
            {
                CommonClass.RecordErrorMessage(CommonClass.programName, nameof(GetToken), e);
                
                return Problem(e.Message, e.StackTrace, 400, CommonClass.programName);
            }
        }

        private static bool CredentialsMatch(string username, string password)
        {
            // Any null, whether from the request or from settings that were never loaded, counts
            // as a mismatch.
            if (username == null || password == null || CommonClass.TokenUser == null || CommonClass.TokenPass == null)
            {
                return false;
            }

            // FixedTimeEquals returns false at once for inputs of unequal length; otherwise it
            // compares every byte.
            bool userMatches = CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(username), Encoding.UTF8.GetBytes(CommonClass.TokenUser));
            bool passMatches = CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(CommonClass.TokenPass));

            return userMatches & passMatches;
        }
    }
}
