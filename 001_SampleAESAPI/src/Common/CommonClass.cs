/*
 * Process-wide static settings, filled at startup and read by the encryption and controller code,
 * plus helpers for configuration and console logging.
 */
using Microsoft.AspNetCore.Mvc;

using Microsoft.Extensions.Options;

namespace Sample_AES_API.Common;

public class CommonClass
{
    public static string? programName = "SampleAESAPI";
    public static string? EncryptionKey;
    public static string? TokenUser;
    public static string? TokenPass;
    public static string? TokenUserID;
    public static string aesKey;
    public static string aesIv;
    public static string aesKeysReference;

    public static string? GetAppSetting(string keyname)
    {
        // Rebuilt from the file and environment on every call; environment variables override the
        // file because they are added last.
        var configBuilder = new ConfigurationBuilder()
        .AddJsonFile("appsettings.json")
        .AddEnvironmentVariables();

        IConfiguration _appSettings = configBuilder.Build();

        return _appSettings[keyname];
    }

    public static bool RecordErrorMessage(string program, string methodName, Exception ex)
    {
        bool returnValue = false;
        Console.WriteLine(value:$"program={program} | method={methodName} | error: {ex.Message}");

        // Always false; no shown caller uses it.
        return returnValue;
    }
}
