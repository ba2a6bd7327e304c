// Stand-in for ELMAH's ErrorSignal (Error Logging Modules and Handlers; not served as a package for
// .NET Framework here). It keeps the one call the code makes, ErrorSignal.FromCurrentContext().Raise(e),
// and records the error through the application's log (log4net logger "Elmah") with the request it came from.
using System;
using System.Web;
using log4net;

namespace Elmah
{
    public sealed class ErrorSignal
    {
        private static readonly ILog Log = LogManager.GetLogger("Elmah");
        private readonly HttpContext _context;

        private ErrorSignal(HttpContext context)
        {
            _context = context;
        }

        public static ErrorSignal FromCurrentContext()
        {
            if (HttpContext.Current == null)
                throw new ArgumentNullException("context");
            return new ErrorSignal(HttpContext.Current);
        }

        public void Raise(Exception e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            Log.Error("Unhandled error at " + _context.Request.RawUrl, e);
        }
    }
}
