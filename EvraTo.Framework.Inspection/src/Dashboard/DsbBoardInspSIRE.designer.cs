namespace EvraTo.Framework.Inspection.Dashboard
{
    public partial class DsbBoardInspSIRE : DevExpress.DashboardCommon.Dashboard
    {
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage6;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem13;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem8;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem9;
        internal DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage10;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem17;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem18;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage9;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem2;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem3;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage11;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        public DsbBoardInspSIRE()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
