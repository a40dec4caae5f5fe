/*
 * Describes a user's identity, display name, site, site type, department, company, login log id,
 * email and roles.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Interfaces
{
    public interface IUser
    {
        string UserId { get; set; }

        string Username { get; set; }

        string UserDisplayName { get; set; }

        string SiteId { get; set; }

        string DepartmentId { get; set; }

        List<Role> Roles { get; set; }

        /// <summary>
        /// PrimaryRole has no setter here, so callers cannot assign it through IUser.
        /// </summary>
        Role PrimaryRole { get; }

        string SiteType { get; set; }

        string UserCompany { get; set; }
        string UserLoginLogId { get; set; }

        string Email { get; set; }
    }
}
