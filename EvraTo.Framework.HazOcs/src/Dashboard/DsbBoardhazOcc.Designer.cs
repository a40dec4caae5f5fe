namespace EvraTo.Framework.HazOcs.Dashboard
{
    public partial class DsbBoardhazOcc
    {
        /// <summary>
        /// Builds the dashboard in its plainest form: the object data sources under the names the
        /// analysis screen fills (HzOccRpts, HzOccRptsAcc, HzOccRptsInc, HzOccRptsObs, HzOccIncCls,
        /// HzOccIncPoll, HzOccCause, HzOccQuest, HzOccTypes), the two tab containers with their pages,
        /// and the dashboard items, as in the summary dashboard beside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dashboardObjectDataSource1 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.pieAccClassifications = new DevExpress.DashboardCommon.PieDashboardItem();
            this.pieDashboardItem5 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.dashboardTabPage5 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem2 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem6 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem7 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pieDashboardItem2 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.chartDashboardItem8 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem9 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.chartDashboardItem10 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem11 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardObjectDataSource5 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.chartDashboardItem12 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem13 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardObjectDataSource7 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage9 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem4 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource8 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage10 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem5 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem6 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.HzOccRptsObs = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage11 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.pieDashboardItem3 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.gridDashboardItem7 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem8 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.pieDashboardItem1 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem2 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem3 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem4 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem5 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem6 = new DevExpress.DashboardCommon.TextBoxDashboardItem();

            this.dashboardObjectDataSource1.ComponentName = "dashboardObjectDataSource1";
            this.dashboardObjectDataSource1.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource1.Name = "HzOccRpts";
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccType);
            this.dashboardObjectDataSource3.Name = "HzOccTypes";
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncClass);
            this.dashboardObjectDataSource2.Name = "HzOccIncCls";
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncPoll);
            this.dashboardObjectDataSource4.Name = "HzOccIncPoll";
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccCause);
            this.dashboardObjectDataSource5.Name = "HzOccCause";
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccQuest);
            this.dashboardObjectDataSource6.Name = "HzOccQuest";
            this.dashboardObjectDataSource7.ComponentName = "dashboardObjectDataSource7";
            this.dashboardObjectDataSource7.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource7.Name = "HzOccRptsAcc";
            this.dashboardObjectDataSource8.ComponentName = "dashboardObjectDataSource8";
            this.dashboardObjectDataSource8.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource8.Name = "HzOccRptsInc";
            this.HzOccRptsObs.ComponentName = "HzOccRptsObs";
            this.HzOccRptsObs.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.HzOccRptsObs.Name = "HzOccRptsObs";
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.Name = "ALL";
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.Name = "Page 2";
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.Name = "Page 3";
            this.dashboardTabPage5.ComponentName = "dashboardTabPage5";
            this.dashboardTabPage5.Name = "Page 5";
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.Name = "Vessel Filters";
            this.dashboardTabPage8.ComponentName = "dashboardTabPage8";
            this.dashboardTabPage8.Name = "Vessels";
            this.dashboardTabPage9.ComponentName = "dashboardTabPage9";
            this.dashboardTabPage9.Name = "Page 9";
            this.dashboardTabPage10.ComponentName = "dashboardTabPage10";
            this.dashboardTabPage10.Name = "Page 10";
            this.dashboardTabPage11.ComponentName = "dashboardTabPage11";
            this.dashboardTabPage11.Name = "Page 11";
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.Name = "Report Filters";
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1,
            this.dashboardTabPage2,
            this.dashboardTabPage3,
            this.dashboardTabPage5,
            this.dashboardTabPage9,
            this.dashboardTabPage10,
            this.dashboardTabPage11});
            this.tabContainerDashboardItem2.ComponentName = "tabContainerDashboardItem2";
            this.tabContainerDashboardItem2.Name = "Tab Container 2";
            this.tabContainerDashboardItem2.ShowCaption = true;
            this.tabContainerDashboardItem2.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage7,
            this.dashboardTabPage4,
            this.dashboardTabPage8});
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            this.pieAccClassifications.ComponentName = "pieAccClassifications";
            this.pieDashboardItem5.ComponentName = "pieDashboardItem5";
            this.listBoxDashboardItem2.ComponentName = "listBoxDashboardItem2";
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
            this.chartDashboardItem7.ComponentName = "chartDashboardItem7";
            this.pieDashboardItem2.ComponentName = "pieDashboardItem2";
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            this.chartDashboardItem8.ComponentName = "chartDashboardItem8";
            this.chartDashboardItem9.ComponentName = "chartDashboardItem9";
            this.chartDashboardItem10.ComponentName = "chartDashboardItem10";
            this.chartDashboardItem11.ComponentName = "chartDashboardItem11";
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
            this.chartDashboardItem12.ComponentName = "chartDashboardItem12";
            this.chartDashboardItem13.ComponentName = "chartDashboardItem13";
            this.listBoxDashboardItem5.ComponentName = "listBoxDashboardItem5";
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            this.gridDashboardItem4.ComponentName = "gridDashboardItem4";
            this.gridDashboardItem5.ComponentName = "gridDashboardItem5";
            this.gridDashboardItem6.ComponentName = "gridDashboardItem6";
            this.pieDashboardItem3.ComponentName = "pieDashboardItem3";
            this.gridDashboardItem7.ComponentName = "gridDashboardItem7";
            this.gridDashboardItem8.ComponentName = "gridDashboardItem8";
            this.pieDashboardItem1.ComponentName = "pieDashboardItem1";
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            this.textBoxDashboardItem2.ComponentName = "textBoxDashboardItem2";
            this.textBoxDashboardItem3.ComponentName = "textBoxDashboardItem3";
            this.textBoxDashboardItem4.ComponentName = "textBoxDashboardItem4";
            this.textBoxDashboardItem5.ComponentName = "textBoxDashboardItem5";
            this.textBoxDashboardItem6.ComponentName = "textBoxDashboardItem6";
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource1,
            this.dashboardObjectDataSource3,
            this.dashboardObjectDataSource2,
            this.dashboardObjectDataSource4,
            this.dashboardObjectDataSource5,
            this.dashboardObjectDataSource6,
            this.dashboardObjectDataSource7,
            this.dashboardObjectDataSource8,
            this.HzOccRptsObs});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem1,
            this.tabContainerDashboardItem2,
            this.chartDashboardItem1,
            this.listBoxDashboardItem1,
            this.pieAccClassifications,
            this.pieDashboardItem5,
            this.listBoxDashboardItem2,
            this.gridDashboardItem2,
            this.chartDashboardItem3,
            this.chartDashboardItem4,
            this.chartDashboardItem5,
            this.chartDashboardItem6,
            this.chartDashboardItem7,
            this.pieDashboardItem2,
            this.gridDashboardItem1,
            this.chartDashboardItem8,
            this.chartDashboardItem9,
            this.chartDashboardItem10,
            this.chartDashboardItem11,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem4,
            this.chartDashboardItem12,
            this.chartDashboardItem13,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.gridDashboardItem4,
            this.gridDashboardItem5,
            this.gridDashboardItem6,
            this.pieDashboardItem3,
            this.gridDashboardItem7,
            this.gridDashboardItem8,
            this.pieDashboardItem1,
            this.listBoxDashboardItem6,
            this.textBoxDashboardItem2,
            this.textBoxDashboardItem3,
            this.textBoxDashboardItem4,
            this.textBoxDashboardItem5,
            this.textBoxDashboardItem6});
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "HazOcc Analysis";
        }
    }
}
