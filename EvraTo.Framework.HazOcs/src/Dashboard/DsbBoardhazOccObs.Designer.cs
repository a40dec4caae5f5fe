namespace EvraTo.Framework.HazOcs.Dashboard {
    public class DsbBoardhazOccObs : DevExpress.DashboardCommon.Dashboard {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbBoardhazOccObs() {
            InitializeComponent();
        }

#region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField2 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardhazOccObs));
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension29 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension30 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension31 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries5 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension32 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension33 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension34 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane6 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries6 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.CalculatedField calculatedField8 = new DevExpress.DashboardCommon.CalculatedField();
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
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem3 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem4 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage2 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem5 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem6 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage3 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem7 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem8 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup3 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem9 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem10 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage4 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup4 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup5 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem16 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem17 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem18 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource1 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.pieDashboardItem3 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.HzOccRptsObs = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage11 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem7 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.textBoxDashboardItem4 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem5 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.textBoxDashboardItem6 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.gridDashboardItem8 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.chartDashboardItem8 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage5 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem10 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem9 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem11 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem13 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem12 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource7 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource8 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource5 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            dimension1.DataMember = "cmpName";
            this.listBoxDashboardItem3.DataItemRepository.Clear();
            this.listBoxDashboardItem3.DataItemRepository.Add(dimension1, "DataItem0");
            this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Offices";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // dashboardObjectDataSource1
            // 
            calculatedField1.Expression = "CountDistinct([imrId])";
            calculatedField1.Name = "RptCount";
            calculatedField2.Expression = "Iif([imdId] In (\'INCMAN000001\', \'INCMAN000006\', \'INCMAN000018\'), \'ACCIDENT\', [i" +
    "mdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN000024" +
    "\'), \'OBSERVATION\', \'INCIDENT\')";
            calculatedField2.Name = "RptType";
            calculatedField3.Expression = "ToDateTime([imrIncDate])";
            calculatedField3.Name = "IncDate";
            this.dashboardObjectDataSource1.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField1,
            calculatedField2,
            calculatedField3});
            this.dashboardObjectDataSource1.ComponentName = "dashboardObjectDataSource1";
            this.dashboardObjectDataSource1.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource1.Filter = "";
            this.dashboardObjectDataSource1.Name = "HzOccRpts";
            // 
            // dashboardTabPage7
            // 
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage7.Name = "Vessel Filters";
            this.dashboardTabPage7.ShowCaption = true;
            // 
            // listBoxDashboardItem6
            // 
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            dimension2.DataMember = "client";
            this.listBoxDashboardItem6.DataItemRepository.Clear();
            this.listBoxDashboardItem6.DataItemRepository.Add(dimension2, "DataItem0");
            this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Clients";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // listBoxDashboardItem4
            // 
            this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
            dimension3.DataMember = "vgtDesc";
            this.listBoxDashboardItem4.DataItemRepository.Clear();
            this.listBoxDashboardItem4.DataItemRepository.Add(dimension3, "DataItem0");
            this.listBoxDashboardItem4.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem4.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.listBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem4.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem4.Name = "Vessel Type";
            this.listBoxDashboardItem4.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem4.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension4.DataMember = "imsStatus";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension4, "DataItem1");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension4});
            this.listBoxDashboardItem1.FilterString = "[DataItem1] Is Not Null";
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Status";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem1.ShowCaption = true;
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
            dimension5.DataMember = "vesName";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension5, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension5});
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
            // pieDashboardItem3
            // 
            dimension6.DataMember = "Severity";
            this.pieDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension6});
            this.pieDashboardItem3.ComponentName = "pieDashboardItem3";
            dimension7.DataMember = "RptType";
            measure2.DataMember = "imrId";
            measure2.Name = "Total";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure2.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.pieDashboardItem3.DataItemRepository.Clear();
            this.pieDashboardItem3.DataItemRepository.Add(dimension7, "DataItem2");
            this.pieDashboardItem3.DataItemRepository.Add(measure2, "DataItem1");
            this.pieDashboardItem3.DataItemRepository.Add(dimension6, "DataItem0");
            this.pieDashboardItem3.DataSource = this.HzOccRptsObs;
            this.pieDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension7});
            this.pieDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem3.InteractivityOptions.MasterFilterMode = DevExpress.DashboardCommon.DashboardItemMasterFilterMode.Multiple;
            this.pieDashboardItem3.LabelContentType = DevExpress.DashboardCommon.PieValueType.None;
            this.pieDashboardItem3.Name = "Severity";
            this.pieDashboardItem3.ParentContainer = this.dashboardTabPage11;
            this.pieDashboardItem3.ShowCaption = true;
            this.pieDashboardItem3.ShowPieCaptions = false;
            this.pieDashboardItem3.TooltipContentType = DevExpress.DashboardCommon.PieValueType.Value;
            this.pieDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure2});
            // 
            // HzOccRptsObs
            // 
            calculatedField4.Expression = "Iif([imdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMA" +
    "N000024\'), \'OBSERVATION\', \'\')";
            calculatedField4.Name = "Type";
            calculatedField5.Expression = "\'\'";
            calculatedField5.Name = "Spacer";
            calculatedField6.Expression = "Iif([imvSeverity] Is Null, \'N/A\', [imvSeverity])";
            calculatedField6.Name = "Severity";
            calculatedField7.Expression = "Iif([imdId] = \'INCMAN000020\', \'Unsafe Act/Condition\', [imdId] = \'INCMAN000024\', \'S" +
    "afe Act/Condition\', \'\')";
            calculatedField7.Name = "ObsType";
            this.HzOccRptsObs.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField4,
            calculatedField5,
            calculatedField6,
            calculatedField7});
            this.HzOccRptsObs.ComponentName = "HzOccRptsObs";
            this.HzOccRptsObs.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.HzOccRptsObs.Name = "HzOccRptsObs";
            // 
            // dashboardTabPage11
            // 
            this.dashboardTabPage11.ComponentName = "dashboardTabPage11";
            this.dashboardTabPage11.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage11.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage11.Name = "Observations/Near Misses";
            this.dashboardTabPage11.ShowCaption = true;
            // 
            // gridDashboardItem7
            // 
            dimension8.DataMember = "Severity";
            measure3.DataMember = "imrId";
            measure3.Name = "Total";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure3.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension8.SortByMeasure = measure3;
            dimension8.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.Weight = 173.71323529411765D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension8);
            gridMeasureColumn1.Weight = 43.01470588235294D;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure3);
            dimension9.DataMember = "Spacer";
            dimension9.Name = "|";
            gridDimensionColumn2.Weight = 8.272058823529411D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension9);
            this.gridDashboardItem7.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridDimensionColumn2});
            this.gridDashboardItem7.ComponentName = "gridDashboardItem7";
            dimension10.DataMember = "RptType";
            this.gridDashboardItem7.DataItemRepository.Clear();
            this.gridDashboardItem7.DataItemRepository.Add(dimension10, "DataItem0");
            this.gridDashboardItem7.DataItemRepository.Add(measure3, "DataItem2");
            this.gridDashboardItem7.DataItemRepository.Add(dimension9, "DataItem3");
            this.gridDashboardItem7.DataItemRepository.Add(dimension8, "DataItem1");
            this.gridDashboardItem7.DataSource = this.HzOccRptsObs;
            this.gridDashboardItem7.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.AutoFitToContents;
            this.gridDashboardItem7.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem7.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension10});
            this.gridDashboardItem7.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem7.Name = "";
            this.gridDashboardItem7.ParentContainer = this.dashboardTabPage11;
            this.gridDashboardItem7.ShowCaption = true;
            // 
            // textBoxDashboardItem4
            // 
            this.textBoxDashboardItem4.ComponentName = "textBoxDashboardItem4";
            measure4.DataMember = "imrId";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure4.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension11.DataMember = "Type";
            this.textBoxDashboardItem4.DataItemRepository.Clear();
            this.textBoxDashboardItem4.DataItemRepository.Add(measure4, "DataItem0");
            this.textBoxDashboardItem4.DataItemRepository.Add(dimension11, "DataItem1");
            this.textBoxDashboardItem4.DataSource = this.HzOccRptsObs;
            this.textBoxDashboardItem4.FilterString = "[DataItem1] = \'NEAR MISS\'";
            this.textBoxDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension11});
            this.textBoxDashboardItem4.InnerRtf = resources.GetString("textBoxDashboardItem4.InnerRtf");
            this.textBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem4.Name = "Vessels:";
            this.textBoxDashboardItem4.ParentContainer = this.dashboardTabPage11;
            this.textBoxDashboardItem4.ShowCaption = false;
            this.textBoxDashboardItem4.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure4});
            // 
            // textBoxDashboardItem5
            // 
            this.textBoxDashboardItem5.ComponentName = "textBoxDashboardItem5";
            measure5.DataMember = "imrId";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure5.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension12.DataMember = "ObsType";
            this.textBoxDashboardItem5.DataItemRepository.Clear();
            this.textBoxDashboardItem5.DataItemRepository.Add(measure5, "DataItem0");
            this.textBoxDashboardItem5.DataItemRepository.Add(dimension12, "DataItem1");
            this.textBoxDashboardItem5.DataSource = this.HzOccRptsObs;
            this.textBoxDashboardItem5.FilterString = "[DataItem1] = \'Unsafe Act/Condition\'";
            this.textBoxDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension12});
            this.textBoxDashboardItem5.InnerRtf = resources.GetString("textBoxDashboardItem5.InnerRtf");
            this.textBoxDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem5.Name = "Vessels:";
            this.textBoxDashboardItem5.ParentContainer = this.dashboardTabPage11;
            this.textBoxDashboardItem5.ShowCaption = false;
            this.textBoxDashboardItem5.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure5});
            // 
            // textBoxDashboardItem6
            // 
            this.textBoxDashboardItem6.ComponentName = "textBoxDashboardItem6";
            measure6.DataMember = "imrId";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure6.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension13.DataMember = "ObsType";
            this.textBoxDashboardItem6.DataItemRepository.Clear();
            this.textBoxDashboardItem6.DataItemRepository.Add(measure6, "DataItem0");
            this.textBoxDashboardItem6.DataItemRepository.Add(dimension13, "DataItem1");
            this.textBoxDashboardItem6.DataSource = this.HzOccRptsObs;
            this.textBoxDashboardItem6.FilterString = "[DataItem1] = \'Safe Act/Condition\'";
            this.textBoxDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension13});
            this.textBoxDashboardItem6.InnerRtf = resources.GetString("textBoxDashboardItem6.InnerRtf");
            this.textBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem6.Name = "Vessels:";
            this.textBoxDashboardItem6.ParentContainer = this.dashboardTabPage11;
            this.textBoxDashboardItem6.ShowCaption = false;
            this.textBoxDashboardItem6.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure6});
            // 
            // gridDashboardItem8
            // 
            dimension14.DataMember = "vesName";
            dimension14.Name = "Vessel";
            dimension14.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension14);
            dimension15.DataMember = "imrIncDate";
            dimension15.Name = "Inc Date";
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension15);
            dimension16.DataMember = "imrShipRefNo";
            dimension16.Name = "Ship Ref No";
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension16);
            dimension17.DataMember = "imcClass";
            dimension17.Name = "Class";
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension17);
            dimension18.DataMember = "imvSeverity";
            dimension18.Name = "Severity";
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension18);
            dimension19.DataMember = "imsStatus";
            dimension19.Name = "Status";
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.AddDataItem("Dimension", dimension19);
            this.gridDashboardItem8.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn3,
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridDimensionColumn6,
            gridDimensionColumn7,
            gridDimensionColumn8});
            this.gridDashboardItem8.ComponentName = "gridDashboardItem8";
            dimension20.DataMember = "imrId";
            this.gridDashboardItem8.DataItemRepository.Clear();
            this.gridDashboardItem8.DataItemRepository.Add(dimension14, "DataItem1");
            this.gridDashboardItem8.DataItemRepository.Add(dimension15, "DataItem2");
            this.gridDashboardItem8.DataItemRepository.Add(dimension16, "DataItem3");
            this.gridDashboardItem8.DataItemRepository.Add(dimension17, "DataItem4");
            this.gridDashboardItem8.DataItemRepository.Add(dimension19, "DataItem5");
            this.gridDashboardItem8.DataItemRepository.Add(dimension20, "DataItem0");
            this.gridDashboardItem8.DataItemRepository.Add(dimension18, "DataItem6");
            this.gridDashboardItem8.DataSource = this.HzOccRptsObs;
            this.gridDashboardItem8.FilterString = "[DataItem0] Is Not Null";
            this.gridDashboardItem8.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem8.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension20});
            this.gridDashboardItem8.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem8.Name = "Reports";
            this.gridDashboardItem8.ParentContainer = this.dashboardTabPage11;
            this.gridDashboardItem8.ShowCaption = true;
            // 
            // chartDashboardItem8
            // 
            dimension21.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension21.DataMember = "iadDescr";
            measure7.DataMember = "imrId";
            measure7.Name = "Total";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure7.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension21.SortByMeasure = measure7;
            dimension21.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem8.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension21});
            this.chartDashboardItem8.AxisX.TitleVisible = false;
            this.chartDashboardItem8.ComponentName = "chartDashboardItem8";
            dimension22.DataMember = "Type";
            this.chartDashboardItem8.DataItemRepository.Clear();
            this.chartDashboardItem8.DataItemRepository.Add(measure7, "DataItem2");
            this.chartDashboardItem8.DataItemRepository.Add(dimension21, "DataItem1");
            this.chartDashboardItem8.DataItemRepository.Add(dimension22, "DataItem0");
            this.chartDashboardItem8.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem8.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'NEAR MISS\'";
            this.chartDashboardItem8.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22});
            this.chartDashboardItem8.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem8.Legend.Visible = false;
            this.chartDashboardItem8.Name = "Near Miss Operation";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = true;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries1.AddDataItem("Value", measure7);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1});
            this.chartDashboardItem8.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem8.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem8.ShowCaption = true;
            // 
            // dashboardTabPage5
            // 
            this.dashboardTabPage5.ComponentName = "dashboardTabPage5";
            this.dashboardTabPage5.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage5.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage5.Name = "Observation/Near Miss Statistics";
            this.dashboardTabPage5.ShowCaption = true;
            this.dashboardTabPage5.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem10
            // 
            dimension23.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension23.DataMember = "PossConq";
            measure8.DataMember = "imrId";
            measure8.Name = "Total";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure8.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension23.SortByMeasure = measure8;
            dimension23.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem10.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension23});
            this.chartDashboardItem10.AxisX.TitleVisible = false;
            this.chartDashboardItem10.ComponentName = "chartDashboardItem10";
            dimension24.DataMember = "Type";
            this.chartDashboardItem10.DataItemRepository.Clear();
            this.chartDashboardItem10.DataItemRepository.Add(measure8, "DataItem2");
            this.chartDashboardItem10.DataItemRepository.Add(dimension23, "DataItem1");
            this.chartDashboardItem10.DataItemRepository.Add(dimension24, "DataItem0");
            this.chartDashboardItem10.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem10.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'NEAR MISS\'";
            this.chartDashboardItem10.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension24});
            this.chartDashboardItem10.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem10.Legend.Visible = false;
            this.chartDashboardItem10.Name = "Near Miss Poss Consequences";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = true;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries2.AddDataItem("Value", measure8);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries2});
            this.chartDashboardItem10.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem10.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem10.ShowCaption = true;
            // 
            // chartDashboardItem9
            // 
            dimension25.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension25.DataMember = "iadDescr";
            measure9.DataMember = "imrId";
            measure9.Name = "Total";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.Precision = 0;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure9.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension25.SortByMeasure = measure9;
            dimension25.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem9.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension25});
            this.chartDashboardItem9.AxisX.TitleVisible = false;
            this.chartDashboardItem9.ComponentName = "chartDashboardItem9";
            dimension26.DataMember = "Type";
            this.chartDashboardItem9.DataItemRepository.Clear();
            this.chartDashboardItem9.DataItemRepository.Add(measure9, "DataItem2");
            this.chartDashboardItem9.DataItemRepository.Add(dimension25, "DataItem1");
            this.chartDashboardItem9.DataItemRepository.Add(dimension26, "DataItem0");
            this.chartDashboardItem9.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem9.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'OBSERVATION\'";
            this.chartDashboardItem9.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension26});
            this.chartDashboardItem9.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem9.Legend.Visible = false;
            this.chartDashboardItem9.Name = "UnSafe Operations";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = true;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries3.AddDataItem("Value", measure9);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries3});
            this.chartDashboardItem9.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem9.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem9.ShowCaption = true;
            // 
            // chartDashboardItem11
            // 
            dimension27.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension27.DataMember = "PossConq";
            measure10.DataMember = "imrId";
            measure10.Name = "Total";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure10.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension27.SortByMeasure = measure10;
            dimension27.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem11.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension27});
            this.chartDashboardItem11.AxisX.TitleVisible = false;
            this.chartDashboardItem11.ComponentName = "chartDashboardItem11";
            dimension28.DataMember = "Type";
            this.chartDashboardItem11.DataItemRepository.Clear();
            this.chartDashboardItem11.DataItemRepository.Add(measure10, "DataItem2");
            this.chartDashboardItem11.DataItemRepository.Add(dimension27, "DataItem1");
            this.chartDashboardItem11.DataItemRepository.Add(dimension28, "DataItem0");
            this.chartDashboardItem11.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem11.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'OBSERVATION\'";
            this.chartDashboardItem11.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension28});
            this.chartDashboardItem11.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem11.Legend.Visible = false;
            this.chartDashboardItem11.Name = "UnSafe Poss Consequences";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = true;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries4.AddDataItem("Value", measure10);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries4});
            this.chartDashboardItem11.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem11.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem11.ShowCaption = true;
            // 
            // chartDashboardItem13
            // 
            dimension29.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension29.DataMember = "DirCausesSubAct";
            measure11.DataMember = "imrId";
            measure11.Name = "Total";
            measure11.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure11.NumericFormat.Precision = 0;
            measure11.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure11.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension29.SortByMeasure = measure11;
            dimension29.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem13.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension29});
            this.chartDashboardItem13.AxisX.TitleVisible = false;
            this.chartDashboardItem13.ComponentName = "chartDashboardItem13";
            dimension30.DataMember = "Type";
            dimension31.DataMember = "imcClass";
            this.chartDashboardItem13.DataItemRepository.Clear();
            this.chartDashboardItem13.DataItemRepository.Add(measure11, "DataItem2");
            this.chartDashboardItem13.DataItemRepository.Add(dimension29, "DataItem1");
            this.chartDashboardItem13.DataItemRepository.Add(dimension30, "DataItem0");
            this.chartDashboardItem13.DataItemRepository.Add(dimension31, "DataItem3");
            this.chartDashboardItem13.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem13.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'OBSERVATION\' And [DataItem1] <> \'Not Ap" +
    "plicable\'";
            this.chartDashboardItem13.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension30,
            dimension31});
            this.chartDashboardItem13.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem13.Name = "UnSafe Activities";
            chartPane5.Name = "Pane 1";
            chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.PrimaryAxisY.ShowGridLines = true;
            chartPane5.PrimaryAxisY.TitleVisible = true;
            chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.SecondaryAxisY.ShowGridLines = false;
            chartPane5.SecondaryAxisY.TitleVisible = true;
            simpleSeries5.AddDataItem("Value", measure11);
            chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries5});
            this.chartDashboardItem13.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane5});
            this.chartDashboardItem13.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem13.ShowCaption = true;
            // 
            // chartDashboardItem12
            // 
            dimension32.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension32.DataMember = "DirCausesSubCond";
            measure12.DataMember = "imrId";
            measure12.Name = "Total";
            measure12.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure12.NumericFormat.Precision = 0;
            measure12.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure12.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            dimension32.SortByMeasure = measure12;
            dimension32.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem12.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension32});
            this.chartDashboardItem12.AxisX.TitleVisible = false;
            this.chartDashboardItem12.ComponentName = "chartDashboardItem12";
            dimension33.DataMember = "Type";
            dimension34.DataMember = "imcClass";
            this.chartDashboardItem12.DataItemRepository.Clear();
            this.chartDashboardItem12.DataItemRepository.Add(measure12, "DataItem2");
            this.chartDashboardItem12.DataItemRepository.Add(dimension32, "DataItem1");
            this.chartDashboardItem12.DataItemRepository.Add(dimension33, "DataItem0");
            this.chartDashboardItem12.DataItemRepository.Add(dimension34, "DataItem3");
            this.chartDashboardItem12.DataSource = this.HzOccRptsObs;
            this.chartDashboardItem12.FilterString = "[DataItem1] Is Not Null And [DataItem0] = \'OBSERVATION\' And [DataItem1] <> \'Not Ap" +
    "plicable\'";
            this.chartDashboardItem12.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension33,
            dimension34});
            this.chartDashboardItem12.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem12.Name = "UnSafe Conditions";
            chartPane6.Name = "Pane 1";
            chartPane6.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.PrimaryAxisY.ShowGridLines = true;
            chartPane6.PrimaryAxisY.TitleVisible = true;
            chartPane6.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.SecondaryAxisY.ShowGridLines = false;
            chartPane6.SecondaryAxisY.TitleVisible = true;
            simpleSeries6.AddDataItem("Value", measure12);
            chartPane6.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries6});
            this.chartDashboardItem12.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane6});
            this.chartDashboardItem12.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem12.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage11,
            this.dashboardTabPage5});
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccType);
            this.dashboardObjectDataSource3.Name = "HzOccTypes";
            // 
            // dashboardObjectDataSource7
            // 
            calculatedField8.Expression = "[imcClass]";
            calculatedField8.Name = "AccClass";
            calculatedField9.Expression = "\'\'";
            calculatedField9.Name = "Spacer";
            this.dashboardObjectDataSource7.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField8,
            calculatedField9});
            this.dashboardObjectDataSource7.ComponentName = "dashboardObjectDataSource7";
            this.dashboardObjectDataSource7.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource7.Name = "HzOccRptsAcc";
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField10.Expression = "[oilLtrsSea] + [imrOilLtrsDeck]";
            calculatedField10.Name = "Total(Oil)";
            calculatedField11.Expression = "\' \'";
            calculatedField11.Name = "Spacer";
            calculatedField12.Expression = "[imcClass]";
            calculatedField12.Name = "IncClass";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField10,
            calculatedField11,
            calculatedField12});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncClass);
            this.dashboardObjectDataSource2.Name = "HzOccIncCls";
            // 
            // dashboardObjectDataSource8
            // 
            calculatedField13.Expression = "[imcClass]";
            calculatedField13.Name = "IncClass";
            calculatedField14.Expression = "\'\'";
            calculatedField14.Name = "Spacer";
            this.dashboardObjectDataSource8.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField13,
            calculatedField14});
            this.dashboardObjectDataSource8.ComponentName = "dashboardObjectDataSource8";
            this.dashboardObjectDataSource8.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource8.Name = "HzOccRptsInc";
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField15.Expression = "[OilLtsDeck] + [OilLtsSea]";
            calculatedField15.Name = "Total(ltrs)";
            calculatedField16.Expression = "\' \'";
            calculatedField16.Name = "Spacer";
            calculatedField17.Expression = "[Class]";
            calculatedField17.Name = "IncClass";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField15,
            calculatedField16,
            calculatedField17});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncPoll);
            this.dashboardObjectDataSource4.Name = "HzOccIncPoll";
            // 
            // dashboardObjectDataSource5
            // 
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccCause);
            this.dashboardObjectDataSource5.Name = "HzOccCause";
            // 
            // dashboardObjectDataSource6
            // 
            calculatedField18.Expression = "Iif([ans] = \'N\', 1, 0)";
            calculatedField18.Name = "N_Count";
            calculatedField19.Expression = "Iif([ans] = \'Y\', 1, 0)";
            calculatedField19.Name = "Y_Count";
            calculatedField20.Expression = "Iif([ans] = \'N/A\', 1, 0)";
            calculatedField20.Name = "NA_Count";
            calculatedField21.Expression = "\' \'";
            calculatedField21.Name = "Spacer";
            this.dashboardObjectDataSource6.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField18,
            calculatedField19,
            calculatedField20,
            calculatedField21});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccQuest);
            this.dashboardObjectDataSource6.Name = "HzOccQuest";
            // 
            // DsbBoardhazOccObs
            // 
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
            this.listBoxDashboardItem1,
            this.chartDashboardItem8,
            this.chartDashboardItem9,
            this.chartDashboardItem10,
            this.chartDashboardItem11,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem4,
            this.chartDashboardItem12,
            this.chartDashboardItem13,
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.pieDashboardItem3,
            this.gridDashboardItem7,
            this.gridDashboardItem8,
            this.listBoxDashboardItem6,
            this.textBoxDashboardItem4,
            this.textBoxDashboardItem5,
            this.textBoxDashboardItem6});
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 22.93233082706767D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3,
            dashboardLayoutItem4});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem1.Weight = 28.0561122244489D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem2.Weight = 31.86372745490982D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem3.Weight = 21.8436873747495D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem4.Weight = 18.236472945891784D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem5,
            dashboardLayoutItem6});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutItem5.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem5.Weight = 8.617234468937875D;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem6.Weight = 91.38276553106212D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage3,
            dashboardLayoutTabPage4});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 77.06766917293233D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutGroup3,
            dashboardLayoutItem12});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage11;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 46.44268774703557D;
            dashboardLayoutItem7.DashboardItem = this.pieDashboardItem3;
            dashboardLayoutItem7.Weight = 49.63054187192118D;
            dashboardLayoutItem8.DashboardItem = this.gridDashboardItem7;
            dashboardLayoutItem8.Weight = 50.36945812807882D;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem9,
            dashboardLayoutItem10,
            dashboardLayoutItem11});
            dashboardLayoutGroup3.DashboardItem = null;
            dashboardLayoutGroup3.Weight = 11.067193675889328D;
            dashboardLayoutItem9.DashboardItem = this.textBoxDashboardItem4;
            dashboardLayoutItem9.Weight = 29.064039408866996D;
            dashboardLayoutItem10.DashboardItem = this.textBoxDashboardItem5;
            dashboardLayoutItem10.Weight = 36.94581280788177D;
            dashboardLayoutItem11.DashboardItem = this.textBoxDashboardItem6;
            dashboardLayoutItem11.Weight = 33.99014778325123D;
            dashboardLayoutItem12.DashboardItem = this.gridDashboardItem8;
            dashboardLayoutItem12.Weight = 42.4901185770751D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup4,
            dashboardLayoutGroup5});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage5;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutGroup4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem13,
            dashboardLayoutItem14});
            dashboardLayoutGroup4.DashboardItem = null;
            dashboardLayoutGroup4.Weight = 47.430830039525695D;
            dashboardLayoutItem13.DashboardItem = this.chartDashboardItem8;
            dashboardLayoutItem13.Weight = 32.635467980295566D;
            dashboardLayoutItem14.DashboardItem = this.chartDashboardItem10;
            dashboardLayoutItem14.Weight = 67.36453201970443D;
            dashboardLayoutGroup5.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem15,
            dashboardLayoutItem16,
            dashboardLayoutItem17,
            dashboardLayoutItem18});
            dashboardLayoutGroup5.DashboardItem = null;
            dashboardLayoutGroup5.Weight = 52.569169960474305D;
            dashboardLayoutItem15.DashboardItem = this.chartDashboardItem9;
            dashboardLayoutItem15.Weight = 20.56650246305419D;
            dashboardLayoutItem16.DashboardItem = this.chartDashboardItem11;
            dashboardLayoutItem16.Weight = 20.689655172413794D;
            dashboardLayoutItem17.DashboardItem = this.chartDashboardItem13;
            dashboardLayoutItem17.Weight = 25.492610837438423D;
            dashboardLayoutItem18.DashboardItem = this.chartDashboardItem12;
            dashboardLayoutItem18.Weight = 33.251231527093594D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "HazOcc Analysis";
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
#endregion

        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem8;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem9;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem10;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem11;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem12;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem13;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource7;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource8;
        private DevExpress.DashboardCommon.DashboardObjectDataSource HzOccRptsObs;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage11;
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem3;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem7;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem4;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem6;

    }
}
