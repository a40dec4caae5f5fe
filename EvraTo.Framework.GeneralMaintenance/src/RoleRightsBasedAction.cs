/*
 * Holds action identifiers as GUID-formatted string constants, grouped by feature: report
 * maintenance, account payable groups and their sub groups, module and export type mapping, and
 * stakeholders. The values are stored as text, not as Guid values.
 */
using System;
namespace EvraTo.Framework.GeneralMaintenance
{
    public class RoleRightsBasedAction
    {
        // ReportMaintainer Action 
        public const string AddReport = "F1345060-95FF-4C09-9805-5B99A71C9C0E";
        public const string EditReport = "BEF3F5DA-A659-4DF0-A791-E11F58C3A4BE";
        public const string ViewReport = "180DD243-8E4E-418A-A40C-4FA5D23D31B4";
        public const string ActivateReport = "E6BD255A-690B-47A9-A216-2DC71388F111";
        public const string DeactivateReport = "D7634283-86C9-4DC8-8146-2160185628D3";
        public const string MapRoles = "488C550B-42D9-40E7-BE20-0D163ACBABEB";
        public const string ExportReports = "BAEBD930-EE86-4334-B163-BE07180A7671";
        /// <summary>
        /// These values are upper-case text, but Guid.ToString() yields lower case. A plain string
        /// comparison against it will therefore not match; compare ignoring case or parse both
        /// sides with Guid.Parse.
        /// </summary>
        public const string AddAccountPayableGroup = "99A4D19A-4029-423C-A90D-B48E6F9970E5";
        public const string EditAccountPayableGroup = "3E3BE1B8-47D2-457D-B948-C34616A2EC78";
        public const string DeleteAccountPayableGroup = "92B2275F-7405-437D-88BF-7AF198975419";
        public const string AddSubAccountPayableGroup = "2349B8AD-3A6D-4761-94DE-C3832B5402AA";
        public const string EditSubAccountPayableGroup = "BE3E8249-A1DE-4414-875D-72610E9C86A3";
        public const string DeleteSubAccountPayableGroup = "2135B5EF-9BB1-4B3F-A8F6-5B0F62A0C4E1";
        public const string MapModules = "23775351-7E64-4FA0-A1C8-2D17C8B23494";
        public const string MapExportTypes = "8D8E480D-C1DC-4F6D-BB00-33D3A922E7EB";
        public const string AddStakeholder = "3EBD0BD8-B983-4C83-866D-F97229C33A22";
        public const string EditStakeholder = "3EBD0BD8-B983-4C83-866D-F97229C33A22";
    }

}
