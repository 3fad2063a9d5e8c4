/*
 * Loader fills CommonClass from configuration, and it must run before any token is issued or
 * checked.
 */
namespace Sample_AES_API;

using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.Mvc.Versioning;
using Microsoft.AspNetCore.Mvc.ApiExplorer;

public class Startup
{
    public void Loader(string[] args) { new Classes.Validation.CollectAuthCredentials().CollectInfo(); }
}
