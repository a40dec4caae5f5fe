/*
 * Builds a DevExpress dashboard of hazardous occurrence reports from object data sources bound to
 * analysis model types, several with calculated fields. The layout puts a filter tab container on
 * the left at weight about 23 of 100, beside a tab container at about 77 holding incident and
 * statistics pages. List boxes on the "HzOccRpts" source act as cross-data-source master filters
 * and narrow the grids, pies, chart and text boxes on the right.
 */
namespace EvraTo.Framework.HazOcs.Dashboard {
    using System;
    
    
    /// <summary>
    /// Summary description for DsbBoardhazOccIncident.
    /// </summary>
    public class DsbBoardhazOccIncident : DevExpress.DashboardCommon.Dashboard {
        
        /// <summary>
        /// Data source named "HzOccRpts"; every filter list box reads it and applies its selection
        /// across data sources, so other sources need matching field names for that filtering to
        /// reach them.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        
        /// <summary>
        /// Holds the "Incidents" and "Incidents Statistics" pages, in that order.
        /// </summary>
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        
        /// <summary>
        /// Status filter; its filter string drops null statuses, and it ignores master filters, so
        /// its list stays complete whatever else is selected.
        /// </summary>
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        
        /// <summary>
        /// Class totals grid, sorted by distinct report count descending. The "|" column shows the
        /// one-space "Spacer" field as a narrow trailing column.
        /// </summary>
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
        
        /// <summary>
        /// Backs the classification pie and the class totals grid; both group on "IncClass", a
        /// calculated field copied from "imcClass".
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        
        /// <summary>
        /// Counts distinct report ids per ship operation, sorts the bars by that count descending,
        /// and drops null operations.
        /// </summary>
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
        
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem2;
        
        /// <summary>
        /// Pollution grid, where "Total(ltrs)" adds deck and sea litres, for example 120 + 30 =
        /// 150.
        /// </summary>
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        
        /// <summary>
        /// Copies "Class" into "IncClass" so this source uses the same class field name as the
        /// others.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        
        /// <summary>
        /// Offices filter; because it ignores master filters, other selections never shrink its
        /// list.
        /// </summary>
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        
        /// <summary>
        /// Stacks the vessel count text box (weight about 8.6) above the searchable vessel list.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        
        /// <summary>
        /// Each flag field is 1 when "ans" matches and 0 otherwise, so summing a flag counts its
        /// answers; an "N" row gives N_Count 1, Y_Count 0, NA_Count 0.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        
        /// <summary>
        /// Backs the reports grid, the ship operation chart, the equipment pie and a count text
        /// box, so a change to its calculated fields affects all four.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource7;
        
        /// <summary>
        /// "HzOccRptsInc" adds "IncClass" and an empty "Spacer" to the report rows.
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource8;
        
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage10;
        
        /// <summary>
        /// The hidden report id dimension keeps one row per report, and rows with a null id are
        /// excluded.
        /// </summary>
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem5;
        
        /// <summary>
        /// Named like its field rather than in the numbered pattern, so designer lookups must use
        /// "HzOccRptsObs".
        /// </summary>
        private DevExpress.DashboardCommon.DashboardObjectDataSource HzOccRptsObs;
        
        /// <summary>
        /// Multiple master filter mode lets several classes be selected at once.
        /// </summary>
        private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem1;
        
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem3;
        
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Everything the dashboard holds is built in InitializeComponent, so an instance has no
        /// data sources, items or layout until it returns.
        /// </summary>
        public DsbBoardhazOccIncident() {
            this.InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            // Runs whether or not disposing is true, so the base class always releases its own
            // resources.
            base.Dispose(disposing);
        }
        
