/*
 * Builds a DevExpress dashboard titled "Port State Control Analysis" in code, with the constructor
 * calling InitializeComponent once. That method creates six object data sources and a tab
 * container of filter list boxes. It also adds a Summary tab holding a chart, a text box and an
 * inspection grid. Every data-bound item reads the PSCRpts source, whose calculated fields derive
 * flags and rates. For example, DefRate sums defTot of 12 over 4 distinct vstId values to give
 * 3.0, and yields 0.0 when there are no visits.
 */
namespace EvraTo.Framework.Inspection.Dashboard {
    using System;
    using System.Text;
    using System.ComponentModel;
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.DashboardCommon;
    using DevExpress.DataAccess.DataFederation;
    using DevExpress.DataAccess.ConnectionParameters;
    using DevExpress.DataAccess.Sql;
    
    
    /// <summary>
    /// Dashboard DsbBoardInspPSCSumm.
    /// </summary>
    public class DsbBoardInspPSCSumm : DevExpress.DashboardCommon.Dashboard {
        
        /// <summary>
        /// Named PSCRpts and typed as PSCInspection. It carries the calculated fields that the
        /// chart, grid, text boxes and list boxes read.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        
        /// <summary>
        /// Searchable vessel-name list. It ignores master filters, so it always shows every vessel.
        /// </summary>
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
        
        /// <summary>
        /// Drills down from month-year of Date to vessel type and then vessel name, plotting total,
        /// outstanding and overdue counts.
        /// </summary>
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        
        /// <summary>
        /// Its filter on the hidden vstId dimension keeps only rows that have a visit.
        /// </summary>
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource PSCGrpCodes;

        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem2;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem8;
        
        /// <summary>
        /// Dispose checks this for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DsbBoardInspPSCSumm() {
            // Every field and layout node is built here, so the dashboard is only usable after
            // this call.
            this.InitializeComponent();
        }
        protected override void Dispose(bool disposing) {
            // Releases the component container only when disposing is true.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            // Runs on every path so the base dashboard can release its own resources.
            base.Dispose(disposing);
        }
        
