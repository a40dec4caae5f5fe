namespace EvraTo.Framework.Dashboard.TechnicalManager
{
    /// <summary>
    /// Role right identifiers, compared as GUID strings. Changing a value detaches the right from
    /// existing role data.
    /// </summary>
    public class RoleRightsBasedAction
    {
        // It is used for change Vessel responsibility
        public const string VesselResponsibility = "BE735788-463B-45CF-A95A-601AACB6F677";

        // It is used for Hazoc Analyzer
        public const string OperationalRiskAnalyzer = "C9020919-04FE-480E-B18A-9E8F77593865";

        // It is used for change Vessel Responsibility action
        public const string ChangeVesselResponsibility = "9FC058F8-2C90-4E93-B516-F5D77D250F87";

        //It is used to edit Customer dashboard action
        public const string Menu_CustomerDashboard = "70BFEA16-101E-4566-8420-EFA29CA98B8C";

        //It is used to show CorrectiveActionPlan tab 
        public const string Menu_CorrectiveActionPlan = "AD758662-BFCE-4E85-A8F5-F2ED187AD7DC";
    }
}
