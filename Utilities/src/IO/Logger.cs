/*
 * Exposes a shared log4net logger named Administration and reports exceptions to ELMAH for the
 * current HTTP context, ignoring any error raised while signaling.
 */
using System;
using System.Web;

using Elmah;
using log4net;
using Utilities.Config;

namespace Utilities.IO
{
    public class Logger
    {
        public static readonly ILog Log = LogManager.GetLogger("Administration");


        public static void LogException(Exception e)
        {
            try
            {
                ErrorSignal.FromCurrentContext().Raise(e);
            }
            catch (Exception ex)
            { ex.ToString(); }

        }

    }
}
