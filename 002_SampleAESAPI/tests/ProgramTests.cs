/*
 * Integration tests for program 002 that reuse ProgramClient's in-memory client and bearer helper.
 * Here the token sits under "tokenInfo", rejections carry plain-text bodies, and an expired token
 * is forged with Crypto and the shared static key. A last test reads the log4net file the running
 * program writes.
 */
using System.Net;
using System.Text.Json;
using Sample_AES_API.Classes.Validation;
using Sample_AES_API.Common;
using Xunit;

namespace SampleAESAPI002.Tests
{
    // Drives program 002 as Program.cs joins it: its Startup.Loader, appsettings.json and log4net.config.
    public class ProgramTests : ProgramClient
    {
        [Fact]
        public async Task Token_IsIssuedForConfiguredPairOnly()
        {
            var ok = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=samplePassword");
            Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
            var tokenInfo = JsonDocument.Parse(await ok.Content.ReadAsStringAsync()).RootElement.GetProperty("tokenInfo");
            // Program 002 is configured with a 30-minute lifetime.
            Assert.Equal(30, tokenInfo.GetProperty("expiryDuration").GetInt32());
            Assert.NotEmpty(tokenInfo.GetProperty("token").GetString()!);

            var wrong = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=wrong");
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
            Assert.Equal("Unauthorized Access", await wrong.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task GetData1_AcceptsFreshTokenOnly()
        {
            var tokenResponse = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=samplePassword");
            string token = JsonDocument.Parse(await tokenResponse.Content.ReadAsStringAsync()).RootElement.GetProperty("tokenInfo").GetProperty("token").GetString()!;

            var fresh = await GetData1(token);
            // A valid token yields 202 Accepted here rather than 200.
            Assert.Equal(HttpStatusCode.Accepted, fresh.StatusCode);
            Assert.Contains("call methods and do some stuff", await fresh.Content.ReadAsStringAsync());

            // Token text is the issue second, '|', the issue time, '|', TokenUser and '|30';
            // issued 31 minutes ago with a 30-minute lifetime, it is one minute past expiry.
            DateTime issued = DateTime.Now.AddMinutes(-31);
            string expiredText = issued.Second + "|" + issued + "|" + CommonClass.TokenUser + "|30";
            string expiredToken = new Crypto().Encrypt(expiredText, CommonClass.aesKey);
            // Two encryptions of the same text give different ciphertexts.
            Assert.NotEqual(expiredToken, new Crypto().Encrypt(expiredText, CommonClass.aesKey));
            var expired = await GetData1(expiredToken);
            Assert.Equal(HttpStatusCode.Unauthorized, expired.StatusCode);
            Assert.Equal("expired Access", await expired.Content.ReadAsStringAsync());

            var notToken = await GetData1("not-a-token");
            Assert.Equal(HttpStatusCode.Unauthorized, notToken.StatusCode);
            Assert.Equal("Unauthorized Access", await notToken.Content.ReadAsStringAsync());

            Assert.Equal(HttpStatusCode.BadRequest, (await GetData1(null)).StatusCode);
        }

        [Fact]
        public async Task LogFile_HoldsStartupLinesAndErrors()
        {
            // Sends a rejected token first so an error line exists before the log is read.
            await GetData1("not-a-token");
            // FileShare.ReadWrite allows opening the file while the running program's logger still
            // has it open for writing.
            using var stream = new FileStream(Path.Combine("logs", "SampleAESAPI.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            string log = new StreamReader(stream).ReadToEnd();
            Assert.Contains("startup loaded", log);
            Assert.Contains("method=AuthKey", log);
        }
    }
}
