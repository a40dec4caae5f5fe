using DevExpress.DashboardCommon;
namespace EvraTo.Framework.Invoicing.Dashboard {
    public class DsbhPurchasingInvoiceAnalysis : DevExpress.DashboardCommon.Dashboard {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DsbhPurchasingInvoiceAnalysis() {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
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
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn5 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension9 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn6 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension10 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn7 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension11 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn8 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension12 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn9 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension13 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn10 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension14 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn11 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension15 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn12 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension16 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn13 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule1 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue1 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings1 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.Dimension dimension17 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn14 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension18 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn15 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension19 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn16 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension20 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn17 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension21 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn18 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension22 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn19 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn20 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension24 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn21 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension25 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn22 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension26 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn23 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension27 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn24 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension28 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn25 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension29 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn26 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension30 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn27 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension31 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn28 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension32 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn29 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension33 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn30 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension34 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn31 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension35 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn32 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension36 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn33 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension37 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn34 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension38 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn35 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension39 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn36 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension40 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn37 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension41 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn38 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension42 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn39 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension43 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn40 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension44 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn41 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension45 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn42 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Dimension dimension46 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule2 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue2 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings2 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem3 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage2 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem4 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage4 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem5 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage6 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem6 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource1 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem3 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem2 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardObjectDataSource2 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.dashboardObjectDataSource3 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.gridDashboardItem3 = new DevExpress.DashboardCommon.GridDashboardItem();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension1.DataMember = "SitName";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension1, "DataItem0");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Office";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // dashboardObjectDataSource1
            // 
            this.dashboardObjectDataSource1.ComponentName = "dashboardObjectDataSource1";
            this.dashboardObjectDataSource1.DataSource = typeof(EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail);
            this.dashboardObjectDataSource1.Name = "InvoiceDataSource";
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = true;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "Filters";
            this.dashboardTabPage1.ShowCaption = true;
            // 
            // listBoxDashboardItem3
            // 
            this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
            dimension2.DataMember = "FltDesc";
            this.listBoxDashboardItem3.DataItemRepository.Clear();
            this.listBoxDashboardItem3.DataItemRepository.Add(dimension2, "DataItem0");
            this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
            this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem3.Name = "Fleet";
            this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage1;
            this.listBoxDashboardItem3.ShowCaption = true;
            // 
            // listBoxDashboardItem2
            // 
            this.listBoxDashboardItem2.ComponentName = "listBoxDashboardItem2";
            dimension3.DataMember = "Posupplier";
            this.listBoxDashboardItem2.DataItemRepository.Clear();
            this.listBoxDashboardItem2.DataItemRepository.Add(dimension3, "DataItem0");
            this.listBoxDashboardItem2.DataSource = this.dashboardObjectDataSource1;
            this.listBoxDashboardItem2.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.listBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem2.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem2.Name = "Supplier";
            this.listBoxDashboardItem2.ParentContainer = this.dashboardTabPage1;
            this.listBoxDashboardItem2.ShowCaption = true;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1});
            // 
            // gridDashboardItem2
            // 
            dimension4.DataMember = "SitName";
            dimension4.Name = "Office";
            gridDimensionColumn1.Weight = 54.131259902869374D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension4);
            dimension6.DataMember = "PONo";
            dimension6.Name = "PO No";
            gridDimensionColumn2.Weight = 55.018657606195106D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension6);
            dimension10.DataMember = "OrdStatus";
            dimension10.Name = "Status Code";
            gridDimensionColumn3.Weight = 74.54140707936111D;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension10);
            dimension13.DataMember = "InvoiceNumber";
            dimension13.Name = "Inv No";
            dimension13.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn4.Weight = 75.42880478268683D;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension13);
            dimension15.DataMember = "Posupplier";
            dimension15.Name = "Po Supplier";
            dimension15.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn5.Weight = 74.54140707936111D;
            gridDimensionColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn5.AddDataItem("Dimension", dimension15);
            dimension18.DataMember = "InvoiceSupplier";
            dimension18.Name = "Inv Supplier";
            gridDimensionColumn6.Weight = 85.19017951926983D;
            gridDimensionColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn6.AddDataItem("Dimension", dimension18);
            dimension21.DataMember = "InvoiceDate";
            dimension21.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension21.Name = "Invoice Date";
            gridDimensionColumn7.Weight = 75.42880478268683D;
            gridDimensionColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn7.AddDataItem("Dimension", dimension21);
            dimension24.DataMember = "DueDate";
            dimension24.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension24.Name = "Due Date";
            dimension24.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn8.Weight = 78.090997892664D;
            gridDimensionColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn8.AddDataItem("Dimension", dimension24);
            dimension25.DataMember = "Currency";
            dimension25.Name = "PO Amount";
            gridDimensionColumn9.Weight = 78.090997892664D;
            gridDimensionColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn9.AddDataItem("Dimension", dimension25);
            dimension26.DataMember = "CurId";
            dimension26.Name = "Inv Amount";
            gridDimensionColumn10.Weight = 87.85237262924701D;
            gridDimensionColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn10.AddDataItem("Dimension", dimension26);
            dimension27.DataMember = "InvoiceAmountUsd";
            dimension27.Name = "Inv Amount USD";
            dimension27.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            dimension27.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridDimensionColumn11.Weight = 104.71292899243585D;
            gridDimensionColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn11.AddDataItem("Dimension", dimension27);
            dimension28.DataMember = "Status";
            dimension28.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn12.Weight = 118.91129224564749D;
            gridDimensionColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn12.AddDataItem("Dimension", dimension28);
            dimension29.DataMember = "OrdNotes";
            dimension29.Name = "Reason";
            gridDimensionColumn13.Weight = 78.090997892664D;
            gridDimensionColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn13.AddDataItem("Dimension", dimension29);
            dimension30.DataMember = "WithUser";
            dimension30.Name = "Allocated User";
            dimension30.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn14.Weight = 78.090997892664D;
            gridDimensionColumn14.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn14.AddDataItem("Dimension", dimension30);
            dimension31.DataMember = "VesName";
            dimension31.Name = "Vessel Name";
            dimension31.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn15.Weight = 80.7531910026412D;
            gridDimensionColumn15.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn15.AddDataItem("Dimension", dimension31);
            this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridDimensionColumn2,
            gridDimensionColumn3,
            gridDimensionColumn4,
            gridDimensionColumn5,
            gridDimensionColumn6,
            gridDimensionColumn7,
            gridDimensionColumn8,
            gridDimensionColumn9,
            gridDimensionColumn10,
            gridDimensionColumn11,
            gridDimensionColumn12,
            gridDimensionColumn13,
            gridDimensionColumn14,
            gridDimensionColumn15});
            this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
            this.gridDashboardItem2.DataItemRepository.Clear();
            this.gridDashboardItem2.DataItemRepository.Add(dimension4, "DataItem0");
            this.gridDashboardItem2.DataItemRepository.Add(dimension6, "DataItem1");
            this.gridDashboardItem2.DataItemRepository.Add(dimension15, "DataItem2");
            this.gridDashboardItem2.DataItemRepository.Add(dimension18, "DataItem4");
            this.gridDashboardItem2.DataItemRepository.Add(dimension26, "DataItem6");
            this.gridDashboardItem2.DataItemRepository.Add(dimension27, "DataItem7");
            this.gridDashboardItem2.DataItemRepository.Add(dimension28, "DataItem10");
            this.gridDashboardItem2.DataItemRepository.Add(dimension10, "DataItem11");
            this.gridDashboardItem2.DataItemRepository.Add(dimension13, "DataItem3");
            this.gridDashboardItem2.DataItemRepository.Add(dimension21, "DataItem12");
            this.gridDashboardItem2.DataItemRepository.Add(dimension25, "DataItem9");
            this.gridDashboardItem2.DataItemRepository.Add(dimension30, "DataItem14");
            this.gridDashboardItem2.DataItemRepository.Add(dimension29, "DataItem15");
            this.gridDashboardItem2.DataItemRepository.Add(dimension31, "DataItem16");
            this.gridDashboardItem2.DataItemRepository.Add(dimension24, "DataItem13");
            this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource1;
            formatConditionValue1.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.ContainsText;
            appearanceSettings1.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.PaleYellow;
            formatConditionValue1.StyleSettings = appearanceSettings1;
            formatConditionValue1.Value1 = "Disputed";
            gridItemFormatRule1.Condition = formatConditionValue1;
            gridItemFormatRule1.DataItem = dimension28;
            gridItemFormatRule1.Name = "FormatRule 1";
            this.gridDashboardItem2.FormatRules.AddRange(new DevExpress.DashboardCommon.GridItemFormatRule[] {
            gridItemFormatRule1});
            this.gridDashboardItem2.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem2.Name = "Invoice Comparator";
            this.gridDashboardItem2.ParentContainer = this.dashboardTabPage3;
            this.gridDashboardItem2.ShowCaption = true;
            // 
            // dashboardTabPage3
            // 
            this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
            this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage3.Name = "Page 1";
            this.dashboardTabPage3.ShowCaption = true;
            // 
            // gridDashboardItem1
            // 
            dimension5.DataMember = "SitName";
            dimension5.Name = "Office";
            gridDimensionColumn16.Weight = 74.98989898989899D;
            gridDimensionColumn16.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn16.AddDataItem("Dimension", dimension5);
            dimension7.DataMember = "CoyId";
            dimension7.Name = "COY Id";
            gridDimensionColumn17.Weight = 32.888888888888886D;
            gridDimensionColumn17.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn17.AddDataItem("Dimension", dimension7);
            dimension8.DataMember = "VesName";
            dimension8.Name = "Vessel Name";
            gridDimensionColumn18.Weight = 73.88797061524335D;
            gridDimensionColumn18.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn18.AddDataItem("Dimension", dimension8);
            dimension9.DataMember = "Posupplier";
            dimension9.Name = "Supplier";
            gridDimensionColumn19.Weight = 71.02930127723516D;
            gridDimensionColumn19.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn19.AddDataItem("Dimension", dimension9);
            dimension11.DataMember = "PONo";
            dimension11.Name = "PO No";
            gridDimensionColumn20.Weight = 71.02930127723516D;
            gridDimensionColumn20.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn20.AddDataItem("Dimension", dimension11);
            dimension12.DataMember = "InvoiceNumber";
            dimension12.Name = "Inv Number";
            gridDimensionColumn21.Weight = 70.29725504481327D;
            gridDimensionColumn21.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn21.AddDataItem("Dimension", dimension12);
            dimension14.DataMember = "InvoiceDate";
            dimension14.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension14.Name = "Inv Date";
            dimension14.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn22.Weight = 58.22222222222222D;
            gridDimensionColumn22.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn22.AddDataItem("Dimension", dimension14);
            dimension16.DataMember = "InvoiceDueDate";
            dimension16.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension16.Name = "Inv Due Date";
            gridDimensionColumn23.Weight = 50.666666666666664D;
            gridDimensionColumn23.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn23.AddDataItem("Dimension", dimension16);
            dimension17.DataMember = "CurId";
            dimension17.Name = "Currency";
            dimension17.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn24.Weight = 69.86973277615994D;
            gridDimensionColumn24.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn24.AddDataItem("Dimension", dimension17);
            dimension19.DataMember = "TotalLocal";
            dimension19.Name = "Total Amt (Local)";
            dimension19.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            dimension19.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridDimensionColumn25.Weight = 69.40334484671993D;
            gridDimensionColumn25.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn25.AddDataItem("Dimension", dimension19);
            dimension20.DataMember = "TotalUSD";
            dimension20.Name = "Total Amt (USD)";
            dimension20.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            dimension20.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridDimensionColumn26.Weight = 68.89455801460356D;
            gridDimensionColumn26.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn26.AddDataItem("Dimension", dimension20);
            dimension22.DataMember = "Status";
            gridDimensionColumn27.Weight = 115.55555555555556D;
            gridDimensionColumn27.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn27.AddDataItem("Dimension", dimension22);
            this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn16,
            gridDimensionColumn17,
            gridDimensionColumn18,
            gridDimensionColumn19,
            gridDimensionColumn20,
            gridDimensionColumn21,
            gridDimensionColumn22,
            gridDimensionColumn23,
            gridDimensionColumn24,
            gridDimensionColumn25,
            gridDimensionColumn26,
            gridDimensionColumn27});
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(dimension7, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(dimension14, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(dimension16, "DataItem6");
            this.gridDashboardItem1.DataItemRepository.Add(dimension22, "DataItem8");
            this.gridDashboardItem1.DataItemRepository.Add(dimension19, "DataItem7");
            this.gridDashboardItem1.DataItemRepository.Add(dimension20, "DataItem9");
            this.gridDashboardItem1.DataItemRepository.Add(dimension12, "DataItem10");
            this.gridDashboardItem1.DataItemRepository.Add(dimension17, "DataItem11");
            this.gridDashboardItem1.DataItemRepository.Add(dimension5, "DataItem0");
            this.gridDashboardItem1.DataItemRepository.Add(dimension8, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(dimension9, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(dimension11, "DataItem12");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource2;
            this.gridDashboardItem1.FilterString = "";
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "Purchasing Invoice";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage4;
            this.gridDashboardItem1.ShowCaption = true;
            // 
            // dashboardObjectDataSource2
            // 
            this.dashboardObjectDataSource2.ComponentName = "dashboardObjectDataSource2";
            this.dashboardObjectDataSource2.DataSource = typeof(EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail);
            this.dashboardObjectDataSource2.Name = "PurchasingdataSource";
            // 
            // dashboardTabPage4
            // 
            this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
            this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage4.Name = "Page 2";
            this.dashboardTabPage4.ShowCaption = true;
            // 
            // tabContainerDashboardItem2
            // 
            this.tabContainerDashboardItem2.ComponentName = "tabContainerDashboardItem2";
            this.tabContainerDashboardItem2.Name = "Tab Container 2";
            this.tabContainerDashboardItem2.ShowCaption = true;
            this.tabContainerDashboardItem2.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage3,
            this.dashboardTabPage4,
            this.dashboardTabPage2});
            // 
            // dashboardObjectDataSource3
            // 
            this.dashboardObjectDataSource3.ComponentName = "dashboardObjectDataSource3";
            this.dashboardObjectDataSource3.DataSource = typeof(EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceComparatorDetail);
            this.dashboardObjectDataSource3.Name = "VesselOrderStatus";
            // 
            // dashboardTabPage2
            // 
            this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
            this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage2.Name = "Page 3";
            this.dashboardTabPage2.ShowCaption = true;
            // 
            // gridDashboardItem3
            // 
            dimension32.DataMember = "SitName";
            dimension32.Name = "Office";
            gridDimensionColumn28.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn28.AddDataItem("Dimension", dimension32);
            dimension33.DataMember = "PONo";
            dimension33.Name = "PO No";
            gridDimensionColumn29.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn29.AddDataItem("Dimension", dimension33);
            dimension34.DataMember = "OrdStatus";
            dimension34.Name = "Status Code";
            gridDimensionColumn30.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn30.AddDataItem("Dimension", dimension34);
            dimension35.DataMember = "InvoiceNumber";
            dimension35.Name = "Inv No";
            dimension35.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn31.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn31.AddDataItem("Dimension", dimension35);
            dimension36.DataMember = "Posupplier";
            dimension36.Name = "Po Supplier";
            gridDimensionColumn32.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn32.AddDataItem("Dimension", dimension36);
            dimension37.DataMember = "InvoiceSupplier";
            dimension37.Name = "Inv Supplier";
            gridDimensionColumn33.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn33.AddDataItem("Dimension", dimension37);
            dimension38.DataMember = "InvoiceDate";
            dimension38.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension38.Name = "Invoice Date";
            dimension38.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Ascending;
            gridDimensionColumn34.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn34.AddDataItem("Dimension", dimension38);
            dimension39.DataMember = "DueDate";
            dimension39.DateTimeGroupInterval = DevExpress.DashboardCommon.DateTimeGroupInterval.DayMonthYear;
            dimension39.Name = "Due Date";
            gridDimensionColumn35.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn35.AddDataItem("Dimension", dimension39);
            dimension40.DataMember = "Currency";
            dimension40.Name = "PO Amount";
            gridDimensionColumn36.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn36.AddDataItem("Dimension", dimension40);
            dimension41.DataMember = "CurId";
            dimension41.Name = "Inv Amount";
            gridDimensionColumn37.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn37.AddDataItem("Dimension", dimension41);
            dimension42.DataMember = "InvoiceAmountUsd";
            dimension42.Name = "Inv Amount USD";
            dimension42.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.General;
            dimension42.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridDimensionColumn38.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn38.AddDataItem("Dimension", dimension42);
            dimension43.DataMember = "OrdNotes";
            dimension43.Name = "Reason";
            gridDimensionColumn39.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn39.AddDataItem("Dimension", dimension43);
            dimension44.DataMember = "Status";
            gridDimensionColumn40.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn40.AddDataItem("Dimension", dimension44);
            dimension45.DataMember = "WithUser";
            dimension45.Name = "Allocated User";
            gridDimensionColumn41.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn41.AddDataItem("Dimension", dimension45);
            dimension46.DataMember = "VesName";
            dimension46.Name = "Vessel Name";
            gridDimensionColumn42.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn42.AddDataItem("Dimension", dimension46);
            this.gridDashboardItem3.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn28,
            gridDimensionColumn29,
            gridDimensionColumn30,
            gridDimensionColumn31,
            gridDimensionColumn32,
            gridDimensionColumn33,
            gridDimensionColumn34,
            gridDimensionColumn35,
            gridDimensionColumn36,
            gridDimensionColumn37,
            gridDimensionColumn38,
            gridDimensionColumn39,
            gridDimensionColumn40,
            gridDimensionColumn41,
            gridDimensionColumn42});
            this.gridDashboardItem3.ComponentName = "gridDashboardItem3";
            this.gridDashboardItem3.DataItemRepository.Clear();
            this.gridDashboardItem3.DataItemRepository.Add(dimension32, "DataItem0");
            this.gridDashboardItem3.DataItemRepository.Add(dimension33, "DataItem1");
            this.gridDashboardItem3.DataItemRepository.Add(dimension34, "DataItem2");
            this.gridDashboardItem3.DataItemRepository.Add(dimension35, "DataItem3");
            this.gridDashboardItem3.DataItemRepository.Add(dimension36, "DataItem4");
            this.gridDashboardItem3.DataItemRepository.Add(dimension37, "DataItem5");
            this.gridDashboardItem3.DataItemRepository.Add(dimension38, "DataItem6");
            this.gridDashboardItem3.DataItemRepository.Add(dimension39, "DataItem7");
            this.gridDashboardItem3.DataItemRepository.Add(dimension40, "DataItem8");
            this.gridDashboardItem3.DataItemRepository.Add(dimension41, "DataItem9");
            this.gridDashboardItem3.DataItemRepository.Add(dimension44, "DataItem11");
            this.gridDashboardItem3.DataItemRepository.Add(dimension43, "DataItem12");
            this.gridDashboardItem3.DataItemRepository.Add(dimension45, "DataItem13");
            this.gridDashboardItem3.DataItemRepository.Add(dimension46, "DataItem14");
            this.gridDashboardItem3.DataItemRepository.Add(dimension42, "DataItem10");
            this.gridDashboardItem3.DataSource = this.dashboardObjectDataSource1;
            this.gridDashboardItem3.FilterString = "[DataItem11] = \'Disputed\'";
            formatConditionValue2.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.ContainsText;
            appearanceSettings2.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.PaleYellow;
            formatConditionValue2.StyleSettings = appearanceSettings2;
            formatConditionValue2.Value1 = "Disputed";
            gridItemFormatRule2.Condition = formatConditionValue2;
            gridItemFormatRule2.DataItem = dimension44;
            gridItemFormatRule2.Name = "FormatRule 1";
            this.gridDashboardItem3.FormatRules.AddRange(new DevExpress.DashboardCommon.GridItemFormatRule[] {
            gridItemFormatRule2});
            this.gridDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem3.Name = "Disputed Invoice";
            this.gridDashboardItem3.ParentContainer = this.dashboardTabPage2;
            this.gridDashboardItem3.ShowCaption = true;
            // 
            // DsbhPurchasingInvoiceAnalysis
            // 
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource1,
            this.dashboardObjectDataSource2,
            this.dashboardObjectDataSource3});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.gridDashboardItem1,
            this.tabContainerDashboardItem1,
            this.listBoxDashboardItem3,
            this.listBoxDashboardItem2,
            this.gridDashboardItem2,
            this.listBoxDashboardItem1,
            this.gridDashboardItem3});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem1.Weight = 28.688524590163933D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem3;
            dashboardLayoutItem2.Weight = 33.709016393442624D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem2;
            dashboardLayoutItem3.Weight = 37.60245901639344D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer1.Weight = 15.2D;
            dashboardLayoutItem4.DashboardItem = this.gridDashboardItem2;
            dashboardLayoutItem4.Weight = 100D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage3;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutItem5.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem5.Weight = 100D;
            dashboardLayoutTabPage4.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem5});
            dashboardLayoutTabPage4.DashboardItem = this.dashboardTabPage4;
            dashboardLayoutTabPage4.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage4.Weight = 100D;
            dashboardLayoutItem6.DashboardItem = this.gridDashboardItem3;
            dashboardLayoutItem6.Weight = 100D;
            dashboardLayoutTabPage6.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem6});
            dashboardLayoutTabPage6.DashboardItem = this.dashboardTabPage2;
            dashboardLayoutTabPage6.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Horizontal;
            dashboardLayoutTabPage6.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage2,
            dashboardLayoutTabPage4,
            dashboardLayoutTabPage6});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer2.Weight = 84.8D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Analysis";
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listBoxDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardObjectDataSource3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dashboardTabPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridDashboardItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private TabContainerDashboardItem tabContainerDashboardItem2;
        public GridDashboardItem gridDashboardItem2;
        private TabContainerDashboardItem tabContainerDashboardItem1;
        private DashboardTabPage dashboardTabPage1;
        private ListBoxDashboardItem listBoxDashboardItem1;
        private ListBoxDashboardItem listBoxDashboardItem2;
        private DashboardTabPage dashboardTabPage3;
        private DashboardObjectDataSource dashboardObjectDataSource1;
        private ListBoxDashboardItem listBoxDashboardItem3;
        private DashboardObjectDataSource dashboardObjectDataSource2;
        public GridDashboardItem gridDashboardItem1;
        private DashboardTabPage dashboardTabPage4;
        private DashboardObjectDataSource dashboardObjectDataSource3;
        private DashboardTabPage dashboardTabPage2;
        private GridDashboardItem gridDashboardItem3;
    }
}
