/*
 * Plain classes that list message recipients by user ID, by role ID, or as per-user records
 * pairing a user ID with login-log and email identifiers.
 */
using System.Collections.Generic;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class MessageTarget
    {
        public List<string> UserIds { get; set; }

        public List<string> RoleIds { get; set; }

        public List<UserMessageTarget> UserDetails { get; set; }
    }

    public class UserMessageTarget
    {
        public string UserId { get; set; }
        public string UserLoginLogId { get; set; }
        public string UserEmailId { get; set; }
    }
}
