/*
 * Issues access tokens for the versioned "Authorise" route.
 */
using Microsoft.AspNetCore.Mvc;

namespace Sample_AES_API.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/Authorise")]
    public class AuthenticateController : Controller
    {

        /// <summary>
        /// The username and password come from the query string. ValidateToken.generateAuthToken
        /// returns "" when they do not match, which becomes a 401 here.
        /// </summary>
        [HttpGet("GetAccessToken")]
        public async Task<IActionResult> GetToken(string username, string password)
        {
            string tokenstr = Sample_AES_API.Classes.Validation.ValidateToken.generateAuthToken(username, password);
            if (tokenstr.Length > 0)
            {
                Models.TokenResponse tokenInfo = new Models.TokenResponse();
                // The 30 minutes here match the duration the token itself carries. ExpiryDate is
                // taken from this call's own clock reading.
                tokenInfo.Token = tokenstr; tokenInfo.ExpiryDuration = 30;
                tokenInfo.ExpiryDate = DateTime.Now.AddMinutes(30);



                // The result is wrapped in an object, so clients read tokenInfo.Token.
                return Json(new { tokenInfo });
            }
            else
                return StatusCode(401, "Unauthorized Access");
        }

    }
}
