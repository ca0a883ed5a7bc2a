// Stand-in for the product's logging factory: hands out log4net loggers and configures log4net from a config file.
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace Brarovo.Framework.Common
{
    public sealed class LogFactory
    {
        public static LogFactory Instance { get; } = new LogFactory();

        private LogFactory() { }

        public ILog GetLogger(Type type) => LogManager.GetLogger(type);

        public ILog GetLogger<T>() => GetLogger(typeof(T));

        public void ConfigureFromConfig(string configFilePath, string logsPath)
        {
            GlobalContext.Properties["LogsPath"] = logsPath;
            if (File.Exists(configFilePath))
                XmlConfigurator.Configure(new FileInfo(configFilePath));
            else
                BasicConfigurator.Configure();
        }
    }
}
