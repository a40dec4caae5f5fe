/*
 * Builds a DevExpress dashboard entirely in code: InitializeComponent creates each item, binds it
 * to one of six object data sources and places it in a weighted layout tree. Filter list boxes on
 * three tab pages read the inspection source. Two grids and five charts read the causation source
 * and differ only in which iadDevision codes their FilterString keeps. The root layout splits
 * roughly 27 to 73 between the filter tab container and the causation tab container. Items,
 * dimensions and measures are bracketed by BeginInit and EndInit calls, so their settings take
 * effect together.
 */
namespace EvraTo.Framework.Inspection.Dashboard {
    /// <summary>
    /// Dashboard that ranks port state control causes. The list boxes over the inspection source
    /// act as cross-source master filters, so a selection there narrows the causation grids and
    /// charts too.
    /// </summary>
    public class DsbBoardInspPSCCause : DevExpress.DashboardCommon.Dashboard {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspPSCCause() {
            // All items, data sources and layout are built here, so the dashboard is fully set up
            // once the constructor returns.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only managed disposal touches components, and it stays null unless something assigns
            // it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base dashboard releases its own
            // resources on both paths.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField2 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField8 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField9 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField10 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField11 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspPSCCause));
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension29 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension30 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries5 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem3 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage2 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem4 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem5 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem6 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem7 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem8 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage3 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem9 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem10 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage4 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup3 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem16 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem17 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource1 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem9 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem2 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem7 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem8 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.gridDashboardCause_DC = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource5 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage5 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem2 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.gridDashboardItem10 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem6 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.PSCGrpCodes = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardCause_DC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem6
            // 
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            dimension1.DataMember = "cmpName";
            this.listBoxDashboardItem6.DataItemRepository.Clear();
            this.listBoxDashboardItem6.DataItemRepository.Add(dimension1, "DataItem0");
            this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Offices";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // dashboardObjectDataSource1
            // 
            calculatedField1.Expression = "ToDateTime([vstFrom])";
            calculatedField1.Name = "Date";
            calculatedField2.Expression = "ToBoolean(Iif(IsNull([vstDetained], 0) > 0,  1,  0))";
            calculatedField2.Name = "Detained";
            calculatedField3.Expression = "ToBoolean(Iif(IsNull([vstRefAcc], 0) > 0,  1,  0))";
            calculatedField3.Name = "Refusal";
            calculatedField4.Expression = "ToBoolean(Iif(IsNull([defout], 0) > 0,  1,  0))";
            calculatedField4.Name = "Outstanding";
            calculatedField5.Expression = "ToBoolean(Iif(IsNull([defOverDue], 0) > 0,  1,  0" +
    "))";
            calculatedField5.Name = "OverDue";
            calculatedField6.Expression = "Sum(IsNull([vstDetainedDays], 0))";
            calculatedField6.Name = "Detained Dys";
            calculatedField7.Expression = "ToBoolean(Iif(IsNull([defTot], 0) = 0,  1,  0))";
            calculatedField7.Name = "NoDefc";
            calculatedField8.Expression = "\' \'";
            calculatedField8.Name = "Spacer";
            calculatedField9.Expression = "Iif(IsNull([defTot], 0) = 0 And ([vstId] Is Null) <> True,  1,  0)";
            calculatedField9.Name = "NoDefcCount";
            calculatedField10.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0,  ToDecimal(Sum(IsNull([defTot], 0.0"+
    ")))/ToDecimal(CountDistinct([vstId])),  0.0))";
            calculatedField10.Name = "DefRate";
            calculatedField11.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0,  ToDecimal(Sum(IsNull([vstDetained]" +
    ", 0.0)))/ToDecimal(CountDistinct([vstId])),  0.0))";
            calculatedField11.Name = "DetRate";
            this.dashboardObjectDataSource1.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField1,
            calculatedField2,
            calculatedField3,
            calculatedField4,
            calculatedField5,
            calculatedField6,
            calculatedField7,
            calculatedField8,
            calculatedField9,
            calculatedField10,
            calculatedField11});
            this.dashboardObjectDataSource1.ComponentName = "dashboardObjectDataSource1";
            this.dashboardObjectDataSource1.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCInspection);
            this.dashboardObjectDataSource1.Filter = "";
            this.dashboardObjectDataSource1.Name = "PSCRpts";
            // 
            // dashboardTabPage7
            // 
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage7.Name = "Vessel Filters";
            this.dashboardTabPage7.ShowCaption = true;
            // 
            // listBoxDashboardItem4
            // 
            this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
            dimension2.DataMember = "client";
            this.listBoxDashboardItem4.DataItemRepository.Clear();
            this.listBoxDashboardItem4.DataItemRepository.Add(dimension2, "DataItem0");
            this.listBoxDashboardItem4.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem4.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
            this.listBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem4.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem4.Name = "Client";
            this.listBoxDashboardItem4.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem4.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension3.DataMember = "vgtDesc";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension3, "DataItem0");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Vessel Type";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // listBoxDashboardItem9
            // 
            this.listBoxDashboardItem9.ComponentName = "listBoxDashboardItem9";
            dimension4.DataMember = "areaCnt";
            this.listBoxDashboardItem9.DataItemRepository.Clear();
            this.listBoxDashboardItem9.DataItemRepository.Add(dimension4, "DataItem0");
            this.listBoxDashboardItem9.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem9.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension4});
            this.listBoxDashboardItem9.FilterString = "";
            this.listBoxDashboardItem9.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem9.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem9.Name = "Country";
            this.listBoxDashboardItem9.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem9.ShowCaption = true;
            // 
            // dashboardTabPage4
            // 
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage4.Name = "Report Filters";
            this.dashboardTabPage4.ShowCaption = true;
            // 
            // listBoxDashboardItem2
            // 
            this.listBoxDashboardItem2.ComponentName = "listBoxDashboardItem2";
            dimension5.DataMember = "vstWhere";
            this.listBoxDashboardItem2.DataItemRepository.Clear();
            this.listBoxDashboardItem2.DataItemRepository.Add(dimension5, "DataItem0");
            this.listBoxDashboardItem2.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem2.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension5});
            this.listBoxDashboardItem2.FilterString = "";
            this.listBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem2.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem2.Name = "Port";
            this.listBoxDashboardItem2.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem2.ShowCaption = true;
            // 
            // listBoxDashboardItem7
            // 
            this.listBoxDashboardItem7.ComponentName = "listBoxDashboardItem7";
            dimension6.DataMember = "vesFlagCnt";
            this.listBoxDashboardItem7.DataItemRepository.Clear();
            this.listBoxDashboardItem7.DataItemRepository.Add(dimension6, "DataItem0");
            this.listBoxDashboardItem7.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem7.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension6});
            this.listBoxDashboardItem7.FilterString = "";
            this.listBoxDashboardItem7.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem7.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem7.Name = "Vessel Flag";
            this.listBoxDashboardItem7.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem7.ShowCaption = true;
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            dimension7.DataMember = "masterNat";
            this.listBoxDashboardItem3.DataItemRepository.Clear();
            this.listBoxDashboardItem3.DataItemRepository.Add(dimension7, "DataItem0");
            this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension7});
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Master Nationality";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // listBoxDashboardItem8
            // 
            this.listBoxDashboardItem8.ComponentName = "listBoxDashboardItem8";
            dimension8.DataMember = "coNat";
            this.listBoxDashboardItem8.DataItemRepository.Clear();
            this.listBoxDashboardItem8.DataItemRepository.Add(dimension8, "DataItem0");
            this.listBoxDashboardItem8.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem8.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension8});
            this.listBoxDashboardItem8.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem8.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem8.Name = "CO Nationality";
            this.listBoxDashboardItem8.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem8.ShowCaption = true;
            // 
            // textBoxDashboardItem1
            // 
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            measure1.DataMember = "vesId";
            measure1.Name = "Vessel Count";
            measure1.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure1.NumericFormat.Precision = 0;
            measure1.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure1.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem1.DataItemRepository.Clear();
            this.textBoxDashboardItem1.DataItemRepository.Add(measure1, "DataItem0");
            this.textBoxDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.textBoxDashboardItem1.InnerRtf = resources.GetString("textBoxDashboardItem1.InnerRtf");
            this.textBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem1.Name = "Vessels:";
            this.textBoxDashboardItem1.ParentContainer = this.dashboardTabPage8;
            this.textBoxDashboardItem1.ShowCaption = false;
            this.textBoxDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure1});
            // 
            // dashboardTabPage8
            // 
            this.dashboardTabPage8.ComponentName = "dashboardTabPage8";
            this.dashboardTabPage8.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage8.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage8.Name = "Vessels";
            this.dashboardTabPage8.ShowCaption = true;
            // 
            // listBoxDashboardItem5
            // 
            this.listBoxDashboardItem5.ComponentName = "listBoxDashboardItem5";
            dimension9.DataMember = "vesName";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension9, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension9});
            this.listBoxDashboardItem5.FilterString = "";
            this.listBoxDashboardItem5.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem5.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem5.Name = "Vessels";
            this.listBoxDashboardItem5.ParentContainer = this.dashboardTabPage8;
            this.listBoxDashboardItem5.ShowCaption = false;
            // 
            // tabContainerDashboardItem2
            // 
            this.tabContainerDashboardItem2.ComponentName = "tabContainerDashboardItem2";
            this.tabContainerDashboardItem2.Name = "Tab Container 2";
            this.tabContainerDashboardItem2.ShowCaption = true;
            this.tabContainerDashboardItem2.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage7,
            this.dashboardTabPage4,
            this.dashboardTabPage8});
            // 
            // gridDashboardCause_DC
            // 
            measure2.DataMember = "total";
            measure2.Name = "Total";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension10.DataMember = "iadDescr";
            dimension10.Name = "Causation";
            dimension10.SortByMeasure = measure2;
            dimension10.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.AddDataItem("Dimension", dimension10);
            gridDimensionColumn1.Weight = 130.3550131370105;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure2);
            gridMeasureColumn1.Weight = 13.578647201771927;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            dimension11.DataMember = "Spacer";
            dimension11.Name = "|";
            dimension11.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn2.AddDataItem("Dimension", dimension11);
            gridDimensionColumn2.Weight = 9.052431467847953;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            this.gridDashboardCause_DC.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridDimensionColumn2});
            this.gridDashboardCause_DC.ComponentName = "gridDashboardCause_DC";
            dimension12.DataMember = "iadDevision";
            this.gridDashboardCause_DC.DataItemRepository.Clear();
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension11, "DataItem5");
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension12, "DataItem0");
            this.gridDashboardCause_DC.DataItemRepository.Add(measure2, "DataItem1");
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension10, "DataItem2");
            this.gridDashboardCause_DC.DataSource = this.dashboardObjectDataSource5;
            this.gridDashboardCause_DC.FilterString = "[DataItem0] = \'DCSA\' Or [DataItem0] = \'DCSC\'";
            this.gridDashboardCause_DC.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.AutoFitToContents;
            this.gridDashboardCause_DC.GridOptions.EnableBandedRows = true;
            this.gridDashboardCause_DC.GridOptions.WordWrap = true;
            this.gridDashboardCause_DC.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension12});
            this.gridDashboardCause_DC.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardCause_DC.Name = "Any Direct Causes";
            this.gridDashboardCause_DC.ParentContainer = this.dashboardTabPage5;
            this.gridDashboardCause_DC.ShowCaption = true;
            // 
            // dashboardObjectDataSource5
            // 
            calculatedField12.Expression = "\' \'";
            calculatedField12.Name = "Spacer";
            calculatedField13.Expression = "Iif([iadDevision] = \'DCSA\',  1,  2)";
            calculatedField13.Name = "DCRank";
            this.dashboardObjectDataSource5.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField12,
            calculatedField13});
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCCausations);
            this.dashboardObjectDataSource5.Name = "PSCCausations";
            // 
            // dashboardTabPage5
            // 
            this.dashboardTabPage5.ComponentName = "dashboardTabPage5";
            this.dashboardTabPage5.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage5.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage5.Name = "Causation";
            this.dashboardTabPage5.ShowCaption = true;
            this.dashboardTabPage5.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem2
            // 
            dimension13.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension13.DataMember = "iadDescr";
            dimension13.Name = "Causation";
            measure3.DataMember = "total";
            measure3.Name = "Total";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension13.SortByMeasure = measure3;
            dimension13.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension14.DataMember = "Spacer";
            dimension14.Name = "|";
            this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension13,
            dimension14});
            this.chartDashboardItem2.AxisX.TitleVisible = false;
            this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
            dimension15.DataMember = "iadDevision";
            this.chartDashboardItem2.DataItemRepository.Clear();
            this.chartDashboardItem2.DataItemRepository.Add(dimension15, "DataItem0");
            this.chartDashboardItem2.DataItemRepository.Add(dimension13, "DataItem1");
            this.chartDashboardItem2.DataItemRepository.Add(dimension14, "DataItem2");
            this.chartDashboardItem2.DataItemRepository.Add(measure3, "DataItem3");
            this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem2.FilterString = "[DataItem0] = \'DCSA\'";
            this.chartDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension15});
            this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem2.Legend.Visible = false;
            this.chartDashboardItem2.Name = "SubStandard Acts";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = false;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries1.AddDataItem("Value", measure3);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1});
            this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem2.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem2.ShowCaption = true;
            // 
            // chartDashboardItem3
            // 
            dimension16.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension16.DataMember = "iadDescr";
            dimension16.Name = "Causation";
            measure4.DataMember = "total";
            measure4.Name = "Total";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension16.SortByMeasure = measure4;
            dimension16.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension17.DataMember = "Spacer";
            dimension17.Name = "|";
            this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension16,
            dimension17});
            this.chartDashboardItem3.AxisX.TitleVisible = false;
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            dimension18.DataMember = "iadDevision";
            this.chartDashboardItem3.DataItemRepository.Clear();
            this.chartDashboardItem3.DataItemRepository.Add(dimension18, "DataItem0");
            this.chartDashboardItem3.DataItemRepository.Add(dimension16, "DataItem1");
            this.chartDashboardItem3.DataItemRepository.Add(dimension17, "DataItem2");
            this.chartDashboardItem3.DataItemRepository.Add(measure4, "DataItem3");
            this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem3.FilterString = "[DataItem0] = \'DCSC\'";
            this.chartDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18});
            this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem3.Legend.Visible = false;
            this.chartDashboardItem3.Name = "SubStandard Conditions";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = false;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries2.AddDataItem("Value", measure4);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries2});
            this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem3.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem3.ShowCaption = true;
            // 
            // gridDashboardItem10
            // 
            measure5.DataMember = "total";
            measure5.Name = "Total";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension19.DataMember = "iadDescr";
            dimension19.Name = "Causation";
            dimension19.SortByMeasure = measure5;
            dimension19.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.AddDataItem("Dimension", dimension19);
            gridDimensionColumn3.Weight = 98.72094905377881;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn2.AddDataItem("Measure", measure5);
            gridMeasureColumn2.Weight = 16.68043621943159;
            gridMeasureColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            dimension20.DataMember = "Spacer";
            dimension20.Name = "|";
            gridDimensionColumn4.AddDataItem("Dimension", dimension20);
            gridDimensionColumn4.Weight = 6.1275071826483405;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            this.gridDashboardItem10.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn3,
            gridMeasureColumn2,
            gridDimensionColumn4});
            this.gridDashboardItem10.ComponentName = "gridDashboardItem10";
            dimension21.DataMember = "iadDevision";
            this.gridDashboardItem10.DataItemRepository.Clear();
            this.gridDashboardItem10.DataItemRepository.Add(dimension20, "DataItem5");
            this.gridDashboardItem10.DataItemRepository.Add(dimension21, "DataItem0");
            this.gridDashboardItem10.DataItemRepository.Add(dimension19, "DataItem2");
            this.gridDashboardItem10.DataItemRepository.Add(measure5, "DataItem1");
            this.gridDashboardItem10.DataSource = this.dashboardObjectDataSource5;
            this.gridDashboardItem10.FilterString = "[DataItem0] = \'RCHF\' Or [DataItem0] = \'RCJF\' Or StartsWith([DataItem0], \'RCCMF\')" +
    "";
            this.gridDashboardItem10.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.AutoFitToContents;
            this.gridDashboardItem10.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem10.GridOptions.WordWrap = true;
            this.gridDashboardItem10.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension21});
            this.gridDashboardItem10.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem10.Name = "Any Root Causes";
            this.gridDashboardItem10.ParentContainer = this.dashboardTabPage5;
            this.gridDashboardItem10.ShowCaption = true;
            // 
            // chartDashboardItem4
            // 
            dimension22.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension22.DataMember = "iadDescr";
            dimension22.Name = "Causation";
            measure6.DataMember = "total";
            measure6.Name = "Total";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension22.SortByMeasure = measure6;
            dimension22.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension23.DataMember = "Spacer";
            dimension23.Name = "|";
            this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22,
            dimension23});
            this.chartDashboardItem4.AxisX.TitleVisible = false;
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            dimension24.DataMember = "iadDevision";
            this.chartDashboardItem4.DataItemRepository.Clear();
            this.chartDashboardItem4.DataItemRepository.Add(dimension24, "DataItem0");
            this.chartDashboardItem4.DataItemRepository.Add(dimension22, "DataItem1");
            this.chartDashboardItem4.DataItemRepository.Add(dimension23, "DataItem2");
            this.chartDashboardItem4.DataItemRepository.Add(measure6, "DataItem3");
            this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem4.FilterString = "[DataItem0] = \'RCHF\'";
            this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension24});
            this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem4.Legend.Visible = false;
            this.chartDashboardItem4.Name = "Human Factors";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = false;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries3.AddDataItem("Value", measure6);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries3});
            this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem4.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem4.ShowCaption = true;
            // 
            // chartDashboardItem5
            // 
            dimension25.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension25.DataMember = "iadDescr";
            dimension25.Name = "Causation";
            measure7.DataMember = "total";
            measure7.Name = "Total";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.IncludeGroupSeparator = true;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension25.SortByMeasure = measure7;
            dimension25.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension26.DataMember = "Spacer";
            dimension26.Name = "|";
            this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension25,
            dimension26});
            this.chartDashboardItem5.AxisX.TitleVisible = false;
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            dimension27.DataMember = "iadDevision";
            this.chartDashboardItem5.DataItemRepository.Clear();
            this.chartDashboardItem5.DataItemRepository.Add(dimension27, "DataItem0");
            this.chartDashboardItem5.DataItemRepository.Add(dimension25, "DataItem1");
            this.chartDashboardItem5.DataItemRepository.Add(dimension26, "DataItem2");
            this.chartDashboardItem5.DataItemRepository.Add(measure7, "DataItem3");
            this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem5.FilterString = "[DataItem0] = \'RCJF\'";
            this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension27});
            this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem5.Legend.Visible = false;
            this.chartDashboardItem5.Name = "Job Factors";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = false;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries4.AddDataItem("Value", measure7);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries4});
            this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem5.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem5.ShowCaption = true;
            // 
            // chartDashboardItem6
            // 
            dimension28.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension28.DataMember = "iadDescr";
            dimension28.Name = "Causation";
            measure8.DataMember = "total";
            measure8.Name = "Total";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.IncludeGroupSeparator = true;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension28.SortByMeasure = measure8;
            dimension28.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension29.DataMember = "Spacer";
            dimension29.Name = "|";
            this.chartDashboardItem6.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension28,
            dimension29});
            this.chartDashboardItem6.AxisX.TitleVisible = false;
            this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
            dimension30.DataMember = "iadDevision";
            this.chartDashboardItem6.DataItemRepository.Clear();
            this.chartDashboardItem6.DataItemRepository.Add(dimension30, "DataItem0");
            this.chartDashboardItem6.DataItemRepository.Add(dimension28, "DataItem1");
            this.chartDashboardItem6.DataItemRepository.Add(dimension29, "DataItem2");
            this.chartDashboardItem6.DataItemRepository.Add(measure8, "DataItem3");
            this.chartDashboardItem6.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem6.FilterString = "StartsWith([DataItem0], \'RCCMF\')";
            this.chartDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension30});
            this.chartDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem6.Legend.Visible = false;
            this.chartDashboardItem6.Name = "Control Mang. Failure";
            chartPane5.Name = "Pane 1";
            chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.PrimaryAxisY.ShowGridLines = true;
            chartPane5.PrimaryAxisY.TitleVisible = false;
            chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.SecondaryAxisY.ShowGridLines = false;
            chartPane5.SecondaryAxisY.TitleVisible = true;
            simpleSeries5.AddDataItem("Value", measure8);
            chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries5});
            this.chartDashboardItem6.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane5});
            this.chartDashboardItem6.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem6.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage5});
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField14.Expression = "\' \'";
            calculatedField14.Name = "Spacer";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField14});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource2.Name = "PSCSysInfo";
            // 
            // dashboardObjectDataSource3
            // 
            calculatedField15.Expression = "\' \'";
            calculatedField15.Name = "Spacer";
            this.dashboardObjectDataSource3.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField15});
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource3.Name = "PSCActions";
            // 
            // PSCGrpCodes
            // 
            calculatedField16.Expression = "\' \'";
            calculatedField16.Name = "Spacer";
            this.PSCGrpCodes.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField16});
            this.PSCGrpCodes.ComponentName = "PSCGrpCodes";
            this.PSCGrpCodes.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.PSCGrpCodes.Name = "PSCGrpCodes";
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField17.Expression = "\' \'";
            calculatedField17.Name = "Spacer";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField17});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource4.Name = "PSCGrpCodesBrkDown";
            // 
            // DsbBoardInspPSCCause
            // 
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource1,
            this.dashboardObjectDataSource2,
            this.dashboardObjectDataSource3,
            this.PSCGrpCodes,
            this.dashboardObjectDataSource4,
            this.dashboardObjectDataSource5});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.listBoxDashboardItem6,
            this.tabContainerDashboardItem1,
            this.listBoxDashboardItem9,
            this.listBoxDashboardItem1,
            this.listBoxDashboardItem2,
            this.listBoxDashboardItem7,
            this.listBoxDashboardItem4,
            this.gridDashboardCause_DC,
            this.chartDashboardItem2,
            this.chartDashboardItem3,
            this.gridDashboardItem10,
            this.chartDashboardItem4,
            this.chartDashboardItem5,
            this.chartDashboardItem6,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem8});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem1.Weight = 34.34535104364326;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem2.Weight = 31.309297912713472;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem3.Weight = 34.34535104364326;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem9;
            dashboardLayoutItem4.Weight = 21.631878557874764;
            dashboardLayoutItem5.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem5.Weight = 23.719165085388994;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem7;
            dashboardLayoutItem6.Weight = 24.098671726755217;
            dashboardLayoutItem7.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem7.Weight = 15.370018975332068;
            dashboardLayoutItem8.DashboardItem = this.listBoxDashboardItem8;
            dashboardLayoutItem8.Weight = 15.180265654648956;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4,
            dashboardLayoutItem5,
            dashboardLayoutItem6,
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutItem9.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem9.Weight = 10.246679316888045D;
            dashboardLayoutItem10.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem10.Weight = 89.75332068311195D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem9,
            dashboardLayoutItem10});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2,
            dashboardLayoutTabPage3});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 27.2895467160037;
            dashboardLayoutItem11.DashboardItem = this.gridDashboardCause_DC;
            dashboardLayoutItem11.Weight = 36.422976501305484;
            dashboardLayoutItem12.DashboardItem = this.chartDashboardItem2;
            dashboardLayoutItem12.Weight = 32.114882506527415;
            dashboardLayoutItem13.DashboardItem = this.chartDashboardItem3;
            dashboardLayoutItem13.Weight = 31.4621409921671;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutItem12,
            dashboardLayoutItem13});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 57.685009487666036D;
            dashboardLayoutItem14.DashboardItem = this.gridDashboardItem10;
            dashboardLayoutItem14.Weight = 36.0313315926893D;
            dashboardLayoutItem15.DashboardItem = this.chartDashboardItem4;
            dashboardLayoutItem15.Weight = 21.409921671018278D;
            dashboardLayoutItem16.DashboardItem = this.chartDashboardItem5;
            dashboardLayoutItem16.Weight = 19.973890339425587D;
            dashboardLayoutItem17.DashboardItem = this.chartDashboardItem6;
            dashboardLayoutItem17.Weight = 22.58485639686684D;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem14,
            dashboardLayoutItem15,
            dashboardLayoutItem16,
            dashboardLayoutItem17});
            dashboardLayoutGroup3.DashboardItem = null;
            dashboardLayoutGroup3.Weight = 42.314990512333964D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutGroup3});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage5;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage4});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 72.7104532839963D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Port State Control Analysis";
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardCause_DC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        /// <summary>
        /// Inspection source behind every filter list. DefRate divides total deficiencies by
        /// distinct visits, giving 0.0 when there are no visits; for example, 6 deficiencies over 3
        /// visits gives 2.0.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        /// <summary>
        /// Vessel Filters page: Offices ignores master filters, while Client and Vessel Type obey
        /// them and so narrow to what other selections leave.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        /// <summary>
        /// Searchable vessel-name list that ignores master filters, so its full list stays visible
        /// whatever else is selected.
        /// </summary>
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        /// <summary>
        /// Shows the distinct count of vesId under the current master filters; for example, three
        /// inspection rows for two vessels show 2.
        /// </summary>
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        /// <summary>
        /// Report Filters page; its five lists all ignore master filters.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem9;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem7;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        private DevExpress.DashboardCommon.DashboardObjectDataSource PSCGrpCodes;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
        /// <summary>
        /// Causation source for every grid and chart. Each item filters on iadDevision codes, so
        /// the root-cause grid's code list must keep matching the union of its three charts,
        /// including the RCCMF prefix match.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        /// <summary>
        /// Direct-cause grid that keeps DCSA or DCSC rows, sorted by Total descending. Its hidden
        /// iadDevision dimension lets FilterString reference it as DataItem0.
        /// </summary>
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardCause_DC;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem10;
        /// <summary>
        /// Together with chartDashboardItem3, which keeps DCSC, this DCSA chart covers the same
        /// codes as the direct-cause grid.
        /// </summary>
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
        /// <summary>
        /// Uses StartsWith, so any iadDevision code beginning with RCCMF lands here, not just an
        /// exact match.
        /// </summary>
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem8;
    }
}
