/*
 * Reads, checks and changes users through one Entity Framework context held by the repository, so
 * every query and change in an instance shares the same tracked entities. Most lookups leave out
 * users whose DeactivationDate is set, which is how a removed user is marked. Add, Delete and
 * Deactivate stage changes on that context, and only Save writes them, committing everything
 * pending at once. Password values pass through AesCrypt with one shared passphrase for both
 * encrypting and decrypting.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repository
{
    public class UserRepository
    {
        /// <summary>
        /// Created with the repository and shared by all methods, so entities loaded by one query
        /// stay tracked for later calls and saves.
        /// </summary>
        private ProjectManagementEntities entities = new ProjectManagementEntities();

        public List<User> GetAll()
        {
            return entities.Users.Where(u => u.DeactivationDate == null).ToList();
        }

        public List<User> GetAllByRole(long roleId)
        {
            return entities.Users.Where(u => u.RoleId == roleId && u.DeactivationDate == null).ToList();
        }


        public List<User> GetAllActive()
        {
            return entities.Users.Where(u => u.DeactivationDate == null).ToList();
        }


        /// <summary>
        /// Returns a count, not users: active users whose Role has IsSuperAdmin true. ToList brings
        /// the matching rows into memory before counting, so three active super admins load three
        /// User rows and return 3.
        /// </summary>
        public Int32 GetAllAdmins()
        {
            return entities.Users.Include(r => r.Role).Where(u => u.Role.IsSuperAdmin == true && u.DeactivationDate == null).ToList().Count();
        }


        //vraca korisnike koji nisu neaktivni(koji nisu obrisani)
        public List<User> GetByFilter(string filter)
        {
            return entities.Users.Where(u => u.DeactivationDate == null && u.Name.Contains(filter)).ToList();
        }


        public User GetByEmail(string email)
        {
            return entities.Users.Where(u => u.DeactivationDate == null && u.Email == email).FirstOrDefault();

        }


        //vraca korisnicko ime korisnika
        public string GetUserName(User korisnik)
        {
            // The caller must pass an existing user: with no match FirstOrDefault yields null and
            // reading UserName throws. Deactivated users are still found here.
            return entities.Users.Where(u => u.Id == korisnik.Id).FirstOrDefault().UserName;
        }


        //vraca korisnicko ime korisnika na osnovu id korisnika
        public string GetUserName(long userId)
        {
            return entities.Users.Where(u => u.Id == userId).FirstOrDefault().UserName;
        }


        //vraca ime korisnika na osnovu id korisnika
        public string GetNameUser(long userId)
        {
            // Returns Name, not UserName, and like the lookups above it throws when no user has
            // this id.
            return entities.Users.Where(u => u.Id == userId).FirstOrDefault().Name;
        }


        public List<User> GetUsersOnProjectByFilter(string filter, long projectId)
        {
            // The join gives one row per UserProjects link, and there is no Distinct here, so a
            // user linked twice to the project appears twice.
            return entities.Users.Join(entities.UserProjects, u => u.Id, up => up.UserId, (u, up) => new { u, up })
                       .Where(h => h.up.ProjectId == projectId && h.u.Name.Contains(filter) && h.u.DeactivationDate == null).Select(h => h.u).ToList();
        }


        //vraca liste korisnika koji nisu neaktivni(koji nisu obrisani) na osnovu id-ja
        public List<User> GetAllByProject(long id)
        {
            return entities.Users.Where(u => u.Id == id && u.DeactivationDate == null).ToList();
        }


        //vraca liste korisnika na projektu na osnovu id-ja projekta
        public List<User> GetAllActiveByProject(long id)
        {

            // Only the link rows are loaded eagerly, and each link's User is read in the loop
            // below. A missing project or one with no links gives an empty list, not null.
            // DeactivationDate is not checked, so deactivated members are included.
            Project pr = entities.Projects.Include("UserProjects").FirstOrDefault(o => o.Id == id);
            List<User> us = new List<User>();
            if (pr != null && pr.UserProjects != null && pr.UserProjects.Count > 0)
            {
                foreach (UserProject s in pr.UserProjects)
                {
                    us.Add(s.User);
                }
            }
            return us;
        }


        //vraca korisnika na osnovu id-ja
        public User GetById(long id)
        {
            // Finds users whether or not they are deactivated, which lets Deactivate reach any id.
            return entities.Users.Include("Role").FirstOrDefault(o => o.Id == id);
        }


        public User GetByIdWithProjects(long id)
        {
            return entities.Users.Include(u => u.Projects).FirstOrDefault(o => o.Id == id && o.DeactivationDate == null);
        }


        //vraca logovanog korisnika, proverava da li je korsinik uneo ispravnu lozinku i da li je korisnik aktivan tj. nije obrisan
        public User GetForAuthentication(string username, string password)
        {
            // Only an active user with this exact username can sign in. The stored Password is
            // decrypted and compared to the plain text given, and a wrong password gives null just
            // as an unknown name does.
            User user = entities.Users.Where(p => p.UserName == username && p.DeactivationDate == null).FirstOrDefault();
            if (user != null && Utilities.Text.AesCrypt.DecryptStringAES(user.Password, "<AES_PASSPHRASE>") == password)
            {
                return user;
            }
            else
            {
                return null;
            }
        }     

        public Boolean GetUserFromDb(string username)
        {
            User user = null;
            Boolean isUser = false;
            // A null username skips the query and yields false.
            if (username != null)
            {
                user = entities.Users.Where(u => u.UserName == username && u.DeactivationDate == null).FirstOrDefault();
            }

            if (user == null)
            {
                isUser = false;
            }
            else
            {
                isUser = true;
            }
            return isUser;

        }

        public User GetForAuthenticationAd(string username)
        {
            // Matches on username alone, with no password check.
            User user = entities.Users.Where(p => p.UserName == username && p.DeactivationDate == null).FirstOrDefault();
            return user;

        }

        public Boolean ValidateUser(string domen, string username, string password)
        {
            return false;
        }

        public string GetForCheking(string password)
        {
            if (password != null)
            {
                // Uses the same passphrase as the decrypt calls in GetForAuthentication and
                // GetForMail, so those methods can read back what it produces.
                return Utilities.Text.AesCrypt.EncryptStringAES(password, "<AES_PASSPHRASE>");
            }
            else
            {
                return null;
            }
        }

        public string GetForMail(string password)
        {
            if (password != null)
            {
                return Utilities.Text.AesCrypt.DecryptStringAES(password, "<AES_PASSPHRASE>");
            }
            else
            {
                return null;
            }
        }

        public bool CheckUserNameValid(string username)
        {
            User user = entities.Users.Where(u => u.UserName == username && u.DeactivationDate == null).FirstOrDefault();
            // True means the name is free. Names held only by deactivated users count as free, so
            // they can be reused.
            return user == null;
        }
        public void Add(User user)
        {
            // Only staged on the context, and nothing is written until Save runs.
            entities.Users.AddObject(user);
        }


        public void Delete(User user)
        {
            entities.Users.DeleteObject(user);
        }


        public void Save()
        {
            // Commits every pending change on the shared context, including adds and deletes
            // staged by earlier calls.
            entities.SaveChanges();
        }

        public void Deactivate(long id)
        {
            User user = GetById(id);
            if (user != null)
            {
                // Local time is stored, and an already deactivated user gets a new timestamp.
                user.DeactivationDate = DateTime.Now;

            }
            // Runs even when no user was found, so any other pending changes are still committed.
            Save();
        }

        /// <summary>
        /// Active users linked to the project through UserProjects; a user linked twice is listed once.
        /// </summary>
        public List<User> GetAllActiveByProjectId(long projectId)
        {
            return entities.Users.Join(entities.UserProjects, u => u.Id, up => up.UserId, (u, up) => new { u, up })
                .Where(h => h.up.ProjectId == projectId && h.u.DeactivationDate == null)
                .Select(h => h.u)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Active users who hold a project-manager role in the project.
        /// </summary>
        public List<User> GetAllActivePMByProjectId(long projectId)
        {
            return entities.Users.Join(entities.UserProjects, u => u.Id, up => up.UserId, (u, up) => new { u, up })
                .Where(h => h.up.ProjectId == projectId && h.up.Role.IsProjectManager && h.u.DeactivationDate == null)
                .Select(h => h.u)
                .Distinct()
                .ToList();
        }
    }
}
