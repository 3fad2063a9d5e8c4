using Microsoft.AspNetCore.Mvc.Testing;

// Starts the part's program as Program.cs joins it and calls it; the 001 tests link this file too.
public abstract class ProgramClient : IDisposable
{
    private protected readonly WebApplicationFactory<Program> factory = new WebApplicationFactory<Program>();
    private protected readonly HttpClient client;

    protected ProgramClient()
    {
        client = factory.CreateClient();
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
}