        #region Designer generated code
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardhazOccIncident));
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.CalculatedField calculatedField7 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField8 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn3 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn4 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn5 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn6 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn7 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.CalculatedField calculatedField9 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField10 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField11 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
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
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup4 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.pieDashboardItem1 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage10 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.textBoxDashboardItem3 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardObjectDataSource8 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem5 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.pieDashboardItem2 = new DevExpress.DashboardCommon.PieDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardObjectDataSource7 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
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
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).BeginInit();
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
            calculatedField2.Expression = "Iif([imdId] In (\'INCMAN000001\', \'INCMAN000006\', \'INCMAN000018\'), \'ACCIDENT\', [" +
                "imdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN0000" +
                "24\'), \'OBSERVATION\', \'INCIDENT\')";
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
            // pieDashboardItem1
            // 
            dimension6.DataMember = "IncClass";
            dimension6.Name = "Class";
            this.pieDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension6});
            this.pieDashboardItem1.ComponentName = "pieDashboardItem1";
            measure2.DataMember = "imrId";
            measure2.Name = "Total";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure2.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.pieDashboardItem1.DataItemRepository.Clear();
            this.pieDashboardItem1.DataItemRepository.Add(dimension6, "DataItem0");
            this.pieDashboardItem1.DataItemRepository.Add(measure2, "DataItem1");
            this.pieDashboardItem1.DataSource = this.dashboardObjectDataSource2;
            this.pieDashboardItem1.FilterString = "[DataItem0] Is Not Null";
            this.pieDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem1.InteractivityOptions.MasterFilterMode = DevExpress.DashboardCommon.DashboardItemMasterFilterMode.Multiple;
            this.pieDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.pieDashboardItem1.LabelContentType = DevExpress.DashboardCommon.PieValueType.Argument;
            this.pieDashboardItem1.Name = "Classification";
            this.pieDashboardItem1.ParentContainer = this.dashboardTabPage10;
            this.pieDashboardItem1.ShowCaption = true;
            this.pieDashboardItem1.ShowPieCaptions = false;
            this.pieDashboardItem1.TooltipContentType = DevExpress.DashboardCommon.PieValueType.Value;
            this.pieDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure2});
            // 
            // dashboardObjectDataSource2
            // 
            calculatedField4.Expression = "[oilLtrsSea] + [imrOilLtrsDeck]";
            calculatedField4.Name = "Total(Oil)";
            calculatedField5.Expression = "\' \'";
            calculatedField5.Name = "Spacer";
            calculatedField6.Expression = "[imcClass]";
            calculatedField6.Name = "IncClass";
            this.dashboardObjectDataSource2.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField4,
            calculatedField5,
            calculatedField6});
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncClass);
            this.dashboardObjectDataSource2.Name = "HzOccIncCls";
            // 
            // dashboardTabPage10
            // 
            this.dashboardTabPage10.ComponentName = "dashboardTabPage10";
            this.dashboardTabPage10.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage10.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage10.Name = "Incidents";
            this.dashboardTabPage10.ShowCaption = true;
            // 
            // textBoxDashboardItem3
            // 
            this.textBoxDashboardItem3.ComponentName = "textBoxDashboardItem3";
            measure3.DataMember = "imrId";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure3.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem3.DataItemRepository.Clear();
            this.textBoxDashboardItem3.DataItemRepository.Add(measure3, "DataItem0");
            this.textBoxDashboardItem3.DataSource = this.dashboardObjectDataSource8;
            this.textBoxDashboardItem3.InnerRtf = resources.GetString("textBoxDashboardItem3.InnerRtf");
            this.textBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem3.Name = "Vessels:";
            this.textBoxDashboardItem3.ParentContainer = this.dashboardTabPage10;
            this.textBoxDashboardItem3.ShowCaption = false;
            this.textBoxDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure3});
            // 
            // dashboardObjectDataSource8
            // 
            calculatedField7.Expression = "[imcClass]";
            calculatedField7.Name = "IncClass";
            calculatedField8.Expression = "\'\'";
            calculatedField8.Name = "Spacer";
            this.dashboardObjectDataSource8.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField7,
            calculatedField8});
            this.dashboardObjectDataSource8.ComponentName = "dashboardObjectDataSource8";
            this.dashboardObjectDataSource8.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource8.Name = "HzOccRptsInc";
            // 
            // gridDashboardItem2
            // 
            dimension7.DataMember = "IncClass";
            dimension7.Name = "Class";
            measure4.DataMember = "imrId";
            measure4.Name = "Total";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure4.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension7.SortByMeasure = measure4;
            dimension7.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.Weight = 170.85152838427948D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.DataItemContainer.AddDataItem("Dimension", dimension7);
            gridMeasureColumn1.Weight = 27.292576419213972D;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.DataItemContainer.AddDataItem("Measure", measure4);
            measure5.DataMember = "oilLtrsSea";
            measure5.Name = "Spills to Sea(ltrs)";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn2.Weight = 91.15720524017468D;
            gridMeasureColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn2.DataItemContainer.AddDataItem("Measure", measure5);
            measure6.DataMember = "imrOilLtrsDeck";
            measure6.Name = "Spills on Deck(ltrs)";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn3.Weight = 78.60262008733625D;
            gridMeasureColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn3.DataItemContainer.AddDataItem("Measure", measure6);
            dimension8.DataMember = "Spacer";
            dimension8.Name = "|";
            gridDimensionColumn2.Weight = 7.096069868995633D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.DataItemContainer.AddDataItem("Dimension", dimension8);
            this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridMeasureColumn2,
            gridMeasureColumn3,
            gridDimensionColumn2});
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            this.gridDashboardItem2.DataItemRepository.Clear();
            this.gridDashboardItem2.DataItemRepository.Add(measure5, "DataItem1");
            this.gridDashboardItem2.DataItemRepository.Add(measure6, "DataItem2");
            this.gridDashboardItem2.DataItemRepository.Add(measure4, "DataItem0");
            this.gridDashboardItem2.DataItemRepository.Add(dimension8, "DataItem3");
            this.gridDashboardItem2.DataItemRepository.Add(dimension7, "DataItem4");
            this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource2;
            this.gridDashboardItem2.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem2.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem2.GridOptions.WordWrap = true;
            this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem2.Name = "";
            this.gridDashboardItem2.ParentContainer = this.dashboardTabPage10;
            this.gridDashboardItem2.ShowCaption = true;
            // 
            // gridDashboardItem5
            // 
            dimension9.DataMember = "vesName";
            dimension9.Name = "Vessel";
            dimension9.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.DataItemContainer.AddDataItem("Dimension", dimension9);
            dimension10.DataMember = "imrIncDate";
            dimension10.Name = "Inc Date";
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.DataItemContainer.AddDataItem("Dimension", dimension10);
            dimension11.DataMember = "imrShipRefNo";
            dimension11.Name = "Ship Ref No";
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.DataItemContainer.AddDataItem("Dimension", dimension11);
            dimension12.DataMember = "IncClass";
            dimension12.Name = "Class";
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.DataItemContainer.AddDataItem("Dimension", dimension12);
            dimension13.DataMember = "imsStatus";
            dimension13.Name = "Status";
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.DataItemContainer.AddDataItem("Dimension", dimension13);
            this.gridDashboardItem5.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn3,
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridDimensionColumn6,
            gridDimensionColumn7});
            this.gridDashboardItem5.ComponentName = "gridDashboardItem5";
            dimension14.DataMember = "imrId";
            this.gridDashboardItem5.DataItemRepository.Clear();
            this.gridDashboardItem5.DataItemRepository.Add(dimension9, "DataItem1");
            this.gridDashboardItem5.DataItemRepository.Add(dimension10, "DataItem2");
            this.gridDashboardItem5.DataItemRepository.Add(dimension11, "DataItem3");
            this.gridDashboardItem5.DataItemRepository.Add(dimension13, "DataItem5");
            this.gridDashboardItem5.DataItemRepository.Add(dimension14, "DataItem0");
            this.gridDashboardItem5.DataItemRepository.Add(dimension12, "DataItem4");
            this.gridDashboardItem5.DataSource = this.dashboardObjectDataSource8;
            this.gridDashboardItem5.FilterString = "[DataItem0] Is Not Null";
            this.gridDashboardItem5.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension14});
            this.gridDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem5.Name = "Reports";
            this.gridDashboardItem5.ParentContainer = this.dashboardTabPage10;
            this.gridDashboardItem5.ShowCaption = true;
            // 
            // gridDashboardItem1
            // 
            dimension15.DataMember = "IncClass";
            dimension15.Name = "Class";
            gridDimensionColumn8.Weight = 149.3449781659389D;
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.DataItemContainer.AddDataItem("Dimension", dimension15);
            measure7.DataMember = "TotalInc";
            measure7.Name = "Occurences";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.IncludeGroupSeparator = true;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn4.Weight = 36.68122270742359D;
            gridMeasureColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn4.DataItemContainer.AddDataItem("Measure", measure7);
            measure8.DataMember = "OilLtsSea";
            measure8.Name = "Spills to Sea(ltrs)";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.IncludeGroupSeparator = true;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn5.Weight = 85.15283842794761D;
            gridMeasureColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn5.DataItemContainer.AddDataItem("Measure", measure8);
            measure9.DataMember = "OilLtsDeck";
            measure9.Name = "Spills on Deck(ltrs)";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.IncludeGroupSeparator = true;
            measure9.NumericFormat.Precision = 0;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn6.Weight = 89.73799126637557D;
            gridMeasureColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn6.DataItemContainer.AddDataItem("Measure", measure9);
            measure10.DataMember = "Total(ltrs)";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.IncludeGroupSeparator = true;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn7.Weight = 82.53275109170308D;
            gridMeasureColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn7.DataItemContainer.AddDataItem("Measure", measure10);
            dimension16.DataMember = "Spacer";
            dimension16.Name = "|";
            gridDimensionColumn9.Weight = 6.550218340611355D;
            gridDimensionColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn9.DataItemContainer.AddDataItem("Dimension", dimension16);
            this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn8,
            gridMeasureColumn4,
            gridMeasureColumn5,
            gridMeasureColumn6,
            gridMeasureColumn7,
            gridDimensionColumn9});
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(measure8, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(measure9, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(measure7, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(measure10, "DataItem4");
            this.gridDashboardItem1.DataItemRepository.Add(dimension16, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(dimension15, "DataItem0");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource4;
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem1.GridOptions.WordWrap = true;
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "Pollution";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage3;
            this.gridDashboardItem1.ShowCaption = true;
            // 
            // dashboardObjectDataSource4
            // 
            calculatedField9.Expression = "[OilLtsDeck] + [OilLtsSea]";
            calculatedField9.Name = "Total(ltrs)";
            calculatedField10.Expression = "\' \'";
            calculatedField10.Name = "Spacer";
            calculatedField11.Expression = "[Class]";
            calculatedField11.Name = "IncClass";
            this.dashboardObjectDataSource4.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField9,
            calculatedField10,
            calculatedField11});
            this.dashboardObjectDataSource4.ComponentName = "dashboardObjectDataSource4";
            this.dashboardObjectDataSource4.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccIncPoll);
            this.dashboardObjectDataSource4.Name = "HzOccIncPoll";
            // 
            // dashboardTabPage3
            // 
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage3.Name = "Incidents Statistics";
            this.dashboardTabPage3.ShowCaption = true;
            this.dashboardTabPage3.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem3
            // 
            dimension17.DataMember = "shipOp";
            dimension17.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
            dimension17.Name = "Operation";
            measure11.DataMember = "imrId";
            measure11.Name = "Total";
            measure11.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure11.NumericFormat.Precision = 0;
            measure11.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure11.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            dimension17.SortByMeasure = measure11;
            dimension17.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension17});
            this.chartDashboardItem3.AxisX.TitleVisible = false;
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            dimension18.DataMember = "RptType";
            this.chartDashboardItem3.DataItemRepository.Clear();
            this.chartDashboardItem3.DataItemRepository.Add(dimension18, "DataItem0");
            this.chartDashboardItem3.DataItemRepository.Add(dimension17, "DataItem1");
            this.chartDashboardItem3.DataItemRepository.Add(measure11, "DataItem2");
            this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource8;
            this.chartDashboardItem3.FilterString = "[DataItem1] Is Not Null";
            this.chartDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18});
            this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem3.Legend.Visible = false;
            this.chartDashboardItem3.Name = "Ship Operation";
            chartPane1.Name = "Pane 1";
            chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.PrimaryAxisY.ShowGridLines = true;
            chartPane1.PrimaryAxisY.TitleVisible = true;
            chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane1.SecondaryAxisY.ShowGridLines = false;
            chartPane1.SecondaryAxisY.TitleVisible = true;
            simpleSeries1.DataItemContainer.AddDataItem("Value", measure11);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1});
            this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem3.ParentContainer = this.dashboardTabPage3;
            this.chartDashboardItem3.ShowCaption = true;
            // 
            // pieDashboardItem2
            // 
            dimension19.DataMember = "primEquip";
            this.pieDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension19});
            this.pieDashboardItem2.ComponentName = "pieDashboardItem2";
            dimension20.DataMember = "RptType";
            measure12.DataMember = "imrId";
            measure12.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure12.NumericFormat.IncludeGroupSeparator = true;
            measure12.NumericFormat.Precision = 0;
            measure12.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure12.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.pieDashboardItem2.DataItemRepository.Clear();
            this.pieDashboardItem2.DataItemRepository.Add(dimension20, "DataItem0");
            this.pieDashboardItem2.DataItemRepository.Add(dimension19, "DataItem1");
            this.pieDashboardItem2.DataItemRepository.Add(measure12, "DataItem2");
            this.pieDashboardItem2.DataSource = this.dashboardObjectDataSource8;
            this.pieDashboardItem2.FilterString = "[DataItem1] Is Not Null";
            this.pieDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension20});
            this.pieDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.pieDashboardItem2.LabelContentType = DevExpress.DashboardCommon.PieValueType.Argument;
            this.pieDashboardItem2.Name = "Prim. Equipment Damaged";
            this.pieDashboardItem2.ParentContainer = this.dashboardTabPage3;
            this.pieDashboardItem2.ShowCaption = true;
            this.pieDashboardItem2.ShowPieCaptions = false;
            this.pieDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure12});
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage10,
            this.dashboardTabPage3});
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccType);
            this.dashboardObjectDataSource3.Name = "HzOccTypes";
            // 
            // dashboardObjectDataSource7
            // 
            calculatedField12.Expression = "[imcClass]";
            calculatedField12.Name = "AccClass";
            calculatedField13.Expression = "\'\'";
            calculatedField13.Name = "Spacer";
            this.dashboardObjectDataSource7.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField12,
            calculatedField13});
            this.dashboardObjectDataSource7.ComponentName = "dashboardObjectDataSource7";
            this.dashboardObjectDataSource7.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.HazOccRpts);
            this.dashboardObjectDataSource7.Name = "HzOccRptsAcc";
            // 
            // HzOccRptsObs
            // 
            calculatedField14.Expression = "Iif([imdId] In (\'INCMAN000003\'), \'NEAR MISS\', [imdId] In (\'INCMAN000020\', \'INCMAN" +
                "000024\'), \'OBSERVATION\', \'\')";
            calculatedField14.Name = "Type";
            calculatedField15.Expression = "\'\'";
            calculatedField15.Name = "Spacer";
            calculatedField16.Expression = "Iif([imvSeverity] Is Null, \'N/A\', [imvSeverity])";
            calculatedField16.Name = "Severity";
            calculatedField17.Expression = "Iif([imdId] = \'INCMAN000020\', \'Unsafe Act/Condition\', [imdId] = \'INCMAN000024\', \'Saf" +
                "e Act/Condition\', \'\')";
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
            // DsbBoardhazOccIncident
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
            this.gridDashboardItem2,
            this.chartDashboardItem3,
            this.pieDashboardItem2,
            this.gridDashboardItem1,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem4,
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.gridDashboardItem5,
            this.pieDashboardItem1,
            this.listBoxDashboardItem6,
            this.textBoxDashboardItem3});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem1.Weight = 28.65731462925852D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem2.Weight = 30.861723446893787D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem3.Weight = 21.8436873747495D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem4.Weight = 18.637274549098198D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3,
            dashboardLayoutItem4});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem5.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem5.Weight = 8.617234468937875D;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem6.Weight = 91.38276553106212D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem5,
            dashboardLayoutItem6});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 22.93233082706767D;
            dashboardLayoutItem7.DashboardItem = this.pieDashboardItem1;
            dashboardLayoutItem7.Weight = 82.73092369477912D;
            dashboardLayoutItem8.DashboardItem = this.textBoxDashboardItem3;
            dashboardLayoutItem8.Weight = 17.269076305220885D;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutGroup3.DashboardItem = null;
            dashboardLayoutGroup3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutGroup3.Weight = 49.625D;
            dashboardLayoutItem9.DashboardItem = this.gridDashboardItem2;
            dashboardLayoutItem9.Weight = 50.375D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup3,
            dashboardLayoutItem9});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 49.899799599198396D;
            dashboardLayoutItem10.DashboardItem = this.gridDashboardItem5;
            dashboardLayoutItem10.Weight = 50.100200400801604D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutItem10});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage10;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutItem11.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem11.Weight = 44.48897795591182D;
            dashboardLayoutItem12.DashboardItem = this.chartDashboardItem3;
            dashboardLayoutItem12.Weight = 32.125D;
            dashboardLayoutItem13.DashboardItem = this.pieDashboardItem2;
            dashboardLayoutItem13.Weight = 67.875D;
            dashboardLayoutGroup4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem12,
            dashboardLayoutItem13});
            dashboardLayoutGroup4.DashboardItem = null;
            dashboardLayoutGroup4.Weight = 55.51102204408818D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutGroup4});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage3;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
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
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pieDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HzOccRptsObs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
