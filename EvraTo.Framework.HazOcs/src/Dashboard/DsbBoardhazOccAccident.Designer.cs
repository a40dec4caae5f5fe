namespace EvraTo.Framework.HazOcs.Dashboard {
    using System;
    
    
    public class DsbBoardhazOccAccident : DevExpress.DashboardCommon.Dashboard {
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
	    
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
	    
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
	    
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
	    
        private DevExpress.DashboardCommon.PieDashboardItem pieAccClassifications;
	    
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem5;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
	    
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
	    
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
	    
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
	    
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem7;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
	    
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
	    
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
	    
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
	    
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
	    
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
	    
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
	    
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource7;
	    
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage9;
	    
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem4;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource8;
	    
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem6;
	    
        private DevExpress.DashboardCommon.DashboardObjectDataSource HzOccRptsObs;
	    
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
	    
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem2;

        private System.ComponentModel.IContainer components = null;

        public DsbBoardhazOccAccident() {
            InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardhazOccAccident));
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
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
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup3 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem7 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem8 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem9 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem10 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage4 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup4 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup5 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.pieAccClassifications = new DevExpress.DashboardCommon.PieDashboardItem();
            this.dashboardObjectDataSource7 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.textBoxDashboardItem2 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.gridDashboardItem6 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem4 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage9 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem6 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.chartDashboardItem7 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pieDashboardItem5 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource8 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.HzOccRptsObs = new DevExpress.DashboardCommon.DashboardObjectDataSource();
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
            ((System.ComponentModel.ISupportInitialize)(this.pieAccClassifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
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
            calculatedField2.Expression = "Iif([imdId] In (\'INCMAN000001\', \'INCMAN000006\', \'INCMAN000018\'), \'ACCIDENT\', [imdI" +
    "d] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN000024\'), \'O" +
    "BSERVATION\', \'INCIDENT\')";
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
            // pieAccClassifications
            // 
            dimension6.DataMember = "AccClass";
            this.pieAccClassifications.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension6});
            this.pieAccClassifications.ComponentName = "pieAccClassifications";
            dimension7.DataMember = "RptType";
            measure2.DataMember = "imrId";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure2.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension8.DataMember = "cmpName";
            this.pieAccClassifications.DataItemRepository.Clear();
            this.pieAccClassifications.DataItemRepository.Add(dimension7, "DataItem2");
            this.pieAccClassifications.DataItemRepository.Add(measure2, "DataItem1");
            this.pieAccClassifications.DataItemRepository.Add(dimension6, "DataItem0");
            this.pieAccClassifications.DataItemRepository.Add(dimension8, "DataItem3");
            this.pieAccClassifications.DataSource = this.dashboardObjectDataSource7;
            this.pieAccClassifications.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension7,
            dimension8});
            this.pieAccClassifications.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieAccClassifications.InteractivityOptions.MasterFilterMode = DevExpress.DashboardCommon.DashboardItemMasterFilterMode.Multiple;
            this.pieAccClassifications.LabelContentType = DevExpress.DashboardCommon.PieValueType.None;
            this.pieAccClassifications.Name = "Classification";
            this.pieAccClassifications.ParentContainer = this.dashboardTabPage2;
            this.pieAccClassifications.ShowCaption = true;
            this.pieAccClassifications.ShowPieCaptions = false;
            this.pieAccClassifications.TooltipContentType = DevExpress.DashboardCommon.PieValueType.Value;
            this.pieAccClassifications.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure2});
            // 
            // dashboardObjectDataSource7
            // 
            calculatedField4.Expression = "[imcClass]";
            calculatedField4.Name = "AccClass";
            calculatedField5.Expression = "\'\'";
            calculatedField5.Name = "Spacer";
            this.dashboardObjectDataSource7.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField4,
            calculatedField5});
            this.dashboardObjectDataSource7.ComponentName = "dashboardObjectDataSource7";
            this.dashboardObjectDataSource7.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource7.Name = "HzOccRptsAcc";
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "Accidents";
            this.dashboardTabPage2.ShowCaption = true;
            this.dashboardTabPage2.ShowItemAsTabPage = false;
            // 
            // textBoxDashboardItem2
            // 
            this.textBoxDashboardItem2.ComponentName = "textBoxDashboardItem2";
            measure3.DataMember = "imrId";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure3.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem2.DataItemRepository.Clear();
            this.textBoxDashboardItem2.DataItemRepository.Add(measure3, "DataItem0");
            this.textBoxDashboardItem2.DataSource = this.dashboardObjectDataSource7;
            this.textBoxDashboardItem2.InnerRtf = resources.GetString("textBoxDashboardItem2.InnerRtf");
            this.textBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem2.Name = "Vessels:";
            this.textBoxDashboardItem2.ParentContainer = this.dashboardTabPage2;
            this.textBoxDashboardItem2.ShowCaption = false;
            this.textBoxDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure3});
            // 
            // gridDashboardItem6
            // 
            dimension9.DataMember = "AccClass";
            dimension9.Name = "Class";
            measure4.DataMember = "imrId";
            measure4.Name = "Total";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure4.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension9.SortByMeasure = measure4;
            dimension9.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.Weight = 174.65034965034965D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension9);
            gridMeasureColumn1.Weight = 39.33566433566433D;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure4);
            dimension10.DataMember = "Spacer";
            dimension10.Name = "|";
            gridDimensionColumn2.Weight = 11.013986013986013D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension10);
            this.gridDashboardItem6.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridDimensionColumn2});
            this.gridDashboardItem6.ComponentName = "gridDashboardItem6";
            dimension11.DataMember = "RptType";
            this.gridDashboardItem6.DataItemRepository.Clear();
            this.gridDashboardItem6.DataItemRepository.Add(dimension11, "DataItem0");
            this.gridDashboardItem6.DataItemRepository.Add(dimension9, "DataItem1");
            this.gridDashboardItem6.DataItemRepository.Add(measure4, "DataItem2");
            this.gridDashboardItem6.DataItemRepository.Add(dimension10, "DataItem3");
            this.gridDashboardItem6.DataSource = this.dashboardObjectDataSource7;
            this.gridDashboardItem6.FilterString = "[DataItem1] Is Not Null";
            this.gridDashboardItem6.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.AutoFitToContents;
            this.gridDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension11});
            this.gridDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem6.Name = "";
            this.gridDashboardItem6.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem6.ShowCaption = true;
            // 
            // gridDashboardItem4
            // 
            dimension12.DataMember = "vesName";
            dimension12.Name = "Vessel";
            dimension12.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension12);
            dimension13.DataMember = "imrIncDate";
            dimension13.Name = "Inc Date";
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension13);
            dimension14.DataMember = "imrShipRefNo";
            dimension14.Name = "Ship Ref No";
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension14);
            dimension15.DataMember = "imcClass";
            dimension15.Name = "Class";
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension15);
            dimension16.DataMember = "imsStatus";
            dimension16.Name = "Status";
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension16);
            this.gridDashboardItem4.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn3,
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridDimensionColumn6,
            gridDimensionColumn7});
            this.gridDashboardItem4.ComponentName = "gridDashboardItem4";
            dimension17.DataMember = "imrId";
            this.gridDashboardItem4.DataItemRepository.Clear();
            this.gridDashboardItem4.DataItemRepository.Add(dimension12, "DataItem1");
            this.gridDashboardItem4.DataItemRepository.Add(dimension13, "DataItem2");
            this.gridDashboardItem4.DataItemRepository.Add(dimension14, "DataItem3");
            this.gridDashboardItem4.DataItemRepository.Add(dimension15, "DataItem4");
            this.gridDashboardItem4.DataItemRepository.Add(dimension16, "DataItem5");
            this.gridDashboardItem4.DataItemRepository.Add(dimension17, "DataItem0");
            this.gridDashboardItem4.DataSource = this.dashboardObjectDataSource7;
            this.gridDashboardItem4.FilterString = "[DataItem0] Is Not Null";
            this.gridDashboardItem4.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension17});
            this.gridDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem4.Name = "Reports";
            this.gridDashboardItem4.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem4.ShowCaption = true;
            // 
            // chartDashboardItem4
            // 
            dimension18.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension18.DataMember = "injType";
            dimension18.Name = "Type";
            measure5.DataMember = "imrId";
            measure5.Name = "Total";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure5.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension18.SortByMeasure = measure5;
            dimension18.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18});
            this.chartDashboardItem4.AxisX.TitleVisible = false;
            this.chartDashboardItem4.ColoringOptions.MeasuresColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            dimension19.DataMember = "RptType";
            this.chartDashboardItem4.DataItemRepository.Clear();
            this.chartDashboardItem4.DataItemRepository.Add(dimension19, "DataItem0");
            this.chartDashboardItem4.DataItemRepository.Add(dimension18, "DataItem1");
            this.chartDashboardItem4.DataItemRepository.Add(measure5, "DataItem2");
            this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource7;
            this.chartDashboardItem4.FilterString = "[DataItem1] Is Not Null";
            this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension19});
            this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem4.Legend.Visible = false;
            this.chartDashboardItem4.Name = "Injury Type";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = true;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries1.AddDataItem("Value", measure5);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1});
            this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem4.ParentContainer = this.dashboardTabPage9;
            this.chartDashboardItem4.ShowCaption = true;
            // 
            // dashboardTabPage9
            // 
            this.dashboardTabPage9.ComponentName = "dashboardTabPage9";
            this.dashboardTabPage9.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage9.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage9.Name = "Accidents Statistics";
            this.dashboardTabPage9.ShowCaption = true;
            // 
            // chartDashboardItem5
            // 
            dimension20.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension20.DataMember = "accPlace";
            dimension20.Name = "Place of Acc";
            measure6.DataMember = "imrId";
            measure6.Name = "Total";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure6.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension20.SortByMeasure = measure6;
            dimension20.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension20});
            this.chartDashboardItem5.AxisX.TitleVisible = false;
            this.chartDashboardItem5.ColoringOptions.MeasuresColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            dimension21.DataMember = "RptType";
            this.chartDashboardItem5.DataItemRepository.Clear();
            this.chartDashboardItem5.DataItemRepository.Add(dimension21, "DataItem0");
            this.chartDashboardItem5.DataItemRepository.Add(dimension20, "DataItem1");
            this.chartDashboardItem5.DataItemRepository.Add(measure6, "DataItem2");
            this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource7;
            this.chartDashboardItem5.FilterString = "[DataItem1] Is Not Null";
            this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension21});
            this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem5.Legend.Visible = false;
            this.chartDashboardItem5.Name = "Place of Accident";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = true;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries2.AddDataItem("Value", measure6);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries2});
            this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem5.ParentContainer = this.dashboardTabPage9;
            this.chartDashboardItem5.ShowCaption = true;
            // 
            // chartDashboardItem6
            // 
            dimension22.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension22.DataMember = "accType";
            dimension22.Name = "Type";
            measure7.DataMember = "imrId";
            measure7.Name = "Total";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.IncludeGroupSeparator = true;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure7.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension22.SortByMeasure = measure7;
            dimension22.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem6.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22});
            this.chartDashboardItem6.AxisX.TitleVisible = false;
            this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
            dimension23.DataMember = "RptType";
            this.chartDashboardItem6.DataItemRepository.Clear();
            this.chartDashboardItem6.DataItemRepository.Add(dimension23, "DataItem0");
            this.chartDashboardItem6.DataItemRepository.Add(dimension22, "DataItem1");
            this.chartDashboardItem6.DataItemRepository.Add(measure7, "DataItem2");
            this.chartDashboardItem6.DataSource = this.dashboardObjectDataSource7;
            this.chartDashboardItem6.FilterString = "[DataItem1] Is Not Null";
            this.chartDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension23});
            this.chartDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem6.Legend.Visible = false;
            this.chartDashboardItem6.Name = "Type of Accident";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = true;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries3.AddDataItem("Value", measure7);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries3});
            this.chartDashboardItem6.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem6.ParentContainer = this.dashboardTabPage9;
            this.chartDashboardItem6.ShowCaption = true;
            // 
            // chartDashboardItem7
            // 
            dimension24.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension24.DataMember = "bodyArea";
            dimension24.Name = "Body Area";
            measure8.DataMember = "imrId";
            measure8.Name = "Total";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.IncludeGroupSeparator = true;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure8.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension24.SortByMeasure = measure8;
            dimension24.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem7.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension24});
            this.chartDashboardItem7.AxisX.TitleVisible = false;
            this.chartDashboardItem7.ComponentName = "chartDashboardItem7";
            dimension25.DataMember = "RptType";
            this.chartDashboardItem7.DataItemRepository.Clear();
            this.chartDashboardItem7.DataItemRepository.Add(dimension25, "DataItem0");
            this.chartDashboardItem7.DataItemRepository.Add(dimension24, "DataItem1");
            this.chartDashboardItem7.DataItemRepository.Add(measure8, "DataItem2");
            this.chartDashboardItem7.DataSource = this.dashboardObjectDataSource7;
            this.chartDashboardItem7.FilterString = "[DataItem1] Is Not Null";
            this.chartDashboardItem7.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension25});
            this.chartDashboardItem7.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem7.Legend.Visible = false;
            this.chartDashboardItem7.Name = "Body Areas";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = true;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries4.AddDataItem("Value", measure8);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries4});
            this.chartDashboardItem7.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem7.ParentContainer = this.dashboardTabPage9;
            this.chartDashboardItem7.ShowCaption = true;
            // 
            // pieDashboardItem5
            // 
            dimension26.DataMember = "imvSeverity";
            this.pieDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension26});
            this.pieDashboardItem5.ComponentName = "pieDashboardItem5";
            dimension27.DataMember = "RptType";
            measure9.DataMember = "imrId";
            measure9.Name = "Total";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.IncludeGroupSeparator = true;
            measure9.NumericFormat.Precision = 0;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure9.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.pieDashboardItem5.DataItemRepository.Clear();
            this.pieDashboardItem5.DataItemRepository.Add(dimension27, "DataItem2");
            this.pieDashboardItem5.DataItemRepository.Add(dimension26, "DataItem0");
            this.pieDashboardItem5.DataItemRepository.Add(measure9, "DataItem1");
            this.pieDashboardItem5.DataSource = this.dashboardObjectDataSource7;
            this.pieDashboardItem5.FilterString = "[DataItem0] Is Not Null";
            this.pieDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension27});
            this.pieDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem5.LabelContentType = DevExpress.DashboardCommon.PieValueType.None;
            this.pieDashboardItem5.Name = "Severity";
            this.pieDashboardItem5.ParentContainer = this.dashboardTabPage9;
            this.pieDashboardItem5.ShowCaption = true;
            this.pieDashboardItem5.ShowPieCaptions = false;
            this.pieDashboardItem5.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure9});
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage2,
            this.dashboardTabPage9});
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccType);
            this.dashboardObjectDataSource3.Name = "HzOccTypes";
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField6.Expression = "[oilLtrsSea] + [imrOilLtrsDeck]";
            calculatedField6.Name = "Total(Oil)";
            calculatedField7.Expression = "\' \'";
            calculatedField7.Name = "Spacer";
            calculatedField8.Expression = "[imcClass]";
            calculatedField8.Name = "IncClass";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField6,
            calculatedField7,
            calculatedField8});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncClass);
            this.dashboardObjectDataSource2.Name = "HzOccIncCls";
            // 
            // dashboardObjectDataSource8
            // 
            calculatedField9.Expression = "[imcClass]";
            calculatedField9.Name = "IncClass";
            calculatedField10.Expression = "\'\'";
            calculatedField10.Name = "Spacer";
            this.dashboardObjectDataSource8.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField9,
            calculatedField10});
            this.dashboardObjectDataSource8.ComponentName = "dashboardObjectDataSource8";
            this.dashboardObjectDataSource8.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource8.Name = "HzOccRptsInc";
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField11.Expression = "[OilLtsDeck] + [OilLtsSea]";
            calculatedField11.Name = "Total(ltrs)";
            calculatedField12.Expression = "\' \'";
            calculatedField12.Name = "Spacer";
            calculatedField13.Expression = "[Class]";
            calculatedField13.Name = "IncClass";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField11,
            calculatedField12,
            calculatedField13});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncPoll);
            this.dashboardObjectDataSource4.Name = "HzOccIncPoll";
            // 
            // HzOccRptsObs
            // 
            calculatedField14.Expression = "Iif([imdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN000" +
    "024\'), \'OBSERVATION\', \'\')";
            calculatedField14.Name = "Type";
            calculatedField15.Expression = "\'\'";
            calculatedField15.Name = "Spacer";
            calculatedField16.Expression = "Iif([imvSeverity] Is Null, \'N/A\', [imvSeverity])";
            calculatedField16.Name = "Severity";
            calculatedField17.Expression = "Iif([imdId] = \'INCMAN000020\', \'Unsafe Act/Condition\', [imdId] = \'INCMAN000024\', \'Safe Ac" +
    "t/Condition\', \'\')";
            calculatedField17.Name = "ObsType";
            this.HzOccRptsObs.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField14,
            calculatedField15,
            calculatedField16,
            calculatedField17});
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
            // Dashboard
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
            this.pieAccClassifications,
            this.chartDashboardItem4,
            this.chartDashboardItem5,
            this.chartDashboardItem6,
            this.pieDashboardItem5,
            this.chartDashboardItem7,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem4,
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.gridDashboardItem4,
            this.gridDashboardItem6,
            this.listBoxDashboardItem6,
            this.textBoxDashboardItem2});

            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem1.Weight = 31.2625250501002D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem2.Weight = 26.25250501002004D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem3.Weight = 24.248496993987978D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem4.Weight = 18.236472945891784D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3,
            dashboardLayoutItem4});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem5.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem5.Weight = 8.617234468937875D;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem6.Weight = 91.38276553106212D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem5,
            dashboardLayoutItem6});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 22.93233082706767D;
            dashboardLayoutItem7.DashboardItem = this.pieAccClassifications;
            dashboardLayoutItem7.Weight = 79.72972972972973D;
            dashboardLayoutItem8.DashboardItem = this.textBoxDashboardItem2;
            dashboardLayoutItem8.Weight = 20.27027027027027D;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutGroup3.DashboardItem = null;
            dashboardLayoutGroup3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutGroup3.Weight = 32.125D;
            dashboardLayoutItem9.DashboardItem = this.gridDashboardItem6;
            dashboardLayoutItem9.Weight = 67.875D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup3,
            dashboardLayoutItem9});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 59.3186372745491D;
            dashboardLayoutItem10.DashboardItem = this.gridDashboardItem4;
            dashboardLayoutItem10.Weight = 40.6813627254509D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutItem10});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutItem11.DashboardItem = this.chartDashboardItem4;
            dashboardLayoutItem11.Weight = 43D;
            dashboardLayoutItem12.DashboardItem = this.chartDashboardItem5;
            dashboardLayoutItem12.Weight = 57D;
            dashboardLayoutGroup4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutItem12});
            dashboardLayoutGroup4.DashboardItem = null;
            dashboardLayoutGroup4.Weight = 49.899799599198396D;
            dashboardLayoutItem13.DashboardItem = this.chartDashboardItem6;
            dashboardLayoutItem13.Weight = 31D;
            dashboardLayoutItem14.DashboardItem = this.chartDashboardItem7;
            dashboardLayoutItem14.Weight = 28.125D;
            dashboardLayoutItem15.DashboardItem = this.pieDashboardItem5;
            dashboardLayoutItem15.Weight = 40.875D;
            dashboardLayoutGroup5.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem13,
            dashboardLayoutItem14,
            dashboardLayoutItem15});
            dashboardLayoutGroup5.DashboardItem = null;
            dashboardLayoutGroup5.Weight = 50.100200400801604D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup4,
            dashboardLayoutGroup5});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage9;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage3,
            dashboardLayoutTabPage4});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 77.06766917293233D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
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
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieAccClassifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        
        #endregion
    }
}
