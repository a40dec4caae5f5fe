namespace EvraTo.Framework.Inspection.Dashboard {
    partial class DsbInspFleetVisitSummaryCargoVessel {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn10 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn11 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn12 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn13 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
			DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
			this.dashboardodsFleetVisitSummCargoVes = new DevExpress.DashboardCommon.DashboardObjectDataSource();
			this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
			this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardodsFleetVisitSummCargoVes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// gridDashboardItem1
			// 
			dimension1.DataMember = "VesName";
			dimension1.Name = "Vessel Name";
			gridDimensionColumn1.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.FitToContent;
			gridDimensionColumn1.AddDataItem("Dimension", dimension1);
			measure1.DataMember = "AttDays";
			measure1.Name = "Day(s)";
			measure1.SummaryType = global::DevExpress.DashboardCommon.SummaryType.Sum;
			gridMeasureColumn1.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.FitToContent;
			gridMeasureColumn1.AddDataItem("Measure", measure1);
			dimension3.DataMember = "VesManageStart";
			dimension3.DateTimeGroupInterval = global::DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
			dimension3.Name = "Mngt. Start Date";
			gridDimensionColumn2.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.FitToContent;
			gridDimensionColumn2.AddDataItem("Dimension", dimension3);
			measure2.DataMember = "AttDays";
			measure2.Name = "No. Of Inspection";
			measure2.SummaryType = global::DevExpress.DashboardCommon.SummaryType.Count;
			gridMeasureColumn2.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.FitToContent;
			gridMeasureColumn2.AddDataItem("Measure", measure2);
			dimension4.DataMember = "TechOff";
			dimension4.Name = "Technical Office";
			gridDimensionColumn3.FixedWidth = 100D;
			gridDimensionColumn3.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn3.AddDataItem("Dimension", dimension4);
			this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridDimensionColumn2,
            gridMeasureColumn2,
            gridDimensionColumn3});
			this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
			this.gridDashboardItem1.DataItemRepository.Clear();
			this.gridDashboardItem1.DataItemRepository.Add(dimension4, "DataItem4");
			this.gridDashboardItem1.DataItemRepository.Add(dimension1, "DataItem0");
			this.gridDashboardItem1.DataItemRepository.Add(measure1, "DataItem5");
			this.gridDashboardItem1.DataItemRepository.Add(dimension3, "DataItem1");
			this.gridDashboardItem1.DataItemRepository.Add(measure2, "DataItem2");
			this.gridDashboardItem1.DataSource = this.dashboardodsFleetVisitSummCargoVes;
			this.gridDashboardItem1.GridOptions.ColumnWidthMode = global::DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
			this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
			this.gridDashboardItem1.InteractivityOptions.MasterFilterMode = global::DevExpress.DashboardCommon.DashboardItemMasterFilterMode.Multiple;
			this.gridDashboardItem1.IsMasterFilterCrossDataSource = true;
			this.gridDashboardItem1.Name = "Vessels";
			this.gridDashboardItem1.ParentContainer = this.dashboardTabPage2;
			this.gridDashboardItem1.ShowCaption = true;
			// 
			// dashboardodsFleetVisitSummCargoVes
			// 
			calculatedField1.Expression = "Trim(\'\')";
			calculatedField1.Name = " ";
			this.dashboardodsFleetVisitSummCargoVes.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField1});
			this.dashboardodsFleetVisitSummCargoVes.ComponentName = "dashboardodsFleetVisitSummCargoVes";
			this.dashboardodsFleetVisitSummCargoVes.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.InsFleetVisitationSummaryForCargoVessel);
			this.dashboardodsFleetVisitSummCargoVes.Name = "odsFleetVisitSummCargoVes";
			// 
			// dashboardTabPage2
			// 
			this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
			this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage2.Name = "";
			this.dashboardTabPage2.ShowCaption = true;
			// 
			// gridDashboardItem2
			// 
			dimension5.DataMember = "VrpType";
			dimension5.Name = "Inspection Type";
			gridDimensionColumn4.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn4.AddDataItem("Dimension", dimension5);
			dimension6.DataMember = "VstFrom";
			dimension6.DateTimeGroupInterval = global::DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
			dimension6.Name = "From";
			gridDimensionColumn5.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn5.AddDataItem("Dimension", dimension6);
			dimension7.DataMember = "VstTo";
			dimension7.DateTimeGroupInterval = global::DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
			dimension7.Name = "To";
			gridDimensionColumn6.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn6.AddDataItem("Dimension", dimension7);
			dimension8.DataMember = "AttDays";
			dimension8.Name = "Days";
			gridDimensionColumn7.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn7.AddDataItem("Dimension", dimension8);
			dimension9.DataMember = "VstWhere";
			dimension9.Name = "Where";
			dimension9.SortOrder = global::DevExpress.DashboardCommon.DimensionSortOrder.Descending;
			gridDimensionColumn8.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn8.AddDataItem("Dimension", dimension9);
			dimension10.DataMember = "VstInspName";
			dimension10.Name = "Person";
			dimension10.SortOrder = global::DevExpress.DashboardCommon.DimensionSortOrder.Descending;
			gridDimensionColumn9.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn9.AddDataItem("Dimension", dimension10);
			dimension11.DataMember = "Deftot";
			dimension11.Name = "Total";
			gridDimensionColumn10.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn10.AddDataItem("Dimension", dimension11);
			dimension12.DataMember = "Defout";
			dimension12.Name = "Outst";
			gridDimensionColumn11.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn11.AddDataItem("Dimension", dimension12);
			dimension13.DataMember = "DefOverDue";
			dimension13.Name = "Over Due";
			gridDimensionColumn12.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn12.AddDataItem("Dimension", dimension13);
			dimension14.DataMember = "VstNextVisDue";
			dimension14.DateTimeGroupInterval = global::DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
			dimension14.Name = "Next Due";
			gridDimensionColumn13.WidthType = global::DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn13.AddDataItem("Dimension", dimension14);
			this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridDimensionColumn6,
            gridDimensionColumn7,
            gridDimensionColumn8,
            gridDimensionColumn9,
            gridDimensionColumn10,
            gridDimensionColumn11,
            gridDimensionColumn12,
            gridDimensionColumn13});
			this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
			this.gridDashboardItem2.DataItemRepository.Clear();
			this.gridDashboardItem2.DataItemRepository.Add(dimension13, "DataItem8");
			this.gridDashboardItem2.DataItemRepository.Add(dimension5, "DataItem1");
			this.gridDashboardItem2.DataItemRepository.Add(dimension6, "DataItem0");
			this.gridDashboardItem2.DataItemRepository.Add(dimension7, "DataItem2");
			this.gridDashboardItem2.DataItemRepository.Add(dimension8, "DataItem3");
			this.gridDashboardItem2.DataItemRepository.Add(dimension9, "DataItem4");
			this.gridDashboardItem2.DataItemRepository.Add(dimension10, "DataItem5");
			this.gridDashboardItem2.DataItemRepository.Add(dimension11, "DataItem6");
			this.gridDashboardItem2.DataItemRepository.Add(dimension12, "DataItem7");
			this.gridDashboardItem2.DataItemRepository.Add(dimension14, "DataItem9");
			this.gridDashboardItem2.DataSource = this.dashboardodsFleetVisitSummCargoVes;
			this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
			this.gridDashboardItem2.Name = "Inspections";
			this.gridDashboardItem2.ParentContainer = this.dashboardTabPage2;
			this.gridDashboardItem2.ShowCaption = true;
			// 
			// tabContainerDashboardItem2
			// 
			this.tabContainerDashboardItem2.ComponentName = "tabContainerDashboardItem2";
			this.tabContainerDashboardItem2.Name = "Tab Container 2";
			this.tabContainerDashboardItem2.ShowCaption = true;
			this.tabContainerDashboardItem2.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage2});
			// 
			// DsbInspFleetVisitSummaryCargoVessel
			// 
			this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardodsFleetVisitSummCargoVes});
			this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.gridDashboardItem1,
            this.gridDashboardItem2});
			dashboardLayoutItem1.DashboardItem = this.gridDashboardItem1;
			dashboardLayoutItem1.Weight = 49.93306559571621D;
			dashboardLayoutItem2.DashboardItem = this.gridDashboardItem2;
			dashboardLayoutItem2.Weight = 50.066934404283792D;
			dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2});
			dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage2;
			dashboardLayoutTabPage1.Orientation = global::DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
			dashboardLayoutTabPage1.Weight = 100D;
			dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1});
			dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
			dashboardLayoutTabContainer1.Weight = 100D;
			dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1});
			dashboardLayoutGroup1.DashboardItem = null;
			dashboardLayoutGroup1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
			dashboardLayoutGroup1.Weight = 100D;
			this.LayoutRoot = dashboardLayoutGroup1;
			this.Title.Text = "Fleet Visitation Summary Cargo Vessel";
			this.Title.Visible = false;
			((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardodsFleetVisitSummCargoVes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
		private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
		private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
		private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardodsFleetVisitSummCargoVes;
		public DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
		public DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
    }
}
