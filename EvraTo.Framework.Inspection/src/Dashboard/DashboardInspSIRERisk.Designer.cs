namespace EvraTo.Framework.Inspection.Dashboard {
    public class DashboardInspSIRERisk : DevExpress.DashboardCommon.Dashboard {
        private System.ComponentModel.IContainer components = null;

        public DashboardInspSIRERisk() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField20 = new DevExpress.DashboardCommon.CalculatedField();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardInspSIRERisk));
            DevExpress.DashboardCommon.CalculatedField calculatedField21 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField22 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField23 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField24 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField25 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField26 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField27 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField28 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField29 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField30 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField31 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField32 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField33 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField34 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField35 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField36 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField37 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane12 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries10 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries11 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn6 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn7 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure13 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn8 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure14 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn9 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure15 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn10 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure16 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn11 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure19 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn13 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure17 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane13 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries12 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn10 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn11 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn12 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn13 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure18 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn12 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn14 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage13 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem15 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage14 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem16 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem17 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage15 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem18 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem19 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem20 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage16 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem21 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.chartDashboardItem2 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem6
            // 
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            dimension13.DataMember = "office";
            this.listBoxDashboardItem6.DataItemRepository.Clear();
            this.listBoxDashboardItem6.DataItemRepository.Add(dimension13, "DataItem0");
            this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension13});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Offices";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // dashboardObjectDataSource6
            // 
            calculatedField3.Expression = "Iif([acceptStatus] = 1, [documentKey], \'\')";
            calculatedField3.Name = "Accepted";
            calculatedField4.Expression = "Iif([acceptStatus] = 0, [documentKey], \'\')";
            calculatedField4.Name = "Pending";
            calculatedField5.Expression = "Iif([acceptStatus] = 2, [documentKey], \'\')";
            calculatedField5.Name = "Rejected";
            calculatedField6.Expression = "Sum(Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0))";
            calculatedField6.Name = "Observations";
            calculatedField15.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Observations] / CountDistinct([docume" +
    "ntKey]), 0.0), 2)";
            calculatedField15.Name = "Obs per Inspections";
            calculatedField17.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Rejected Total] / CountDistinct([doc" +
    "umentKey]), 0.0) * 100.0, 2)";
            calculatedField17.Name = "Rejected Rate";
            calculatedField20.Expression = resources.GetString("calculatedField7.Expression");
            calculatedField20.Name = "DWT Classification";
            calculatedField21.Expression = resources.GetString("calculatedField8.Expression");
            calculatedField21.Name = "Year Classifcation";
            calculatedField22.Expression = resources.GetString("calculatedField9.Expression");
            calculatedField22.Name = "Region";
            calculatedField23.Expression = "[inspectionDateYear] + \'Q\' + [inspDateQuarter]";
            calculatedField23.Name = "Quarter";
            calculatedField24.Expression = "Iif(CountDistinct([Accepted]) > 0, CountDistinct([Accepted]) - 1, 0)";
            calculatedField24.Name = "Accepted Total";
            calculatedField25.Expression = "Iif(CountDistinct([Pending]) > 0, CountDistinct([Pending]) - 1, 0)";
            calculatedField25.Name = "Pending Total";
            calculatedField26.Expression = "Iif(CountDistinct([Rejected]) > 0, CountDistinct([Rejected]) - 1, 0.0)";
            calculatedField26.Name = "Rejected Total";
            calculatedField27.Expression = "\' \'";
            calculatedField27.Name = "Spacer";
            calculatedField28.Expression = "GetYear(Now()) - [yearbuilt]";
            calculatedField28.Name = "Age";
            calculatedField29.Expression = "Iif([dwtNo] < 20000, 20000, [dwtNo] < 50000, 50000, [dwtNo] < 80000, 80000, [dwtNo" +
    "] < 130000, 130000, [dwtNo] < 170000, 170000, [dwtNo] > 170000, 180000, 0)";
            calculatedField29.Name = "DWT Class No";
            calculatedField30.Expression = "Iif(GetYear(Now()) - [yearbuilt] < 5, 5, GetYear(Now()) - [yearbuilt] < 10, 10, G" +
    "etYear(Now()) - [yearbuilt] < 15, 15, GetYear(Now()) - [yearbuilt] < 20, 20, Ge" +
    "tYear(Now()) - [yearbuilt] < 25, 25, 30)";
            calculatedField30.Name = "Year Class No";
            calculatedField31.Expression = "Aggr(CountDistinct([documentKey]))";
            calculatedField31.Name = "No Inspections";
            calculatedField32.Expression = "Round(Iif(Sum([No Inspections]) > 0, [Observations] / Sum([No Inspections]), 0.0)" +
    ", 2)";
            calculatedField32.Name = "Rate";
            calculatedField33.Expression = "ToDecimal(IsNull([questionNumFull], 0))";
            calculatedField33.Name = "Question";
            calculatedField34.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [quarterInspection])";
            calculatedField34.Name = "No Inspections Per Quart ";
            calculatedField35.Expression = "Round(Iif(Sum([No Inspections Per Quart ]) > 0, [Observations] / Sum([No Inspecti" +
    "ons Per Quart ]), 0.0), 2)";
            calculatedField35.Name = "Rate per Quart";
            calculatedField36.Expression = "Sum(Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0))";
            calculatedField36.Name = "Score";
            calculatedField37.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Observations] / CountDistinct([docume" +
    "ntKey]), 0.0), 2)";
            calculatedField37.Name = "Score per Inspection";
            this.dashboardObjectDataSource6.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
            calculatedField3,
            calculatedField4,
            calculatedField5,
            calculatedField6,
            calculatedField15,
            calculatedField17,
            calculatedField20,
            calculatedField21,
            calculatedField22,
            calculatedField23,
            calculatedField24,
            calculatedField25,
            calculatedField26,
            calculatedField27,
            calculatedField28,
            calculatedField29,
            calculatedField30,
            calculatedField31,
            calculatedField32,
            calculatedField33,
            calculatedField34,
            calculatedField35,
            calculatedField36,
            calculatedField37});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.SireInspection);
            this.dashboardObjectDataSource6.Name = "SIRERpts";
            // 
            // dashboardTabPage7
            // 
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage7.Name = "Filters";
            this.dashboardTabPage7.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension14.DataMember = "Region";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension14, "DataItem0");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension14});
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Regions";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            dimension15.DataMember = "type";
            this.listBoxDashboardItem3.DataItemRepository.Clear();
            this.listBoxDashboardItem3.DataItemRepository.Add(dimension15, "DataItem0");
            this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension15});
            this.listBoxDashboardItem3.FilterString = "[DataItem0] <> \'error\'";
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Type";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // textBoxDashboardItem1
            // 
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            measure8.DataMember = "VesselName";
            measure8.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem1.DataItemRepository.Clear();
            this.textBoxDashboardItem1.DataItemRepository.Add(measure8, "DataItem0");
            this.textBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.textBoxDashboardItem1.InnerRtf = resources.GetString("textBoxDashboardItem1.InnerRtf");
            this.textBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.textBoxDashboardItem1.Name = "Vessels:";
            this.textBoxDashboardItem1.ParentContainer = this.dashboardTabPage8;
            this.textBoxDashboardItem1.ShowCaption = false;
            this.textBoxDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure8});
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
            dimension16.DataMember = "VesselName";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension16, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension16});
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
            // chartDashboardItem1
            // 
            dimension17.DataMember = "vesselName";
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension17});
            this.chartDashboardItem1.AxisX.TitleVisible = false;
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            measure9.DataMember = "Score";
            measure9.Name = "Avg. Score";
            measure10.DataMember = "documentKey";
            measure10.Name = "No. of Inspections";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.IncludeGroupSeparator = true;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure10.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            this.chartDashboardItem1.DataItemRepository.Clear();
            this.chartDashboardItem1.DataItemRepository.Add(measure9, "DataItem2");
            this.chartDashboardItem1.DataItemRepository.Add(measure10, "DataItem0");
            this.chartDashboardItem1.DataItemRepository.Add(dimension17, "DataItem1");
            this.chartDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem1.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem1.Name = "";
            chartPane12.Name = "Pane 1";
            chartPane12.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane12.PrimaryAxisY.ShowGridLines = true;
            chartPane12.PrimaryAxisY.TitleVisible = false;
            chartPane12.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane12.SecondaryAxisY.ShowGridLines = false;
            chartPane12.SecondaryAxisY.TitleVisible = true;
            simpleSeries10.AddDataItem("Value", measure10);
            simpleSeries11.PlotOnSecondaryAxis = true;
            simpleSeries11.AddDataItem("Value", measure9);
            chartPane12.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries10,
            simpleSeries11});
            this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane12});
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
            // gridDashboardItem1
            // 
            measure11.DataMember = "documentKey";
            measure11.Name = "No. of Inspections";
            measure11.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure11.NumericFormat.Precision = 0;
            measure11.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure11.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            gridMeasureColumn6.Weight = 86.80851063829788;
            gridMeasureColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn6.AddDataItem("Measure", measure11);
            measure12.DataMember = "Accepted Total";
            measure12.Name = "Accepted";
            measure12.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure12.NumericFormat.Precision = 0;
            measure12.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn7.Weight = 77.44680851063829;
            gridMeasureColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn7.AddDataItem("Measure", measure12);
            measure13.DataMember = "Rejected Total";
            measure13.Name = "Rejected";
            measure13.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure13.NumericFormat.Precision = 0;
            measure13.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn8.Weight = 86.80851063829788;
            gridMeasureColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn8.AddDataItem("Measure", measure13);
            measure14.DataMember = "Pending Total";
            measure14.Name = "Pending";
            measure14.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure14.NumericFormat.Precision = 0;
            measure14.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn9.Weight = 88.51063829787235;
            gridMeasureColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn9.AddDataItem("Measure", measure14);
            measure15.DataMember = "Observations";
            measure15.Name = "Number of Observations";
            measure15.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure15.NumericFormat.Precision = 0;
            measure15.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure15.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            gridMeasureColumn10.Weight = 103.82978723404256;
            gridMeasureColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn10.AddDataItem("Measure", measure15);
            measure16.DataMember = "Obs per Inspections";
            measure16.Name = "Obs per Inspection";
            measure16.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure16.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn11.Weight = 73.19148936170212;
            gridMeasureColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn11.AddDataItem("Measure", measure16);
            measure19.DataMember = "Rejected Rate";
            measure19.Name = "Rejected Rate(%)";
            measure19.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure19.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn13.Weight = 74.8936170212766;
            gridMeasureColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn13.AddDataItem("Measure", measure19);
            dimension18.DataMember = "Spacer";
            dimension18.Name = " ";
            gridDimensionColumn7.Weight = 8.51063829787234;
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension18);
            this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridMeasureColumn6,
            gridMeasureColumn7,
            gridMeasureColumn8,
            gridMeasureColumn9,
            gridMeasureColumn10,
            gridMeasureColumn11,
            gridMeasureColumn13,
            gridDimensionColumn7});
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(measure15, "DataItem4");
            this.gridDashboardItem1.DataItemRepository.Add(measure16, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(measure19, "DataItem6");
            this.gridDashboardItem1.DataItemRepository.Add(measure11, "DataItem0");
            this.gridDashboardItem1.DataItemRepository.Add(measure12, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(measure13, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(measure14, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(dimension18, "DataItem7");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "Rolling 12 months";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.gridDashboardItem1.ShowCaption = true;
            // 
            // chartDashboardItem2
            // 
            dimension19.DataMember = "Quarter";
            this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension19});
            this.chartDashboardItem2.AxisX.TitleVisible = false;
            this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
            measure17.DataMember = "Score per Inspection";
            this.chartDashboardItem2.DataItemRepository.Clear();
            this.chartDashboardItem2.DataItemRepository.Add(dimension19, "DataItem0");
            this.chartDashboardItem2.DataItemRepository.Add(measure17, "DataItem1");
            this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem2.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem2.Legend.Visible = false;
            this.chartDashboardItem2.Name = "";
            chartPane13.Name = "Pane 1";
            chartPane13.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane13.PrimaryAxisY.ShowGridLines = true;
            chartPane13.PrimaryAxisY.TitleVisible = true;
            chartPane13.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane13.SecondaryAxisY.ShowGridLines = false;
            chartPane13.SecondaryAxisY.TitleVisible = true;
            simpleSeries12.AddDataItem("Value", measure17);
            chartPane13.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries12});
            this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane13});
            this.chartDashboardItem2.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem2.Rotated = true;
            this.chartDashboardItem2.ShowCaption = false;
            // 
            // gridDashboardItem2
            // 
            dimension20.DataMember = "inspectionDate";
            dimension20.Name = "Inspection Date";
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.AddDataItem("Dimension", dimension20);
            dimension21.DataMember = "created";
            dimension21.Name = "Report Date";
            gridDimensionColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn9.AddDataItem("Dimension", dimension21);
            dimension22.DataMember = "vesselName";
            dimension22.Name = "Vessel";
            gridDimensionColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn10.AddDataItem("Dimension", dimension22);
            dimension23.DataMember = "client";
            dimension23.Name = "Client";
            gridDimensionColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn11.AddDataItem("Dimension", dimension23);
            dimension24.DataMember = "port";
            dimension24.Name = "Port";
            gridDimensionColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn12.AddDataItem("Dimension", dimension24);
            dimension25.DataMember = "documentKey";
            dimension25.Name = "Report ID";
            gridDimensionColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn13.AddDataItem("Dimension", dimension25);
            measure18.DataMember = "Observations";
            gridMeasureColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn12.AddDataItem("Measure", measure18);
            dimension26.DataMember = "status";
            dimension26.Name = "Status";
            gridDimensionColumn14.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn14.AddDataItem("Dimension", dimension26);
            this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn8,
            gridDimensionColumn9,
            gridDimensionColumn10,
            gridDimensionColumn11,
            gridDimensionColumn12,
            gridDimensionColumn13,
            gridMeasureColumn12,
            gridDimensionColumn14});
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            dimension27.DataMember = "quarterInspection";
            dimension28.DataMember = "currentQuarter";
            this.gridDashboardItem2.DataItemRepository.Clear();
            this.gridDashboardItem2.DataItemRepository.Add(dimension20, "DataItem0");
            this.gridDashboardItem2.DataItemRepository.Add(dimension21, "DataItem1");
            this.gridDashboardItem2.DataItemRepository.Add(dimension23, "DataItem3");
            this.gridDashboardItem2.DataItemRepository.Add(dimension24, "DataItem4");
            this.gridDashboardItem2.DataItemRepository.Add(dimension25, "DataItem5");
            this.gridDashboardItem2.DataItemRepository.Add(measure18, "DataItem6");
            this.gridDashboardItem2.DataItemRepository.Add(dimension26, "DataItem7");
            this.gridDashboardItem2.DataItemRepository.Add(dimension22, "DataItem2");
            this.gridDashboardItem2.DataItemRepository.Add(dimension27, "DataItem8");
            this.gridDashboardItem2.DataItemRepository.Add(dimension28, "DataItem9");
            this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.gridDashboardItem2.FilterString = "[DataItem8] = [DataItem9]";
            this.gridDashboardItem2.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension27,
            dimension28});
            this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem2.Name = "Quarterly Performance Results";
            this.gridDashboardItem2.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem2.ShowCaption = true;
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "Index";
            this.dashboardTabPage2.ShowCaption = true;
            this.dashboardTabPage2.ShowItemAsTabPage = false;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1,
            this.dashboardTabPage2});
            // 
            // DashboardInspSIRERisk
            // 
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource6});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.listBoxDashboardItem6,
            this.tabContainerDashboardItem1,
            this.chartDashboardItem1,
            this.chartDashboardItem2,
            this.gridDashboardItem1,
            this.gridDashboardItem2,
            this.listBoxDashboardItem1,
            this.listBoxDashboardItem3});
            dashboardLayoutItem13.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem13.Weight = 34.15559772296015D;
            dashboardLayoutItem14.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem14.Weight = 36.62239089184061D;
            dashboardLayoutItem15.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem15.Weight = 29.22201138519924D;
            dashboardLayoutTabPage13.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem13,
            dashboardLayoutItem14,
            dashboardLayoutItem15});
            dashboardLayoutTabPage13.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage13.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage13.Weight = 100D;
            dashboardLayoutItem16.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem16.Weight = 10.62618595825427D;
            dashboardLayoutItem17.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem17.Weight = 89.37381404174573D;
            dashboardLayoutTabPage14.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem16,
            dashboardLayoutItem17});
            dashboardLayoutTabPage14.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage14.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage14.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage13,
            dashboardLayoutTabPage14});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 23.112338858195212D;
            dashboardLayoutItem18.DashboardItem = this.chartDashboardItem1;
            dashboardLayoutItem18.Weight = 44.022770398481974D;
            dashboardLayoutItem19.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem19.Weight = 15.559772296015181D;
            dashboardLayoutItem20.DashboardItem = this.chartDashboardItem2;
            dashboardLayoutItem20.Weight = 40.41745730550284D;
            dashboardLayoutTabPage15.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem18,
            dashboardLayoutItem19,
            dashboardLayoutItem20});
            dashboardLayoutTabPage15.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage15.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage15.Weight = 100D;
            dashboardLayoutItem21.DashboardItem = this.gridDashboardItem2;
            dashboardLayoutItem21.Weight = 100D;
            dashboardLayoutTabPage16.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem21});
            dashboardLayoutTabPage16.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage16.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage16.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage15,
            dashboardLayoutTabPage16});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 76.88766114180478D;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup2.DashboardItem = null;
            dashboardLayoutGroup2.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup2;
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
            this.Title.Text = "Vetting Risk Analysis ";
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;

    }
}
