/*
 * Loads credentials and AES key material from appsettings.json and environment variables into
 * CommonClass's static fields, and must run before AESEncryption is used.
 */
namespace Sample_AES_API.Classes.Validation;

using Microsoft.Extensions.Configuration;
using Sample_AES_API.Common;


public class CollectAuthCredentials
{

    public void CollectInfo()
    {
        var configBuilder = new ConfigurationBuilder()
        .AddJsonFile("appsettings.json")
        .AddEnvironmentVariables();

        IConfiguration _appSettings = configBuilder.Build();

        CommonClass.TokenUser = _appSettings["TokenUserName"];
        CommonClass.TokenPass = _appSettings["TokenPass"];
        CommonClass.TokenUserID = _appSettings["TokenUserID"];

        // The user name value is itself the name of the setting that holds "key|iv"; for example,
        // "K|V" gives key "K" and IV "V".
        CommonClass.aesKeysReference = CommonClass.GetAppSetting(CommonClass.TokenUser) ?? string.Empty;
        string[] aesKeysData = CommonClass.aesKeysReference!.Split('|');
        CommonClass.aesKey = aesKeysData[0];
        CommonClass.aesIv = aesKeysData.Length > 1 ? aesKeysData[1] : string.Empty;

    }
}
