/*
 * Takes an uploaded licence file and writes it into the folder named by the LicencePath setting.
 * If that folder is missing, it is created first. The page has a single save handler and keeps no
 * state between requests.
 */
using System;
using System.IO;
using Repository;
using System.Transactions;
using Telerik.Web.UI;
using ProjectManagement.Model.EntityDataModel;
using Utilities.IO;
using Utilities.Config;
using GUI.Helpers;

namespace GUI.Pages

{
    public partial class Licence : Shared.BasePage
    {
        private UserRepository repo = new UserRepository();
        private ProjectRepository projectRepo = new ProjectRepository();
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSave_OnClick(object source, EventArgs e)
        {
            try
            {

                // Path.GetFileName removes any folder part that the client sent with the name, so
                // only the bare file name is checked and written.
                string fileName = Path.GetFileName(radAsyncUpload.UploadedFiles[0].FileName);
                // Only a single upload named exactly "licence.lic" is written. The string
                // comparison is case-sensitive, so "Licence.lic" is skipped.
                if ((radAsyncUpload.UploadedFiles.Count == 1 && fileName == "licence.lic"))
                {
                    UploadedFile file = radAsyncUpload.UploadedFiles[0];

                    if (System.IO.Directory.Exists(Server.MapPath(ConfigurationReader.Get("LicencePath"))) == false)

                    {

                        System.IO.Directory.CreateDirectory(Server.MapPath(ConfigurationReader.Get("LicencePath")));

                    }
                    string path = getVirtualPath() + ConfigurationReader.Get("LicencePath");

                    // WriteAllBytes replaces any existing licence file of the same name with the
                    // full contents of the uploaded stream.
                    File.WriteAllBytes(string.Format("{0}{1}", Server.MapPath(path), fileName), StreamHelper.ReadFully(file.InputStream));


                }
            }
            catch (Exception ex)
            {

            }
        }
        private void ManagePermissions()
        {
           
            btnSave.Enabled = GuiHelpers.UserHasPermissions(Permissions, PermissionConstants.AdministrationUsersNew + "," + PermissionConstants.AdministrationUsersEdit);
        }
    }
}
