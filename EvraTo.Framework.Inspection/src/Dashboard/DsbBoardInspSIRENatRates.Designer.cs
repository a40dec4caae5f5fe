namespace EvraTo.Framework.Inspection.Dashboard
{
    public class DsbBoardInspSIRENatRates : DevExpress.DashboardCommon.Dashboard
    {
        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspSIRENatRates()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField2 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField8 = new DevExpress.DashboardCommon.CalculatedField();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspSIRENatRates));
            DevExpress.DashboardCommon.CalculatedField calculatedField9 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField10 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField11 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField18 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField19 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField20 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField21 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField22 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField23 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries5 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries6 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.PercentOfTotalCalculation percentOfTotalCalculation1 = new DevExpress.DashboardCommon.PercentOfTotalCalculation();
            DevExpress.DashboardCommon.PieWindowDefinition pieWindowDefinition1 = new DevExpress.DashboardCommon.PieWindowDefinition();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.PercentOfTotalCalculation percentOfTotalCalculation2 = new DevExpress.DashboardCommon.PercentOfTotalCalculation();
            DevExpress.DashboardCommon.PieWindowDefinition pieWindowDefinition2 = new DevExpress.DashboardCommon.PieWindowDefinition();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure13 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure14 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension29 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure15 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension30 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension31 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension32 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension33 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure16 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure17 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries7 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries8 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension34 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure18 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension35 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension36 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure19 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension37 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension38 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension39 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure20 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure21 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension40 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension41 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension42 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension43 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure22 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure23 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries9 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries10 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension44 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure24 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension45 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension46 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure25 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension47 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension48 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension49 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure26 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure27 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension50 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension51 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension52 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension53 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure28 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure29 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries11 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries12 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem3 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage2 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem4 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem5 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage3 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem6 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem7 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem8 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem9 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem10 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage4 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage5 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage6 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem16 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardParameter dashboardParameter1 = new DevExpress.DashboardCommon.DashboardParameter();
            DevExpress.DashboardCommon.DashboardParameter dashboardParameter2 = new DevExpress.DashboardCommon.DashboardParameter();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.pivotDashboardItem1 = new DevExpress.DashboardCommon.PivotDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem2 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pieDashboardItem2 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.pieDashboardItem3 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.pivotDashboardItem3 = new DevExpress.DashboardCommon.PivotDashboardItem();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pivotDashboardItem2 = new DevExpress.DashboardCommon.PivotDashboardItem();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pivotDashboardItem4 = new DevExpress.DashboardCommon.PivotDashboardItem();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem6
            // 
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            dimension1.DataMember = "office";
            this.listBoxDashboardItem6.DataItemRepository.Clear();
            this.listBoxDashboardItem6.DataItemRepository.Add(dimension1, "DataItem0");
            this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Offices";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // dashboardObjectDataSource6
            // 
            calculatedField1.Expression = "Iif([status] = \'Accepted\', [documentKey], \'\')";
            calculatedField1.Name = "Accepted";
            calculatedField2.Expression = "Iif([status] = \'Pending\', [documentKey], \'\')";
            calculatedField2.Name = "Pending";
            calculatedField3.Expression = "Iif([status] = \'Rejected\', [documentKey], \'\')";
            calculatedField3.Name = "Rejected";
            calculatedField4.Expression = "Sum(Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0))";
            calculatedField4.Name = "Observations";
            calculatedField5.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Observations] / CountDistinct([docum" +
    "entKey]), 0.0), 2)";
            calculatedField5.Name = "Obs per Inspections";
            calculatedField6.Expression = resources.GetString("calculatedField6.Expression");
            calculatedField6.Name = "DWT Classification";
            calculatedField7.Expression = resources.GetString("calculatedField7.Expression");
            calculatedField7.Name = "Year Classifcation";
            calculatedField8.Expression = "Iif([office] In (\'Glasgow\', \'Germany\', \'Norway\', \'Miami\'), \'North Europe/Americas\', [offic" +
    "e] In (\'Monaco\', \'Greece\', \'Cyprus\', \'France\'), \'South Europe\', \'Asia\')";
            calculatedField8.Name = "Region";
            calculatedField9.Expression = "[inspectionDateYear] + \'Q\' + [inspDateQuarter]";
            calculatedField9.Name = "Quarter";
            calculatedField10.Expression = "\' \'";
            calculatedField10.Name = "Spacer";
            calculatedField11.Expression = "GetYear(Now()) - [yearbuilt]";
            calculatedField11.Name = "Age";
            calculatedField12.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [quarterInspection])";
            calculatedField12.Name = "No Inspections Per Quart";
            calculatedField13.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [master])";
            calculatedField13.Name = "No Inspections Per Mst";
            calculatedField14.Expression = "Round(Iif(Sum([No Inspections Per Mst]) > 0, [Observations] / Sum([No Inspections" +
    " Per Mst]), 0.0), 2)";
            calculatedField14.Name = "Obs per Inspections per Mst";
            calculatedField15.Expression = "IsNull([master], \'Unknown\')";
            calculatedField15.Name = "Mst";
            calculatedField16.Expression = "Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0)";
            calculatedField16.Name = "No of Observations";
            calculatedField17.Expression = "ToDecimal(IsNull([questionNumFull], 0))";
            calculatedField17.Name = "Question";
            calculatedField18.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [nationalityChiefOfficer])";
            calculatedField18.Name = "No of Inspections per CO";
            calculatedField19.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [nationality2ndOfficer])";
            calculatedField19.Name = "No of Inspections per SO";
            calculatedField20.Expression = "Round(Iif(Sum([No of Inspections per CO]) > 0, [Observations] / Sum([No of Inspec" +
    "tions per CO]), 0.0), 2)";
            calculatedField20.Name = "Obs per Inspections per CO";
            calculatedField21.Expression = "Round(Iif(Sum([No of Inspections per SO]) > 0, [Observations] / Sum([No of Inspec" +
    "tions per SO]), 0.0), 2)";
            calculatedField21.Name = "Obs per Inspections per SO";
            calculatedField22.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [nationalityChiefEngineer])";
            calculatedField22.Name = "No of Inspections per CE";
            calculatedField23.Expression = "Round(Iif(Sum([No of Inspections per CE]) > 0, [Observations] / Sum([No of Inspec" +
    "tions per CE]), 0.0), 2)";
            calculatedField23.Name = "Obs per Inspections per CE";
            this.dashboardObjectDataSource6.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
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
            calculatedField11,
            calculatedField12,
            calculatedField13,
            calculatedField14,
            calculatedField15,
            calculatedField16,
            calculatedField17,
            calculatedField18,
            calculatedField19,
            calculatedField20,
            calculatedField21,
            calculatedField22,
            calculatedField23});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.SireInspection);
            this.dashboardObjectDataSource6.Name = "SIRERpts";
            // 
            // dashboardTabPage7
            // 
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage7.Name = "Vessel Filters";
            this.dashboardTabPage7.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension2.DataMember = "Region";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension2, "DataItem0");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Regions";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            dimension3.DataMember = "type";
            this.listBoxDashboardItem3.DataItemRepository.Clear();
            this.listBoxDashboardItem3.DataItemRepository.Add(dimension3, "DataItem0");
            this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Type";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // textBoxDashboardItem1
            // 
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            measure1.DataMember = "VesselName";
            measure1.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem1.DataItemRepository.Clear();
            this.textBoxDashboardItem1.DataItemRepository.Add(measure1, "DataItem0");
            this.textBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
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
            dimension4.DataMember = "VesselName";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension4, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension4});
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
            this.dashboardTabPage8});
            // 
            // pivotDashboardItem1
            // 
            dimension5.DataMember = "master";
            dimension5.Name = "Nationality";
            this.pivotDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension5});
            this.pivotDashboardItem1.ComponentName = "pivotDashboardItem1";
            measure2.DataMember = "Observations";
            measure2.Name = "No of Observations";
            dimension6.DataMember = "chapterNo";
            dimension7.DataMember = "quarterInspection";
            dimension8.DataMember = "currentQuarter";
            measure3.DataMember = "No Inspections Per Mst";
            measure3.Name = "No of Inspections";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure4.DataMember = "Obs per Inspections per Mst";
            measure4.Name = "Rate";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension9.DataMember = "questionNumFull";
            measure5.DataMember = "Question";
            measure5.SummaryType = DevExpress.DashboardCommon.SummaryType.Min;
            dimension9.SortByMeasure = measure5;
            dimension9.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.pivotDashboardItem1.DataItemRepository.Clear();
            this.pivotDashboardItem1.DataItemRepository.Add(measure2, "DataItem4");
            this.pivotDashboardItem1.DataItemRepository.Add(dimension6, "DataItem1");
            this.pivotDashboardItem1.DataItemRepository.Add(dimension5, "DataItem0");
            this.pivotDashboardItem1.DataItemRepository.Add(dimension7, "DataItem5");
            this.pivotDashboardItem1.DataItemRepository.Add(dimension8, "DataItem6");
            this.pivotDashboardItem1.DataItemRepository.Add(measure3, "DataItem2");
            this.pivotDashboardItem1.DataItemRepository.Add(measure4, "DataItem3");
            this.pivotDashboardItem1.DataItemRepository.Add(dimension9, "DataItem7");
            this.pivotDashboardItem1.DataItemRepository.Add(measure5, "DataItem8");
            this.pivotDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.pivotDashboardItem1.FilterString = "[DataItem6] = [DataItem5] And [DataItem0] Is Not Null";
            this.pivotDashboardItem1.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension7,
            dimension8});
            this.pivotDashboardItem1.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure5});
            this.pivotDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.pivotDashboardItem1.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Compact;
            this.pivotDashboardItem1.Name = "";
            this.pivotDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.pivotDashboardItem1.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension6,
            dimension9});
            this.pivotDashboardItem1.ShowCaption = true;
            this.pivotDashboardItem1.ShowColumnGrandTotals = false;
            this.pivotDashboardItem1.ShowColumnTotals = false;
            this.pivotDashboardItem1.ShowRowGrandTotals = false;
            this.pivotDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure3,
            measure2,
            measure4});
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "Observation Count per Chapter (by Masters nationality)";
            this.dashboardTabPage1.ShowCaption = true;
            this.dashboardTabPage1.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem1
            // 
            dimension10.DataMember = "master";
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension10});
            this.chartDashboardItem1.AxisX.TitleVisible = false;
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            dimension11.DataMember = "chapterNo";
            dimension12.DataMember = "currentQuarter";
            dimension13.DataMember = "quarterInspection";
            measure6.DataMember = "Observations";
            measure6.Name = "No of Observations";
            measure7.DataMember = "Obs per Inspections per Mst";
            measure7.Name = "Rate";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.chartDashboardItem1.DataItemRepository.Clear();
            this.chartDashboardItem1.DataItemRepository.Add(dimension11, "DataItem0");
            this.chartDashboardItem1.DataItemRepository.Add(dimension12, "DataItem1");
            this.chartDashboardItem1.DataItemRepository.Add(dimension13, "DataItem2");
            this.chartDashboardItem1.DataItemRepository.Add(dimension10, "DataItem3");
            this.chartDashboardItem1.DataItemRepository.Add(measure6, "DataItem4");
            this.chartDashboardItem1.DataItemRepository.Add(measure7, "DataItem5");
            this.chartDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem1.FilterString = "[DataItem1] = [DataItem2] And [DataItem3] Is Not Null";
            this.chartDashboardItem1.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension11,
            dimension12,
            dimension13});
            this.chartDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem1.Name = "Totals";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = true;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries3.AddDataItem("Value", measure6);
            simpleSeries4.PlotOnSecondaryAxis = true;
            simpleSeries4.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
            simpleSeries4.AddDataItem("Value", measure7);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries3,
            simpleSeries4});
            this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem1.ShowCaption = true;
            // 
            // chartDashboardItem2
            // 
            dimension14.DataMember = "master";
            this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension14});
            this.chartDashboardItem2.AxisX.TitleVisible = false;
            this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
            dimension15.DataMember = "chapterNo";
            dimension16.DataMember = "currentQuarter";
            dimension17.DataMember = "quarterInspection";
            measure8.DataMember = "Observations";
            measure8.Name = "No of Observations";
            measure9.DataMember = "Obs per Inspections per Mst";
            measure9.Name = "Rate";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.chartDashboardItem2.DataItemRepository.Clear();
            this.chartDashboardItem2.DataItemRepository.Add(dimension15, "DataItem0");
            this.chartDashboardItem2.DataItemRepository.Add(dimension16, "DataItem1");
            this.chartDashboardItem2.DataItemRepository.Add(dimension17, "DataItem2");
            this.chartDashboardItem2.DataItemRepository.Add(dimension14, "DataItem3");
            this.chartDashboardItem2.DataItemRepository.Add(measure8, "DataItem4");
            this.chartDashboardItem2.DataItemRepository.Add(measure9, "DataItem5");
            this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem2.FilterString = "[DataItem1] = [DataItem2] And [DataItem3] Is Not Null And [DataItem0] <> 13";
            this.chartDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension15,
            dimension16,
            dimension17});
            this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem2.Name = "Totals (W/o Chapter 13)";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = true;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries5.AddDataItem("Value", measure8);
            simpleSeries6.PlotOnSecondaryAxis = true;
            simpleSeries6.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
            simpleSeries6.AddDataItem("Value", measure9);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries5,
            simpleSeries6});
            this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem2.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem2.ShowCaption = true;
            // 
            // pieDashboardItem2
            // 
            dimension18.DataMember = "Mst";
            dimension18.Name = "Nationality";
            this.pieDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18});
            this.pieDashboardItem2.ComponentName = "pieDashboardItem2";
            dimension19.DataMember = "currentQuarter";
            dimension20.DataMember = "quarterInspection";
            measure10.Calculation = percentOfTotalCalculation1;
            measure10.DataMember = "No Inspections Per Mst";
            measure10.Name = "% of All Inspections";
            pieWindowDefinition1.DefinitionMode = DevExpress.DashboardCommon.PieWindowDefinitionMode.ChartItemPoints;
            measure10.WindowDefinition = pieWindowDefinition1;
            this.pieDashboardItem2.DataItemRepository.Clear();
            this.pieDashboardItem2.DataItemRepository.Add(dimension19, "DataItem0");
            this.pieDashboardItem2.DataItemRepository.Add(dimension20, "DataItem1");
            this.pieDashboardItem2.DataItemRepository.Add(dimension18, "DataItem2");
            this.pieDashboardItem2.DataItemRepository.Add(measure10, "DataItem4");
            this.pieDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.pieDashboardItem2.FilterString = "[DataItem0] = [DataItem1]";
            this.pieDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension19,
            dimension20});
            this.pieDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem2.LabelContentType = DevExpress.DashboardCommon.PieValueType.Argument;
            this.pieDashboardItem2.Name = "% of All Inspections";
            this.pieDashboardItem2.ParentContainer = this.dashboardTabPage1;
            this.pieDashboardItem2.ShowCaption = true;
            this.pieDashboardItem2.ShowPieCaptions = false;
            this.pieDashboardItem2.TooltipContentType = DevExpress.DashboardCommon.PieValueType.Percent;
            this.pieDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure10});
            // 
            // pieDashboardItem3
            // 
            dimension21.DataMember = "Mst";
            dimension21.Name = "Nationality";
            this.pieDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension21});
            this.pieDashboardItem3.ComponentName = "pieDashboardItem3";
            dimension22.DataMember = "currentQuarter";
            dimension23.DataMember = "quarterInspection";
            measure11.Calculation = percentOfTotalCalculation2;
            measure11.DataMember = "No of Observations";
            measure11.Name = "% of All Observations";
            pieWindowDefinition2.DefinitionMode = DevExpress.DashboardCommon.PieWindowDefinitionMode.ChartItemPoints;
            measure11.WindowDefinition = pieWindowDefinition2;
            this.pieDashboardItem3.DataItemRepository.Clear();
            this.pieDashboardItem3.DataItemRepository.Add(dimension22, "DataItem0");
            this.pieDashboardItem3.DataItemRepository.Add(dimension23, "DataItem1");
            this.pieDashboardItem3.DataItemRepository.Add(dimension21, "DataItem2");
            this.pieDashboardItem3.DataItemRepository.Add(measure11, "DataItem3");
            this.pieDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.pieDashboardItem3.FilterString = "[DataItem0] = [DataItem1]";
            this.pieDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22,
            dimension23});
            this.pieDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem3.LabelContentType = DevExpress.DashboardCommon.PieValueType.Argument;
            this.pieDashboardItem3.Name = "% of All Observations";
            this.pieDashboardItem3.ParentContainer = this.dashboardTabPage1;
            this.pieDashboardItem3.ShowCaption = true;
            this.pieDashboardItem3.ShowPieCaptions = false;
            this.pieDashboardItem3.TooltipContentType = DevExpress.DashboardCommon.PieValueType.Percent;
            this.pieDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure11});
            // 
            // pivotDashboardItem3
            // 
            dimension24.DataMember = "nationalityChiefOfficer";
            dimension24.Name = "Nationality";
            this.pivotDashboardItem3.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension24});
            this.pivotDashboardItem3.ComponentName = "pivotDashboardItem3";
            measure12.DataMember = "Observations";
            measure12.Name = "No of Observations";
            dimension25.DataMember = "quarterInspection";
            dimension26.DataMember = "currentQuarter";
            measure13.DataMember = "Question";
            measure13.SummaryType = DevExpress.DashboardCommon.SummaryType.Min;
            dimension27.DataMember = "type";
            measure14.DataMember = "No of Inspections per CO";
            measure14.Name = "No of Inspections";
            measure14.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure14.NumericFormat.Precision = 0;
            measure14.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension28.DataMember = "chapterNo";
            dimension29.DataMember = "questionNumFull";
            dimension29.SortByMeasure = measure13;
            measure15.DataMember = "Obs per Inspections per CO";
            measure15.Name = "Rate";
            measure15.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure15.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.pivotDashboardItem3.DataItemRepository.Clear();
            this.pivotDashboardItem3.DataItemRepository.Add(measure12, "DataItem4");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension25, "DataItem5");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension26, "DataItem6");
            this.pivotDashboardItem3.DataItemRepository.Add(measure13, "DataItem7");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension24, "DataItem0");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension27, "DataItem8");
            this.pivotDashboardItem3.DataItemRepository.Add(measure14, "DataItem2");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension28, "DataItem1");
            this.pivotDashboardItem3.DataItemRepository.Add(dimension29, "DataItem9");
            this.pivotDashboardItem3.DataItemRepository.Add(measure15, "DataItem3");
            this.pivotDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.pivotDashboardItem3.FilterString = "[DataItem6] = [DataItem5] And [DataItem0] Is Not Null";
            this.pivotDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension25,
            dimension26,
            dimension27});
            this.pivotDashboardItem3.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure13});
            this.pivotDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.pivotDashboardItem3.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
            this.pivotDashboardItem3.Name = "";
            this.pivotDashboardItem3.ParentContainer = this.dashboardTabPage2;
            this.pivotDashboardItem3.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension28,
            dimension29});
            this.pivotDashboardItem3.ShowCaption = true;
            this.pivotDashboardItem3.ShowColumnGrandTotals = false;
            this.pivotDashboardItem3.ShowColumnTotals = false;
            this.pivotDashboardItem3.ShowRowGrandTotals = false;
            this.pivotDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure14,
            measure12,
            measure15});
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "Observation Count per Chapter (by CO nationality)";
            this.dashboardTabPage2.ShowCaption = true;
            this.dashboardTabPage2.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem3
            // 
            dimension30.DataMember = "nationalityChiefOfficer";
            this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension30});
            this.chartDashboardItem3.AxisX.TitleVisible = false;
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            dimension31.DataMember = "chapterNo";
            dimension32.DataMember = "currentQuarter";
            dimension33.DataMember = "quarterInspection";
            measure16.DataMember = "Observations";
            measure16.Name = "No of Observations";
            measure17.DataMember = "Obs per Inspections per CO";
            measure17.Name = "Rate";
            measure17.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure17.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.chartDashboardItem3.DataItemRepository.Clear();
            this.chartDashboardItem3.DataItemRepository.Add(dimension31, "DataItem0");
            this.chartDashboardItem3.DataItemRepository.Add(dimension32, "DataItem1");
            this.chartDashboardItem3.DataItemRepository.Add(dimension33, "DataItem2");
            this.chartDashboardItem3.DataItemRepository.Add(measure16, "DataItem4");
            this.chartDashboardItem3.DataItemRepository.Add(dimension30, "DataItem3");
            this.chartDashboardItem3.DataItemRepository.Add(measure17, "DataItem5");
            this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem3.FilterString = "[DataItem1] = [DataItem2] And [DataItem3] Is Not Null";
            this.chartDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension31,
            dimension32,
            dimension33});
            this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem3.Name = "Totals";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = true;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries7.AddDataItem("Value", measure16);
            simpleSeries8.PlotOnSecondaryAxis = true;
            simpleSeries8.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
            simpleSeries8.AddDataItem("Value", measure17);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries7,
            simpleSeries8});
            this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem3.ParentContainer = this.dashboardTabPage2;
            this.chartDashboardItem3.ShowCaption = true;
            // 
            // pivotDashboardItem2
            // 
            dimension34.DataMember = "nationality2ndOfficer";
            dimension34.Name = "Nationality";
            this.pivotDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension34});
            this.pivotDashboardItem2.ComponentName = "pivotDashboardItem2";
            measure18.DataMember = "Observations";
            measure18.Name = "No of Observations";
            dimension35.DataMember = "quarterInspection";
            dimension36.DataMember = "currentQuarter";
            measure19.DataMember = "Question";
            measure19.SummaryType = DevExpress.DashboardCommon.SummaryType.Min;
            dimension37.DataMember = "type";
            dimension38.DataMember = "chapterNo";
            dimension39.DataMember = "questionNumFull";
            dimension39.SortByMeasure = measure19;
            measure20.DataMember = "No of Inspections per SO";
            measure20.Name = "No of Inspections";
            measure20.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure20.NumericFormat.Precision = 0;
            measure20.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure21.DataMember = "Obs per Inspections per SO";
            measure21.Name = "Rate";
            measure21.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure21.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.pivotDashboardItem2.DataItemRepository.Clear();
            this.pivotDashboardItem2.DataItemRepository.Add(measure18, "DataItem4");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension35, "DataItem5");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension36, "DataItem6");
            this.pivotDashboardItem2.DataItemRepository.Add(measure19, "DataItem7");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension34, "DataItem0");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension37, "DataItem8");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension38, "DataItem1");
            this.pivotDashboardItem2.DataItemRepository.Add(dimension39, "DataItem9");
            this.pivotDashboardItem2.DataItemRepository.Add(measure20, "DataItem2");
            this.pivotDashboardItem2.DataItemRepository.Add(measure21, "DataItem3");
            this.pivotDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.pivotDashboardItem2.FilterString = "[DataItem6] = [DataItem5] And [DataItem0] Is Not Null";
            this.pivotDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension35,
            dimension36,
            dimension37});
            this.pivotDashboardItem2.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure19});
            this.pivotDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.pivotDashboardItem2.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
            this.pivotDashboardItem2.Name = "";
            this.pivotDashboardItem2.ParentContainer = this.dashboardTabPage3;
            this.pivotDashboardItem2.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension38,
            dimension39});
            this.pivotDashboardItem2.ShowCaption = true;
            this.pivotDashboardItem2.ShowColumnGrandTotals = false;
            this.pivotDashboardItem2.ShowColumnTotals = false;
            this.pivotDashboardItem2.ShowRowGrandTotals = false;
            this.pivotDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure20,
            measure18,
            measure21});
            // 
            // dashboardTabPage3
            // 
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage3.Name = "Observation Count per Chapter (by SO nationality)";
            this.dashboardTabPage3.ShowCaption = true;
            this.dashboardTabPage3.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem4
            // 
            dimension40.DataMember = "nationality2ndOfficer";
            this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension40});
            this.chartDashboardItem4.AxisX.TitleVisible = false;
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            dimension41.DataMember = "chapterNo";
            dimension42.DataMember = "currentQuarter";
            dimension43.DataMember = "quarterInspection";
            measure22.DataMember = "Observations";
            measure22.Name = "No of Observations";
            measure23.DataMember = "Obs per Inspections per SO";
            measure23.Name = "Rate";
            this.chartDashboardItem4.DataItemRepository.Clear();
            this.chartDashboardItem4.DataItemRepository.Add(dimension41, "DataItem0");
            this.chartDashboardItem4.DataItemRepository.Add(dimension42, "DataItem1");
            this.chartDashboardItem4.DataItemRepository.Add(dimension43, "DataItem2");
            this.chartDashboardItem4.DataItemRepository.Add(measure22, "DataItem4");
            this.chartDashboardItem4.DataItemRepository.Add(measure23, "DataItem5");
            this.chartDashboardItem4.DataItemRepository.Add(dimension40, "DataItem3");
            this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem4.FilterString = "[DataItem1] = [DataItem2] And [DataItem3] Is Not Null";
            this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension41,
            dimension42,
            dimension43});
            this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem4.Name = "Totals";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = true;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries9.AddDataItem("Value", measure22);
            simpleSeries10.PlotOnSecondaryAxis = true;
            simpleSeries10.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
            simpleSeries10.AddDataItem("Value", measure23);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries9,
            simpleSeries10});
            this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem4.ParentContainer = this.dashboardTabPage3;
            this.chartDashboardItem4.ShowCaption = true;
            // 
            // pivotDashboardItem4
            // 
            dimension44.DataMember = "nationalityChiefEngineer";
            dimension44.Name = "Nationality";
            this.pivotDashboardItem4.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension44});
            this.pivotDashboardItem4.ComponentName = "pivotDashboardItem4";
            measure24.DataMember = "Observations";
            measure24.Name = "No of Observations";
            dimension45.DataMember = "quarterInspection";
            dimension46.DataMember = "currentQuarter";
            measure25.DataMember = "Question";
            measure25.SummaryType = DevExpress.DashboardCommon.SummaryType.Min;
            dimension47.DataMember = "type";
            dimension48.DataMember = "chapterNo";
            dimension49.DataMember = "questionNumFull";
            dimension49.SortByMeasure = measure25;
            measure26.DataMember = "No of Inspections per CE";
            measure26.Name = "No of Inspections";
            measure26.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure26.NumericFormat.Precision = 0;
            measure26.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure27.DataMember = "Obs per Inspections per CE";
            measure27.Name = "Rate";
            measure27.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure27.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.pivotDashboardItem4.DataItemRepository.Clear();
            this.pivotDashboardItem4.DataItemRepository.Add(measure24, "DataItem4");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension45, "DataItem5");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension46, "DataItem6");
            this.pivotDashboardItem4.DataItemRepository.Add(measure25, "DataItem7");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension44, "DataItem0");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension47, "DataItem8");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension48, "DataItem1");
            this.pivotDashboardItem4.DataItemRepository.Add(dimension49, "DataItem9");
            this.pivotDashboardItem4.DataItemRepository.Add(measure26, "DataItem10");
            this.pivotDashboardItem4.DataItemRepository.Add(measure27, "DataItem2");
            this.pivotDashboardItem4.DataSource = this.dashboardObjectDataSource6;
            this.pivotDashboardItem4.FilterString = "[DataItem6] = [DataItem5] And [DataItem0] Is Not Null";
            this.pivotDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension45,
            dimension46,
            dimension47});
            this.pivotDashboardItem4.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure25});
            this.pivotDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.pivotDashboardItem4.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
            this.pivotDashboardItem4.Name = "";
            this.pivotDashboardItem4.ParentContainer = this.dashboardTabPage4;
            this.pivotDashboardItem4.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension48,
            dimension49});
            this.pivotDashboardItem4.ShowCaption = true;
            this.pivotDashboardItem4.ShowColumnGrandTotals = false;
            this.pivotDashboardItem4.ShowColumnTotals = false;
            this.pivotDashboardItem4.ShowRowGrandTotals = false;
            this.pivotDashboardItem4.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure26,
            measure24,
            measure27});
            // 
            // dashboardTabPage4
            // 
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage4.Name = "Observation Count per Chapter (by CEng nationality)";
            this.dashboardTabPage4.ShowCaption = true;
            // 
            // chartDashboardItem5
            // 
            dimension50.DataMember = "nationalityChiefEngineer";
            this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension50});
            this.chartDashboardItem5.AxisX.TitleVisible = false;
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            dimension51.DataMember = "chapterNo";
            dimension52.DataMember = "currentQuarter";
            dimension53.DataMember = "quarterInspection";
            measure28.DataMember = "Observations";
            measure28.Name = "No of Observations";
            measure29.DataMember = "Obs per Inspections per CE";
            measure29.Name = "Rate";
            measure29.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure29.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            this.chartDashboardItem5.DataItemRepository.Clear();
            this.chartDashboardItem5.DataItemRepository.Add(dimension51, "DataItem0");
            this.chartDashboardItem5.DataItemRepository.Add(dimension52, "DataItem1");
            this.chartDashboardItem5.DataItemRepository.Add(dimension53, "DataItem2");
            this.chartDashboardItem5.DataItemRepository.Add(measure28, "DataItem4");
            this.chartDashboardItem5.DataItemRepository.Add(measure29, "DataItem5");
            this.chartDashboardItem5.DataItemRepository.Add(dimension50, "DataItem3");
            this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem5.FilterString = "[DataItem1] = [DataItem2] And [DataItem3] Is Not Null";
            this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension51,
            dimension52,
            dimension53});
            this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem5.Name = "Totals";
            chartPane5.Name = "Pane 1";
            chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.PrimaryAxisY.ShowGridLines = true;
            chartPane5.PrimaryAxisY.TitleVisible = true;
            chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.SecondaryAxisY.ShowGridLines = false;
            chartPane5.SecondaryAxisY.TitleVisible = true;
            simpleSeries11.AddDataItem("Value", measure28);
            simpleSeries12.PlotOnSecondaryAxis = true;
            simpleSeries12.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
            simpleSeries12.AddDataItem("Value", measure29);
            chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries11,
            simpleSeries12});
            this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane5});
            this.chartDashboardItem5.ParentContainer = this.dashboardTabPage4;
            this.chartDashboardItem5.ShowCaption = true;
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
            this.dashboardTabPage4});
            // 
            // DsbBoardInspSIRENatRates
            // 
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource6});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.listBoxDashboardItem6,
            this.tabContainerDashboardItem1,
            this.pivotDashboardItem1,
            this.listBoxDashboardItem1,
            this.pieDashboardItem2,
            this.chartDashboardItem1,
            this.chartDashboardItem2,
            this.pieDashboardItem3,
            this.pivotDashboardItem2,
            this.listBoxDashboardItem3,
            this.chartDashboardItem3,
            this.pivotDashboardItem3,
            this.chartDashboardItem4,
            this.pivotDashboardItem4,
            this.chartDashboardItem5});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem1.Weight = 20.66532258064516;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem2.Weight = 26.81451612903226;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem3.Weight = 17.943548387096776;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem4.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem4.Weight = 10.080645161290322D;
            dashboardLayoutItem5.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem5.Weight = 89.91935483870968D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4,
            dashboardLayoutItem5});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 15.627347858752817D;
            dashboardLayoutItem6.DashboardItem = this.pivotDashboardItem1;
            dashboardLayoutItem6.Weight = 44.75806451612903D;
            dashboardLayoutItem7.DashboardItem = this.chartDashboardItem1;
            dashboardLayoutItem7.Weight = 31.048387096774192D;
            dashboardLayoutItem8.DashboardItem = this.chartDashboardItem2;
            dashboardLayoutItem8.Weight = 34.36083408884859D;
            dashboardLayoutItem9.DashboardItem = this.pieDashboardItem2;
            dashboardLayoutItem9.Weight = 30.0090661831369D;
            dashboardLayoutItem10.DashboardItem = this.pieDashboardItem3;
            dashboardLayoutItem10.Weight = 35.63009972801451D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem8,
            dashboardLayoutItem9,
            dashboardLayoutItem10});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 24.193548387096776D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem6,
            dashboardLayoutItem7,
            dashboardLayoutGroup2});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutItem11.DashboardItem = this.pivotDashboardItem3;
            dashboardLayoutItem11.Weight = 61.08870967741935D;
            dashboardLayoutItem12.DashboardItem = this.chartDashboardItem3;
            dashboardLayoutItem12.Weight = 38.91129032258065D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutItem12});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutItem13.DashboardItem = this.pivotDashboardItem2;
            dashboardLayoutItem13.Weight = 50D;
            dashboardLayoutItem14.DashboardItem = this.chartDashboardItem4;
            dashboardLayoutItem14.Weight = 50D;
            dashboardLayoutTabPage5.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem13,
            dashboardLayoutItem14});
            dashboardLayoutTabPage5.DashboardItem = this.dashboardTabPage3;
            dashboardLayoutTabPage5.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage5.Weight = 100D;
            dashboardLayoutItem15.DashboardItem = this.pivotDashboardItem4;
            dashboardLayoutItem15.Weight = 50D;
            dashboardLayoutItem16.DashboardItem = this.chartDashboardItem5;
            dashboardLayoutItem16.Weight = 50D;
            dashboardLayoutTabPage6.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem15,
            dashboardLayoutItem16});
            dashboardLayoutTabPage6.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage6.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage6.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage3,
            dashboardLayoutTabPage4,
            dashboardLayoutTabPage5,
            dashboardLayoutTabPage6});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 84.37265214124719D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            dashboardParameter1.Name = "Chemical";
            dashboardParameter1.Type = typeof(string);
            dashboardParameter1.Value = "";
            dashboardParameter2.Name = "OCIMF";
            dashboardParameter2.Type = typeof(string);
            dashboardParameter2.Value = "";
            this.Parameters.AddRange(new DevExpress.DashboardCommon.DashboardParameter[] {
            dashboardParameter1,
            dashboardParameter2});
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Oil Major Vetting Analysis Nationality Breakdowns";
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem2;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem3;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem3;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        private DevExpress.DashboardCommon.PivotDashboardItem pivotDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
    }
}
