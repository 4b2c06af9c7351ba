// Stand-in for SQL Server's membership and role providers, which can't run here: users and roles
// live in MariaDB's Users, Roles and UsersInRoles tables (App_Data/schema.sql). A password is kept
// as SHA-256 of user name and password. Only the members the site calls do anything.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Security;
using MySql.Data.MySqlClient;
using SecurityGuard.Extensions;

namespace Stubs
{
    internal static class Db
    {
        public static T Run<T>(string sql, Func<MySqlCommand, T> action, params object[] args)
        {
            using (var connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["LorviVikEntities"].ConnectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, args[i]);
                }
                return action(command);
            }
        }

        public static List<string[]> Rows(string sql, params object[] args)
        {
            return Run(sql, command =>
            {
                var rows = new List<string[]>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new string[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = Convert.ToString(reader.GetValue(i));
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            }, args);
        }
    }

    public class DbMembershipProvider : MembershipProvider
    {
        private MembershipUser ToUser(string[] row)
        {
            // All dates come back as DateTime.MinValue and every user as approved and unlocked,
            // where SqlMembershipProvider reads these from its tables.
            return new MembershipUser(Name, row[0], row[0], row[1], null, null, true, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        public override bool ValidateUser(string username, string password)
        {
            // This stub keeps no bad-password count or lockout, unlike SqlMembershipProvider,
            // which locks a user out after repeated failures.
            return Db.Run("UPDATE Users SET LastActivity = NOW() WHERE UserName = @p0 AND Password = @p1", c => c.ExecuteNonQuery(), username, (username + password).Sha256()) == 1;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            // userIsOnline is ignored here; SqlMembershipProvider updates last activity when it is
            // true.
            var rows = Db.Rows("SELECT UserName, Email FROM Users WHERE UserName = @p0", username);
            return rows.Count == 0 ? null : ToUser(rows[0]);
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            var users = new MembershipUserCollection();
            foreach (var row in Db.Rows("SELECT UserName, Email FROM Users ORDER BY UserName LIMIT @p0, @p1", pageIndex * pageSize, pageSize))
            {
                users.Add(ToUser(row));
            }
            totalRecords = Convert.ToInt32(Db.Run("SELECT COUNT(*) FROM Users", c => c.ExecuteScalar()));
            return users;
        }

        public override int GetNumberOfUsersOnline()
        {
            return Convert.ToInt32(Db.Run("SELECT COUNT(*) FROM Users WHERE LastActivity > @p0", c => c.ExecuteScalar(), DateTime.Now.AddMinutes(-Membership.UserIsOnlineTimeWindow)));
        }

        public override string ResetPassword(string username, string answer)
        {
            // An unknown user still gets a password back with no row changed, where
            // SqlMembershipProvider throws ProviderException.
            string password = Guid.NewGuid().ToString("N").Substring(0, 10);
            Db.Run("UPDATE Users SET Password = @p1 WHERE UserName = @p0", c => c.ExecuteNonQuery(), username, (username + password).Sha256());
            return password;
        }

        public override string ApplicationName { get; set; }
        /// <summary>
        /// These values are fixed here, whereas SqlMembershipProvider reads them from its
        /// configuration entry.
        /// </summary>
        public override bool EnablePasswordReset => true;
        public override bool EnablePasswordRetrieval => false;
        public override int MaxInvalidPasswordAttempts => int.MaxValue;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 1;
        public override int PasswordAttemptWindow => 0;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Hashed;
        public override string PasswordStrengthRegularExpression => "";
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;
        /// <summary>
        /// From here on the members throw NotSupportedException; SqlMembershipProvider implements
        /// them all.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
    }

    public class DbRoleProvider : RoleProvider
    {
        public override string[] GetAllRoles()
        {
            return Db.Rows("SELECT RoleName FROM Roles").ConvertAll(r => r[0]).ToArray();
        }

        public override string[] GetRolesForUser(string username)
        {
            return Db.Rows("SELECT RoleName FROM UsersInRoles WHERE UserName = @p0", username).ConvertAll(r => r[0]).ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            // Role names compare case-sensitively here, while SqlRoleProvider ignores case.
            return Array.IndexOf(GetRolesForUser(username), roleName) >= 0;
        }

        public override string ApplicationName { get; set; }
        /// <summary>
        /// These throw NotSupportedException, while SqlRoleProvider implements them.
        /// </summary>
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override void CreateRole(string roleName) => throw new NotSupportedException();
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
        public override string[] GetUsersInRole(string roleName) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override bool RoleExists(string roleName) => throw new NotSupportedException();
    }
}
