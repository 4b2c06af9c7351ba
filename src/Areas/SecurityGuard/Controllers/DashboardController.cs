/*
 * Builds the security dashboard: it asks the application's membership and role providers for the
 * total user count, the online user count and the number of roles, and passes each to the view as
 * a string.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SecurityGuard.Interfaces;
using SecurityGuard.Services;
using SecurityGuard.ViewModels;
using LorviVik.Controllers;
using System.Data.Entity;

namespace LorviVik.Areas.SecurityGuard.Controllers
{
    [Authorize(Roles = "SecurityGuard")]
    public class DashboardController : BaseController
    {
        private IMembershipService membershipService;
        private IRoleService roleService;

        /// <summary>
        /// Each instance wraps the application's default configured role and membership providers,
        /// so the counts come from whatever stores those providers use.
        /// </summary>
        public DashboardController() : base() {
            roleService = new RoleService(System.Web.Security.Roles.Provider);
            membershipService = new MembershipService(System.Web.Security.Membership.Provider);
        }

        // GET: SecurityGuard/Dashboard
        public virtual ActionResult Index()
        {
            DashboardViewModel vm = new DashboardViewModel();

            int totalUserCount;
            // Only the out total is used here; the first page of 20 users that the call returns is
            // discarded.
            membershipService.GetAllUsers(0, 20, out totalUserCount);
            vm.TotalUserCount = totalUserCount.ToString();
            vm.TotalUsersOnlineCount = membershipService.GetNumberOfUsersOnline().ToString();
            vm.TotalRolesCount = roleService.GetAllRoles().Length.ToString();

            return View(vm);
        }
    }
}
