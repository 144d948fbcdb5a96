/*
 * Endpoint that records in the session that speech data was accepted; it is reachable only through
 * the FixedBearerToken scheme.
 */
using Elojegyzes.AsyncServices;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using System.Net;

namespace Elojegyzes.Web.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class VoiceController : ControllerBase
    {
        private readonly AdminService? As;

        public VoiceController(AdminService As)
        {
            this.As = As;
        }

        [Authorize(AuthenticationSchemes = "FixedBearerToken")]
        [HttpGet("SpeechDataOK")]
        [Consumes("application/json")]
        public IActionResult SpeechDataOK(string Result)
        {
            // Both branches answer 200. Result "ok" stores "ok" under the session key SpeechDataOK
            // and returns no body, while any other value, null included, returns the text "ok" and
            // leaves the session untouched.
            var err = "ok";
            if (Result == "ok")
            {
                HttpContext.Session.SetString("SpeechDataOK", "ok");
                return Ok();
            }
            else
            {
                return Ok(err);
            }
        }
    }
}
