/*
 * Builds a DevExpress dashboard entirely in code. Six object data sources are bound to analysis
 * model types, list-box filters are grouped on tab pages, and four grids show deficiency totals
 * with outstanding and overdue counts. The constructor runs InitializeComponent, which wraps all
 * setup in BeginInit/EndInit calls and then assembles the layout tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.DashboardCommon;
using EvraTo.Framework.Common.Model.Analysis;
namespace EvraTo.Framework.Inspection.Dashboard
{
    public class DsbBoardInspPSCCodes : DevExpress.DashboardCommon.Dashboard
    {
        /// <summary>
        /// Feeds every list box and the vessel-count text box; its DefRate field divides summed
        /// defTot by distinct vstId, so 6 deficiencies over 3 visits gives 2, and it yields 0 when
        /// there are no visits.
        /// </summary>
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem9;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem7;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
        DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
        DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem3;
        /// <summary>
        /// A PSCAnalBreakdown source like sources 2 to 4; each grid reads its own source instance.
        /// </summary>
        DevExpress.DashboardCommon.DashboardObjectDataSource PSCGrpCodes;
        DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem4;
        DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem5;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
        DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
        DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem8;
        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspPSCCodes()
        {
            InitializeComponent();

        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Each grid drops rows whose DataItem0 name is null or empty. The group-codes breakdown
        /// grid also excludes the 'PSC1' division. Grids sort their name dimension by descending
        /// Total.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspPSCCodes));
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn3 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn4 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn5 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn6 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn7 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn8 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn9 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn10 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn11 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure13 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn12 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension23 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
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
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup2 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem11 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem12 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup3 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem13 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem14 = new DevExpress.DashboardCommon.DashboardLayoutItem();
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
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem3 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem4 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.PSCGrpCodes = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.gridDashboardItem5 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource4 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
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
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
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
            calculatedField10.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([defTot], 0.0)))" +
    " / ToDecimal(CountDistinct([vstId])), 0.0))";
            calculatedField10.Name = "DefRate";
            calculatedField11.Expression = "ToDecimal(Iif(CountDistinct([vstId]) > 0, ToDecimal(Sum(IsNull([vstDetained], " +
    "0.0))) / ToDecimal(CountDistinct([vstId])), 0.0))";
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
            // gridDashboardItem2
            // 
            dimension10.DataMember = "descr";
            dimension10.Name = "Name";
            measure2.DataMember = "defTot";
            measure2.Name = "Total";
            measure2.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure2.NumericFormat.IncludeGroupSeparator = true;
            measure2.NumericFormat.Precision = 0;
            measure2.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension10.SortByMeasure = measure2;
            dimension10.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.Weight = 206.3397129186602;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension10);
            gridMeasureColumn1.Weight = 66.38755980861242;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure2);
            measure3.DataMember = "defOut";
            measure3.Name = "Outstanding";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.IncludeGroupSeparator = true;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn2.Weight = 44.85645933014352;
            gridMeasureColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn2.AddDataItem("Measure", measure3);
            measure4.DataMember = "defOverDue";
            measure4.Name = "Overdue";
            measure4.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure4.NumericFormat.IncludeGroupSeparator = true;
            measure4.NumericFormat.Precision = 0;
            measure4.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn3.Weight = 39.47368421052631;
            gridMeasureColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn3.AddDataItem("Measure", measure4);
            dimension11.DataMember = "Spacer";
            dimension11.Name = "|";
            gridDimensionColumn2.Weight = 17.94258373205741;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension11);
            this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridMeasureColumn2,
            gridMeasureColumn3,
            gridDimensionColumn2});
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            dimension12.DataMember = "order";
            this.gridDashboardItem2.DataItemRepository.Clear();
            this.gridDashboardItem2.DataItemRepository.Add(measure2, "DataItem1");
            this.gridDashboardItem2.DataItemRepository.Add(measure4, "DataItem2");
            this.gridDashboardItem2.DataItemRepository.Add(measure3, "DataItem3");
            this.gridDashboardItem2.DataItemRepository.Add(dimension12, "DataItem4");
            this.gridDashboardItem2.DataItemRepository.Add(dimension10, "DataItem0");
            this.gridDashboardItem2.DataItemRepository.Add(dimension11, "DataItem5");
            this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource2;
            this.gridDashboardItem2.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem2.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem2.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension12});
            this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem2.Name = "System\\Area";
            this.gridDashboardItem2.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem2.ShowCaption = true;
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
            dimension13.DataMember = "descr";
            dimension13.Name = "Name";
            measure5.DataMember = "defTot";
            measure5.Name = "Total";
            measure5.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure5.NumericFormat.IncludeGroupSeparator = true;
            measure5.NumericFormat.Precision = 0;
            measure5.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension13.SortByMeasure = measure5;
            dimension13.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.Weight = 248.5955056179775;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension13);
            gridMeasureColumn4.Weight = 40.930979133226316;
            gridMeasureColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn4.AddDataItem("Measure", measure5);
            measure6.DataMember = "defOut";
            measure6.Name = "Outstanding";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.IncludeGroupSeparator = true;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn5.Weight = 40.3290529695024;
            gridMeasureColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn5.AddDataItem("Measure", measure6);
            measure7.DataMember = "defOverDue";
            measure7.Name = "Overdue";
            measure7.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure7.NumericFormat.IncludeGroupSeparator = true;
            measure7.NumericFormat.Precision = 0;
            measure7.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn6.Weight = 39.125200642054565;
            gridMeasureColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn6.AddDataItem("Measure", measure7);
            dimension14.DataMember = "Spacer";
            dimension14.Name = "|";
            gridDimensionColumn4.Weight = 6.019261637239165;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension14);
            this.gridDashboardItem3.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn3,
            gridMeasureColumn4,
            gridMeasureColumn5,
            gridMeasureColumn6,
            gridDimensionColumn4});
            this.gridDashboardItem3.ComponentName = "gridDashboardItem3";
            dimension15.DataMember = "order";
            this.gridDashboardItem3.DataItemRepository.Clear();
            this.gridDashboardItem3.DataItemRepository.Add(measure5, "DataItem1");
            this.gridDashboardItem3.DataItemRepository.Add(measure7, "DataItem2");
            this.gridDashboardItem3.DataItemRepository.Add(measure6, "DataItem3");
            this.gridDashboardItem3.DataItemRepository.Add(dimension15, "DataItem4");
            this.gridDashboardItem3.DataItemRepository.Add(dimension13, "DataItem0");
            this.gridDashboardItem3.DataItemRepository.Add(dimension14, "DataItem5");
            this.gridDashboardItem3.DataSource = this.dashboardObjectDataSource3;
            this.gridDashboardItem3.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem3.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem3.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem3.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension15});
            this.gridDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem3.Name = "Actions";
            this.gridDashboardItem3.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem3.ShowCaption = true;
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
            // gridDashboardItem4
            // 
            dimension16.DataMember = "descr";
            dimension16.Name = "Name";
            measure8.DataMember = "defTot";
            measure8.Name = "Total";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.IncludeGroupSeparator = true;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension16.SortByMeasure = measure8;
            dimension16.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn5.Weight = 196.10091743119267;
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension16);
            gridMeasureColumn7.Weight = 59.63302752293578;
            gridMeasureColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn7.AddDataItem("Measure", measure8);
            measure9.DataMember = "defOut";
            measure9.Name = "Outstanding";
            measure9.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure9.NumericFormat.IncludeGroupSeparator = true;
            measure9.NumericFormat.Precision = 0;
            measure9.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn8.Weight = 57.3394495412844;
            gridMeasureColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn8.AddDataItem("Measure", measure9);
            measure10.DataMember = "defOverDue";
            measure10.Name = "Overdue";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.IncludeGroupSeparator = true;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn9.Weight = 50.45871559633027;
            gridMeasureColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn9.AddDataItem("Measure", measure10);
            dimension17.DataMember = "Spacer";
            dimension17.Name = "|";
            gridDimensionColumn6.Weight = 11.46788990825688;
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension17);
            this.gridDashboardItem4.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn5,
            gridMeasureColumn7,
            gridMeasureColumn8,
            gridMeasureColumn9,
            gridDimensionColumn6});
            this.gridDashboardItem4.ComponentName = "gridDashboardItem4";
            dimension18.DataMember = "order";
            this.gridDashboardItem4.DataItemRepository.Clear();
            this.gridDashboardItem4.DataItemRepository.Add(measure8, "DataItem1");
            this.gridDashboardItem4.DataItemRepository.Add(measure10, "DataItem2");
            this.gridDashboardItem4.DataItemRepository.Add(measure9, "DataItem3");
            this.gridDashboardItem4.DataItemRepository.Add(dimension18, "DataItem4");
            this.gridDashboardItem4.DataItemRepository.Add(dimension16, "DataItem0");
            this.gridDashboardItem4.DataItemRepository.Add(dimension17, "DataItem5");
            this.gridDashboardItem4.DataSource = this.PSCGrpCodes;
            this.gridDashboardItem4.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0])";
            this.gridDashboardItem4.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem4.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension18});
            this.gridDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem4.Name = "Group Codes";
            this.gridDashboardItem4.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem4.ShowCaption = true;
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
            // gridDashboardItem5
            // 
            dimension19.DataMember = "devision";
            dimension19.Name = "Name";
            measure11.DataMember = "defTot";
            measure11.Name = "Total";
            measure11.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure11.NumericFormat.IncludeGroupSeparator = true;
            measure11.NumericFormat.Precision = 0;
            measure11.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            dimension19.SortByMeasure = measure11;
            dimension19.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn7.Weight = 75.32608695652173;
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension19);
            dimension20.DataMember = "descr";
            dimension20.Name = " ";
            dimension20.SortByMeasure = measure11;
            dimension20.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn8.Weight = 232.82608695652175;
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.AddDataItem("Dimension", dimension20);
            gridMeasureColumn10.Weight = 45D;
            gridMeasureColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn10.AddDataItem("Measure", measure11);
            measure12.DataMember = "defOut";
            measure12.Name = "Outstanding";
            measure12.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure12.NumericFormat.IncludeGroupSeparator = true;
            measure12.NumericFormat.Precision = 0;
            measure12.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn11.Weight = 43.04347826086956;
            gridMeasureColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn11.AddDataItem("Measure", measure12);
            measure13.DataMember = "defOverDue";
            measure13.Name = "Overdue";
            measure13.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure13.NumericFormat.IncludeGroupSeparator = true;
            measure13.NumericFormat.Precision = 0;
            measure13.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn12.Weight = 44.02173913043478;
            gridMeasureColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn12.AddDataItem("Measure", measure13);
            dimension21.DataMember = "Spacer";
            dimension21.Name = "|";
            dimension21.SortByMeasure = measure11;
            dimension21.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn9.Weight = 9.782608695652174;
            gridDimensionColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn9.AddDataItem("Dimension", dimension21);
            this.gridDashboardItem5.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn7,
            gridDimensionColumn8,
            gridMeasureColumn10,
            gridMeasureColumn11,
            gridMeasureColumn12,
            gridDimensionColumn9});
            this.gridDashboardItem5.ComponentName = "gridDashboardItem5";
            dimension22.DataMember = "order";
            dimension22.TextGroupInterval = DevExpress.DashboardCommon.TextGroupInterval.Alphabetical;
            dimension23.DataMember = "devision";
            this.gridDashboardItem5.DataItemRepository.Clear();
            this.gridDashboardItem5.DataItemRepository.Add(measure11, "DataItem1");
            this.gridDashboardItem5.DataItemRepository.Add(measure13, "DataItem2");
            this.gridDashboardItem5.DataItemRepository.Add(measure12, "DataItem3");
            this.gridDashboardItem5.DataItemRepository.Add(dimension22, "DataItem4");
            this.gridDashboardItem5.DataItemRepository.Add(dimension20, "DataItem0");
            this.gridDashboardItem5.DataItemRepository.Add(dimension21, "DataItem5");
            this.gridDashboardItem5.DataItemRepository.Add(dimension23, "DataItem6");
            this.gridDashboardItem5.DataItemRepository.Add(dimension19, "DataItem7");
            this.gridDashboardItem5.DataSource = this.dashboardObjectDataSource4;
            this.gridDashboardItem5.FilterString = "[DataItem0] Is Not Null And Not IsNullOrEmpty([DataItem0]) And [DataItem6] <> \'PSC" +
    "1\'";
            this.gridDashboardItem5.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem5.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem5.GridOptions.WordWrap = true;
            this.gridDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension22,
            dimension23});
            this.gridDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem5.Name = "Group Codes Breakdown";
            this.gridDashboardItem5.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem5.ShowCaption = true;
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
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage2});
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
            // DsbBoardInspPSCCodes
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
            this.listBoxDashboardItem4,
            this.gridDashboardItem2,
            this.gridDashboardItem3,
            this.gridDashboardItem4,
            this.gridDashboardItem5,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem8});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem1.Weight = 34.34535104364326;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem2.Weight = 31.309297912713472;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem3.Weight = 34.34535104364326;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem4.DashboardItem = this.listBoxDashboardItem9;
            dashboardLayoutItem4.Weight = 21.631878557874764;
            dashboardLayoutItem5.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem5.Weight = 23.719165085388994;
            dashboardLayoutItem6.DashboardItem = this.listBoxDashboardItem7;
            dashboardLayoutItem6.Weight = 24.098671726755217;
            dashboardLayoutItem7.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem7.Weight = 15.370018975332068;
            dashboardLayoutItem8.DashboardItem = this.listBoxDashboardItem8;
            dashboardLayoutItem8.Weight = 15.180265654648956;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4,
            dashboardLayoutItem5,
            dashboardLayoutItem6,
            dashboardLayoutItem7,
            dashboardLayoutItem8});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutItem9.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem9.Weight = 10.246679316888045;
            dashboardLayoutItem10.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem10.Weight = 89.75332068311195;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem9,
            dashboardLayoutItem10});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2,
            dashboardLayoutTabPage3});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 27.2895467160037;
            dashboardLayoutItem11.DashboardItem = this.gridDashboardItem2;
            dashboardLayoutItem11.Weight = 31.33159268929504;
            dashboardLayoutItem12.DashboardItem = this.gridDashboardItem3;
            dashboardLayoutItem12.Weight = 68.66840731070496;
            dashboardLayoutGroup2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem11,
            dashboardLayoutItem12});
            dashboardLayoutGroup2.Weight = 49.905123339658445;
            dashboardLayoutItem13.DashboardItem = this.gridDashboardItem4;
            dashboardLayoutItem13.Weight = 35.900783289817234;
            dashboardLayoutItem14.DashboardItem = this.gridDashboardItem5;
            dashboardLayoutItem14.Weight = 64.09921671018277;
            dashboardLayoutGroup3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem13,
            dashboardLayoutItem14});
            dashboardLayoutGroup3.Weight = 50.094876660341555;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutGroup2,
            dashboardLayoutGroup3});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage4});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 72.7104532839963;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Port State Control Analysis";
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
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PSCGrpCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
