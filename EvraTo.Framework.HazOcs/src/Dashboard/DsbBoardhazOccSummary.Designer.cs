namespace EvraTo.Framework.HazOcs.Dashboard {
    public class DsbBoardhazOccSummary : DevExpress.DashboardCommon.Dashboard {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbBoardhazOccSummary() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource7;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource8;
        DevExpress.DashboardCommon.DashboardObjectDataSource HzOccRptsObs;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;

        private void InitializeComponent() {
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure20 = new DevExpress.DashboardCommon.Measure();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardhazOccSummary));
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure22 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.CalculatedField calculatedField8 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField2 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField9 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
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
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer9 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage11 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem39 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem40 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem41 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage12 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem42 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem43 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage13 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem44 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem45 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer10 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage14 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem46 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource1 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem2 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource7 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource8 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.HzOccRptsObs = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource5 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();

            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            ((dimension2)).DataMember = "cmpName";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem3)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem3)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension2)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem3)).DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] { 
        dimension2});
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem3)).IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Offices";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // dashboardObjectDataSource1
            // 
            calculatedField3.Expression = "CountDistinct([imrId])";
            calculatedField3.Name = "RptCount";
            calculatedField4.Expression = "Iif([imdId] In (\'INCMAN000001\', \'INCMAN000006\', \'INCMAN000018\'), \'ACCIDENT\', [im" +
    "dId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN000024\')" +
    ", \'OBSERVATION\', \'INCIDENT\')";
            calculatedField4.Name = "RptType";
            calculatedField1.Expression = "ToDateTime([imrIncDate])";
            calculatedField1.Name = "IncDate";
            this.dashboardObjectDataSource1.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField3,
            calculatedField4,
            calculatedField1});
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
            ((dimension10)).DataMember = "client";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem6)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem6)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension10)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem6)).DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
        dimension10});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem6)).IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Clients";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // listBoxDashboardItem4
            // 
            this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
            ((dimension6)).DataMember = "vgtDesc";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem4)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem4)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension6)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem4)).DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem4.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
        dimension6});
            this.listBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem4)).IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem4.Name = "Vessel Type";
            this.listBoxDashboardItem4.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem4.ShowCaption = true;
            // 
            // listBoxDashboardItem2
            // 
            this.listBoxDashboardItem2.ComponentName = "listBoxDashboardItem2";
            ((dimension11)).DataMember = "RptType";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem2)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem2)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension11)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem2)).DataSource = this.dashboardObjectDataSource3;
            this.listBoxDashboardItem2.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
        dimension11});
            this.listBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem2)).IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem2.Name = "Types";
            this.listBoxDashboardItem2.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem2.ShowCaption = true;
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccType);
            this.dashboardObjectDataSource3.Name = "HzOccTypes";
            // 
            // dashboardTabPage4
            // 
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage4.Name = "Report Filters";
            this.dashboardTabPage4.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            ((dimension7)).DataMember = "imsStatus";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem1)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension7)), "DataItem1");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem1)).DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
        dimension7});
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem1)).FilterString = "[DataItem1] Is Not Null";
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem1)).IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Status";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage4;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // textBoxDashboardItem1
            // 
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            ((measure20)).DataMember = "vesId";
            ((measure20)).Name = "Vessel Count";
            ((measure20)).NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            ((measure20)).NumericFormat.Precision = 0;
            ((measure20)).NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            ((measure20)).SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.textBoxDashboardItem1)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.textBoxDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(measure20)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.textBoxDashboardItem1)).DataSource = this.dashboardObjectDataSource1;
            this.textBoxDashboardItem1.InnerRtf = resources.GetString("textBoxDashboardItem1.InnerRtf");
            this.textBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem1.Name = "Vessels:";
            this.textBoxDashboardItem1.ParentContainer = this.dashboardTabPage8;
            this.textBoxDashboardItem1.ShowCaption = false;
            this.textBoxDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
        measure20});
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
            ((dimension12)).DataMember = "vesName";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem5)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem5)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension12)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem5)).DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
        dimension12});
            this.listBoxDashboardItem5.InteractivityOptions.IgnoreMasterFilters = true;
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.listBoxDashboardItem5)).IsMasterFilterCrossDataSource = true;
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
            ((dimension13)).DataMember = "IncDate";
            ((dimension13)).DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.MonthYear;
            ((dimension14)).DataMember = "vgtDesc";
            ((dimension15)).DataMember = "vesName";
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension13,
            dimension14,
            dimension15});
            this.chartDashboardItem1.AxisX.TitleVisible = false;
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            ((measure22)).DataMember = "RptCount";
            ((measure22)).Name = "Report Count";
            ((dimension16)).DataMember = "RptType";
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Clear();
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(measure22)), "DataItem0");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension13)), "DataItem1");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension14)), "DataItem5");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension15)), "DataItem3");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataItemRepository.Add(((DevExpress.DashboardCommon.DataItem)(dimension16)), "DataItem2");
            ((DevExpress.DashboardCommon.DataDashboardItem)(this.chartDashboardItem1)).DataSource = this.dashboardObjectDataSource1;
            this.chartDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem1.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem1.Name = "Summary";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = true;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries2.AddDataItem("Value", measure22);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries2});
            this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem1.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension16});
            this.chartDashboardItem1.ShowCaption = true;
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "ALL";
            this.dashboardTabPage1.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1});
            // 
            // dashboardObjectDataSource7
            // 
            calculatedField8.Expression = "[imcClass]";
            calculatedField8.Name = "AccClass";
            calculatedField2.Expression = "\'\'";
            calculatedField2.Name = "Spacer";
            this.dashboardObjectDataSource7.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField8,
            calculatedField2});
            this.dashboardObjectDataSource7.ComponentName = "dashboardObjectDataSource7";
            this.dashboardObjectDataSource7.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource7.Name = "HzOccRptsAcc";
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField9.Expression = "[oilLtrsSea] + [imrOilLtrsDeck]";
            calculatedField9.Name = "Total(Oil)";
            calculatedField7.Expression = "\' \'";
            calculatedField7.Name = "Spacer";
            calculatedField10.Expression = "[imcClass]";
            calculatedField10.Name = "IncClass";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField9,
            calculatedField7,
            calculatedField10});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncClass);
            this.dashboardObjectDataSource2.Name = "HzOccIncCls";
            // 
            // dashboardObjectDataSource8
            // 
            calculatedField11.Expression = "[imcClass]";
            calculatedField11.Name = "IncClass";
            calculatedField12.Expression = "\'\'";
            calculatedField12.Name = "Spacer";
            this.dashboardObjectDataSource8.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField11,
            calculatedField12});
            this.dashboardObjectDataSource8.ComponentName = "dashboardObjectDataSource8";
            this.dashboardObjectDataSource8.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource8.Name = "HzOccRptsInc";
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField13.Expression = "[OilLtsDeck] + [OilLtsSea]";
            calculatedField13.Name = "Total(ltrs)";
            calculatedField14.Expression = "\' \'";
            calculatedField14.Name = "Spacer";
            calculatedField15.Expression = "[Class]";
            calculatedField15.Name = "IncClass";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField13,
            calculatedField14,
            calculatedField15});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncPoll);
            this.dashboardObjectDataSource4.Name = "HzOccIncPoll";
            // 
            // HzOccRptsObs
            // 
            calculatedField16.Expression = "Iif([imdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN" +
    "000024\'), \'OBSERVATION\', \'\')";
            calculatedField16.Name = "Type";
            calculatedField17.Expression = "\'\'";
            calculatedField17.Name = "Spacer";
            calculatedField18.Expression = "Iif([imvSeverity] Is Null, \'N/A\', [imvSeverity])";
            calculatedField18.Name = "Severity";
            calculatedField19.Expression = "Iif([imdId] = \'INCMAN000020\', \'Unsafe Act/Condition\', [imdId] = \'INCMAN000024\', \'" +
    "Safe Act/Condition\', \'\')";
            calculatedField19.Name = "ObsType";
            this.HzOccRptsObs.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField16,
            calculatedField17,
            calculatedField18,
            calculatedField19});
            this.HzOccRptsObs.ComponentName = "HzOccRptsObs";
            this.HzOccRptsObs.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.HzOccRptsObs.Name = "HzOccRptsObs";
            // 
            // dashboardObjectDataSource5
            // 
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccCause);
            this.dashboardObjectDataSource5.Name = "HzOccCause";
            // 
            // dashboardObjectDataSource6
            // 
            calculatedField20.Expression = "Iif([ans] = \'N\', 1, 0)";
            calculatedField20.Name = "N_Count";
            calculatedField21.Expression = "Iif([ans] = \'Y\', 1, 0)";
            calculatedField21.Name = "Y_Count";
            calculatedField22.Expression = "Iif([ans] = \'N/A\', 1, 0)";
            calculatedField22.Name = "NA_Count";
            calculatedField23.Expression = "\' \'";
            calculatedField23.Name = "Spacer";
            this.dashboardObjectDataSource6.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField20,
            calculatedField21,
            calculatedField22,
            calculatedField23});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccQuest);
            this.dashboardObjectDataSource6.Name = "HzOccQuest";
            // 
            // DsbBoardhazOccSummary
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
            this.chartDashboardItem1,
            this.listBoxDashboardItem1,
            this.listBoxDashboardItem2,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem4,
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.listBoxDashboardItem6});

            // 
            // dashboardLayoutGroup1
            // 
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer9,
            dashboardLayoutTabContainer10});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            // 
            // dashboardLayoutTabContainer9
            // 
            dashboardLayoutTabContainer9.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage11,
            dashboardLayoutTabPage12,
            dashboardLayoutTabPage13});
            dashboardLayoutTabContainer9.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer9.Weight = 22.936660268714011D;
            // 
            // dashboardLayoutTabPage11
            // 
            dashboardLayoutTabPage11.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem39,
            dashboardLayoutItem40,
            dashboardLayoutItem41});
            dashboardLayoutTabPage11.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage11.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage11.Weight = 100D;
            // 
            // dashboardLayoutItem39
            // 
            dashboardLayoutItem39.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem39.Weight = 34.903640256959314D;
            // 
            // dashboardLayoutItem40
            // 
            dashboardLayoutItem40.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem40.Weight = 35.54603854389722D;
            // 
            // dashboardLayoutItem41
            // 
            dashboardLayoutItem41.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem41.Weight = 29.550321199143468D;
            // 
            // dashboardLayoutTabPage12
            // 
            dashboardLayoutTabPage12.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem42,
            dashboardLayoutItem43});
            dashboardLayoutTabPage12.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage12.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage12.Weight = 100D;
            // 
            // dashboardLayoutItem42
            // 
            dashboardLayoutItem42.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem42.Weight = 49.892933618843685D;
            // 
            // dashboardLayoutItem43
            // 
            dashboardLayoutItem43.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem43.Weight = 50.107066381156315D;
            // 
            // dashboardLayoutTabPage13
            // 
            dashboardLayoutTabPage13.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem44,
            dashboardLayoutItem45});
            dashboardLayoutTabPage13.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage13.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage13.Weight = 100D;
            // 
            // dashboardLayoutItem44
            // 
            dashboardLayoutItem44.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem44.Weight = 8.565310492505354D;
            // 
            // dashboardLayoutItem45
            // 
            dashboardLayoutItem45.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem45.Weight = 91.43468950749465D;
            // 
            // dashboardLayoutTabContainer10
            // 
            dashboardLayoutTabContainer10.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage14});
            dashboardLayoutTabContainer10.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer10.Weight = 77.06333973128599D;
            // 
            // dashboardLayoutTabPage14
            // 
            dashboardLayoutTabPage14.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem46});
            dashboardLayoutTabPage14.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage14.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage14.Weight = 100D;
            // 
            // dashboardLayoutItem46
            // 
            dashboardLayoutItem46.DashboardItem = this.chartDashboardItem1;
            dashboardLayoutItem46.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "HazOcc Analysis";
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
