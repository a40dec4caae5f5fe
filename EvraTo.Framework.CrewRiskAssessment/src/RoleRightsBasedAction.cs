/*
 * Lists the identifiers for role rights in the Crew Risk Assessment module, one const string per
 * action, grouped by the comments into cell, ribbon list, job and hazard actions. The values are
 * written in GUID text form. Because each is const, its value is compiled into the code that uses
 * it, so a changed identifier takes effect there only after a rebuild.
 */
namespace EvraTo.Framework.CrewRiskAssessment
{
    /// <summary>
    /// Class containing all Role identifiers for CrewRiskAssessment module
    /// </summary>
    public class RoleRightsBasedAction
    {
        //Cell level
        public const string CrewSearchPlanningCellRestrict = "7D6D0978-4B34-4ACD-868D-C1E1FC38CC2A";

        //Start Ribbon Level
        // List by
        public const string CrewListMyPlanningCells = "801F6813-4E96-4837-9479-E3CAE085F9DC";
        /// <summary>
        /// Like CrewListMyPlanningCells, each remaining "List by" option has its own identifier.
        /// </summary>
        public const string CrewListOffices = "808856C6-98C4-4235-A1DF-B610EE66197A";
        public const string CrewListClients = "12114ED0-1B0C-4C50-9D01-5B1AA105A2B6";
        public const string CrewListMyFleets = "1D6C90C4-A501-4189-A5D1-13A67913A7B4";
        public const string CrewListMyVessels = "32257598-F765-487F-9114-9D6065DB8DE0";
        public const string CrewListMyGroups = "E8CC96C5-8AE7-49B6-9189-A3D4F95E50CD";

        //Create job
        public const string CreateTORVALIX = "9980B5AF-98AB-481B-8C68-2E9073DB8BC5";

        //Edit job
        public const string EditTORVALIX = "BDC24FAC-DE21-4676-9CE5-06D1A52C8RENTEVIA";

        //Submit for approval
        public const string SubmitForApproval = "99EE10C0-A3EC-4022-82D6-298865A003D3";

        //Approve / Reject
        public const string ApproveTorvalix = "C89BDA7D-0DB4-45BC-B898-FD6B3733D76A";
        /// <summary>
        /// Approve and reject have separate identifiers, as do reopen and cancel, delete and close,
        /// and map and unmap below.
        /// </summary>
        public const string RejectTorvalix = "81DE9DC8-0AFF-4F3E-B9F2-07031D7E0D9B";

        //Reopen / Cancel
        public const string ReopenTorvalix = "77388509-CCCD-43D6-AE01-8D608B78644F";
        public const string CancelTorvalix = "23EC6F72-A3DC-4B59-8768-561579DED93E";

        //Delete / Close
        public const string DeleteTorvalix = "E8A0164A-5002-44FD-9F5B-0A69E14CC387";
        public const string CloseTorvalix = "FA61E9A1-248E-48D6-BF5C-06A8A8E4C195";

        public const string MapRiskAssessment = "E573D92E-84B5-4FFC-9E64-9BBDB9A0EDAA";
        public const string UnMapRiskAssessment = "9B530978-FD8E-4D81-9CF0-A6CE42B66352";

        //Add Additional Hazards
        public const string AddAdditionalHazards = "89B44692-66DC-4768-9417-BA6185F243CA";

        //Edit Additional Hazards
        public const string EditAdditionalHazards = "BD5A38C6-5D3C-456C-95F9-0A8CCAC5C02F";

        //Delete Additional Hazards
        public const string DeleteAdditionalHazards = "FCB4CE28-F09C-4482-8318-9569903D4C4B";

        //Save RA Details Tab Level
        public const string SaveRADetailsTabLevel = "597225CC-46EA-4205-B237-D9602C19A692";
    }
}
