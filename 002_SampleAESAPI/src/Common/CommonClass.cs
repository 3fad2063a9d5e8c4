/*
 * Holds process-wide static state shared by the validation classes: token credentials, the base64
 * AES key and IV, and the program name used in logs. The strings start empty until
 * CollectAuthCredentials fills them. Also reads configuration values and records errors.
 */
using System.Reflection;
namespace Sample_AES_API.Common
{
    public class CommonClass

    {

        private readonly Microsoft.Extensions.Logging.ILogger _logger;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public static string programName = "SampleAESAPI";

        public static string EncryptionKey = "";
        public static string TokenUser = ""; public static string TokenPass = ""; // developer controlled keys to interact with new applications/services 

        public static string TokenUserID="";
        /// <summary>
        /// Base64 text, set once per process by CollectInfo.
        /// </summary>
        public static string aesKey = "";
        public static string aesIv = "";
        public static string aesKeysReference = "";


        /// <summary>
        /// Builds a new WebApplication builder on each call to read configuration, and returns ""
        /// when the key is absent.
        /// </summary>
        public static string GetAppSetting(string keyname)
        {

            var builder = WebApplication.CreateBuilder();
            if (builder.Configuration.GetValue<string>(keyname) != null)
            {
                return builder.Configuration.GetValue<string>(keyname);
            }

            return "";

        }


        /// <summary>
        /// Writes to the console and to log4net, then always returns false.
        /// </summary>
        public static bool RecordErrorMessage(string program, string methodName, Exception ex)
        {
            Console.WriteLine("program=" + program + "|  method=" + methodName + " | error: " + ex.Message);
            log.Error("program=" + program + "|  method=" + methodName, ex);

            return false;
        }





    }
}
