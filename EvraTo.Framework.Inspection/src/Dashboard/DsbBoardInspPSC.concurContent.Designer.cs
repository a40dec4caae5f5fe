namespace EvraTo.Framework.Inspection.Dashboard {
    partial class DsbBoardInspPSC {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspPSC));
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
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn3 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure13 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn4 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure14 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn5 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure15 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn6 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure16 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn7 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure17 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn8 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure18 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn9 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure19 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn10 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure20 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn11 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn10 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure21 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn11 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn12 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure22 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn13 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure23 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn14 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn12 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension29 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure24 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn13 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension30 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn14 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn15 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure25 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn16 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure26 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn17 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension31 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn15 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension32 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension33 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension34 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn16 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure27 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn18 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure28 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn19 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure29 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn20 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure30 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn21 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension35 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn17 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension36 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure31 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure32 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure33 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure34 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure35 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure36 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure37 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension37 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure38 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn18 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn22 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension38 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn19 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension39 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension40 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure39 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension41 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension42 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension43 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure40 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension44 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension45 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries5 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension46 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure41 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn20 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn23 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension47 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn21 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension48 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension49 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure42 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension50 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension51 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries6 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension52 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure43 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension53 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension54 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries7 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension55 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure44 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension56 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension57 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane6 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries8 = new DevExpress.DashboardCommon.SimpleSeries();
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
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage5 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup3 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem16 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem17 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage6 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem18 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem19 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem20 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage7 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup4 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem21 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem22 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem23 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup5 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem24 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem25 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem26 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem27 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.textBoxDashboardItem2 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem3 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem4 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.PSCGrpCodes = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem5 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem6 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.textBoxDashboardItem3 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem4 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardCause_DC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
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
            // calculatedField1
            // 
            calculatedField1.Expression = "ToDateTime([vstFrom])";
            calculatedField1.Name = "Date";
            // 
            // calculatedField2
            // 
            calculatedField2.Expression = "ToBoolean(Iif(IsNull([vstDetained], 0) > 0, 1, 0))";
            calculatedField2.Name = "Detained";
            // 
            // calculatedField3
            // 
            calculatedField3.Expression = "ToBoolean(Iif(IsNull([vstRefAcc], 0) > 0, 1, 0))";
            calculatedField3.Name = "Refusal";
            // 
            // calculatedField4
            // 
            calculatedField4.Expression = "ToBoolean(Iif(IsNull([defout], 0) > 0, 1, 0))";
            calculatedField4.Name = "Outstanding";
            // 
            // calculatedField5
            // 
            calculatedField5.Expression = "ToBoolean(Iif(IsNull([defOverDue], 0) > 0, 1, 0))";
            calculatedField5.Name = "OverDue";
            // 
            // calculatedField6
            // 
            calculatedField6.Expression = "Sum(IsNull([vstDetainedDays], 0))";
            calculatedField6.Name = "Detained Dys";
            // 
            // calculatedField7
            // 
            calculatedField7.Expression = "ToBoolean(Iif(IsNull([defTot], 0) = 0, 1, 0))";
            calculatedField7.Name = "NoDefc";
            // 
            // calculatedField8
            // 
            calculatedField8.Expression = "\' \'";
            calculatedField8.Name = "Spacer";
            // 
            // calculatedField9
            // 
            calculatedField9.Expression = "Iif(IsNull([defTot], 0) = 0 And ([vstId] Is Null) <> True, 1, 0)";
            calculatedField9.Name = "NoDefcCount";
            // 
            // calculatedField10
            // 
            calculatedField10.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([defTot], 0.0))) /" +
    " ToDecimal(CountDistinct([vstId])), 0.0))";
            calculatedField10.Name = "DefRate";
            // 
            // calculatedField11
            // 
            calculatedField11.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([vstDetained], 0." +
    "0))) / ToDecimal(CountDistinct([vstId])), 0.0))";
            calculatedField11.Name = "DetRate";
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
            // chartDashboardItem1
            // 
            dimension10.DataMember = "Date";
            dimension10.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.MonthYear;
            dimension11.DataMember = "vgtDesc";
            dimension11.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension12.DataMember = "vesName";
            dimension12.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension10,
            dimension11,
            dimension12});
            this.chartDashboardItem1.AxisX.TitleVisible = false;
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            measure2.DataMember = "defTot";
            measure2.Name = "Total";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure3.DataMember = "defOverDue";
            measure3.Name = "Overdue";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure4.DataMember = "defout";
            measure4.Name = "Outstanding";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.chartDashboardItem1.DataItemRepository.Clear();
            this.chartDashboardItem1.DataItemRepository.Add(measure2, "DataItem0");
            this.chartDashboardItem1.DataItemRepository.Add(dimension12, "DataItem4");
            this.chartDashboardItem1.DataItemRepository.Add(dimension10, "DataItem1");
            this.chartDashboardItem1.DataItemRepository.Add(dimension11, "DataItem2");
            this.chartDashboardItem1.DataItemRepository.Add(measure3, "DataItem5");
            this.chartDashboardItem1.DataItemRepository.Add(measure4, "DataItem3");
            this.chartDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.chartDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem1.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem1.Name = "";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = true;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries1.AddDataItem("Value", measure2);
            simpleSeries2.AddDataItem("Value", measure4);
            simpleSeries3.AddDataItem("Value", measure3);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1,
            simpleSeries2,
            simpleSeries3});
            this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem1.ShowCaption = true;
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "PSC Inspections";
            this.dashboardTabPage1.ShowCaption = true;
            this.dashboardTabPage1.ShowItemAsTabPage = false;
            // 
            // textBoxDashboardItem2
            // 
            this.textBoxDashboardItem2.ComponentName = "textBoxDashboardItem2";
            measure5.DataMember = "defTot";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure6.DataMember = "vstId";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure6.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            measure7.DataMember = "vstDetainedDays";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.IncludeGroupSeparator = true;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure8.DataMember = "defout";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.IncludeGroupSeparator = true;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure9.DataMember = "defOverDue";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.IncludeGroupSeparator = true;
            measure9.NumericFormat.Precision = 0;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.textBoxDashboardItem2.DataItemRepository.Clear();
            this.textBoxDashboardItem2.DataItemRepository.Add(measure5, "DataItem0");
            this.textBoxDashboardItem2.DataItemRepository.Add(measure6, "DataItem1");
            this.textBoxDashboardItem2.DataItemRepository.Add(measure7, "DataItem2");
            this.textBoxDashboardItem2.DataItemRepository.Add(measure8, "DataItem3");
            this.textBoxDashboardItem2.DataItemRepository.Add(measure9, "DataItem4");
            this.textBoxDashboardItem2.DataSource = this.dashboardObjectDataSource1;
            this.textBoxDashboardItem2.InnerRtf = resources.GetString("textBoxDashboardItem2.InnerRtf");
            this.textBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem2.Name = "Text Box 1";
            this.textBoxDashboardItem2.ParentContainer = this.dashboardTabPage1;
            this.textBoxDashboardItem2.ShowCaption = false;
            this.textBoxDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure6,
            measure5,
            measure7,
            measure8,
            measure9});
            // 
            // gridDashboardItem1
            // 
            dimension13.DataMember = "vesName";
            dimension13.Name = "Vessel";
            gridDimensionColumn1.Weight = 85.03468780971261D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension13);
            dimension14.DataMember = "vgtDesc";
            dimension14.Name = "Vessel Type";
            gridDimensionColumn2.Weight = 85.03468780971261D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension14);
            dimension15.DataMember = "vstTo";
            dimension15.Name = "Date";
            gridDimensionColumn3.Weight = 57.23488602576809D;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension15);
            dimension16.DataMember = "vstWhere";
            dimension16.Name = "Where";
            gridDimensionColumn4.Weight = 62.140733399405356D;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension16);
            dimension17.DataMember = "inspCmp";
            dimension17.Name = "Company";
            gridDimensionColumn5.Weight = 121.01090188305254D;
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension17);
            measure10.DataMember = "vstDetained";
            measure10.Name = "Detained";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn1.Weight = 71.13478691774036D;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure10);
            measure11.DataMember = "vstDetainedDays";
            measure11.Name = "Day(s)";
            measure11.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure11.NumericFormat.Precision = 0;
            measure11.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn2.Weight = 68.68186323092172D;
            gridMeasureColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn2.AddDataItem("Measure", measure11);
            measure12.DataMember = "defTot";
            measure12.Name = "Total";
            measure12.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure12.NumericFormat.IncludeGroupSeparator = true;
            measure12.NumericFormat.Precision = 0;
            measure12.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn3.Weight = 69.49950445986126D;
            gridMeasureColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn3.AddDataItem("Measure", measure12);
            measure13.DataMember = "defout";
            measure13.Name = "Outstanding";
            measure13.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure13.NumericFormat.IncludeGroupSeparator = true;
            measure13.NumericFormat.Precision = 0;
            measure13.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn4.Weight = 67.04658077304263D;
            gridMeasureColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn4.AddDataItem("Measure", measure13);
            measure14.DataMember = "defOverDue";
            measure14.Name = "OverDue";
            measure14.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure14.NumericFormat.IncludeGroupSeparator = true;
            measure14.NumericFormat.Precision = 0;
            measure14.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn5.Weight = 67.04658077304263D;
            gridMeasureColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn5.AddDataItem("Measure", measure14);
            dimension18.DataMember = "Refusal";
            gridDimensionColumn6.Weight = 71.13478691774036D;
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension18);
            this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridDimensionColumn2,
            gridDimensionColumn3,
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridMeasureColumn1,
            gridMeasureColumn2,
            gridMeasureColumn3,
            gridMeasureColumn4,
            gridMeasureColumn5,
            gridDimensionColumn6});
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            dimension19.DataMember = "vstId";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(measure12, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(measure13, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(measure14, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(dimension13, "DataItem0");
            this.gridDashboardItem1.DataItemRepository.Add(dimension14, "DataItem4");
            this.gridDashboardItem1.DataItemRepository.Add(dimension15, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(dimension16, "DataItem6");
            this.gridDashboardItem1.DataItemRepository.Add(dimension17, "DataItem7");
            this.gridDashboardItem1.DataItemRepository.Add(measure10, "DataItem8");
            this.gridDashboardItem1.DataItemRepository.Add(measure11, "DataItem9");
            this.gridDashboardItem1.DataItemRepository.Add(dimension19, "DataItem10");
            this.gridDashboardItem1.DataItemRepository.Add(dimension18, "DataItem11");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.gridDashboardItem1.FilterString = "[DataItem10] Is Not Null";
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem1.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension19});
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "Inspections";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.gridDashboardItem1.ShowCaption = true;
            // 
            // gridDashboardItem2
            // 
            dimension20.DataMember = "descr";
            dimension20.Name = "Name";
            measure15.DataMember = "defTot";
            measure15.Name = "Total";
            measure15.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure15.NumericFormat.IncludeGroupSeparator = true;
            measure15.NumericFormat.Precision = 0;
            measure15.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension20.SortByMeasure = measure15;
            dimension20.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn7.Weight = 206.3397129186602D;
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension20);
            gridMeasureColumn6.Weight = 66.38755980861242D;
            gridMeasureColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn6.AddDataItem("Measure", measure15);
            measure16.DataMember = "defOut";
            measure16.Name = "Outstanding";
            measure16.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure16.NumericFormat.IncludeGroupSeparator = true;
            measure16.NumericFormat.Precision = 0;
            measure16.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn7.Weight = 44.85645933014352D;
            gridMeasureColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn7.AddDataItem("Measure", measure16);
            measure17.DataMember = "defOverDue";
            measure17.Name = "Overdue";
            measure17.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure17.NumericFormat.IncludeGroupSeparator = true;
            measure17.NumericFormat.Precision = 0;
            measure17.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn8.Weight = 39.47368421052631D;
            gridMeasureColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn8.AddDataItem("Measure", measure17);
            dimension21.DataMember = "Spacer";
            dimension21.Name = "|";
            gridDimensionColumn8.Weight = 17.94258373205741D;
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.AddDataItem("Dimension", dimension21);
            this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn7,
            gridMeasureColumn6,
            gridMeasureColumn7,
            gridMeasureColumn8,
            gridDimensionColumn8});
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            dimension22.DataMember = "order";
            this.gridDashboardItem2.DataItemRepository.Clear();
            this.gridDashboardItem2.DataItemRepository.Add(measure15, "DataItem1");
            this.gridDashboardItem2.DataItemRepository.Add(measure17, "DataItem2");
            this.gridDashboardItem2.DataItemRepository.Add(measure16, "DataItem3");
            this.gridDashboardItem2.DataItemRepository.Add(dimension22, "DataItem4");
            this.gridDashboardItem2.DataItemRepository.Add(dimension20, "DataItem0");
            this.gridDashboardItem2.DataItemRepository.Add(dimension21, "DataItem5");
            this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource2;
            this.gridDashboardItem2.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem2.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem2.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22});
            this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem2.Name = "System\\Area";
            this.gridDashboardItem2.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem2.ShowCaption = true;
            // 
            // dashboardObjectDataSource2
            // 
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField12});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource2.Name = "PSCSysInfo";
            // 
            // calculatedField12
            // 
            calculatedField12.Expression = "\' \'";
            calculatedField12.Name = "Spacer";
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "System Areas/Actions/Group Codes ";
            this.dashboardTabPage2.ShowCaption = true;
            this.dashboardTabPage2.ShowItemAsTabPage = false;
            // 
            // gridDashboardItem3
            // 
            dimension23.DataMember = "descr";
            dimension23.Name = "Name";
            measure18.DataMember = "defTot";
            measure18.Name = "Total";
            measure18.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure18.NumericFormat.IncludeGroupSeparator = true;
            measure18.NumericFormat.Precision = 0;
            measure18.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension23.SortByMeasure = measure18;
            dimension23.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn9.Weight = 248.5955056179775D;
            gridDimensionColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn9.AddDataItem("Dimension", dimension23);
            gridMeasureColumn9.Weight = 40.930979133226316D;
            gridMeasureColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn9.AddDataItem("Measure", measure18);
            measure19.DataMember = "defOut";
            measure19.Name = "Outstanding";
            measure19.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure19.NumericFormat.IncludeGroupSeparator = true;
            measure19.NumericFormat.Precision = 0;
            measure19.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn10.Weight = 40.3290529695024D;
            gridMeasureColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn10.AddDataItem("Measure", measure19);
            measure20.DataMember = "defOverDue";
            measure20.Name = "Overdue";
            measure20.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure20.NumericFormat.IncludeGroupSeparator = true;
            measure20.NumericFormat.Precision = 0;
            measure20.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn11.Weight = 39.125200642054565D;
            gridMeasureColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn11.AddDataItem("Measure", measure20);
            dimension24.DataMember = "Spacer";
            dimension24.Name = "|";
            gridDimensionColumn10.Weight = 6.019261637239165D;
            gridDimensionColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn10.AddDataItem("Dimension", dimension24);
            this.gridDashboardItem3.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn9,
            gridMeasureColumn9,
            gridMeasureColumn10,
            gridMeasureColumn11,
            gridDimensionColumn10});
            this.gridDashboardItem3.ComponentName = "gridDashboardItem3";
            dimension25.DataMember = "order";
            this.gridDashboardItem3.DataItemRepository.Clear();
            this.gridDashboardItem3.DataItemRepository.Add(measure18, "DataItem1");
            this.gridDashboardItem3.DataItemRepository.Add(measure20, "DataItem2");
            this.gridDashboardItem3.DataItemRepository.Add(measure19, "DataItem3");
            this.gridDashboardItem3.DataItemRepository.Add(dimension25, "DataItem4");
            this.gridDashboardItem3.DataItemRepository.Add(dimension23, "DataItem0");
            this.gridDashboardItem3.DataItemRepository.Add(dimension24, "DataItem5");
            this.gridDashboardItem3.DataSource = this.dashboardObjectDataSource3;
            this.gridDashboardItem3.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem3.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem3.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension25});
            this.gridDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem3.Name = "Actions";
            this.gridDashboardItem3.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem3.ShowCaption = true;
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField13});
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource3.Name = "PSCActions";
            // 
            // calculatedField13
            // 
            calculatedField13.Expression = "\' \'";
            calculatedField13.Name = "Spacer";
            // 
            // gridDashboardItem4
            // 
            dimension26.DataMember = "descr";
            dimension26.Name = "Name";
            measure21.DataMember = "defTot";
            measure21.Name = "Total";
            measure21.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure21.NumericFormat.IncludeGroupSeparator = true;
            measure21.NumericFormat.Precision = 0;
            measure21.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension26.SortByMeasure = measure21;
            dimension26.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn11.Weight = 196.10091743119267D;
            gridDimensionColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn11.AddDataItem("Dimension", dimension26);
            gridMeasureColumn12.Weight = 59.63302752293578D;
            gridMeasureColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn12.AddDataItem("Measure", measure21);
            measure22.DataMember = "defOut";
            measure22.Name = "Outstanding";
            measure22.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure22.NumericFormat.IncludeGroupSeparator = true;
            measure22.NumericFormat.Precision = 0;
            measure22.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn13.Weight = 57.3394495412844D;
            gridMeasureColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn13.AddDataItem("Measure", measure22);
            measure23.DataMember = "defOverDue";
            measure23.Name = "Overdue";
            measure23.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure23.NumericFormat.IncludeGroupSeparator = true;
            measure23.NumericFormat.Precision = 0;
            measure23.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn14.Weight = 50.45871559633027D;
            gridMeasureColumn14.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn14.AddDataItem("Measure", measure23);
            dimension27.DataMember = "Spacer";
            dimension27.Name = "|";
            gridDimensionColumn12.Weight = 11.46788990825688D;
            gridDimensionColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn12.AddDataItem("Dimension", dimension27);
            this.gridDashboardItem4.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn11,
            gridMeasureColumn12,
            gridMeasureColumn13,
            gridMeasureColumn14,
            gridDimensionColumn12});
            this.gridDashboardItem4.ComponentName = "gridDashboardItem4";
            dimension28.DataMember = "order";
            this.gridDashboardItem4.DataItemRepository.Clear();
            this.gridDashboardItem4.DataItemRepository.Add(measure21, "DataItem1");
            this.gridDashboardItem4.DataItemRepository.Add(measure23, "DataItem2");
            this.gridDashboardItem4.DataItemRepository.Add(measure22, "DataItem3");
            this.gridDashboardItem4.DataItemRepository.Add(dimension28, "DataItem4");
            this.gridDashboardItem4.DataItemRepository.Add(dimension26, "DataItem0");
            this.gridDashboardItem4.DataItemRepository.Add(dimension27, "DataItem5");
            this.gridDashboardItem4.DataSource = this.PSCGrpCodes;
            this.gridDashboardItem4.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem4.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem4.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension28});
            this.gridDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem4.Name = "Group Codes";
            this.gridDashboardItem4.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem4.ShowCaption = true;
            // 
            // PSCGrpCodes
            // 
            this.PSCGrpCodes.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField14});
            this.PSCGrpCodes.ComponentName = "PSCGrpCodes";
            this.PSCGrpCodes.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.PSCGrpCodes.Name = "PSCGrpCodes";
            // 
            // calculatedField14
            // 
            calculatedField14.Expression = "\' \'";
            calculatedField14.Name = "Spacer";
            // 
            // gridDashboardItem5
            // 
            dimension29.DataMember = "devision";
            dimension29.Name = "Name";
            measure24.DataMember = "defTot";
            measure24.Name = "Total";
            measure24.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure24.NumericFormat.IncludeGroupSeparator = true;
            measure24.NumericFormat.Precision = 0;
            measure24.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension29.SortByMeasure = measure24;
            dimension29.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn13.Weight = 75.32608695652173D;
            gridDimensionColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn13.AddDataItem("Dimension", dimension29);
            dimension30.DataMember = "descr";
            dimension30.Name = " ";
            dimension30.SortByMeasure = measure24;
            dimension30.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn14.Weight = 232.82608695652175D;
            gridDimensionColumn14.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn14.AddDataItem("Dimension", dimension30);
            gridMeasureColumn15.Weight = 45D;
            gridMeasureColumn15.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn15.AddDataItem("Measure", measure24);
            measure25.DataMember = "defOut";
            measure25.Name = "Outstanding";
            measure25.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure25.NumericFormat.IncludeGroupSeparator = true;
            measure25.NumericFormat.Precision = 0;
            measure25.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn16.Weight = 43.04347826086956D;
            gridMeasureColumn16.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn16.AddDataItem("Measure", measure25);
            measure26.DataMember = "defOverDue";
            measure26.Name = "Overdue";
            measure26.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure26.NumericFormat.IncludeGroupSeparator = true;
            measure26.NumericFormat.Precision = 0;
            measure26.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn17.Weight = 44.02173913043478D;
            gridMeasureColumn17.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn17.AddDataItem("Measure", measure26);
            dimension31.DataMember = "Spacer";
            dimension31.Name = "|";
            dimension31.SortByMeasure = measure24;
            dimension31.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn15.Weight = 9.782608695652174D;
            gridDimensionColumn15.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn15.AddDataItem("Dimension", dimension31);
            this.gridDashboardItem5.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn13,
            gridDimensionColumn14,
            gridMeasureColumn15,
            gridMeasureColumn16,
            gridMeasureColumn17,
            gridDimensionColumn15});
            this.gridDashboardItem5.ComponentName = "gridDashboardItem5";
            dimension32.DataMember = "order";
            dimension32.TextGroupInterval = DevExpress.DashboardCommon.TextGroupInterval.Alphabetical;
            dimension33.DataMember = "devision";
            this.gridDashboardItem5.DataItemRepository.Clear();
            this.gridDashboardItem5.DataItemRepository.Add(measure24, "DataItem1");
            this.gridDashboardItem5.DataItemRepository.Add(measure26, "DataItem2");
            this.gridDashboardItem5.DataItemRepository.Add(measure25, "DataItem3");
            this.gridDashboardItem5.DataItemRepository.Add(dimension32, "DataItem4");
            this.gridDashboardItem5.DataItemRepository.Add(dimension30, "DataItem0");
            this.gridDashboardItem5.DataItemRepository.Add(dimension31, "DataItem5");
            this.gridDashboardItem5.DataItemRepository.Add(dimension33, "DataItem6");
            this.gridDashboardItem5.DataItemRepository.Add(dimension29, "DataItem7");
            this.gridDashboardItem5.DataSource = this.dashboardObjectDataSource4;
            this.gridDashboardItem5.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0]) And [DataItem6] <> \'PS" +
    "C1\'";
            this.gridDashboardItem5.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem5.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem5.GridOptions.WordWrap = true;
            this.gridDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension32,
            dimension33});
            this.gridDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem5.Name = "Group Codes Breakdown";
            this.gridDashboardItem5.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem5.ShowCaption = true;
            // 
            // dashboardObjectDataSource4
            // 
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField15});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource4.Name = "PSCGrpCodesBrkDown";
            // 
            // calculatedField15
            // 
            calculatedField15.Expression = "\' \'";
            calculatedField15.Name = "Spacer";
            // 
            // gridDashboardItem6
            // 
            dimension34.DataMember = "vesName";
            dimension34.Name = "Vessel";
            gridDimensionColumn16.Weight = 159.55480363064203D;
            gridDimensionColumn16.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn16.AddDataItem("Dimension", dimension34);
            measure27.DataMember = "vstId";
            measure27.Name = "No of Inspections";
            measure27.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure27.NumericFormat.IncludeGroupSeparator = true;
            measure27.NumericFormat.Precision = 0;
            measure27.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure27.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            gridMeasureColumn18.Weight = 37.82275225507251D;
            gridMeasureColumn18.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn18.AddDataItem("Measure", measure27);
            measure28.DataMember = "NoDefcCount";
            measure28.Name = "Insp. without Deficiencies";
            measure28.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure28.NumericFormat.IncludeGroupSeparator = true;
            measure28.NumericFormat.Precision = 0;
            measure28.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn19.Weight = 39.72978178053835D;
            gridMeasureColumn19.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn19.AddDataItem("Measure", measure28);
            measure29.DataMember = "vstDetained";
            measure29.Name = "Insp. with Detentions";
            measure29.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure29.NumericFormat.IncludeGroupSeparator = true;
            measure29.NumericFormat.Precision = 0;
            measure29.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn20.Weight = 44.49735559420295D;
            gridMeasureColumn20.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn20.AddDataItem("Measure", measure29);
            measure30.DataMember = "defTot";
            measure30.Name = "No of Deficiencies";
            measure30.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure30.NumericFormat.IncludeGroupSeparator = true;
            measure30.NumericFormat.Precision = 0;
            measure30.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn21.Weight = 33.37301669565221D;
            gridMeasureColumn21.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn21.AddDataItem("Measure", measure30);
            dimension35.DataMember = "Spacer";
            dimension35.Name = "|";
            gridDimensionColumn17.Weight = 5.7210885763975226D;
            gridDimensionColumn17.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn17.AddDataItem("Dimension", dimension35);
            this.gridDashboardItem6.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn16,
            gridMeasureColumn18,
            gridMeasureColumn19,
            gridMeasureColumn20,
            gridMeasureColumn21,
            gridDimensionColumn17});
            this.gridDashboardItem6.ComponentName = "gridDashboardItem6";
            dimension36.DataMember = "order";
            this.gridDashboardItem6.DataItemRepository.Clear();
            this.gridDashboardItem6.DataItemRepository.Add(dimension36, "DataItem4");
            this.gridDashboardItem6.DataItemRepository.Add(dimension35, "DataItem5");
            this.gridDashboardItem6.DataItemRepository.Add(measure27, "DataItem1");
            this.gridDashboardItem6.DataItemRepository.Add(measure30, "DataItem6");
            this.gridDashboardItem6.DataItemRepository.Add(dimension34, "DataItem0");
            this.gridDashboardItem6.DataItemRepository.Add(measure29, "DataItem7");
            this.gridDashboardItem6.DataItemRepository.Add(measure28, "DataItem2");
            this.gridDashboardItem6.DataSource = this.dashboardObjectDataSource1;
            this.gridDashboardItem6.FilterString = "";
            this.gridDashboardItem6.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem6.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension36});
            this.gridDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
            this.gridDashboardItem6.InteractivityOptions.MasterFilterMode = DevExpress.DashboardCommon.DashboardItemMasterFilterMode.Multiple;
            this.gridDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.gridDashboardItem6.Name = "Inspections & Deficiencies per Vessel";
            this.gridDashboardItem6.ParentContainer = this.dashboardTabPage3;
            this.gridDashboardItem6.ShowCaption = true;
            // 
            // dashboardTabPage3
            // 
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = false;
            this.dashboardTabPage3.Name = "Performance";
            this.dashboardTabPage3.ShowCaption = true;
            this.dashboardTabPage3.ShowItemAsTabPage = false;
            // 
            // textBoxDashboardItem3
            // 
            this.textBoxDashboardItem3.ComponentName = "textBoxDashboardItem3";
            measure31.DataMember = "vstId";
            measure31.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure31.NumericFormat.IncludeGroupSeparator = true;
            measure31.NumericFormat.Precision = 0;
            measure31.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure31.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            measure32.DataMember = "vesName";
            measure32.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure32.NumericFormat.IncludeGroupSeparator = true;
            measure32.NumericFormat.Precision = 0;
            measure32.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure32.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            measure33.DataMember = "NoDefcCount";
            measure33.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure33.NumericFormat.IncludeGroupSeparator = true;
            measure33.NumericFormat.Precision = 0;
            measure33.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure34.DataMember = "vstDetained";
            measure34.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure34.NumericFormat.IncludeGroupSeparator = true;
            measure34.NumericFormat.Precision = 0;
            measure34.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure35.DataMember = "defTot";
            measure35.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure35.NumericFormat.IncludeGroupSeparator = true;
            measure35.NumericFormat.Precision = 0;
            measure35.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.textBoxDashboardItem3.DataItemRepository.Clear();
            this.textBoxDashboardItem3.DataItemRepository.Add(measure31, "DataItem1");
            this.textBoxDashboardItem3.DataItemRepository.Add(measure32, "DataItem0");
            this.textBoxDashboardItem3.DataItemRepository.Add(measure33, "DataItem2");
            this.textBoxDashboardItem3.DataItemRepository.Add(measure34, "DataItem3");
            this.textBoxDashboardItem3.DataItemRepository.Add(measure35, "DataItem4");
            this.textBoxDashboardItem3.DataSource = this.dashboardObjectDataSource1;
            this.textBoxDashboardItem3.InnerRtf = resources.GetString("textBoxDashboardItem3.InnerRtf");
            this.textBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem3.Name = "Text Box 1";
            this.textBoxDashboardItem3.ParentContainer = this.dashboardTabPage3;
            this.textBoxDashboardItem3.ShowCaption = false;
            this.textBoxDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure32,
            measure31,
            measure33,
            measure34,
            measure35});
            // 
            // textBoxDashboardItem4
            // 
            this.textBoxDashboardItem4.ComponentName = "textBoxDashboardItem4";
            measure36.DataMember = "DefRate";
            measure36.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure36.NumericFormat.IncludeGroupSeparator = true;
            measure36.NumericFormat.Precision = 3;
            measure36.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure37.DataMember = "DetRate";
            measure37.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure37.NumericFormat.IncludeGroupSeparator = true;
            measure37.NumericFormat.Precision = 3;
            measure37.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.textBoxDashboardItem4.DataItemRepository.Clear();
            this.textBoxDashboardItem4.DataItemRepository.Add(measure36, "DataItem0");
            this.textBoxDashboardItem4.DataItemRepository.Add(measure37, "DataItem4");
            this.textBoxDashboardItem4.DataSource = this.dashboardObjectDataSource1;
            this.textBoxDashboardItem4.InnerRtf = resources.GetString("textBoxDashboardItem4.InnerRtf");
            this.textBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem4.Name = "Text Box 1";
            this.textBoxDashboardItem4.ParentContainer = this.dashboardTabPage3;
            this.textBoxDashboardItem4.ShowCaption = false;
            this.textBoxDashboardItem4.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure36,
            measure37});
            // 
            // gridDashboardCause_DC
            // 
            dimension37.DataMember = "iadDescr";
            dimension37.Name = "Causation";
            measure38.DataMember = "total";
            measure38.Name = "Total";
            measure38.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure38.NumericFormat.IncludeGroupSeparator = true;
            measure38.NumericFormat.Precision = 0;
            measure38.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension37.SortByMeasure = measure38;
            dimension37.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn18.Weight = 130.3550131370105D;
            gridDimensionColumn18.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn18.AddDataItem("Dimension", dimension37);
            gridMeasureColumn22.Weight = 13.578647201771927D;
            gridMeasureColumn22.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn22.AddDataItem("Measure", measure38);
            dimension38.DataMember = "Spacer";
            dimension38.Name = "|";
            dimension38.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn19.Weight = 9.052431467847953D;
            gridDimensionColumn19.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn19.AddDataItem("Dimension", dimension38);
            this.gridDashboardCause_DC.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn18,
            gridMeasureColumn22,
            gridDimensionColumn19});
            this.gridDashboardCause_DC.ComponentName = "gridDashboardCause_DC";
            dimension39.DataMember = "iadDevision";
            this.gridDashboardCause_DC.DataItemRepository.Clear();
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension38, "DataItem5");
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension39, "DataItem0");
            this.gridDashboardCause_DC.DataItemRepository.Add(measure38, "DataItem1");
            this.gridDashboardCause_DC.DataItemRepository.Add(dimension37, "DataItem2");
            this.gridDashboardCause_DC.DataSource = this.dashboardObjectDataSource5;
            this.gridDashboardCause_DC.FilterString = "[DataItem0] = \'DCSA\' Or [DataItem0] = \'DCSC\'";
            this.gridDashboardCause_DC.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardCause_DC.GridOptions.EnableBandedRows = true;
            this.gridDashboardCause_DC.GridOptions.WordWrap = true;
            this.gridDashboardCause_DC.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension39});
            this.gridDashboardCause_DC.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardCause_DC.Name = "Any Direct Causes";
            this.gridDashboardCause_DC.ParentContainer = this.dashboardTabPage5;
            this.gridDashboardCause_DC.ShowCaption = true;
            // 
            // dashboardObjectDataSource5
            // 
            this.dashboardObjectDataSource5.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField16,
            calculatedField17});
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCCausations);
            this.dashboardObjectDataSource5.Name = "PSCCausations";
            // 
            // calculatedField16
            // 
            calculatedField16.Expression = "\' \'";
            calculatedField16.Name = "Spacer";
            // 
            // calculatedField17
            // 
            calculatedField17.Expression = "Iif([iadDevision] = \'DCSA\', 1, 2)";
            calculatedField17.Name = "DCRank";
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
            dimension40.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension40.DataMember = "iadDescr";
            dimension40.Name = "Causation";
            measure39.DataMember = "total";
            measure39.Name = "Total";
            measure39.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure39.NumericFormat.IncludeGroupSeparator = true;
            measure39.NumericFormat.Precision = 0;
            measure39.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension40.SortByMeasure = measure39;
            dimension40.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension41.DataMember = "Spacer";
            dimension41.Name = "|";
            this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension40,
            dimension41});
            this.chartDashboardItem2.AxisX.TitleVisible = false;
            this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
            dimension42.DataMember = "iadDevision";
            this.chartDashboardItem2.DataItemRepository.Clear();
            this.chartDashboardItem2.DataItemRepository.Add(dimension42, "DataItem0");
            this.chartDashboardItem2.DataItemRepository.Add(dimension40, "DataItem1");
            this.chartDashboardItem2.DataItemRepository.Add(dimension41, "DataItem2");
            this.chartDashboardItem2.DataItemRepository.Add(measure39, "DataItem3");
            this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem2.FilterString = "[DataItem0] = \'DCSA\'";
            this.chartDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension42});
            this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem2.Legend.Visible = false;
            this.chartDashboardItem2.Name = "SubStandard Acts";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = false;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries4.AddDataItem("Value", measure39);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries4});
            this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem2.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem2.ShowCaption = true;
            // 
            // chartDashboardItem3
            // 
            dimension43.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension43.DataMember = "iadDescr";
            dimension43.Name = "Causation";
            measure40.DataMember = "total";
            measure40.Name = "Total";
            measure40.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure40.NumericFormat.IncludeGroupSeparator = true;
            measure40.NumericFormat.Precision = 0;
            measure40.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension43.SortByMeasure = measure40;
            dimension43.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension44.DataMember = "Spacer";
            dimension44.Name = "|";
            this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension43,
            dimension44});
            this.chartDashboardItem3.AxisX.TitleVisible = false;
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            dimension45.DataMember = "iadDevision";
            this.chartDashboardItem3.DataItemRepository.Clear();
            this.chartDashboardItem3.DataItemRepository.Add(dimension45, "DataItem0");
            this.chartDashboardItem3.DataItemRepository.Add(dimension43, "DataItem1");
            this.chartDashboardItem3.DataItemRepository.Add(dimension44, "DataItem2");
            this.chartDashboardItem3.DataItemRepository.Add(measure40, "DataItem3");
            this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem3.FilterString = "[DataItem0] = \'DCSC\'";
            this.chartDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension45});
            this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem3.Legend.Visible = false;
            this.chartDashboardItem3.Name = "SubStandard Conditions";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = false;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries5.AddDataItem("Value", measure40);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries5});
            this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem3.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem3.ShowCaption = true;
            // 
            // gridDashboardItem10
            // 
            dimension46.DataMember = "iadDescr";
            dimension46.Name = "Causation";
            measure41.DataMember = "total";
            measure41.Name = "Total";
            measure41.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure41.NumericFormat.IncludeGroupSeparator = true;
            measure41.NumericFormat.Precision = 0;
            measure41.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension46.SortByMeasure = measure41;
            dimension46.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn20.Weight = 98.72094905377881D;
            gridDimensionColumn20.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn20.AddDataItem("Dimension", dimension46);
            gridMeasureColumn23.Weight = 16.68043621943159D;
            gridMeasureColumn23.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn23.AddDataItem("Measure", measure41);
            dimension47.DataMember = "Spacer";
            dimension47.Name = "|";
            gridDimensionColumn21.Weight = 6.1275071826483405D;
            gridDimensionColumn21.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn21.AddDataItem("Dimension", dimension47);
            this.gridDashboardItem10.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn20,
            gridMeasureColumn23,
            gridDimensionColumn21});
            this.gridDashboardItem10.ComponentName = "gridDashboardItem10";
            dimension48.DataMember = "iadDevision";
            this.gridDashboardItem10.DataItemRepository.Clear();
            this.gridDashboardItem10.DataItemRepository.Add(dimension47, "DataItem5");
            this.gridDashboardItem10.DataItemRepository.Add(dimension48, "DataItem0");
            this.gridDashboardItem10.DataItemRepository.Add(dimension46, "DataItem2");
            this.gridDashboardItem10.DataItemRepository.Add(measure41, "DataItem1");
            this.gridDashboardItem10.DataSource = this.dashboardObjectDataSource5;
            this.gridDashboardItem10.FilterString = "[DataItem0] = \'RCHF\' Or [DataItem0] = \'RCJF\' Or StartsWith([DataItem0], \'RCCMF\')";
            this.gridDashboardItem10.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem10.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem10.GridOptions.WordWrap = true;
            this.gridDashboardItem10.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension48});
            this.gridDashboardItem10.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem10.Name = "Any Root Causes";
            this.gridDashboardItem10.ParentContainer = this.dashboardTabPage5;
            this.gridDashboardItem10.ShowCaption = true;
            // 
            // chartDashboardItem4
            // 
            dimension49.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension49.DataMember = "iadDescr";
            dimension49.Name = "Causation";
            measure42.DataMember = "total";
            measure42.Name = "Total";
            measure42.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure42.NumericFormat.IncludeGroupSeparator = true;
            measure42.NumericFormat.Precision = 0;
            measure42.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension49.SortByMeasure = measure42;
            dimension49.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension50.DataMember = "Spacer";
            dimension50.Name = "|";
            this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension49,
            dimension50});
            this.chartDashboardItem4.AxisX.TitleVisible = false;
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            dimension51.DataMember = "iadDevision";
            this.chartDashboardItem4.DataItemRepository.Clear();
            this.chartDashboardItem4.DataItemRepository.Add(dimension51, "DataItem0");
            this.chartDashboardItem4.DataItemRepository.Add(dimension49, "DataItem1");
            this.chartDashboardItem4.DataItemRepository.Add(dimension50, "DataItem2");
            this.chartDashboardItem4.DataItemRepository.Add(measure42, "DataItem3");
            this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem4.FilterString = "[DataItem0] = \'RCHF\'";
            this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension51});
            this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem4.Legend.Visible = false;
            this.chartDashboardItem4.Name = "Human Factors";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = false;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries6.AddDataItem("Value", measure42);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries6});
            this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem4.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem4.ShowCaption = true;
            // 
            // chartDashboardItem5
            // 
            dimension52.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension52.DataMember = "iadDescr";
            dimension52.Name = "Causation";
            measure43.DataMember = "total";
            measure43.Name = "Total";
            measure43.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure43.NumericFormat.IncludeGroupSeparator = true;
            measure43.NumericFormat.Precision = 0;
            measure43.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension52.SortByMeasure = measure43;
            dimension52.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension53.DataMember = "Spacer";
            dimension53.Name = "|";
            this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension52,
            dimension53});
            this.chartDashboardItem5.AxisX.TitleVisible = false;
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            dimension54.DataMember = "iadDevision";
            this.chartDashboardItem5.DataItemRepository.Clear();
            this.chartDashboardItem5.DataItemRepository.Add(dimension54, "DataItem0");
            this.chartDashboardItem5.DataItemRepository.Add(dimension52, "DataItem1");
            this.chartDashboardItem5.DataItemRepository.Add(dimension53, "DataItem2");
            this.chartDashboardItem5.DataItemRepository.Add(measure43, "DataItem3");
            this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem5.FilterString = "[DataItem0] = \'RCJF\'";
            this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension54});
            this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem5.Legend.Visible = false;
            this.chartDashboardItem5.Name = "Job Factors";
            chartPane5.Name = "Pane 1";
            chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.PrimaryAxisY.ShowGridLines = true;
            chartPane5.PrimaryAxisY.TitleVisible = false;
            chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.SecondaryAxisY.ShowGridLines = false;
            chartPane5.SecondaryAxisY.TitleVisible = true;
            simpleSeries7.AddDataItem("Value", measure43);
            chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries7});
            this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane5});
            this.chartDashboardItem5.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem5.ShowCaption = true;
            // 
            // chartDashboardItem6
            // 
            dimension55.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension55.DataMember = "iadDescr";
            dimension55.Name = "Causation";
            measure44.DataMember = "total";
            measure44.Name = "Total";
            measure44.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure44.NumericFormat.IncludeGroupSeparator = true;
            measure44.NumericFormat.Precision = 0;
            measure44.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension55.SortByMeasure = measure44;
            dimension55.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension56.DataMember = "Spacer";
            dimension56.Name = "|";
            this.chartDashboardItem6.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension55,
            dimension56});
            this.chartDashboardItem6.AxisX.TitleVisible = false;
            this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
            dimension57.DataMember = "iadDevision";
            this.chartDashboardItem6.DataItemRepository.Clear();
            this.chartDashboardItem6.DataItemRepository.Add(dimension57, "DataItem0");
            this.chartDashboardItem6.DataItemRepository.Add(dimension55, "DataItem1");
            this.chartDashboardItem6.DataItemRepository.Add(dimension56, "DataItem2");
            this.chartDashboardItem6.DataItemRepository.Add(measure44, "DataItem3");
            this.chartDashboardItem6.DataSource = this.dashboardObjectDataSource5;
            this.chartDashboardItem6.FilterString = "StartsWith([DataItem0], \'RCCMF\')";
            this.chartDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension57});
            this.chartDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem6.Legend.Visible = false;
            this.chartDashboardItem6.Name = "Control Mang. Failure";
            chartPane6.Name = "Pane 1";
            chartPane6.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.PrimaryAxisY.ShowGridLines = true;
            chartPane6.PrimaryAxisY.TitleVisible = false;
            chartPane6.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.SecondaryAxisY.ShowGridLines = false;
            chartPane6.SecondaryAxisY.TitleVisible = true;
            simpleSeries8.AddDataItem("Value", measure44);
            chartPane6.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries8});
            this.chartDashboardItem6.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane6});
            this.chartDashboardItem6.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem6.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1,
            this.dashboardTabPage2,
            this.dashboardTabPage3,
            this.dashboardTabPage5});
            // 
            // DsbBoardInspPSC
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
            this.chartDashboardItem1,
            this.gridDashboardItem1,
            this.listBoxDashboardItem4,
            this.gridDashboardItem2,
            this.gridDashboardItem3,
            this.gridDashboardItem4,
            this.gridDashboardItem5,
            this.gridDashboardItem6,
            this.textBoxDashboardItem2,
            this.textBoxDashboardItem3,
            this.gridDashboardCause_DC,
            this.chartDashboardItem2,
            this.chartDashboardItem3,
            this.gridDashboardItem10,
            this.chartDashboardItem4,
            this.chartDashboardItem5,
            this.chartDashboardItem6,
            this.textBoxDashboardItem4,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem8});
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2,
            dashboardLayoutTabPage3});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem1.Weight = 34.34535104364326D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem2.Weight = 31.309297912713472D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem3.Weight = 34.34535104364326D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem9;
            dashboardLayoutItem4.Weight = 21.631878557874764D;
            dashboardLayoutItem5.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem5.Weight = 23.719165085388994D;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem7;
            dashboardLayoutItem6.Weight = 24.098671726755217D;
            dashboardLayoutItem7.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem7.Weight = 15.370018975332068D;
            dashboardLayoutItem8.DashboardItem = this.listBoxDashboardItem8;
            dashboardLayoutItem8.Weight = 15.180265654648956D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4,
            dashboardLayoutItem5,
            dashboardLayoutItem6,
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutItem9.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem9.Weight = 10.246679316888045D;
            dashboardLayoutItem10.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem10.Weight = 89.75332068311195D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem9,
            dashboardLayoutItem10});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 27.2895467160037D;
            dashboardLayoutItem11.DashboardItem = this.chartDashboardItem1;
            dashboardLayoutItem11.Weight = 63.94686907020873D;
            dashboardLayoutItem12.DashboardItem = this.textBoxDashboardItem2;
            dashboardLayoutItem12.Weight = 8.72865275142315D;
            dashboardLayoutItem13.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem13.Weight = 27.32447817836812D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutItem12,
            dashboardLayoutItem13});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutItem14.DashboardItem = this.gridDashboardItem2;
            dashboardLayoutItem14.Weight = 31.33159268929504D;
            dashboardLayoutItem15.DashboardItem = this.gridDashboardItem3;
            dashboardLayoutItem15.Weight = 68.66840731070496D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem14,
            dashboardLayoutItem15});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 49.905123339658445D;
            dashboardLayoutItem16.DashboardItem = this.gridDashboardItem4;
            dashboardLayoutItem16.Weight = 35.900783289817234D;
            dashboardLayoutItem17.DashboardItem = this.gridDashboardItem5;
            dashboardLayoutItem17.Weight = 64.09921671018277D;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem16,
            dashboardLayoutItem17});
            dashboardLayoutGroup3.DashboardItem = null;
            dashboardLayoutGroup3.Weight = 50.094876660341555D;
            dashboardLayoutTabPage5.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutGroup3});
            dashboardLayoutTabPage5.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage5.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage5.Weight = 100D;
            dashboardLayoutItem18.DashboardItem = this.gridDashboardItem6;
            dashboardLayoutItem18.Weight = 81.40417457305503D;
            dashboardLayoutItem19.DashboardItem = this.textBoxDashboardItem3;
            dashboardLayoutItem19.Weight = 9.67741935483871D;
            dashboardLayoutItem20.DashboardItem = this.textBoxDashboardItem4;
            dashboardLayoutItem20.Weight = 8.918406072106261D;
            dashboardLayoutTabPage6.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem18,
            dashboardLayoutItem19,
            dashboardLayoutItem20});
            dashboardLayoutTabPage6.DashboardItem = this.dashboardTabPage3;
            dashboardLayoutTabPage6.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage6.Weight = 100D;
            dashboardLayoutItem21.DashboardItem = this.gridDashboardCause_DC;
            dashboardLayoutItem21.Weight = 36.422976501305484D;
            dashboardLayoutItem22.DashboardItem = this.chartDashboardItem2;
            dashboardLayoutItem22.Weight = 32.114882506527415D;
            dashboardLayoutItem23.DashboardItem = this.chartDashboardItem3;
            dashboardLayoutItem23.Weight = 31.4621409921671D;
            dashboardLayoutGroup4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem21,
            dashboardLayoutItem22,
            dashboardLayoutItem23});
            dashboardLayoutGroup4.DashboardItem = null;
            dashboardLayoutGroup4.Weight = 57.685009487666036D;
            dashboardLayoutItem24.DashboardItem = this.gridDashboardItem10;
            dashboardLayoutItem24.Weight = 36.0313315926893D;
            dashboardLayoutItem25.DashboardItem = this.chartDashboardItem4;
            dashboardLayoutItem25.Weight = 21.409921671018278D;
            dashboardLayoutItem26.DashboardItem = this.chartDashboardItem5;
            dashboardLayoutItem26.Weight = 19.973890339425587D;
            dashboardLayoutItem27.DashboardItem = this.chartDashboardItem6;
            dashboardLayoutItem27.Weight = 22.58485639686684D;
            dashboardLayoutGroup5.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem24,
            dashboardLayoutItem25,
            dashboardLayoutItem26,
            dashboardLayoutItem27});
            dashboardLayoutGroup5.DashboardItem = null;
            dashboardLayoutGroup5.Weight = 42.314990512333964D;
            dashboardLayoutTabPage7.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup4,
            dashboardLayoutGroup5});
            dashboardLayoutTabPage7.DashboardItem = this.dashboardTabPage5;
            dashboardLayoutTabPage7.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage7.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage4,
            dashboardLayoutTabPage5,
            dashboardLayoutTabPage6,
            dashboardLayoutTabPage7});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 72.7104532839963D;
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "PSC Analysis";
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardCause_DC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension56)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
