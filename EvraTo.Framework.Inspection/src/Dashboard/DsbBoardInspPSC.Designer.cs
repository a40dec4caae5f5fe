namespace EvraTo.Framework.Inspection.Dashboard
{
    public partial class DsbBoardInspPSC : DevExpress.DashboardCommon.Dashboard
    {
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem9;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem7;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem3;
        private DevExpress.DashboardCommon.DashboardObjectDataSource PSCGrpCodes;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem4;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem5;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem6;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem2;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem3;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardCause_DC;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem10;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem4;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem8;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspPSC()
        {
            InitializeComponent();
        }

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
    }
}
