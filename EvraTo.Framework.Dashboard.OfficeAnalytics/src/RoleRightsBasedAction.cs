/*
 * Holds GUID-formatted string constants named for role rights, grouped in regions by dashboard,
 * menu and account area. Because they are const, each value is copied into every assembly that
 * uses it at compile time, so changing a value needs those assemblies rebuilt too.
 */
namespace EvraTo.Framework.Dashboard.OfficeAnalytics
{
    /// <summary>
    /// Has only constants, so callers read them through the class name; no code here keeps the
    /// strings unique, so a new entry needs its own distinct GUID.
    /// </summary>
    public class RoleRightsBasedAction
    {
        #region For Analytical Dashboard

        public const string VesselResponsibility = "BE735788-463B-45CF-A95A-601AACB6F677";

        #endregion

        #region Operational Risk Analyzer Dashboard

        public const string OperationalRiskAnalyzer = "C9020919-04FE-480E-B18A-9E8F77593865";

        #endregion

        #region Vessels Under Performance

        public const string ChangeVesselResponsibility = "9FC058F8-2C90-4E93-B516-F5D77D250F87";

        #endregion

        #region Menu Rights
        public const string Menu_CustomerDashboard = "70BFEA16-101E-4566-8420-EFA29CA98B8C";
        public const string Menu_CorrectiveActionPlan = "AD758662-BFCE-4E85-A8F5-F2ED187AD7DC";
        #endregion
        #region Key Accounts
        public const string ManageKeyAccounts = "7A521BCD-01E1-4848-BD1F-FC2A88523AF0";
        #endregion

        #region For Office Analytics Dashboard

        public const string OverallPerformance = "1571AE14-C2C4-4856-BA63-06C9B7699A1E";
        public const string GroupKPIs = "A4DEC3DF-D20F-439C-8B92-901EB81C0C98";
        public const string OfficeKPIs = "69A9E7A0-B3FF-4C54-A243-95BC0ED298CE";

        #endregion

        #region For  Right Ship Dashboard

        public const string RightShipMaintainer = "1B17E4F0-9D32-469C-B8F6-263D39AFB338";

        #endregion
    }
}
