using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using DevExpress.DashboardCommon;
using DevExpress.DataAccess.ObjectBinding;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Inspection.Dashboard
{
    public class DsbBoardInspSIREPerf : DevExpress.DashboardCommon.Dashboard
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspSIREPerf()
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.DashboardCommon.Dimension dimension1 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries1 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.CalculatedField calculatedField1 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField2 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField3 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField4 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField5 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField6 = new DevExpress.DashboardCommon.CalculatedField();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspSIREPerf));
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
            DevExpress.DashboardCommon.CalculatedField calculatedField22 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries2 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries3 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries4 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries5 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries6 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries7 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.ChartPane chartPane6 = new DevExpress.DashboardCommon.ChartPane();
            DevExpress.DashboardCommon.SimpleSeries simpleSeries8 = new DevExpress.DashboardCommon.SimpleSeries();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer tabContainerDashboardItem1_Container = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardTabPage1_Container = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem1_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardTabPage2_Container = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem6_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardTabPage3_Container = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem2_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardTabPage4_Container = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem3_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardTabPage5_Container = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem5_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem chartDashboardItem4_Container = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardParameter dashboardParameter1 = new DevExpress.DashboardCommon.DashboardParameter();
            DevExpress.DashboardCommon.DashboardParameter dashboardParameter2 = new DevExpress.DashboardCommon.DashboardParameter();
            this.chartDashboardItem1 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem6 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem2 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.dashboardTabPage5 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // chartDashboardItem1
            // 
            dimension1.DataMember = "Quarter";
            this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.chartDashboardItem1.AxisX.TitleVisible = false;
            this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
            measure1.DataMember = "Obs per Inspections";
            measure1.Name = "Rate";
            dimension2.DataMember = "vesgentype";
            dimension2.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            dimension3.DataMember = "type";
            dimension3.Name = "Type";
            this.chartDashboardItem1.DataItemRepository.Clear();
            this.chartDashboardItem1.DataItemRepository.Add(dimension1, "DataItem0");
            this.chartDashboardItem1.DataItemRepository.Add(measure1, "DataItem1");
            this.chartDashboardItem1.DataItemRepository.Add(dimension2, "DataItem2");
            this.chartDashboardItem1.DataItemRepository.Add(dimension3, "DataItem3");
            this.chartDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem1.FilterString = "[DataItem3] Is Not Null And [DataItem3] <> \'error\'";
            this.chartDashboardItem1.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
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
            simpleSeries1.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Spline;
            simpleSeries1.AddDataItem("Value", measure1);
            chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries1});
            this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane1});
            this.chartDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.chartDashboardItem1.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.chartDashboardItem1.ShowCaption = true;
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
            calculatedField5.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Observations] / CountDistinct([docume" +
    "ntKey]), 0.0), 2)";
            calculatedField5.Name = "Obs per Inspections";
            calculatedField6.Expression = resources.GetString("calculatedField6.Expression");
            calculatedField6.Name = "DWT Classification";
            calculatedField7.Expression = resources.GetString("calculatedField7.Expression");
            calculatedField7.Name = "Year Classifcation";
            calculatedField8.Expression = "Iif([office] In (\'Glasgow\', \'Germany\', \'Norway\', \'Miami\'), \'North Europe/Americas\'" +
    ", [office] In (\'Monaco\', \'Greece\', \'Cyprus\', \'France\'), \'South Europe\', \'Asia\')";
            calculatedField8.Name = "Region";
            calculatedField9.Expression = "[inspectionDateYear] + \'Q\' + [inspDateQuarter]";
            calculatedField9.Name = "Quarter";
            calculatedField10.Expression = "\' \'";
            calculatedField10.Name = "Spacer";
            calculatedField11.Expression = "GetYear(Now()) - [yearbuilt]";
            calculatedField11.Name = "Age";
            calculatedField12.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [quarterInspection], [client])";
            calculatedField12.Name = "No Inspections Per Quart/Client";
            calculatedField13.Expression = "IsNull([master], \'Unknown\')";
            calculatedField13.Name = "Mst";
            calculatedField14.Expression = "Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0)";
            calculatedField14.Name = "No of Observations";
            calculatedField15.Expression = "ToDecimal(IsNull([questionNumFull], 0))";
            calculatedField15.Name = "Question";
            calculatedField16.Expression = "Aggr(CountDistinct([documentKey]))";
            calculatedField16.Name = "No Inspections";
            calculatedField17.Expression = "Round(Iif(Sum([No Inspections]) > 0, [Observations] / Sum([No Inspections]), 0.0" +
    "), 2)";
            calculatedField17.Name = "Rate";
            calculatedField18.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [office])";
            calculatedField18.Name = "No Inspections per Office";
            calculatedField19.Expression = "Round(Iif(Sum([No Inspections per Office]) > 0, [Observations] / Sum([No Inspect" +
    "ions per Office]), 0.0), 2)";
            calculatedField19.Name = "Rate per office";
            calculatedField20.Expression = "Round(Iif(Sum([No Inspections Per Quart/Client]) > 0, [Observations] / Sum([No I" +
    "nspections Per Quart/Client]), 0.0), 2)";
            calculatedField20.Name = "Rate per Quarter/Client";
            calculatedField21.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [quarterInspection], [office])";
            calculatedField21.Name = "No Inspections Per Quart/Office";
            calculatedField22.Expression = "Round(Iif(Sum([No Inspections Per Quart/Office]) > 0, [Observations] / Sum([No I" +
    "nspections Per Quart/Office]), 0.0), 2)";
            calculatedField22.Name = "Rate per Quarter/Office";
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
            calculatedField22});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.SireInspection);
            this.dashboardObjectDataSource6.Name = "SIRERpts";
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "Performance By Vessel Type";
            this.dashboardTabPage1.ShowCaption = true;
            this.dashboardTabPage1.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem6
            // 
            dimension4.DataMember = "Question";
            dimension4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            dimension4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension4.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            dimension4.TopNOptions.Count = 10;
            dimension4.TopNOptions.Enabled = true;
            measure2.DataMember = "Rate per office";
            measure2.Name = "Rate";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension4.TopNOptions.Measure = measure2;
            this.chartDashboardItem6.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension4});
            this.chartDashboardItem6.AxisX.TitleVisible = false;
            this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
            dimension5.DataMember = "currentQuarter";
            dimension6.DataMember = "quarterInspection";
            dimension7.DataMember = "office";
            this.chartDashboardItem6.DataItemRepository.Clear();
            this.chartDashboardItem6.DataItemRepository.Add(dimension5, "DataItem2");
            this.chartDashboardItem6.DataItemRepository.Add(dimension6, "DataItem3");
            this.chartDashboardItem6.DataItemRepository.Add(dimension7, "DataItem4");
            this.chartDashboardItem6.DataItemRepository.Add(measure2, "DataItem1");
            this.chartDashboardItem6.DataItemRepository.Add(dimension4, "DataItem0");
            this.chartDashboardItem6.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem6.FilterString = "[DataItem2] = [DataItem3]";
            this.chartDashboardItem6.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension5,
            dimension6});
            this.chartDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem6.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem6.Name = "Office Performance";
            chartPane2.Name = "Pane 1";
            chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.PrimaryAxisY.ShowGridLines = true;
            chartPane2.PrimaryAxisY.TitleVisible = true;
            chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane2.SecondaryAxisY.ShowGridLines = false;
            chartPane2.SecondaryAxisY.TitleVisible = true;
            simpleSeries2.AddDataItem("Value", measure2);
            chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries2});
            this.chartDashboardItem6.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane2});
            this.chartDashboardItem6.ParentContainer = this.dashboardTabPage2;
            this.chartDashboardItem6.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension7});
            this.chartDashboardItem6.ShowCaption = true;
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "Top Observations";
            this.dashboardTabPage2.ShowCaption = true;
            this.dashboardTabPage2.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem2
            // 
            dimension8.DataMember = "office";
            this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension8});
            this.chartDashboardItem2.AxisX.TitleVisible = false;
            this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
            dimension9.DataMember = "Quarter";
            measure3.DataMember = "No Inspections Per Quart/Office";
            measure4.DataMember = "Observations";
            measure5.DataMember = "Rate per Quarter/Office";
            this.chartDashboardItem2.DataItemRepository.Clear();
            this.chartDashboardItem2.DataItemRepository.Add(dimension8, "DataItem0");
            this.chartDashboardItem2.DataItemRepository.Add(dimension9, "DataItem2");
            this.chartDashboardItem2.DataItemRepository.Add(measure3, "DataItem1");
            this.chartDashboardItem2.DataItemRepository.Add(measure4, "DataItem3");
            this.chartDashboardItem2.DataItemRepository.Add(measure5, "DataItem6");
            this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem2.Name = "Office Performance";
            chartPane3.Name = "Pane 1";
            chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.PrimaryAxisY.ShowGridLines = true;
            chartPane3.PrimaryAxisY.TitleVisible = true;
            chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane3.SecondaryAxisY.ShowGridLines = false;
            chartPane3.SecondaryAxisY.TitleVisible = true;
            simpleSeries3.AddDataItem("Value", measure3);
            simpleSeries4.AddDataItem("Value", measure4);
            simpleSeries5.AddDataItem("Value", measure5);
            chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries3,
            simpleSeries4,
            simpleSeries5});
            this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane3});
            this.chartDashboardItem2.ParentContainer = this.dashboardTabPage3;
            this.chartDashboardItem2.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension9});
            this.chartDashboardItem2.ShowCaption = true;
            // 
            // dashboardTabPage3
            // 
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage3.Name = "Office Performance";
            this.dashboardTabPage3.ShowCaption = true;
            this.dashboardTabPage3.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem3
            // 
            dimension10.DataMember = "chapter";
            measure6.DataMember = "chapterNo";
            measure6.SummaryType = DevExpress.DashboardCommon.SummaryType.Average;
            dimension10.SortByMeasure = measure6;
            this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension10});
            this.chartDashboardItem3.AxisX.TitleVisible = false;
            this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
            measure7.DataMember = "Rate";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension11.DataMember = "currentQuarter";
            dimension12.DataMember = "quarterInspection";
            this.chartDashboardItem3.DataItemRepository.Clear();
            this.chartDashboardItem3.DataItemRepository.Add(measure7, "DataItem1");
            this.chartDashboardItem3.DataItemRepository.Add(dimension11, "DataItem2");
            this.chartDashboardItem3.DataItemRepository.Add(dimension12, "DataItem3");
            this.chartDashboardItem3.DataItemRepository.Add(dimension10, "DataItem0");
            this.chartDashboardItem3.DataItemRepository.Add(measure6, "DataItem4");
            this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem3.FilterString = "[DataItem2] = [DataItem3]";
            this.chartDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension11,
            dimension12});
            this.chartDashboardItem3.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
            measure6});
            this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem3.Name = "Office Performance";
            chartPane4.Name = "Pane 1";
            chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.PrimaryAxisY.ShowGridLines = true;
            chartPane4.PrimaryAxisY.TitleVisible = true;
            chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane4.SecondaryAxisY.ShowGridLines = false;
            chartPane4.SecondaryAxisY.TitleVisible = true;
            simpleSeries6.PointLabelOptions.ContentType = DevExpress.DashboardCommon.PointLabelContentTypeEx.Value;
            simpleSeries6.PointLabelOptions.ShowForZeroValues = true;
            simpleSeries6.AddDataItem("Value", measure7);
            chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries6});
            this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane4});
            this.chartDashboardItem3.ParentContainer = this.dashboardTabPage4;
            this.chartDashboardItem3.ShowCaption = true;
            // 
            // dashboardTabPage4
            // 
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage4.Name = "Group Performance";
            this.dashboardTabPage4.ShowCaption = true;
            this.dashboardTabPage4.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem5
            // 
            dimension13.DataMember = "client";
            this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension13});
            this.chartDashboardItem5.AxisX.TitleVisible = false;
            this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
            measure8.DataMember = "Obs per Inspections";
            measure8.Name = "Rate";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension14.DataMember = "currentQuarter";
            dimension15.DataMember = "quarterInspection";
            dimension16.DataMember = "No Inspections Per Quart/Client";
            this.chartDashboardItem5.DataItemRepository.Clear();
            this.chartDashboardItem5.DataItemRepository.Add(measure8, "DataItem2");
            this.chartDashboardItem5.DataItemRepository.Add(dimension14, "DataItem0");
            this.chartDashboardItem5.DataItemRepository.Add(dimension15, "DataItem3");
            this.chartDashboardItem5.DataItemRepository.Add(dimension13, "DataItem1");
            this.chartDashboardItem5.DataItemRepository.Add(dimension16, "DataItem4");
            this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem5.FilterString = "[DataItem0] = [DataItem3] And [DataItem1] Is Not Null";
            this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension14,
            dimension15,
            dimension16});
            this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem5.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem5.Name = "Rate by Client (Regardless of no. of inspections)";
            chartPane5.Name = "Pane 1";
            chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.PrimaryAxisY.ShowGridLines = true;
            chartPane5.PrimaryAxisY.TitleVisible = true;
            chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane5.SecondaryAxisY.ShowGridLines = false;
            chartPane5.SecondaryAxisY.TitleVisible = true;
            simpleSeries7.PointLabelOptions.ContentType = DevExpress.DashboardCommon.PointLabelContentTypeEx.Value;
            simpleSeries7.AddDataItem("Value", measure8);
            chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries7});
            this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane5});
            this.chartDashboardItem5.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem5.ShowCaption = true;
            // 
            // dashboardTabPage5
            // 
            this.dashboardTabPage5.ComponentName = "dashboardTabPage5";
            this.dashboardTabPage5.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage5.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage5.Name = "Client Performance";
            this.dashboardTabPage5.ShowCaption = true;
            this.dashboardTabPage5.ShowItemAsTabPage = false;
            // 
            // chartDashboardItem4
            // 
            dimension17.DataMember = "client";
            this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension17});
            this.chartDashboardItem4.AxisX.TitleVisible = false;
            this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
            measure9.DataMember = "Obs per Inspections";
            measure9.Name = "Rate";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension18.DataMember = "currentQuarter";
            dimension19.DataMember = "quarterInspection";
            dimension20.DataMember = "No Inspections Per Quart/Client";
            this.chartDashboardItem4.DataItemRepository.Clear();
            this.chartDashboardItem4.DataItemRepository.Add(measure9, "DataItem2");
            this.chartDashboardItem4.DataItemRepository.Add(dimension18, "DataItem0");
            this.chartDashboardItem4.DataItemRepository.Add(dimension19, "DataItem3");
            this.chartDashboardItem4.DataItemRepository.Add(dimension17, "DataItem1");
            this.chartDashboardItem4.DataItemRepository.Add(dimension20, "DataItem4");
            this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource6;
            this.chartDashboardItem4.FilterString = "[DataItem0] = [DataItem3] And [DataItem4] >= 5 And [DataItem1] Is Not Null";
            this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18,
            dimension19,
            dimension20});
            this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.chartDashboardItem4.InteractivityOptions.IsDrillDownEnabled = true;
            this.chartDashboardItem4.Name = "Rate by Client (5 inspections or more)";
            chartPane6.Name = "Pane 1";
            chartPane6.PrimaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.PrimaryAxisY.ShowGridLines = true;
            chartPane6.PrimaryAxisY.TitleVisible = true;
            chartPane6.SecondaryAxisY.AlwaysShowZeroLevel = true;
            chartPane6.SecondaryAxisY.ShowGridLines = false;
            chartPane6.SecondaryAxisY.TitleVisible = true;
            simpleSeries8.PointLabelOptions.ContentType = DevExpress.DashboardCommon.PointLabelContentTypeEx.Value;
            simpleSeries8.AddDataItem("Value", measure9);
            chartPane6.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
            simpleSeries8});
            this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
            chartPane6});
            this.chartDashboardItem4.ParentContainer = this.dashboardTabPage5;
            this.chartDashboardItem4.ShowCaption = true;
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
            this.dashboardTabPage4,
            this.dashboardTabPage5});
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource6});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem1,
            this.chartDashboardItem1,
            this.chartDashboardItem4,
            this.chartDashboardItem5,
            this.chartDashboardItem6,
            this.chartDashboardItem2,
            this.chartDashboardItem3});
            chartDashboardItem1_Container.DashboardItem = this.chartDashboardItem1;
            chartDashboardItem1_Container.Weight = 100D;
            dashboardTabPage1_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            chartDashboardItem1_Container});
            dashboardTabPage1_Container.DashboardItem = this.dashboardTabPage1;
            dashboardTabPage1_Container.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardTabPage1_Container.Weight = 100D;
            chartDashboardItem6_Container.DashboardItem = this.chartDashboardItem6;
            chartDashboardItem6_Container.Weight = 100D;
            dashboardTabPage2_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            chartDashboardItem6_Container});
            dashboardTabPage2_Container.DashboardItem = this.dashboardTabPage2;
            dashboardTabPage2_Container.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardTabPage2_Container.Weight = 100D;
            chartDashboardItem2_Container.DashboardItem = this.chartDashboardItem2;
            chartDashboardItem2_Container.Weight = 100D;
            dashboardTabPage3_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            chartDashboardItem2_Container});
            dashboardTabPage3_Container.DashboardItem = this.dashboardTabPage3;
            dashboardTabPage3_Container.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardTabPage3_Container.Weight = 100D;
            chartDashboardItem3_Container.DashboardItem = this.chartDashboardItem3;
            chartDashboardItem3_Container.Weight = 100D;
            dashboardTabPage4_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            chartDashboardItem3_Container});
            dashboardTabPage4_Container.DashboardItem = this.dashboardTabPage4;
            dashboardTabPage4_Container.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardTabPage4_Container.Weight = 100D;
            chartDashboardItem5_Container.DashboardItem = this.chartDashboardItem5;
            chartDashboardItem5_Container.Weight = 71.23287671232876D;
            chartDashboardItem4_Container.DashboardItem = this.chartDashboardItem4;
            chartDashboardItem4_Container.Weight = 28.767123287671232D;
            dashboardTabPage5_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            chartDashboardItem5_Container,
            chartDashboardItem4_Container});
            dashboardTabPage5_Container.DashboardItem = this.dashboardTabPage5;
            dashboardTabPage5_Container.Weight = 100D;
            tabContainerDashboardItem1_Container.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardTabPage1_Container,
            dashboardTabPage2_Container,
            dashboardTabPage3_Container,
            dashboardTabPage4_Container,
            dashboardTabPage5_Container});
            tabContainerDashboardItem1_Container.DashboardItem = this.tabContainerDashboardItem1;
            tabContainerDashboardItem1_Container.Weight = 100D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            tabContainerDashboardItem1_Container});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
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
            this.Title.Text = "Oil Major Vetting Analysis Performance Breakdowns";
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem2;
        private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
    }
}
