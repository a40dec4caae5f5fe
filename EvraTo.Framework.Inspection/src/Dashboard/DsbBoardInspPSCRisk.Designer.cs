namespace EvraTo.Framework.Inspection.Dashboard {
    using System.ComponentModel;

    public class DsbBoardInspPSCRisk : DevExpress.DashboardCommon.Dashboard {
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage7;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem2;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage8;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem5;
        private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
        private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
        private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
        private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
        private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
        private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource6;

        private System.ComponentModel.IContainer components = null;

        public DsbBoardInspPSCRisk() {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent() {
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
            DevExpress.DashboardCommon.CalculatedField calculatedField12 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField13 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField14 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField15 = new DevExpress.DashboardCommon.CalculatedField();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspPSCRisk));
            DevExpress.DashboardCommon.CalculatedField calculatedField16 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField17 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField18 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField19 = new DevExpress.DashboardCommon.CalculatedField();
            DevExpress.DashboardCommon.CalculatedField calculatedField20 = new DevExpress.DashboardCommon.CalculatedField();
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
            DevExpress.DashboardCommon.Dimension dimension2 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension3 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure1 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.Dimension dimension4 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Dimension dimension5 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.Measure measure2 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn1 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn1 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure3 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn2 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension6 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn2 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure4 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn3 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure5 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn4 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure6 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn5 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension7 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn3 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure7 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn6 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure8 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn7 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure9 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn8 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure10 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn9 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure11 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn10 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure12 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn11 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure13 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn12 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure14 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn13 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure15 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn14 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure16 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn15 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure17 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn16 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure18 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn17 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure19 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn18 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure20 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn19 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure21 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn20 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure22 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn21 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Dimension dimension8 = new DevExpress.DashboardCommon.Dimension();
            DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn4 = new DevExpress.DashboardCommon.GridDimensionColumn();
            DevExpress.DashboardCommon.Measure measure23 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn22 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure24 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn23 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure25 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn24 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure26 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn25 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure27 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn26 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure28 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn27 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.Measure measure29 = new DevExpress.DashboardCommon.Measure();
            DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn28 = new DevExpress.DashboardCommon.GridMeasureColumn();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule1 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet1 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo1 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings1 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo2 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings2 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule2 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue1 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings1 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule3 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet2 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo3 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings3 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo4 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings4 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule4 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue2 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings2 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule5 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet3 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo5 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings5 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo6 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings6 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule6 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue3 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings3 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule7 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue4 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings4 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule8 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet4 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo7 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings7 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo8 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings8 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule9 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet5 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo9 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings9 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo10 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings10 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule10 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue5 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings5 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule11 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet6 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo11 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings11 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo12 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings12 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule12 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue6 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings6 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule13 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet7 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo13 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings13 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo14 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings14 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule14 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue7 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings7 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule15 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue8 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings8 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule16 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet8 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo15 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings15 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo16 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings16 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule17 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue9 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings9 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule18 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet9 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo17 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings17 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo18 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings18 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule19 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue10 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings10 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule20 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet10 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo19 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings19 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo20 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings20 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule21 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue11 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings11 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule22 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet11 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo21 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings21 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo22 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings22 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule23 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue12 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings12 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule24 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue13 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.IconSettings iconSettings23 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule25 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue14 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.IconSettings iconSettings24 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule26 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue15 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings13 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule27 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet12 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo23 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings25 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo24 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings26 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule28 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue16 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings14 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule29 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet13 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo25 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings27 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo26 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings28 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule30 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue17 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings15 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule31 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet14 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo27 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings29 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo28 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings30 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule32 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue18 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings16 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule33 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet15 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo29 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings31 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo30 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings32 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule34 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet16 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo31 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings33 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo32 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings34 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule35 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue19 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings17 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule36 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet17 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo33 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings35 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo34 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings36 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule37 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet18 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo35 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings37 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo36 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings38 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule38 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue20 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings18 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule39 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue21 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings19 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule40 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet19 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo37 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings39 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo38 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings40 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo39 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings41 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule41 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue22 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings20 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule42 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionRangeSet formatConditionRangeSet20 = new DevExpress.DashboardCommon.FormatConditionRangeSet();
            DevExpress.DashboardCommon.RangeInfo rangeInfo40 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings42 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.RangeInfo rangeInfo41 = new DevExpress.DashboardCommon.RangeInfo();
            DevExpress.DashboardCommon.IconSettings iconSettings43 = new DevExpress.DashboardCommon.IconSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule43 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue23 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings21 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.GridItemFormatRule gridItemFormatRule44 = new DevExpress.DashboardCommon.GridItemFormatRule();
            DevExpress.DashboardCommon.FormatConditionValue formatConditionValue24 = new DevExpress.DashboardCommon.FormatConditionValue();
            DevExpress.DashboardCommon.AppearanceSettings appearanceSettings22 = new DevExpress.DashboardCommon.AppearanceSettings();
            DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup1 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer1 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage1 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem1 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem2 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem3 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage2 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem4 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem5 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutTabContainer2 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
            DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutTabPage3 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
            DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem6 = new DevExpress.DashboardCommon.DashboardLayoutItem();
            this.listBoxDashboardItem6 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.dashboardObjectDataSource6 = new DevExpress.DashboardCommon.DashboardObjectDataSource();
            this.dashboardTabPage7 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.listBoxDashboardItem1 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.textBoxDashboardItem1 = new DevExpress.DashboardCommon.TextBoxDashboardItem();
            this.dashboardTabPage8 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.listBoxDashboardItem5 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
            this.tabContainerDashboardItem2 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            this.gridDashboardItem1 = new DevExpress.DashboardCommon.GridDashboardItem();
            this.dashboardTabPage1 = new DevExpress.DashboardCommon.DashboardTabPage();
            this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // listBoxDashboardItem6
            // 
            this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
            dimension1.DataMember = "cmpName";
            this.listBoxDashboardItem6.DataItemRepository.Clear();
            this.listBoxDashboardItem6.DataItemRepository.Add(dimension1, "DataItem0");
            this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension1});
            this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
            this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem6.Name = "Offices";
            this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem6.ShowCaption = true;
            // 
            // dashboardObjectDataSource6
            // 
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
            calculatedField22,
            calculatedField23,
            calculatedField24,
            calculatedField25,
            calculatedField26,
            calculatedField27,
            calculatedField28,
            calculatedField29,
            calculatedField30,
            calculatedField31});
            this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
            calculatedField1.Expression = "Iif([age] >= 14, 1, 0)";
            calculatedField1.Name = "Age Profile";
            calculatedField2.Expression = "Iif([risk] = \'HRS\', 5, 0)";
            calculatedField2.Name = "PMOU Ves Risk";
            calculatedField3.Expression = "Iif([officePerf] = 1, \'High\', [officePerf] = 2, \'Medium\', [officePerf] = 3, \'Low\'" +
    ", [officePerf] = 4, \'Very Low\', \'n/a\')";
            calculatedField3.Name = "Office Performance";
            calculatedField4.Expression = "Iif([risk] = \'HRS\' And [monthsSince] > 6, 1, [monthsSince] > 12, 1, 0)";
            calculatedField4.Name = "PMoU Last Inspection";
            calculatedField5.Expression = "Iif([lastInsp] > 7, 10, [lastInsp] > 5, 5, [lastInsp] > 3, 1, 0)";
            calculatedField5.Name = "PSC Deficiencies";
            calculatedField6.Expression = "Iif([dententions] >= 1, 10, 0)";
            calculatedField6.Name = "PSC Detentions";
            calculatedField7.Expression = "Iif([op3MonthsSince] Is Null, 10, [op3MonthsSince] = 5, 5, [op3MonthsSince] = 6, 7" +
    ", [op3MonthsSince] > 6, 10, 0)";
            calculatedField7.Name = "Ops3";
            calculatedField8.Expression = "Iif([type] = \'Dry\', \'-\', [noObservations])";
            calculatedField8.Name = "OMD";
            calculatedField9.Expression = "Iif([type] = \'Dry\', -1, [noObservations] > 7, 10, [noObservations] > 5, 5, [noObser" +
    "vations] > 3, 1, 0)";
            calculatedField9.Name = "OMD Observations";
            calculatedField10.Expression = "Iif([rating] < 6, 1, 0)";
            calculatedField10.Name = "TPR";
            calculatedField11.Expression = "Iif([noTpaofficers] > 0, 1, 0)";
            calculatedField11.Name = "TPA";
            calculatedField12.Expression = "Iif([noOfficersLessThan4Months] > 0, 1, 0)";
            calculatedField12.Name = "VMS";
            calculatedField13.Expression = "Iif([underfunded] = 1, \'High\', \'-\')";
            calculatedField13.Name = "CLU";
            calculatedField14.Expression = "Iif([underfunded] = 1, 5, 0)";
            calculatedField14.Name = "Client Underfunding";
            calculatedField15.Expression = resources.GetString("calculatedField15.Expression");
            calculatedField15.Name = "Score";
            calculatedField16.Expression = resources.GetString("calculatedField16.Expression");
            calculatedField16.Name = "Port";
            calculatedField17.Expression = "Iif([envcMonthsSince] > 6, 5, 0)";
            calculatedField17.Name = "ENV";
            calculatedField18.Expression = resources.GetString("calculatedField18.Expression");
            calculatedField18.Name = "ClassCertExp";
            calculatedField19.Expression = "[clsCertExpireDt]";
            calculatedField19.Name = "Calculated Field 1";
            calculatedField20.Expression = "Iif([op3LastDef] = 0, 10, [op3LastDef] < 5, 5, 0)";
            calculatedField20.Name = "Ops3Def";
            calculatedField21.Expression = "Iif([loTmonthsSince] Is Null, 10, [loTmonthsSince] > 18, 10, [loTmonthsSince] > 12" +
    ", 5, [loTmonthsSince] > 11, 1, 0)";
            calculatedField21.Name = "LoT";
            calculatedField22.Expression = "Round(ToDecimal(Iif([totalCritJobs] + [totalCritJobsOverdue] > 0, [totalCritJobsOve" +
    "rdue] / ([totalCritJobs] + [totalCritJobsOverdue]) * 100, 0)), 2)";
            calculatedField22.Name = "PMS";
            calculatedField23.Expression = "Iif([PMS] > 3, 10, [PMS] > 2, 5, [PMS] > 1, 1, 0)";
            calculatedField23.Name = "PMSScore";
            calculatedField24.Expression = "Iif([type] = \'Dry\', 0, [noObservations] > 7, 10, [noObservations] > 5, 5, [noObser" +
    "vations] > 3, 1, 0)";
            calculatedField24.Name = "OMD Score";
            calculatedField25.Expression = resources.GetString("calculatedField25.Expression");
            calculatedField25.Name = "Port Score";
            calculatedField26.Expression = resources.GetString("calculatedField26.Expression");
            calculatedField26.Name = "Risk";
            calculatedField27.Expression = "Iif([SsalastDef] = 0, 10, [SsalastDef] < 5, 5, 0)";
            calculatedField27.Name = "SSADef";
            calculatedField28.Expression = resources.GetString("calculatedField28.Expression");
            calculatedField28.Name = "IsHighRiskPort";
            calculatedField29.Expression = "Iif([op3MonthsSince] > 5, 1, 0)";
            calculatedField29.Name = "HighRiskOps3";
            calculatedField30.Expression = "Iif([loTmonthsSince] Is Null, \'\', ToStr([loTmonthsSince]))";
            calculatedField30.Name = "LotMnthsSince";
            calculatedField31.Expression = "Iif([op3MonthsSince] Is Null, \'\', ToStr([op3MonthsSince]))";
            calculatedField31.Name = "op3MnthsSince";
            this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.PSCRisk);
            this.dashboardObjectDataSource6.Name = "PSCRisks";
            // 
            // dashboardTabPage7
            // 
            this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
            this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage7.Name = "Filters";
            this.dashboardTabPage7.ShowCaption = true;
            // 
            // listBoxDashboardItem4
            // 
            this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
            dimension2.DataMember = "fleet";
            this.listBoxDashboardItem4.DataItemRepository.Clear();
            this.listBoxDashboardItem4.DataItemRepository.Add(dimension2, "DataItem0");
            this.listBoxDashboardItem4.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem4.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension2});
            this.listBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem4.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem4.Name = "Fleet";
            this.listBoxDashboardItem4.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem4.ShowCaption = true;
            // 
            // listBoxDashboardItem1
            // 
            this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
            dimension3.DataMember = "type";
            this.listBoxDashboardItem1.DataItemRepository.Clear();
            this.listBoxDashboardItem1.DataItemRepository.Add(dimension3, "DataItem0");
            this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension3});
            this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
            this.listBoxDashboardItem1.Name = "Vessel Type";
            this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
            this.listBoxDashboardItem1.ShowCaption = true;
            // 
            // textBoxDashboardItem1
            // 
            this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
            measure1.DataMember = "vesselname";
            measure1.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure1.NumericFormat.Precision = 0;
            measure1.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure1.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
            this.textBoxDashboardItem1.DataItemRepository.Clear();
            this.textBoxDashboardItem1.DataItemRepository.Add(measure1, "DataItem0");
            this.textBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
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
            dimension4.DataMember = "vesselname";
            this.listBoxDashboardItem5.DataItemRepository.Clear();
            this.listBoxDashboardItem5.DataItemRepository.Add(dimension4, "DataItem0");
            this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource6;
            this.listBoxDashboardItem5.EnableSearch = true;
            this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
            dimension4});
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
            // gridDashboardItem1
            // 
            dimension5.DataMember = "vesselname";
            dimension5.Name = "Vessel";
            measure2.DataMember = "Risk";
            measure2.Name = "Risk";
            dimension5.SortByMeasure = measure2;
            dimension5.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn1.Weight = 163.15829080257157D;
            gridDimensionColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn1.AddDataItem("Dimension", dimension5);
            gridMeasureColumn1.Weight = 72.1661670857528D;
            gridMeasureColumn1.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn1.AddDataItem("Measure", measure2);
            measure3.DataMember = "Score";
            measure3.Name = "Score";
            measure3.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure3.NumericFormat.Precision = 0;
            measure3.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn2.Weight = 97.26744259384073D;
            gridMeasureColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn2.AddDataItem("Measure", measure3);
            dimension6.DataMember = "nextPort";
            dimension6.Name = "Next Port";
            dimension6.SortByMeasure = measure3;
            dimension6.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn2.Weight = 138.05701529448362D;
            gridDimensionColumn2.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn2.AddDataItem("Dimension", dimension6);
            measure4.DataMember = "Port";
            measure4.Name = "High Risk Port";
            gridMeasureColumn3.Weight = 81.57914540128579D;
            gridMeasureColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn3.AddDataItem("Measure", measure4);
            measure5.DataMember = "age";
            measure5.Name = "Age";
            gridMeasureColumn4.Weight = 62.75318877021983D;
            gridMeasureColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn4.AddDataItem("Measure", measure5);
            measure6.DataMember = "Age Profile";
            measure6.Name = " ";
            measure6.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure6.NumericFormat.Precision = 0;
            measure6.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            measure6.ShowValues = false;
            gridMeasureColumn5.Weight = 72.1661670857528D;
            gridMeasureColumn5.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn5.AddDataItem("Measure", measure6);
            dimension7.DataMember = "risk";
            dimension7.Name = "TMOU Vessel Risk";
            dimension7.SortByMeasure = measure3;
            dimension7.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn3.Weight = 141.19467473299463D;
            gridDimensionColumn3.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn3.AddDataItem("Dimension", dimension7);
            measure7.DataMember = "PMOU Ves Risk";
            measure7.Name = " ";
            gridMeasureColumn6.Weight = 72.1661670857528D;
            gridMeasureColumn6.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn6.AddDataItem("Measure", measure7);
            measure8.DataMember = "lastInsp";
            measure8.Name = "PSC Def Last Insp";
            measure8.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure8.NumericFormat.Precision = 0;
            measure8.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn7.Weight = 97.26744259384073D;
            gridMeasureColumn7.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn7.AddDataItem("Measure", measure8);
            measure9.DataMember = "PSC Deficiencies";
            measure9.Name = " ";
            gridMeasureColumn8.Weight = 65.89084820873083D;
            gridMeasureColumn8.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn8.AddDataItem("Measure", measure9);
            measure10.DataMember = "dententions";
            measure10.Name = "PSC Det Last Year";
            measure10.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure10.NumericFormat.Precision = 0;
            measure10.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn9.Weight = 87.85446427830776D;
            gridMeasureColumn9.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn9.AddDataItem("Measure", measure10);
            measure11.DataMember = "PSC Detentions";
            measure11.Name = " ";
            gridMeasureColumn10.Weight = 62.75318877021983D;
            gridMeasureColumn10.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn10.AddDataItem("Measure", measure11);
            measure12.DataMember = "op3MnthsSince";
            measure12.Name = "Last VIR";
            measure12.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            gridMeasureColumn11.Weight = 116.09339922490669D;
            gridMeasureColumn11.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn11.AddDataItem("Measure", measure12);
            measure13.DataMember = "Ops3";
            measure13.Name = " ";
            gridMeasureColumn12.Weight = 81.57914540128579D;
            gridMeasureColumn12.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn12.AddDataItem("Measure", measure13);
            measure14.DataMember = "op3LastDef";
            measure14.Name = "Last VIR Def";
            gridMeasureColumn13.Weight = 59.615529331708835D;
            gridMeasureColumn13.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn13.AddDataItem("Measure", measure14);
            measure15.DataMember = "Ops3Def";
            measure15.Name = " ";
            gridMeasureColumn14.Weight = 72.1661670857528D;
            gridMeasureColumn14.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn14.AddDataItem("Measure", measure15);
            measure16.DataMember = "SsalastDef";
            measure16.Name = "Last SSA Def";
            gridMeasureColumn15.Weight = 84.71680483979677D;
            gridMeasureColumn15.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn15.AddDataItem("Measure", measure16);
            measure17.DataMember = "SSADef";
            measure17.Name = " ";
            gridMeasureColumn16.Weight = 75.3038265242638D;
            gridMeasureColumn16.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn16.AddDataItem("Measure", measure17);
            measure18.DataMember = "OMD";
            measure18.Name = "OMV Obs";
            measure18.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            gridMeasureColumn17.Weight = 106.68042090937372D;
            gridMeasureColumn17.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn17.AddDataItem("Measure", measure18);
            measure19.DataMember = "OMD Observations";
            measure19.Name = " ";
            gridMeasureColumn18.Weight = 59.615529331708835D;
            gridMeasureColumn18.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn18.AddDataItem("Measure", measure19);
            measure20.DataMember = "noTpaofficers";
            measure20.Name = "TPA Senior Officers";
            measure20.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure20.NumericFormat.Precision = 0;
            measure20.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn19.Weight = 122.36871810192866D;
            gridMeasureColumn19.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn19.AddDataItem("Measure", measure20);
            measure21.DataMember = "noOfficersLessThan4Months";
            measure21.Name = "Senior Officers  < 4 Months";
            measure21.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
            measure21.NumericFormat.Precision = 0;
            measure21.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
            gridMeasureColumn20.Weight = 84.71680483979677D;
            gridMeasureColumn20.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn20.AddDataItem("Measure", measure21);
            measure22.DataMember = "VMS";
            measure22.Name = " ";
            gridMeasureColumn21.Weight = 59.615529331708835D;
            gridMeasureColumn21.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn21.AddDataItem("Measure", measure22);
            dimension8.DataMember = "CLU";
            dimension8.Name = "Client Underfunding";
            dimension8.SortByMeasure = measure3;
            dimension8.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
            gridDimensionColumn4.Weight = 97.26744259384073D;
            gridDimensionColumn4.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridDimensionColumn4.AddDataItem("Dimension", dimension8);
            measure23.DataMember = "Client Underfunding";
            measure23.Name = " ";
            gridMeasureColumn22.Weight = 62.75318877021983D;
            gridMeasureColumn22.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn22.AddDataItem("Measure", measure23);
            measure24.DataMember = "envcMonthsSince";
            measure24.Name = "Last ECI (Months)";
            gridMeasureColumn23.Weight = 87.85446427830776D;
            gridMeasureColumn23.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn23.AddDataItem("Measure", measure24);
            measure25.DataMember = "ENV";
            measure25.Name = " ";
            gridMeasureColumn24.Weight = 78.44148596277479D;
            gridMeasureColumn24.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn24.AddDataItem("Measure", measure25);
            measure26.DataMember = "ClassCertExp";
            measure26.Name = "Class Certs";
            gridMeasureColumn25.Weight = 81.57914540128579D;
            gridMeasureColumn25.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn25.AddDataItem("Measure", measure26);
            measure27.DataMember = "LotMnthsSince";
            measure27.Name = "Last OBT Visit";
            measure27.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
            gridMeasureColumn26.Weight = 72.1661670857528D;
            gridMeasureColumn26.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn26.AddDataItem("Measure", measure27);
            measure28.DataMember = "LoT";
            measure28.Name = " ";
            gridMeasureColumn27.Weight = 72.1661670857528D;
            gridMeasureColumn27.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn27.AddDataItem("Measure", measure28);
            measure29.DataMember = "PMSScore";
            measure29.Name = "Critical PMS ";
            gridMeasureColumn28.Weight = 90.99212371681875D;
            gridMeasureColumn28.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
            gridMeasureColumn28.AddDataItem("Measure", measure29);
            this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
            gridDimensionColumn1,
            gridMeasureColumn1,
            gridMeasureColumn2,
            gridDimensionColumn2,
            gridMeasureColumn3,
            gridMeasureColumn4,
            gridMeasureColumn5,
            gridDimensionColumn3,
            gridMeasureColumn6,
            gridMeasureColumn7,
            gridMeasureColumn8,
            gridMeasureColumn9,
            gridMeasureColumn10,
            gridMeasureColumn11,
            gridMeasureColumn12,
            gridMeasureColumn13,
            gridMeasureColumn14,
            gridMeasureColumn15,
            gridMeasureColumn16,
            gridMeasureColumn17,
            gridMeasureColumn18,
            gridMeasureColumn19,
            gridMeasureColumn20,
            gridMeasureColumn21,
            gridDimensionColumn4,
            gridMeasureColumn22,
            gridMeasureColumn23,
            gridMeasureColumn24,
            gridMeasureColumn25,
            gridMeasureColumn26,
            gridMeasureColumn27,
            gridMeasureColumn28});
            this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
            this.gridDashboardItem1.DataItemRepository.Clear();
            this.gridDashboardItem1.DataItemRepository.Add(measure5, "DataItem1");
            this.gridDashboardItem1.DataItemRepository.Add(dimension5, "DataItem0");
            this.gridDashboardItem1.DataItemRepository.Add(dimension7, "DataItem4");
            this.gridDashboardItem1.DataItemRepository.Add(measure7, "DataItem5");
            this.gridDashboardItem1.DataItemRepository.Add(measure8, "DataItem10");
            this.gridDashboardItem1.DataItemRepository.Add(measure9, "DataItem11");
            this.gridDashboardItem1.DataItemRepository.Add(measure10, "DataItem12");
            this.gridDashboardItem1.DataItemRepository.Add(measure11, "DataItem13");
            this.gridDashboardItem1.DataItemRepository.Add(measure13, "DataItem15");
            this.gridDashboardItem1.DataItemRepository.Add(measure19, "DataItem17");
            this.gridDashboardItem1.DataItemRepository.Add(measure20, "DataItem20");
            this.gridDashboardItem1.DataItemRepository.Add(measure21, "DataItem22");
            this.gridDashboardItem1.DataItemRepository.Add(measure22, "DataItem23");
            this.gridDashboardItem1.DataItemRepository.Add(dimension8, "DataItem24");
            this.gridDashboardItem1.DataItemRepository.Add(measure23, "DataItem25");
            this.gridDashboardItem1.DataItemRepository.Add(measure3, "DataItem26");
            this.gridDashboardItem1.DataItemRepository.Add(measure25, "DataItem9");
            this.gridDashboardItem1.DataItemRepository.Add(measure26, "DataItem27");
            this.gridDashboardItem1.DataItemRepository.Add(measure24, "DataItem8");
            this.gridDashboardItem1.DataItemRepository.Add(measure14, "DataItem28");
            this.gridDashboardItem1.DataItemRepository.Add(measure15, "DataItem29");
            this.gridDashboardItem1.DataItemRepository.Add(measure28, "DataItem31");
            this.gridDashboardItem1.DataItemRepository.Add(measure29, "DataItem32");
            this.gridDashboardItem1.DataItemRepository.Add(measure4, "DataItem7");
            this.gridDashboardItem1.DataItemRepository.Add(dimension6, "DataItem6");
            this.gridDashboardItem1.DataItemRepository.Add(measure6, "DataItem3");
            this.gridDashboardItem1.DataItemRepository.Add(measure18, "DataItem16");
            this.gridDashboardItem1.DataItemRepository.Add(measure2, "DataItem2");
            this.gridDashboardItem1.DataItemRepository.Add(measure16, "DataItem18");
            this.gridDashboardItem1.DataItemRepository.Add(measure17, "DataItem19");
            this.gridDashboardItem1.DataItemRepository.Add(measure27, "DataItem21");
            this.gridDashboardItem1.DataItemRepository.Add(measure12, "DataItem14");
            this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource6;
            iconSettings1.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo1.StyleSettings = iconSettings1;
            rangeInfo1.Value = 0;
            iconSettings2.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo2.StyleSettings = iconSettings2;
            rangeInfo2.Value = 1;
            formatConditionRangeSet1.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo1,
            rangeInfo2});
            formatConditionRangeSet1.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule1.Condition = formatConditionRangeSet1;
            gridItemFormatRule1.DataItem = measure6;
            gridItemFormatRule1.DataItemApplyTo = measure6;
            gridItemFormatRule1.Name = "FormatRule 2";
            formatConditionValue1.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.NotEqual;
            appearanceSettings1.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings1.FontFamily = "Bahnschrift Light";
            appearanceSettings1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue1.StyleSettings = appearanceSettings1;
            formatConditionValue1.Value1 = -1;
            gridItemFormatRule2.Condition = formatConditionValue1;
            gridItemFormatRule2.DataItem = measure6;
            gridItemFormatRule2.Name = "FormatRule 1";
            iconSettings3.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo3.StyleSettings = iconSettings3;
            rangeInfo3.Value = "0";
            iconSettings4.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo4.StyleSettings = iconSettings4;
            rangeInfo4.Value = 1;
            formatConditionRangeSet2.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo3,
            rangeInfo4});
            formatConditionRangeSet2.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule3.Condition = formatConditionRangeSet2;
            gridItemFormatRule3.DataItem = measure7;
            gridItemFormatRule3.DataItemApplyTo = measure7;
            gridItemFormatRule3.Name = "FormatRule 3";
            formatConditionValue2.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.NotEqual;
            appearanceSettings2.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue2.StyleSettings = appearanceSettings2;
            formatConditionValue2.Value1 = -1;
            gridItemFormatRule4.Condition = formatConditionValue2;
            gridItemFormatRule4.DataItem = measure7;
            gridItemFormatRule4.Name = "FormatRule 4";
            iconSettings5.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo5.StyleSettings = iconSettings5;
            rangeInfo5.Value = "0";
            iconSettings6.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo6.StyleSettings = iconSettings6;
            rangeInfo6.Value = 4;
            formatConditionRangeSet3.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo5,
            rangeInfo6});
            formatConditionRangeSet3.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule5.Condition = formatConditionRangeSet3;
            gridItemFormatRule5.Enabled = false;
            gridItemFormatRule5.Name = "FormatRule 5";
            formatConditionValue3.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings3.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings3.FontFamily = "Bahnschrift Light";
            appearanceSettings3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue3.StyleSettings = appearanceSettings3;
            formatConditionValue3.Value1 = -1;
            gridItemFormatRule6.Condition = formatConditionValue3;
            gridItemFormatRule6.Enabled = false;
            gridItemFormatRule6.Name = "FormatRule 6";
            formatConditionValue4.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings4.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings4.FontFamily = "Bahnschrift Light";
            appearanceSettings4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue4.StyleSettings = appearanceSettings4;
            formatConditionValue4.Value1 = -1;
            gridItemFormatRule7.Condition = formatConditionValue4;
            gridItemFormatRule7.Enabled = false;
            gridItemFormatRule7.Name = "FormatRule 7";
            iconSettings7.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo7.StyleSettings = iconSettings7;
            rangeInfo7.Value = "0";
            iconSettings8.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo8.StyleSettings = iconSettings8;
            rangeInfo8.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            formatConditionRangeSet4.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo7,
            rangeInfo8});
            formatConditionRangeSet4.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule8.Condition = formatConditionRangeSet4;
            gridItemFormatRule8.Enabled = false;
            gridItemFormatRule8.Name = "FormatRule 8";
            iconSettings9.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo9.StyleSettings = iconSettings9;
            rangeInfo9.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            iconSettings10.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo10.StyleSettings = iconSettings10;
            rangeInfo10.Value = 1;
            rangeInfo10.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet5.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo9,
            rangeInfo10});
            formatConditionRangeSet5.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule9.Condition = formatConditionRangeSet5;
            gridItemFormatRule9.DataItem = measure9;
            gridItemFormatRule9.DataItemApplyTo = measure9;
            gridItemFormatRule9.Name = "FormatRule 9";
            formatConditionValue5.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings5.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings5.FontFamily = "Bahnschrift Light";
            appearanceSettings5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue5.StyleSettings = appearanceSettings5;
            formatConditionValue5.Value1 = -1;
            gridItemFormatRule10.Condition = formatConditionValue5;
            gridItemFormatRule10.DataItem = measure9;
            gridItemFormatRule10.DataItemApplyTo = measure9;
            gridItemFormatRule10.Name = "FormatRule 10";
            iconSettings11.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo11.StyleSettings = iconSettings11;
            rangeInfo11.Value = double.NegativeInfinity;
            rangeInfo11.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            iconSettings12.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo12.StyleSettings = iconSettings12;
            rangeInfo12.Value = 0;
            rangeInfo12.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet6.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo11,
            rangeInfo12});
            formatConditionRangeSet6.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule11.Condition = formatConditionRangeSet6;
            gridItemFormatRule11.DataItem = measure11;
            gridItemFormatRule11.Name = "FormatRule 11";
            formatConditionValue6.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings6.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings6.FontFamily = "Bahnschrift Light";
            appearanceSettings6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue6.StyleSettings = appearanceSettings6;
            formatConditionValue6.Value1 = -1;
            gridItemFormatRule12.Condition = formatConditionValue6;
            gridItemFormatRule12.DataItem = measure11;
            gridItemFormatRule12.Name = "FormatRule 12";
            iconSettings13.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenFlag;
            rangeInfo13.StyleSettings = iconSettings13;
            rangeInfo13.Value = double.NegativeInfinity;
            iconSettings14.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo14.StyleSettings = iconSettings14;
            rangeInfo14.Value = 5;
            rangeInfo14.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet7.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo13,
            rangeInfo14});
            formatConditionRangeSet7.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule13.Condition = formatConditionRangeSet7;
            gridItemFormatRule13.DataItem = measure13;
            gridItemFormatRule13.Name = "FormatRule 13";
            formatConditionValue7.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings7.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings7.FontFamily = "Bahnschrift Light";
            appearanceSettings7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue7.StyleSettings = appearanceSettings7;
            formatConditionValue7.Value1 = -1;
            gridItemFormatRule14.Condition = formatConditionValue7;
            gridItemFormatRule14.DataItem = measure13;
            gridItemFormatRule14.Name = "FormatRule 14";
            formatConditionValue8.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings8.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings8.FontFamily = "Bahnschrift Light";
            appearanceSettings8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue8.StyleSettings = appearanceSettings8;
            formatConditionValue8.Value1 = -1;
            gridItemFormatRule15.Condition = formatConditionValue8;
            gridItemFormatRule15.DataItem = measure19;
            gridItemFormatRule15.Name = "FormatRule 16";
            iconSettings15.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo15.StyleSettings = iconSettings15;
            rangeInfo15.Value = double.NegativeInfinity;
            iconSettings16.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo16.StyleSettings = iconSettings16;
            rangeInfo16.Value = 0;
            rangeInfo16.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet8.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo15,
            rangeInfo16});
            formatConditionRangeSet8.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule16.Condition = formatConditionRangeSet8;
            gridItemFormatRule16.Enabled = false;
            gridItemFormatRule16.Name = "FormatRule 17";
            formatConditionValue9.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings9.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings9.FontFamily = "Bahnschrift Light";
            appearanceSettings9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue9.StyleSettings = appearanceSettings9;
            formatConditionValue9.Value1 = -1;
            gridItemFormatRule17.Condition = formatConditionValue9;
            gridItemFormatRule17.Enabled = false;
            gridItemFormatRule17.Name = "FormatRule 18";
            iconSettings17.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo17.StyleSettings = iconSettings17;
            rangeInfo17.Value = double.NegativeInfinity;
            rangeInfo17.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            iconSettings18.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo18.StyleSettings = iconSettings18;
            rangeInfo18.Value = 0;
            rangeInfo18.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet9.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo17,
            rangeInfo18});
            formatConditionRangeSet9.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule18.Condition = formatConditionRangeSet9;
            gridItemFormatRule18.Enabled = false;
            gridItemFormatRule18.Name = "FormatRule 19";
            formatConditionValue10.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings10.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings10.FontFamily = "Bahnschrift Light";
            appearanceSettings10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue10.StyleSettings = appearanceSettings10;
            formatConditionValue10.Value1 = -1;
            gridItemFormatRule19.Condition = formatConditionValue10;
            gridItemFormatRule19.Enabled = false;
            gridItemFormatRule19.Name = "FormatRule 20";
            iconSettings19.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo19.StyleSettings = iconSettings19;
            rangeInfo19.Value = double.NegativeInfinity;
            iconSettings20.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo20.StyleSettings = iconSettings20;
            rangeInfo20.Value = 0;
            rangeInfo20.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet10.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo19,
            rangeInfo20});
            formatConditionRangeSet10.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule20.Condition = formatConditionRangeSet10;
            gridItemFormatRule20.DataItem = measure22;
            gridItemFormatRule20.Name = "FormatRule 21";
            formatConditionValue11.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings11.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings11.FontFamily = "Bahnschrift Light";
            appearanceSettings11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue11.StyleSettings = appearanceSettings11;
            formatConditionValue11.Value1 = -1;
            gridItemFormatRule21.Condition = formatConditionValue11;
            gridItemFormatRule21.DataItem = measure22;
            gridItemFormatRule21.Name = "FormatRule 22";
            iconSettings21.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo21.StyleSettings = iconSettings21;
            rangeInfo21.Value = double.NegativeInfinity;
            iconSettings22.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo22.StyleSettings = iconSettings22;
            rangeInfo22.Value = 0;
            rangeInfo22.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet11.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo21,
            rangeInfo22});
            formatConditionRangeSet11.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule22.Condition = formatConditionRangeSet11;
            gridItemFormatRule22.DataItem = measure23;
            gridItemFormatRule22.Name = "FormatRule 23";
            formatConditionValue12.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings12.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings12.FontFamily = "Bahnschrift Light";
            appearanceSettings12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue12.StyleSettings = appearanceSettings12;
            formatConditionValue12.Value1 = -1;
            gridItemFormatRule23.Condition = formatConditionValue12;
            gridItemFormatRule23.DataItem = measure23;
            gridItemFormatRule23.Name = "FormatRule 24";
            formatConditionValue13.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.ContainsText;
            iconSettings23.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            formatConditionValue13.StyleSettings = iconSettings23;
            formatConditionValue13.Value1 = "Low";
            gridItemFormatRule24.Condition = formatConditionValue13;
            gridItemFormatRule24.Enabled = false;
            gridItemFormatRule24.Name = "FormatRule 25";
            formatConditionValue14.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Greater;
            iconSettings24.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            formatConditionValue14.StyleSettings = iconSettings24;
            formatConditionValue14.Value1 = "Low";
            gridItemFormatRule25.Condition = formatConditionValue14;
            gridItemFormatRule25.Enabled = false;
            gridItemFormatRule25.Name = "FormatRule 26";
            formatConditionValue15.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Greater;
            appearanceSettings13.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue15.StyleSettings = appearanceSettings13;
            formatConditionValue15.Value1 = "x";
            gridItemFormatRule26.Condition = formatConditionValue15;
            gridItemFormatRule26.Enabled = false;
            gridItemFormatRule26.Name = "FormatRule 27";
            iconSettings25.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo23.StyleSettings = iconSettings25;
            rangeInfo23.Value = "0";
            iconSettings26.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo24.StyleSettings = iconSettings26;
            rangeInfo24.Value = 1;
            formatConditionRangeSet12.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo23,
            rangeInfo24});
            formatConditionRangeSet12.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule27.Condition = formatConditionRangeSet12;
            gridItemFormatRule27.DataItem = measure4;
            gridItemFormatRule27.Name = "FormatRule 28";
            formatConditionValue16.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings14.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings14.FontFamily = "Bahnschrift Light";
            appearanceSettings14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue16.StyleSettings = appearanceSettings14;
            formatConditionValue16.Value1 = -2;
            gridItemFormatRule28.Condition = formatConditionValue16;
            gridItemFormatRule28.DataItem = measure4;
            gridItemFormatRule28.Name = "FormatRule 29";
            iconSettings27.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo25.StyleSettings = iconSettings27;
            rangeInfo25.Value = double.NegativeInfinity;
            iconSettings28.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo26.StyleSettings = iconSettings28;
            rangeInfo26.Value = 1;
            formatConditionRangeSet13.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo25,
            rangeInfo26});
            formatConditionRangeSet13.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule29.Condition = formatConditionRangeSet13;
            gridItemFormatRule29.DataItem = measure25;
            gridItemFormatRule29.Name = "FormatRule 30";
            formatConditionValue17.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings15.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue17.StyleSettings = appearanceSettings15;
            formatConditionValue17.Value1 = -1;
            gridItemFormatRule30.Condition = formatConditionValue17;
            gridItemFormatRule30.DataItem = measure25;
            gridItemFormatRule30.Name = "FormatRule 31";
            iconSettings29.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo27.StyleSettings = iconSettings29;
            rangeInfo27.Value = double.NegativeInfinity;
            iconSettings30.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo28.StyleSettings = iconSettings30;
            rangeInfo28.Value = 1;
            rangeInfo28.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet14.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo27,
            rangeInfo28});
            formatConditionRangeSet14.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule31.Condition = formatConditionRangeSet14;
            gridItemFormatRule31.DataItem = measure26;
            gridItemFormatRule31.Name = "FormatRule 32";
            formatConditionValue18.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings16.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue18.StyleSettings = appearanceSettings16;
            formatConditionValue18.Value1 = -1;
            gridItemFormatRule32.Condition = formatConditionValue18;
            gridItemFormatRule32.DataItem = measure26;
            gridItemFormatRule32.Name = "FormatRule 33";
            iconSettings31.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo29.StyleSettings = iconSettings31;
            rangeInfo29.Value = double.NegativeInfinity;
            iconSettings32.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo30.StyleSettings = iconSettings32;
            rangeInfo30.Value = 0;
            rangeInfo30.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet15.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo29,
            rangeInfo30});
            formatConditionRangeSet15.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule33.Condition = formatConditionRangeSet15;
            gridItemFormatRule33.DataItem = measure19;
            gridItemFormatRule33.Name = "FormatRule 15";
            iconSettings33.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo31.StyleSettings = iconSettings33;
            rangeInfo31.Value = double.NegativeInfinity;
            iconSettings34.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo32.StyleSettings = iconSettings34;
            rangeInfo32.Value = 0;
            rangeInfo32.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet16.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo31,
            rangeInfo32});
            formatConditionRangeSet16.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule34.Condition = formatConditionRangeSet16;
            gridItemFormatRule34.DataItem = measure15;
            gridItemFormatRule34.Name = "FormatRule 34";
            formatConditionValue19.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings17.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings17.FontFamily = "Bahnschrift Light";
            appearanceSettings17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue19.StyleSettings = appearanceSettings17;
            formatConditionValue19.Value1 = -1;
            gridItemFormatRule35.Condition = formatConditionValue19;
            gridItemFormatRule35.DataItem = measure15;
            gridItemFormatRule35.Name = "FormatRule 35";
            iconSettings35.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo33.StyleSettings = iconSettings35;
            rangeInfo33.Value = double.NegativeInfinity;
            iconSettings36.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo34.StyleSettings = iconSettings36;
            rangeInfo34.Value = 0;
            rangeInfo34.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet17.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo33,
            rangeInfo34});
            formatConditionRangeSet17.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule36.Condition = formatConditionRangeSet17;
            gridItemFormatRule36.DataItem = measure28;
            gridItemFormatRule36.Name = "FormatRule 36";
            iconSettings37.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo35.StyleSettings = iconSettings37;
            rangeInfo35.Value = double.NegativeInfinity;
            iconSettings38.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo36.StyleSettings = iconSettings38;
            rangeInfo36.Value = 0;
            rangeInfo36.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet18.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo35,
            rangeInfo36});
            formatConditionRangeSet18.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule37.Condition = formatConditionRangeSet18;
            gridItemFormatRule37.DataItem = measure29;
            gridItemFormatRule37.Name = "FormatRule 37";
            formatConditionValue20.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings18.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings18.FontFamily = "Bahnschrift Light";
            appearanceSettings18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue20.StyleSettings = appearanceSettings18;
            formatConditionValue20.Value1 = -1;
            gridItemFormatRule38.Condition = formatConditionValue20;
            gridItemFormatRule38.DataItem = measure29;
            gridItemFormatRule38.Name = "FormatRule 38";
            formatConditionValue21.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings19.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings19.FontFamily = "Bahnschrift Light";
            appearanceSettings19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue21.StyleSettings = appearanceSettings19;
            formatConditionValue21.Value1 = -1;
            gridItemFormatRule39.Condition = formatConditionValue21;
            gridItemFormatRule39.DataItem = measure28;
            gridItemFormatRule39.Name = "FormatRule 39";
            iconSettings39.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorCircledGreenCheck;
            rangeInfo37.StyleSettings = iconSettings39;
            rangeInfo37.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            iconSettings40.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorCircledYellowExclamation;
            rangeInfo38.StyleSettings = iconSettings40;
            rangeInfo38.Value = 1;
            iconSettings41.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorCircledRedCross;
            rangeInfo39.StyleSettings = iconSettings41;
            rangeInfo39.Value = 4;
            formatConditionRangeSet19.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo37,
            rangeInfo38,
            rangeInfo39});
            formatConditionRangeSet19.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule40.Condition = formatConditionRangeSet19;
            gridItemFormatRule40.DataItem = measure2;
            gridItemFormatRule40.Name = "FormatRule 40";
            formatConditionValue22.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.NotEqual;
            appearanceSettings20.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings20.FontFamily = "Bahnschrift Light";
            appearanceSettings20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue22.StyleSettings = appearanceSettings20;
            formatConditionValue22.Value1 = -1;
            gridItemFormatRule41.Condition = formatConditionValue22;
            gridItemFormatRule41.DataItem = measure17;
            gridItemFormatRule41.Name = "FormatRule 41";
            iconSettings42.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorGreenCheck;
            rangeInfo40.StyleSettings = iconSettings42;
            rangeInfo40.Value = double.NegativeInfinity;
            iconSettings43.IconType = DevExpress.DashboardCommon.FormatConditionIconType.IndicatorRedFlag;
            rangeInfo41.StyleSettings = iconSettings43;
            rangeInfo41.Value = 0;
            rangeInfo41.ValueComparison = DevExpress.DashboardCommon.DashboardFormatConditionComparisonType.Greater;
            formatConditionRangeSet20.RangeSet.AddRange(new DevExpress.DashboardCommon.RangeInfo[] {
            rangeInfo40,
            rangeInfo41});
            formatConditionRangeSet20.ValueType = DevExpress.DashboardCommon.DashboardFormatConditionValueType.Number;
            gridItemFormatRule42.Condition = formatConditionRangeSet20;
            gridItemFormatRule42.DataItem = measure17;
            gridItemFormatRule42.Name = "FormatRule 42";
            formatConditionValue23.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings21.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings21.FontFamily = "Bahnschrift Light";
            appearanceSettings21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue23.StyleSettings = appearanceSettings21;
            formatConditionValue23.Value1 = -1;
            gridItemFormatRule43.Condition = formatConditionValue23;
            gridItemFormatRule43.DataItem = measure2;
            gridItemFormatRule43.Name = "FormatRule 43";
            formatConditionValue24.Condition = DevExpress.DashboardCommon.DashboardFormatCondition.Equal;
            appearanceSettings22.AppearanceType = DevExpress.DashboardCommon.FormatConditionAppearanceType.Custom;
            appearanceSettings22.FontFamily = "Bahnschrift Light";
            appearanceSettings22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            formatConditionValue24.StyleSettings = appearanceSettings22;
            formatConditionValue24.Value1 = -1;
            gridItemFormatRule44.Condition = formatConditionValue24;
            gridItemFormatRule44.Enabled = false;
            gridItemFormatRule44.Name = "FormatRule 44";
            this.gridDashboardItem1.FormatRules.AddRange(new DevExpress.DashboardCommon.GridItemFormatRule[] {
            gridItemFormatRule1,
            gridItemFormatRule2,
            gridItemFormatRule3,
            gridItemFormatRule4,
            gridItemFormatRule5,
            gridItemFormatRule6,
            gridItemFormatRule7,
            gridItemFormatRule8,
            gridItemFormatRule9,
            gridItemFormatRule10,
            gridItemFormatRule11,
            gridItemFormatRule12,
            gridItemFormatRule13,
            gridItemFormatRule14,
            gridItemFormatRule15,
            gridItemFormatRule16,
            gridItemFormatRule17,
            gridItemFormatRule18,
            gridItemFormatRule19,
            gridItemFormatRule20,
            gridItemFormatRule21,
            gridItemFormatRule22,
            gridItemFormatRule23,
            gridItemFormatRule24,
            gridItemFormatRule25,
            gridItemFormatRule26,
            gridItemFormatRule27,
            gridItemFormatRule28,
            gridItemFormatRule29,
            gridItemFormatRule30,
            gridItemFormatRule31,
            gridItemFormatRule32,
            gridItemFormatRule33,
            gridItemFormatRule34,
            gridItemFormatRule35,
            gridItemFormatRule36,
            gridItemFormatRule37,
            gridItemFormatRule38,
            gridItemFormatRule39,
            gridItemFormatRule40,
            gridItemFormatRule41,
            gridItemFormatRule42,
            gridItemFormatRule43,
            gridItemFormatRule44});
            this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
            this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
            this.gridDashboardItem1.GridOptions.ShowVerticalLines = false;
            this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
            this.gridDashboardItem1.Name = "PSC Risk profile";
            this.gridDashboardItem1.ParentContainer = this.dashboardTabPage1;
            this.gridDashboardItem1.ShowCaption = false;
            // 
            // dashboardTabPage1
            // 
            this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
            this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
            this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
            this.dashboardTabPage1.Name = "PSC Risk Profile";
            this.dashboardTabPage1.ShowCaption = true;
            this.dashboardTabPage1.ShowItemAsTabPage = false;
            // 
            // tabContainerDashboardItem1
            // 
            this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
            this.tabContainerDashboardItem1.Name = "Tab Container 1";
            this.tabContainerDashboardItem1.ShowCaption = true;
            this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
            this.dashboardTabPage1});
            // 
            // DsbBoardInspPSCRisk
            // 
            this.DataSources.AddRange(new DevExpress.DashboardCommon.IDashboardDataSource[] {
            this.dashboardObjectDataSource6});
            this.Items.AddRange(new DevExpress.DashboardCommon.DashboardItem[] {
            this.tabContainerDashboardItem2,
            this.listBoxDashboardItem5,
            this.textBoxDashboardItem1,
            this.listBoxDashboardItem6,
            this.tabContainerDashboardItem1,
            this.listBoxDashboardItem1,
            this.gridDashboardItem1,
            this.listBoxDashboardItem4});
            dashboardLayoutItem1.DashboardItem = this.listBoxDashboardItem6;
            dashboardLayoutItem1.Weight = 34.252873563218394D;
            dashboardLayoutItem2.DashboardItem = this.listBoxDashboardItem4;
            dashboardLayoutItem2.Weight = 31.03448275862069D;
            dashboardLayoutItem3.DashboardItem = this.listBoxDashboardItem1;
            dashboardLayoutItem3.Weight = 34.71264367816092D;
            dashboardLayoutTabPage1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem1,
            dashboardLayoutItem2,
            dashboardLayoutItem3});
            dashboardLayoutTabPage1.DashboardItem = this.dashboardTabPage7;
            dashboardLayoutTabPage1.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage1.Weight = 100D;
            dashboardLayoutItem4.DashboardItem = this.textBoxDashboardItem1;
            dashboardLayoutItem4.Weight = 10.114942528735632D;
            dashboardLayoutItem5.DashboardItem = this.listBoxDashboardItem5;
            dashboardLayoutItem5.Weight = 89.88505747126437D;
            dashboardLayoutTabPage2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem4,
            dashboardLayoutItem5});
            dashboardLayoutTabPage2.DashboardItem = this.dashboardTabPage8;
            dashboardLayoutTabPage2.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage2.Weight = 100D;
            dashboardLayoutTabContainer1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage1,
            dashboardLayoutTabPage2});
            dashboardLayoutTabContainer1.DashboardItem = this.tabContainerDashboardItem2;
            dashboardLayoutTabContainer1.Weight = 12.335216572504708D;
            dashboardLayoutItem6.DashboardItem = this.gridDashboardItem1;
            dashboardLayoutItem6.Weight = 100D;
            dashboardLayoutTabPage3.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutItem6});
            dashboardLayoutTabPage3.DashboardItem = this.dashboardTabPage1;
            dashboardLayoutTabPage3.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
            dashboardLayoutTabPage3.Weight = 100D;
            dashboardLayoutTabContainer2.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabPage3});
            dashboardLayoutTabContainer2.DashboardItem = this.tabContainerDashboardItem1;
            dashboardLayoutTabContainer2.Weight = 87.6647834274953D;
            dashboardLayoutGroup1.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
            dashboardLayoutTabContainer1,
            dashboardLayoutTabContainer2});
            dashboardLayoutGroup1.DashboardItem = null;
            dashboardLayoutGroup1.Weight = 100D;
            this.LayoutRoot = dashboardLayoutGroup1;
            this.Title.ShowMasterFilterState = false;
            this.Title.Text = "Port State Control Risk Analysis";
            ((System.ComponentModel.ISupportInitialize)(dimension1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dimension8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(measure29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
