/*
 * Configures log4net from log4net.config, then loads token credentials and the shared AES key
 * through CollectAuthCredentials.
 */
namespace Sample_AES_API
{
    public class Startup
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); public void Loader(string[] args)
        {
            log4net.Repository.ILoggerRepository repository = log4net.LogManager.GetRepository(System.Reflection.Assembly.GetEntryAssembly());
            // The relative path resolves against the current working directory, not the
            // executable's folder.
            log4net.Config.XmlConfigurator.Configure(repository, new System.IO.FileInfo("log4net.config"));


            log.Info(" startup ==============================================================");
            // This runs once at startup. FetchMyEncryption calls CollectInfo again only if the key
            // is still empty.
            Sample_AES_API.Classes.Validation.CollectAuthCredentials CredInfo = new Sample_AES_API.Classes.Validation.CollectAuthCredentials(); CredInfo.CollectInfo();

            log.Info("startup loaded  -------------------------------------------- " + DateTime.Now.ToString());



        }
    }
}