        #region Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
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
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspPSCSumm));
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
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
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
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
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage7 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem35 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem34 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem36 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage8 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem43 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem45 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem44 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem46 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem47 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage9 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem54 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem55 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage10 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem56 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem57 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem58 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.PSCGrpCodes = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource5 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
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
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).BeginInit();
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
            calculatedField2.Expression = "ToBoolean(Iif(IsNull([vstDetained], 0) > 0, 1, 0))";
            calculatedField2.Name = "Detained";
            calculatedField3.Expression = "ToBoolean(Iif(IsNull([vstRefAcc], 0) > 0, 1, 0))";
            calculatedField3.Name = "Refusal";
            calculatedField4.Expression = "ToBoolean(Iif(IsNull([defout], 0) > 0, 1, 0))";
            calculatedField4.Name = "Outstanding";
            calculatedField5.Expression = "ToBoolean(Iif(IsNull([defOverDue], 0) > 0, 1, 0))";
            calculatedField5.Name = "OverDue";
            calculatedField6.Expression = "Sum(IsNull([vstDetainedDays], 0))";
            calculatedField6.Name = "Detained Dys";
            calculatedField7.Expression = "ToBoolean(Iif(IsNull([defTot], 0) = 0, 1, 0))";
            calculatedField7.Name = "NoDefc";
            calculatedField8.Expression = "\' \'";
            calculatedField8.Name = "Spacer";
            calculatedField9.Expression = "Iif(IsNull([defTot], 0) = 0 And ([vstId] Is Null) <> True, 1, 0)";
            calculatedField9.Name = "NoDefcCount";
            calculatedField10.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([defTot], 0.0))) / To" +
    "Decimal(CountDistinct([vstId])), 0.0))";
            calculatedField10.Name = "DefRate";
            calculatedField11.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([vstDetained], 0.0)))" +
    " / ToDecimal(CountDistinct([vstId])), 0.0))";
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
            dimension10.DataMember = "vesName";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension10, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension10});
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
            dimension11.DataMember = "Date";
            dimension11.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.MonthYear;
            dimension12.DataMember = "vgtDesc";
            dimension12.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            dimension13.DataMember = "vesName";
            dimension13.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension11,
            dimension12,
            dimension13});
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
            this.chartDashboardItem1.DataItemRepository.Add(dimension13, "DataItem4");
            this.chartDashboardItem1.DataItemRepository.Add(dimension11, "DataItem1");
            this.chartDashboardItem1.DataItemRepository.Add(dimension12, "DataItem2");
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
            this.dashboardTabPage1.Name = "Summary";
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
            dimension14.DataMember = "vesName";
            dimension14.Name = "Vessel";
            gridDimensionColumn1.Weight = 85.03468780971261D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension14);
            dimension15.DataMember = "vgtDesc";
            dimension15.Name = "Vessel Type";
            gridDimensionColumn2.Weight = 85.03468780971261D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension15);
            dimension16.DataMember = "vstTo";
            dimension16.Name = "Date";
            gridDimensionColumn3.Weight = 57.23488602576809D;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension16);
            dimension17.DataMember = "vstWhere";
            dimension17.Name = "Where";
            gridDimensionColumn4.Weight = 62.140733399405356D;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension17);
            dimension18.DataMember = "inspCmp";
            dimension18.Name = "Company";
            gridDimensionColumn5.Weight = 121.01090188305254D;
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension18);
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
            dimension19.DataMember = "Refusal";
            gridDimensionColumn6.Weight = 71.13478691774036D;
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension19);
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
            dimension20.DataMember = "vstId";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(measure12, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(measure13, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(measure14, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(dimension14, "DataItem0");
            this.gridDashboardItem1.DataItemRepository.Add(dimension15, "DataItem4");
            this.gridDashboardItem1.DataItemRepository.Add(dimension16, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(dimension17, "DataItem6");
            this.gridDashboardItem1.DataItemRepository.Add(dimension18, "DataItem7");
            this.gridDashboardItem1.DataItemRepository.Add(measure10, "DataItem8");
            this.gridDashboardItem1.DataItemRepository.Add(measure11, "DataItem9");
            this.gridDashboardItem1.DataItemRepository.Add(dimension20, "DataItem10");
            this.gridDashboardItem1.DataItemRepository.Add(dimension19, "DataItem11");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.gridDashboardItem1.FilterString = "[DataItem10] Is Not Null";
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem1.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension20});
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "Inspections";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.gridDashboardItem1.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1});
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField12.Expression = "\' \'";
            calculatedField12.Name = "Spacer";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField12});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource2.Name = "PSCSysInfo";
            // 
            // dashboardObjectDataSource3
            // 
            calculatedField13.Expression = "\' \'";
            calculatedField13.Name = "Spacer";
            this.dashboardObjectDataSource3.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField13});
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource3.Name = "PSCActions";
            // 
            // PSCGrpCodes
            // 
            calculatedField14.Expression = "\' \'";
            calculatedField14.Name = "Spacer";
            this.PSCGrpCodes.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField14});
            this.PSCGrpCodes.ComponentName = "PSCGrpCodes";
            this.PSCGrpCodes.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.PSCGrpCodes.Name = "PSCGrpCodes";
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField15.Expression = "\' \'";
            calculatedField15.Name = "Spacer";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField15});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCAnalBreakdown);
            this.dashboardObjectDataSource4.Name = "PSCGrpCodesBrkDown";
            // 
            // dashboardObjectDataSource5
            // 
            calculatedField16.Expression = "\' \'";
            calculatedField16.Name = "Spacer";
            calculatedField17.Expression = "Iif([iadDevision] = \'DCSA\', 1, 2)";
            calculatedField17.Name = "DCRank";
            this.dashboardObjectDataSource5.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField16,
            calculatedField17});
            this.dashboardObjectDataSource5.ComponentName = "dashboardObjectDataSource5";
            this.dashboardObjectDataSource5.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCCausations);
            this.dashboardObjectDataSource5.Name = "PSCCausations";
            // 
            // DsbBoardInspPSCSumm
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
            this.textBoxDashboardItem2,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem8});
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Port State Control Analysis";

            dashboardLayoutItem35.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem35.Weight = 34.34535104364326D;
            dashboardLayoutItem34.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem34.Weight = 31.309297912713472D;
            dashboardLayoutItem36.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem36.Weight = 34.34535104364326D;
            dashboardLayoutTabPage7.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem35,
            dashboardLayoutItem34,
            dashboardLayoutItem36});
            dashboardLayoutTabPage7.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage7.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage7.Weight = 100D;
            dashboardLayoutItem43.DashboardItem = this.listBoxDashboardItem9;
            dashboardLayoutItem43.Weight = 21.631878557874764D;
            dashboardLayoutItem45.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem45.Weight = 23.719165085388994D;
            dashboardLayoutItem44.DashboardItem = this.listBoxDashboardItem7;
            dashboardLayoutItem44.Weight = 24.098671726755217D;
            dashboardLayoutItem46.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem46.Weight = 15.370018975332068D;
            dashboardLayoutItem47.DashboardItem = this.listBoxDashboardItem8;
            dashboardLayoutItem47.Weight = 15.180265654648956D;
            dashboardLayoutTabPage8.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem43,
            dashboardLayoutItem45,
            dashboardLayoutItem44,
            dashboardLayoutItem46,
            dashboardLayoutItem47});
            dashboardLayoutTabPage8.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage8.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage8.Weight = 100D;
            dashboardLayoutItem54.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem54.Weight = 10.246679316888045D;
            dashboardLayoutItem55.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem55.Weight = 89.75332068311195D;
            dashboardLayoutTabPage9.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem54,
            dashboardLayoutItem55});
            dashboardLayoutTabPage9.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage9.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage9.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage7,
            dashboardLayoutTabPage8,
            dashboardLayoutTabPage9});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 27.2895467160037D;
            dashboardLayoutItem56.DashboardItem = this.chartDashboardItem1;
            dashboardLayoutItem56.Weight = 63.94686907020873D;
            dashboardLayoutItem57.DashboardItem = this.textBoxDashboardItem2;
            dashboardLayoutItem57.Weight = 8.72865275142315D;
            dashboardLayoutItem58.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem58.Weight = 27.32447817836812D;
            dashboardLayoutTabPage10.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem56,
            dashboardLayoutItem57,
            dashboardLayoutItem58});
            dashboardLayoutTabPage10.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage10.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage10.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage10});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 72.7104532839963D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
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
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
