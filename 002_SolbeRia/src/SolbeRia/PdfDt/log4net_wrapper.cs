/*
 * Returns the file path of the first root appender in the default log4net repository when that
 * appender is a RollingFileAppender, and null otherwise, also when the repository is not a
 * Hierarchy or any other exception occurs.
 */
using System;
using System.Reflection;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using log4net.Appender;

namespace SolbeRia.PdfDt
{
    public class log4net_wrapper
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static string GetOutputFile()
        {
            try
            {
                Hierarchy rep = (Hierarchy)LogManager.GetRepository();
      
                if (rep.Root.Appenders.Count > 0)
                {
                    RollingFileAppender fileAppender = rep.Root.Appenders[0] as RollingFileAppender;

                    if (fileAppender != null)
                    {
                        return fileAppender.File;
                    }
                }

            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
