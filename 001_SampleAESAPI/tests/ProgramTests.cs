/*
 * Integration tests for program 001 that call its token and data endpoints through the in-memory
 * client from ProgramClient, then check status codes, the problem-details "detail" text and
 * console output. Each token test first fetches a token with the configured sample pair. It then
 * uses that token as issued, alters it, replaces it with an expired one forged with the program's
 * own AESEncryption, or omits it. Process-wide state (the static key and Console.Out) is swapped
 * only inside try/finally blocks.
 */
using System.Globalization;
using System.Net;
using System.Text.Json;
using Sample_AES_API.Classes.Validation;
using Sample_AES_API.Common;
using Xunit;

namespace SampleAESAPI001.Tests;

// Drives program 001 as Program.cs joins it: its Startup.Loader and the appsettings.json beside the program.
public class ProgramTests : ProgramClient
{
    /// <summary>
    /// Reads the "detail" property of a JSON error body; GetProperty throws if it is absent, which
    /// fails the test.
    /// </summary>
    private static async Task<string> Detail(HttpResponseMessage response)
    {
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("detail").GetString()!;
    }

    [Fact]
    public async Task Token_IsIssuedForConfiguredPairOnly()
    {
        var ok = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=samplePassword");
        Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
        var tokenResponse = JsonDocument.Parse(await ok.Content.ReadAsStringAsync()).RootElement;
        Assert.Equal(60, tokenResponse.GetProperty("expiryDuration").GetInt32());
        Assert.NotEmpty(tokenResponse.GetProperty("token").GetString()!);
        // Decrypting the issued token with the program's key must not expose the password.
        Assert.DoesNotContain("samplePassword", new AESEncryption().Decrypt(tokenResponse.GetProperty("token").GetString()!));

        var wrong = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=otherUser&password=samplePassword");
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        Assert.Equal("Unauthorized", await Detail(wrong));

        // The key is static and shared with the running program, so an invalid key makes issuing
        // fail with 500; finally restores it for every later test.
        string key = CommonClass.aesKey;
        CommonClass.aesKey = "not-a-256-bit-key";
        try
        {
            var failed = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=samplePassword");
            Assert.Equal(HttpStatusCode.InternalServerError, failed.StatusCode);
        }
        finally
        {
            CommonClass.aesKey = key;
        }
    }

    [Fact]
    public async Task GetData1_AcceptsFreshTokenOnly()
    {
        var tokenResponse = await client.GetAsync("/api/v1/Authorise/GetAccessToken?username=sampleUser&password=samplePassword");
        string token = JsonDocument.Parse(await tokenResponse.Content.ReadAsStringAsync()).RootElement.GetProperty("token").GetString()!;

        var fresh = await GetData1(token);
        Assert.Equal(HttpStatusCode.OK, fresh.StatusCode);
        Assert.Equal(1, JsonDocument.Parse(await fresh.Content.ReadAsStringAsync()).RootElement.GetProperty("status").GetInt32());

        // Alters exactly one character at index 24 ('A' becomes 'B', anything else becomes 'A'),
        // which assumes a token of at least 25 characters.
        string changed = token[..24] + (token[24] == 'A' ? 'B' : 'A') + token[25..];
        Assert.Equal(HttpStatusCode.Unauthorized, (await GetData1(changed)).StatusCode);

        // Forges a token of a Guid, '!' and a time one minute ago in yyyyMMddHHmmss form,
        // encrypted as the program does.
        string past = DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        string expiredToken = new AESEncryption().Encrypt(Guid.NewGuid() + "!" + past);
        var expired = await GetData1(expiredToken);
        Assert.Equal(HttpStatusCode.Unauthorized, expired.StatusCode);
        Assert.Equal("This token has expired please acquire a new one", await Detail(expired));

        // A missing bearer header gives 400, not 401.
        Assert.Equal(HttpStatusCode.BadRequest, (await GetData1(null)).StatusCode);
    }

    [Fact]
    public async Task GetData1_RecordsTokenThatDoesNotDecrypt()
    {
        // Captures what the program writes to the console when decryption fails; the assertion
        // runs only after Console.Out is restored.
        var console = new StringWriter();
        var original = Console.Out;
        Console.SetOut(console);
        try
        {
            var notToken = await GetData1("not-a-token");
            Assert.Equal(HttpStatusCode.Unauthorized, notToken.StatusCode);
            Assert.Equal("Unauthorized", await Detail(notToken));
        }
        finally
        {
            Console.SetOut(original);
        }
        Assert.Contains("program=SampleAESAPI | method=EncryptDecrypt | error:", console.ToString());
    }
}
