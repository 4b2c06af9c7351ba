// Stand-in for the SecurityGuard library, which NuGet does not serve here: its services over the
// configured Membership and Roles providers, the dashboard's view model and its e-mail setting.
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace SecurityGuard.Interfaces
{
    public interface IMembershipService
    {
        MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords);
        int GetNumberOfUsersOnline();
        MembershipUser GetUser(string userName);
        string ResetPassword(string userName);
    }

    public interface IRoleService
    {
        string[] GetAllRoles();
    }
}

namespace SecurityGuard.Services
{
    public class MembershipService : Interfaces.IMembershipService
    {
        private readonly MembershipProvider provider;

        public MembershipService(MembershipProvider provider)
        {
            this.provider = provider;
        }

        public MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            return provider.GetAllUsers(pageIndex, pageSize, out totalRecords);
        }

        public int GetNumberOfUsersOnline()
        {
            return provider.GetNumberOfUsersOnline();
        }

        public MembershipUser GetUser(string userName)
        {
            return provider.GetUser(userName, false);
        }

        public string ResetPassword(string userName)
        {
            return provider.ResetPassword(userName, null);
        }
    }

    public class RoleService : Interfaces.IRoleService
    {
        private readonly RoleProvider provider;

        public RoleService(RoleProvider provider)
        {
            this.provider = provider;
        }

        public string[] GetAllRoles()
        {
            return provider.GetAllRoles();
        }
    }
}

namespace SecurityGuard.ViewModels
{
    public class DashboardViewModel
    {
        public string TotalUserCount { get; set; }
        public string TotalUsersOnlineCount { get; set; }
        public string TotalRolesCount { get; set; }
    }
}

namespace SecurityGuard.Core
{
    public static class ConfigSettings
    {
        public static string SecurityGuardEmailFrom
        {
            get { return ConfigurationManager.AppSettings["SecurityGuardEmailFrom"]; }
        }
    }
}

namespace SecurityGuard.Extensions
{
    public static class StringExtensions
    {
        /// <summary>Lower-case hex SHA-256 of the UTF-8 text, as MariaDB's SHA2(text, 256) gives.</summary>
        public static string Sha256(this string text)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
