// Stand-in for the maker's licence check (assembly LicenceValidator, class LicenceValidatordll), a private DLL that
// is not served. Without the maker's licence no installation can be verified, so this stand-in always refuses:
// Validatelicence answers the status NO_LICENCE, AplicationSort names no licence kind the callers accept, and the
// user and project limits are -1, which no count passes (0 would mean "no limit"). Login.aspx therefore lets nobody
// in, and Project.aspx creates no new project.
using System;
using System.Globalization;

namespace LicenceValidator
{
    public class LicenceValidatordll
    {
        public const string NoLicence = "NO_LICENCE";

        private const int NoneAllowed = -1;

        // One entry "STATUS=users=projects=expiry", the form Login.aspx splits on '='; no licence has no expiry.
        public String[] Validatelicence(String appPhysicalPath, CultureInfo culture)
        {
            return new[] { String.Join("=", NoLicence, NumberOfUsers(appPhysicalPath), NumberOfProjects(appPhysicalPath), String.Empty) };
        }

        public int NumberOfUsers(String appPath)
        {
            return NoneAllowed;
        }

        public int NumberOfProjects(String appPath)
        {
            return NoneAllowed;
        }

        public String AplicationSort(String appPath)
        {
            return NoLicence;
        }
    }
}
