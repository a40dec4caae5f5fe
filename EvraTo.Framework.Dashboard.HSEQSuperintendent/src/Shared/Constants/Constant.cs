namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants
{
    /// <summary>
    /// Constant
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The laut provider vessel column
        /// </summary>
        public const string LayoutProviderVesselColumn = "<ControlTemplate TargetType=\"{x:Type ig:CellValuePresenter}\">"
               + " <Button "
               + " Command = \"{Binding DataContext.OnVesselClickCommand,"
               + "RelativeSource={RelativeSource AncestorType={x:Type UserControl},"
               + "Mode=FindAncestor}}\" "
               + "CommandParameter = \"{Binding}\" "
               + "Padding=\"22,4,0,0\" "
               + "Style = \"{StaticResource HyperlinkButtonStyle}\" > "
               + "<TextBlock  "
               + " Text = \"{Binding RelativeSource={RelativeSource TemplatedParent}, Path=Value}\" "
               + "TextWrapping = \"Wrap\" /> "
               + " </Button >"
               + "</ControlTemplate>";

        /// <summary>
        /// The set default vessel position
        /// </summary>
        public const string SetDefaultVesselPosition = "SetDefaultVesselPosition";

        /// <summary>
        /// The on marin minute vessel posion map
        /// </summary>
        public const string OnMarinMinVesselPosionMap = "HSEQSupOnMarinMinMaxVesselPosionMap";

        /// <summary>
        /// The on marin maximum vessel posion map
        /// </summary>
        public const string OnMarinMaxVesselPosionMap = "HSEQSupOnMarinMaxVesselPosionMap";

        /// <summary>
        /// The on marin minute maximum vessel posion map
        /// </summary>
        public const string SetMarinMinMaxVesselPosionMap = "HSEQSupOnMarinMinMaxVesselPosionMap";

        /// <summary>
        /// The minimize
        /// </summary>
        public const string Minimized = "Minimized";

        /// <summary>
        /// The maximize
        /// </summary>
        public const string Maximized = "Maximized";

        /// <summary>
        /// The IXMETOR LTI token
        /// </summary>
        public const string IxmetorLTIToken = "IxmetorLTIToken";

        /// <summary>
        /// The set tab for crew approval
        /// </summary>
        public const string MarineSetTabForCrewApproval = "MarineSetTabForCrewApproval";

        /// <summary>
        /// The crew vessel detail tab
        /// </summary>
        public const string MarineCrewVesselDetailTab = "MarineCrewVesselDetailTab";

        /// <summary>
        /// The header row style
        /// </summary>
        public const string GridHeaderRowStyle = "GridHeaderRowStyle";

        /// <summary>
        /// The data row style
        /// </summary>
        public const string GridDataRowStyle = "GridDataRowStyle";

        /// <summary>
        /// The refresh pending approval count token
        /// </summary>
        public const string RefreshPendingApprovalCountToken = "RefreshPendingApprovalCountToken";

        /// <summary>
        /// The commercial
        /// </summary>
        public const string Commercial = "INCMAN000064";

        /// <summary>
        /// The safety
        /// </summary>
        public const string Safety = "INCMAN000065";

        /// <summary>
        /// The health
        /// </summary>
        public const string Health = "INCMAN000066";

        /// <summary>
        /// The environmental
        /// </summary>
        public const string Enviromental = "INCMAN000067";

        /// <summary>
        /// The security
        /// </summary>
        public const string Security = "INCMAN000068";

        /// <summary>
        /// The technical
        /// </summary>
        public const string Technical = "INCMAN000069";

        /// <summary>
        /// The show map in fleet dashboard
        /// </summary>
        public const string ShowMapInFleetManagerDashboard = "GBL_FSD_ShowMapInFleetManagerDashboard";

        /// <summary>
        /// Key for showing or hiding the certificates graph. Like the other tokens here, the value
        /// equals the member name. The class is public, so other assemblies can read this value. C#
        /// copies a const value into each assembly that uses it when that assembly is compiled. If
        /// the value changes, rebuild every assembly that uses it, or they will keep the old
        /// string.
        /// </summary>
        public const string SetVisibilityForCertificatesGraph = "SetVisibilityForCertificatesGraph";

        /// <summary>
        /// Incident code with the same "INCMAN" prefix and zero-padded number as the category codes
        /// above (Commercial to Technical), but it is not part of that run. The value is a code,
        /// not display text, so keep its exact spelling and padding. Changes here also need the
        /// rebuild noted above, because the constant is public.
        /// </summary>
        public const string Incident = "INCMAN000028";
    }
}
