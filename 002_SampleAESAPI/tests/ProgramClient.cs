using Microsoft.AspNetCore.Mvc.Testing;
using Sample_AES_API.Classes.Validation;
using Sample_AES_API.Common;
using Xunit;

// Starts the part's program as Program.cs joins it and calls it; the 001 tests link this file too,
// so the tests below run against each part's own classes of the same names.
public abstract class ProgramClient : IDisposable
{
    private protected readonly WebApplicationFactory<Program> factory = new WebApplicationFactory<Program>();
    private protected readonly HttpClient client;

    protected ProgramClient()
    {
        client = factory.CreateClient(); // starts the program, which loads its key
    }

    public void Dispose()
    {
        factory.Dispose();
    }

    private protected async Task<HttpResponseMessage> GetData1(string bearer)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, "/api/v1/ShowData/GetData1");
        if (bearer != null)
            request.Headers.TryAddWithoutValidation("bearer", bearer);
        return await client.SendAsync(request);
    }

    [Fact]
    public async Task Swagger_ListsBothEndpoints()
    {
        string json = await client.GetStringAsync("/swagger/v1/swagger.json");
        Assert.Contains("/api/v1/Authorise/GetAccessToken", json);
        Assert.Contains("/api/v1/ShowData/GetData1", json);
    }

    [Fact]
    public void AesClasses_RoundTripWithProgramKey()
    {
        var aes = new AESEncryption();
        Assert.Equal("secret!|text", aes.Decrypt(aes.Encrypt("secret!|text")));
        Assert.Equal("secret!|text", aes.EncryptDecrypt(aes.EncryptDecrypt("secret!|text", "Encrypt"), "Decrypt"));
        Assert.Equal(32, Convert.FromBase64String(aes.generateNewKey()).Length);
        var crypto = new Crypto();
        Assert.Equal("secret!|text", crypto.Decrypt(crypto.Encrypt("secret!|text", CommonClass.aesKey), CommonClass.aesKey));
    }
}
