/*
 * Keeps icon resource keys as string constants, each equal to its own name, so callers can pass
 * one to MenuItem as iconName or Icon; MenuItem keeps iconName only when no icon object is given.
 */
namespace EvraTo.Framework.Common.ViewModel.Menu
{
    /// <summary>
    /// Resource keys of the geometry icons that menu items are given by name.
    /// </summary>
    public static class IconPreset
    {
        /// <summary>
        /// Being const, these values are built into calling code at compile time, so a changed
        /// value reaches other assemblies only once they are rebuilt.
        /// </summary>
        public const string CloseJobGeometry = "CloseJobGeometry";
        public const string DeleteGeometry = "DeleteGeometry";
        public const string MEHoursGeometry = "MEHoursGeometry";
        public const string PlusGeometry = "PlusGeometry";
        public const string PrintGeometry = "PrintGeometry";
        public const string ReIssueGeometry = "ReIssueGeometry";
        public const string RefreshGeometry = "RefreshGeometry";
        public const string RightGeometry = "RightGeometry";
        public const string RollbackGeometry = "RollbackGeometry";
        public const string SubmitForApprovalJobGeometry = "SubmitForApprovalJobGeometry";
        public const string VoyageCruiseListGeometry = "VoyageCruiseListGeometry";
    }
}
