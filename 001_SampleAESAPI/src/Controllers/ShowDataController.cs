/*
 * Serves data behind a token check: GetData1 hands the request to ValidateToken.ValidateHeaders
 * and maps its result to a 401 problem or a success message.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Security.Cryptography;
using Sample_AES_API.Classes.Validation;
using Sample_AES_API.Common;
using Sample_AES_API.Models;

namespace Sample_AES_API.Controllers
{
        [ApiController, ApiVersion("1.0"), Route("api/v{version:apiVersion}/ShowData"),]

    public class ShowDataController: Controller
    {
        /// <summary>
        /// The required bearer parameter only makes the header mandatory, since with ApiController
        /// a missing header gets an automatic 400; ValidateHeaders then reads the header from the
        /// request itself.
        /// </summary>
        [HttpGet("GetData1"),
                ProducesResponseType(StatusCodes.Status202Accepted),
                ProducesResponseType(StatusCodes.Status401Unauthorized)
        ]
        public async Task<IActionResult> GetData1(
            [FromHeader(Name = "bearer"), Required] string requiredHeader
        )
        {
            int response = ValidateToken.ValidateHeaders(HttpContext.Request);
            
            switch(response)
            {
                case 1:
                    // Expired token
                    return Problem("This token has expired please acquire a new one", "Program 000", 401, CommonClass.programName);
                case 99:
                    // Unauthorized 
                    return Problem("Unauthorized", "Program 000", 401, CommonClass.programName);
                // Reached for 0, which means a decrypted, unexpired token; any code other than 1
                // and 99 also falls through to success.
                default:
                    // Normal Processing
                    break;
            }
            
            //we have a valid token, user will be allowed to proceed with data processing
            var httpMessage = new
            {
                Status = 1,
                Message = "Your Token have been validated, your begin showing data."
            };

            return Ok(httpMessage);
        }
    }
}
