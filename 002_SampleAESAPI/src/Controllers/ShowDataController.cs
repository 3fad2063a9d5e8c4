/*
 * Serves data only to callers that send a valid "bearer" token header.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Sample_AES_API.Classes;


namespace Sample_AES_API.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/[controller]")]
    public class ShowDataController : Controller
    {

        [HttpGet("GetData1")]
        [ProducesResponseType(StatusCodes.Status202Accepted)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        public async Task<IActionResult> GetData1([FromHeader(Name = "bearer")][System.ComponentModel.DataAnnotations.Required] string requiredHeader)
        {
            // Returns 0 for no or bad token, 1 for valid and 2 for expired or mismatched.
            int Resp = Sample_AES_API.Classes.Validation.ValidateToken.ValidateHeaders(this.Request);

                // Worked case: a token issued 31 minutes ago gives 2, hence the "expired Access"
                // 401. Any other value than 1 or 2 gives the plain 401.
                if (Resp == 1)
                {   
                string message = "call methods and do some stuff"; 
                return new JsonResult(message) { StatusCode = StatusCodes.Status202Accepted };
                }
                else if (Resp == 2)
                {
                    return StatusCode(401, "expired Access");
                }
                else
                {
                    return StatusCode(401, "Unauthorized Access");
                }

            

        }


    }
}
