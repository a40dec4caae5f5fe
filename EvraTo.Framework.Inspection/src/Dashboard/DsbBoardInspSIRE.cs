using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using DevExpress.DashboardCommon;
using DevExpress.DataAccess.ObjectBinding;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Analysis;

namespace EvraTo.Framework.Inspection.Dashboard
{
	public partial class DsbBoardInspSIRE:DevExpress.DashboardCommon.Dashboard
	{
		/// <summary>
		/// Designer-built layout: the Accepted/Pending/Rejected totals subtract 1 from
		/// CountDistinct when non-matching rows contribute an empty key.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.DashboardCommon.Dimension dimension61 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.CalculatedField calculatedField20 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField21 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField22 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField23 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField24 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField25 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField26 = new DevExpress.DashboardCommon.CalculatedField();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DsbBoardInspSIRE));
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
			DevExpress.DashboardCommon.CalculatedField calculatedField38 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField39 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField40 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField41 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField42 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.CalculatedField calculatedField43 = new DevExpress.DashboardCommon.CalculatedField();
			DevExpress.DashboardCommon.Dimension dimension65 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension66 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure34 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension67 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension68 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure35 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure36 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure37 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure38 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure39 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane1 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries17 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries18 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries19 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries20 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries21 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Measure measure41 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn61 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure42 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn62 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure43 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn63 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure44 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn64 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure45 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn65 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure46 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn66 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Measure measure47 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn67 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Dimension dimension69 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn52 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension70 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure48 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane2 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries22 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension71 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure49 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane3 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries23 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension72 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure50 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension73 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure51 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure52 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension74 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension75 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure53 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane4 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries24 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries25 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries26 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension76 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure55 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension77 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure56 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure54 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension79 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension80 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure57 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane5 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries27 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries28 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries29 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension81 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure58 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension82 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.ChartPane chartPane6 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries30 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension84 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure59 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension85 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension86 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure60 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension87 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension88 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.ChartPane chartPane7 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries31 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension89 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension90 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure61 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure62 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure63 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension91 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension92 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.ChartPane chartPane8 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries32 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries33 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries34 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension94 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension95 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure65 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure66 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure67 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure68 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure69 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure70 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension96 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure71 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure72 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure73 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure74 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure75 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure76 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension97 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension98 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure77 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure78 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure79 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure80 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension99 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension100 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure82 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension101 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension102 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension103 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure83 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.ChartPane chartPane9 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries35 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries36 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension104 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure84 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension105 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.ChartPane chartPane10 = new DevExpress.DashboardCommon.ChartPane();
			DevExpress.DashboardCommon.SimpleSeries simpleSeries37 = new DevExpress.DashboardCommon.SimpleSeries();
			DevExpress.DashboardCommon.Dimension dimension106 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure85 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure86 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension107 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Measure measure87 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Measure measure88 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.Dimension dimension109 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn67 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension111 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn68 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension108 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn69 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension110 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn70 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension112 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn71 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension114 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn72 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Measure measure91 = new DevExpress.DashboardCommon.Measure();
			DevExpress.DashboardCommon.GridMeasureColumn gridMeasureColumn74 = new DevExpress.DashboardCommon.GridMeasureColumn();
			DevExpress.DashboardCommon.Dimension dimension116 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.GridDimensionColumn gridDimensionColumn73 = new DevExpress.DashboardCommon.GridDimensionColumn();
			DevExpress.DashboardCommon.Dimension dimension117 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension118 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension120 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.Dimension dimension121 = new DevExpress.DashboardCommon.Dimension();
			DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup31 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
			DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutGroup20 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup17 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem61 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem62 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem63 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup18 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem64 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem65 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup19 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem66 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem67 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabContainer dashboardLayoutGroup30 = new DevExpress.DashboardCommon.DashboardLayoutTabContainer();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup22 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem68 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem69 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutGroup dashboardLayoutGroup21 = new DevExpress.DashboardCommon.DashboardLayoutGroup();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem70 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem71 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup23 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem72 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem73 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup24 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem74 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem75 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup25 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem76 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem77 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup26 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem78 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem79 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup27 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem80 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem81 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup28 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem82 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem83 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardLayoutTabPage dashboardLayoutGroup29 = new DevExpress.DashboardCommon.DashboardLayoutTabPage();
			DevExpress.DashboardCommon.DashboardLayoutItem dashboardLayoutItem84 = new DevExpress.DashboardCommon.DashboardLayoutItem();
			DevExpress.DashboardCommon.DashboardParameter dashboardParameter20 = new DevExpress.DashboardCommon.DashboardParameter();
			DevExpress.DashboardCommon.DashboardParameter dashboardParameter21 = new DevExpress.DashboardCommon.DashboardParameter();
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
			this.chartDashboardItem8 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.chartDashboardItem4 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.dashboardTabPage4 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.chartDashboardItem9 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.chartDashboardItem3 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.dashboardTabPage6 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.pivotDashboardItem13 = new DevExpress.DashboardCommon.PivotDashboardItem();
			this.chartDashboardItem17 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.dashboardTabPage10 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.chartDashboardItem18 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.pivotDashboardItem2 = new DevExpress.DashboardCommon.PivotDashboardItem();
			this.dashboardTabPage9 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.pivotDashboardItem3 = new DevExpress.DashboardCommon.PivotDashboardItem();
			this.pivotDashboardItem1 = new DevExpress.DashboardCommon.PivotDashboardItem();
			this.dashboardTabPage5 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.chartDashboardItem5 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.chartDashboardItem6 = new DevExpress.DashboardCommon.ChartDashboardItem();
			this.dashboardTabPage3 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.pivotDashboardItem4 = new DevExpress.DashboardCommon.PivotDashboardItem();
			this.gridDashboardItem2 = new DevExpress.DashboardCommon.GridDashboardItem();
			this.dashboardTabPage2 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.tabContainerDashboardItem1 = new DevExpress.DashboardCommon.TabContainerDashboardItem();
			this.dashboardTabPage11 = new DevExpress.DashboardCommon.DashboardTabPage();
			this.listBoxDashboardItem2 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
			this.listBoxDashboardItem4 = new DevExpress.DashboardCommon.ListBoxDashboardItem();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension61)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension65)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension66)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension67)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension68)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure45)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure47)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension69)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension70)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension71)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure49)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension72)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure50)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension73)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure51)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure52)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension74)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension75)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure53)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension76)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure55)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension77)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure56)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure54)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension79)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension80)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure57)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension81)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure58)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension82)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension84)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure59)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension85)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension86)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure60)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension87)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension88)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension89)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension90)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure61)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure62)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure63)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension91)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension92)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension94)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension95)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure65)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure66)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure67)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure68)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure69)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure70)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension96)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure71)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure72)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure73)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure74)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure75)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure76)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension97)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension98)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure77)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure78)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure79)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure80)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension99)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension100)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure82)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension101)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension102)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension103)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure83)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension104)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure84)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension105)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension106)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure85)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure86)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension107)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure87)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure88)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension109)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension111)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension108)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension110)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension112)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension114)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(measure91)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension116)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension117)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension118)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension120)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dimension121)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.listBoxDashboardItem6.ComponentName = "listBoxDashboardItem6";
			dimension61.DataMember = "office";
			this.listBoxDashboardItem6.DataItemRepository.Clear();
			this.listBoxDashboardItem6.DataItemRepository.Add(dimension61, "DataItem0");
			this.listBoxDashboardItem6.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem6.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[]{
			dimension61});
			this.listBoxDashboardItem6.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem6.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem6.Name = "Offices";
			this.listBoxDashboardItem6.ParentContainer = this.dashboardTabPage7;
			this.listBoxDashboardItem6.ShowCaption = true;
			calculatedField20.Expression = "Iif([acceptStatus] = 1, [documentKey], \'\')";
			calculatedField20.Name = "Accepted";
			calculatedField21.Expression = "Iif([acceptStatus] = 0, [documentKey], \'\')";
			calculatedField21.Name = "Pending";
			calculatedField22.Expression = "Iif([acceptStatus] = 2, [documentKey], \'\')";
			calculatedField22.Name = "Rejected";
			calculatedField23.Expression = "Sum(Iif([sireYesNoNotSeen] = \'N\', ToInt([response]), 0.0))";
			calculatedField23.Name = "Observations";
			calculatedField24.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Observations] / CountDistinct([doc" +
                "umentKey]), 0.0), 2)";
			calculatedField24.Name = "Obs per Inspections";
			calculatedField25.Expression = "Round(Iif(CountDistinct([documentKey]) > 0, [Rejected Total] / CountDistinct([doc" +
                "umentKey]), 0.0) * 100.0, 2)";
			calculatedField25.Name = "Rejected Rate";
			calculatedField26.Expression = resources.GetString("calculatedField7.Expression");
			calculatedField26.Name = "DWT Classification";
			calculatedField27.Expression = resources.GetString("calculatedField8.Expression");
			calculatedField27.Name = "Year Classifcation";
			calculatedField28.Expression = resources.GetString("calculatedField9.Expression");
			calculatedField28.Name = "Region";
			calculatedField29.Expression = "[inspectionDateYear] + \'Q\' + [inspDateQuarter]";
			calculatedField29.Name = "Quarter";
			calculatedField30.Expression = "Iif(CountDistinct([Accepted]) > 0, CountDistinct([Accepted]) - Iif(Min([Accepted]) = \'\', 1, 0), 0)";
			calculatedField30.Name = "Accepted Total";
			calculatedField31.Expression = "Iif(CountDistinct([Pending]) > 0, CountDistinct([Pending]) - Iif(Min([Pending]) = \'\', 1, 0), 0)";
			calculatedField31.Name = "Pending Total";
			calculatedField32.Expression = "Iif(CountDistinct([Rejected]) > 0, CountDistinct([Rejected]) - Iif(Min([Rejected]) = \'\', 1, 0), 0.0)";
			calculatedField32.Name = "Rejected Total";
			calculatedField33.Expression = "\' \'";
			calculatedField33.Name = "Spacer";
			calculatedField34.Expression = "GetYear(Now()) - [yearbuilt]";
			calculatedField34.Name = "Age";
			calculatedField35.Expression = "Iif([dwtNo] < 20000, 20000, [dwtNo] < 50000, 50000, [dwtNo] < 80000, 80000, [dwt" +
                "No] < 130000, 130000, [dwtNo] < 170000, 170000, [dwtNo] > 170000, 180000, 0)";
			calculatedField35.Name = "DWT Class No";
			calculatedField36.Expression = "Iif(GetYear(Now()) - [yearbuilt] < 5, 5, GetYear(Now()) - [yearbuilt] < 10, 10, " +
                "GetYear(Now()) - [yearbuilt] < 15, 15, GetYear(Now()) - [yearbuilt] < 20, 20, Ge" +
                "tYear(Now()) - [yearbuilt] < 25, 25, 30)";
			calculatedField36.Name = "Year Class No";
			calculatedField37.Expression = "Aggr(CountDistinct([documentKey]))";
			calculatedField37.Name = "No Inspections";
			calculatedField38.Expression = "Round(Iif(Sum([No Inspections]) > 0, [Observations] / Sum([No Inspections]), 0.0)" +
                ", 2)";
			calculatedField38.Name = "Rate";
			calculatedField39.Expression = "ToDecimal(IsNull([questionNumFull], 0))";
			calculatedField39.Name = "Question";
			calculatedField40.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [quarterInspection])";
			calculatedField40.Name = "No Inspections Per Quart ";
			calculatedField41.Expression = "Round(Iif(Sum([No Inspections Per Quart ]) > 0, [Observations] / Sum([No Inspecti" +
                "ons Per Quart ]), 0.0), 2)";
			calculatedField41.Name = "Rate per Quart";
			calculatedField42.Expression = "Aggr(CountDistinct(IsNull([documentKey], \'\')), [inspDateMonthYear])";
			calculatedField42.Name = "No inspections per month";
			calculatedField43.Expression = "Round(Iif(Sum([No inspections per month]) > 0, [Observations] / Sum([No inspectio" +
                "ns per month]), 0.0), 2)";
			calculatedField43.Name = "Calculated Field 1";
			this.dashboardObjectDataSource6.CalculatedFields.AddRange(new DevExpress.DashboardCommon.CalculatedField[] {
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
			calculatedField37,
			calculatedField38,
			calculatedField39,
			calculatedField40,
			calculatedField41,
			calculatedField42,
			calculatedField43});
			this.dashboardObjectDataSource6.ComponentName = "dashboardObjectDataSource6";
			this.dashboardObjectDataSource6.DataSource = typeof(EvraTo.Framework.Common.Model.Analysis.SireInspection);
			this.dashboardObjectDataSource6.Name = "SIRERpts";
			this.dashboardTabPage7.ComponentName = "dashboardTabPage7";
			this.dashboardTabPage7.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage7.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage7.Name = "Vessel Filters";
			this.dashboardTabPage7.ShowCaption = true;
			this.listBoxDashboardItem1.ComponentName = "listBoxDashboardItem1";
			dimension65.DataMember = "Region";
			this.listBoxDashboardItem1.DataItemRepository.Clear();
			this.listBoxDashboardItem1.DataItemRepository.Add(dimension65, "DataItem0");
			this.listBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem1.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[]{
			dimension65});
			this.listBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem1.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem1.Name = "Regions";
			this.listBoxDashboardItem1.ParentContainer = this.dashboardTabPage7;
			this.listBoxDashboardItem1.ShowCaption = true;
			this.listBoxDashboardItem3.ComponentName = "listBoxDashboardItem3";
			dimension66.DataMember = "type";
			this.listBoxDashboardItem3.DataItemRepository.Clear();
			this.listBoxDashboardItem3.DataItemRepository.Add(dimension66, "DataItem0");
			this.listBoxDashboardItem3.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem3.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[]{
			dimension66});
			this.listBoxDashboardItem3.FilterString = "[DataItem0] <> \'error\'";
			this.listBoxDashboardItem3.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem3.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem3.Name = "Type";
			this.listBoxDashboardItem3.ParentContainer = this.dashboardTabPage7;
			this.listBoxDashboardItem3.ShowCaption = true;
			this.textBoxDashboardItem1.ComponentName = "textBoxDashboardItem1";
			measure34.DataMember = "VesselName";
			measure34.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			this.textBoxDashboardItem1.DataItemRepository.Clear();
			this.textBoxDashboardItem1.DataItemRepository.Add(measure34, "DataItem0");
			this.textBoxDashboardItem1.DataSource = this.dashboardObjectDataSource6;
			this.textBoxDashboardItem1.InnerRtf = resources.GetString("textBoxDashboardItem1.InnerRtf");
			this.textBoxDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
			this.textBoxDashboardItem1.Name = "Vessels:";
			this.textBoxDashboardItem1.ParentContainer = this.dashboardTabPage8;
			this.textBoxDashboardItem1.ShowCaption = false;
			this.textBoxDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[]{
			measure34});
			this.dashboardTabPage8.ComponentName = "dashboardTabPage8";
			this.dashboardTabPage8.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage8.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage8.Name = "Vessels";
			this.dashboardTabPage8.ShowCaption = true;
			this.listBoxDashboardItem5.ComponentName = "listBoxDashboardItem5";
			dimension67.DataMember = "VesselName";
			this.listBoxDashboardItem5.DataItemRepository.Clear();
			this.listBoxDashboardItem5.DataItemRepository.Add(dimension67, "DataItem0");
			this.listBoxDashboardItem5.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem5.EnableSearch = true;
			this.listBoxDashboardItem5.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[]{
			dimension67});
			this.listBoxDashboardItem5.FilterString = "";
			this.listBoxDashboardItem5.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem5.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem5.Name = "Vessels";
			this.listBoxDashboardItem5.ParentContainer = this.dashboardTabPage8;
			this.listBoxDashboardItem5.ShowCaption = false;
			this.tabContainerDashboardItem2.ComponentName = "tabContainerDashboardItem2";
			this.tabContainerDashboardItem2.Name = "Tab Container 2";
			this.tabContainerDashboardItem2.ShowCaption = true;
			this.tabContainerDashboardItem2.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[]{
			this.dashboardTabPage7,
			this.dashboardTabPage11,
			this.dashboardTabPage8});
			dimension68.DataMember = "Quarter";
			dimension68.SortOrder = DevExpress.DashboardCommon.DimensionSortOrder.Descending;
			this.chartDashboardItem1.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[]{
			dimension68});
			this.chartDashboardItem1.AxisX.TitleVisible = false;
			this.chartDashboardItem1.ComponentName = "chartDashboardItem1";
			measure35.DataMember = "documentKey";
			measure35.Name = "No. of Inspections";
			measure35.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure35.NumericFormat.IncludeGroupSeparator = true;
			measure35.NumericFormat.Precision = 0;
			measure35.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure35.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure36.DataMember = "Accepted Total";
			measure36.Name = "Accepted";
			measure36.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure36.NumericFormat.Precision = 0;
			measure36.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure37.DataMember = "Rejected Total";
			measure37.Name = "Rejected";
			measure37.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure37.NumericFormat.Precision = 0;
			measure37.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure38.DataMember = "Pending Total";
			measure38.Name = "Pending";
			measure38.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure38.NumericFormat.Precision = 0;
			measure38.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure39.DataMember = "Observations";
			measure39.Name = "Number of Observations";
			measure39.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			this.chartDashboardItem1.DataItemRepository.Clear();
			this.chartDashboardItem1.DataItemRepository.Add(measure35, "DataItem0");
			this.chartDashboardItem1.DataItemRepository.Add(dimension68, "DataItem5");
			this.chartDashboardItem1.DataItemRepository.Add(measure36, "DataItem1");
			this.chartDashboardItem1.DataItemRepository.Add(measure37, "DataItem4");
			this.chartDashboardItem1.DataItemRepository.Add(measure38, "DataItem3");
			this.chartDashboardItem1.DataItemRepository.Add(measure39, "DataItem2");
			this.chartDashboardItem1.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem1.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem1.Name = "";
			chartPane1.Name = "Pane 1";
			chartPane1.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane1.PrimaryAxisY.ShowGridLines = true;
			chartPane1.PrimaryAxisY.TitleVisible = false;
			chartPane1.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane1.SecondaryAxisY.ShowGridLines = false;
			chartPane1.SecondaryAxisY.TitleVisible = true;
			simpleSeries17.DataItemContainer.AddDataItem("Value", measure35);
			simpleSeries18.DataItemContainer.AddDataItem("Value", measure36);
			simpleSeries19.DataItemContainer.AddDataItem("Value", measure37);
			simpleSeries20.DataItemContainer.AddDataItem("Value", measure38);
			simpleSeries21.PlotOnSecondaryAxis = true;
			simpleSeries21.DataItemContainer.AddDataItem("Value", measure39);
			chartPane1.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries17,
			simpleSeries18,
			simpleSeries19,
			simpleSeries20,
			simpleSeries21});
			this.chartDashboardItem1.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane1});
			this.chartDashboardItem1.ParentContainer = this.dashboardTabPage1;
			this.chartDashboardItem1.ShowCaption = true;
			this.dashboardTabPage1.ComponentName = "dashboardTabPage1";
			this.dashboardTabPage1.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage1.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage1.Name = "Acceptance Status";
			this.dashboardTabPage1.ShowCaption = true;
			this.dashboardTabPage1.ShowItemAsTabPage = false;
			measure41.DataMember = "documentKey";
			measure41.Name = "No. of Inspections";
			measure41.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure41.NumericFormat.Precision = 0;
			measure41.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure41.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			gridMeasureColumn61.Weight = 86.80851063829788;
			gridMeasureColumn61.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn61.DataItemContainer.AddDataItem("Measure", measure41);
			measure42.DataMember = "Accepted Total";
			measure42.Name = "Accepted";
			measure42.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure42.NumericFormat.Precision = 0;
			measure42.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			gridMeasureColumn62.Weight = 77.44680851063829;
			gridMeasureColumn62.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn62.DataItemContainer.AddDataItem("Measure", measure42);
			measure43.DataMember = "Rejected Total";
			measure43.Name = "Rejected";
			measure43.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure43.NumericFormat.Precision = 0;
			measure43.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			gridMeasureColumn63.Weight = 86.80851063829788;
			gridMeasureColumn63.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn63.DataItemContainer.AddDataItem("Measure", measure43);
			measure44.DataMember = "Pending Total";
			measure44.Name = "Pending";
			measure44.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure44.NumericFormat.Precision = 0;
			measure44.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			gridMeasureColumn64.Weight = 88.51063829787235;
			gridMeasureColumn64.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn64.DataItemContainer.AddDataItem("Measure", measure44);
			measure45.DataMember = "Observations";
			measure45.Name = "Number of Observations";
			measure45.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure45.NumericFormat.Precision = 0;
			measure45.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure45.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			gridMeasureColumn65.Weight = 103.82978723404256;
			gridMeasureColumn65.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn65.DataItemContainer.AddDataItem("Measure", measure45);
			measure46.DataMember = "Obs per Inspections";
			measure46.Name = "Obs per Inspection";
			measure46.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure46.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			gridMeasureColumn66.Weight = 73.19148936170212;
			gridMeasureColumn66.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn66.DataItemContainer.AddDataItem("Measure", measure46);
			measure47.DataMember = "Rejected Rate";
			measure47.Name = "Rejected Rate(%)";
			measure47.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure47.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			gridMeasureColumn67.Weight = 74.8936170212766;
			gridMeasureColumn67.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn67.DataItemContainer.AddDataItem("Measure", measure47);
			dimension69.DataMember = "Spacer";
			dimension69.Name = " ";
			gridDimensionColumn52.Weight = 8.51063829787234;
			gridDimensionColumn52.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn52.DataItemContainer.AddDataItem("Dimension", dimension69);
			this.gridDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
			gridMeasureColumn61,
			gridMeasureColumn62,
			gridMeasureColumn63,
			gridMeasureColumn64,
			gridMeasureColumn65,
			gridMeasureColumn66,
			gridMeasureColumn67,
			gridDimensionColumn52});
			this.gridDashboardItem1.ComponentName = "gridDashboardItem1";
			this.gridDashboardItem1.DataItemRepository.Clear();
			this.gridDashboardItem1.DataItemRepository.Add(measure45, "DataItem4");
			this.gridDashboardItem1.DataItemRepository.Add(measure46, "DataItem5");
			this.gridDashboardItem1.DataItemRepository.Add(measure47, "DataItem6");
			this.gridDashboardItem1.DataItemRepository.Add(measure41, "DataItem0");
			this.gridDashboardItem1.DataItemRepository.Add(measure42, "DataItem1");
			this.gridDashboardItem1.DataItemRepository.Add(measure43, "DataItem2");
			this.gridDashboardItem1.DataItemRepository.Add(measure44, "DataItem3");
			this.gridDashboardItem1.DataItemRepository.Add(dimension69, "DataItem7");
			this.gridDashboardItem1.DataSource = this.dashboardObjectDataSource6;
			this.gridDashboardItem1.GridOptions.ColumnWidthMode = DevExpress.DashboardCommon.GridColumnWidthMode.Manual;
			this.gridDashboardItem1.GridOptions.EnableBandedRows = true;
			this.gridDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
			this.gridDashboardItem1.Name = "Rolling 12 months";
			this.gridDashboardItem1.ParentContainer = this.dashboardTabPage1;
			this.gridDashboardItem1.ShowCaption = true;
			dimension70.DataMember = "Quarter";
			this.chartDashboardItem2.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension70});
			this.chartDashboardItem2.AxisX.TitleVisible = false;
			this.chartDashboardItem2.ComponentName = "chartDashboardItem2";
			measure48.DataMember = "Obs per Inspections";
			measure48.Name = "Observations per Inspections";
			measure48.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure48.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			this.chartDashboardItem2.DataItemRepository.Clear();
			this.chartDashboardItem2.DataItemRepository.Add(measure48, "DataItem1");
			this.chartDashboardItem2.DataItemRepository.Add(dimension70, "DataItem0");
			this.chartDashboardItem2.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem2.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem2.Legend.Visible = false;
			this.chartDashboardItem2.Name = "";
			chartPane2.Name = "Pane 1";
			chartPane2.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane2.PrimaryAxisY.ShowGridLines = true;
			chartPane2.PrimaryAxisY.TitleVisible = true;
			chartPane2.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane2.SecondaryAxisY.ShowGridLines = false;
			chartPane2.SecondaryAxisY.TitleVisible = true;
			simpleSeries22.DataItemContainer.AddDataItem("Value", measure48);
			chartPane2.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries22});
			this.chartDashboardItem2.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane2});
			this.chartDashboardItem2.ParentContainer = this.dashboardTabPage1;
			this.chartDashboardItem2.Rotated = true;
			this.chartDashboardItem2.ShowCaption = false;
			dimension71.DataMember = "Quarter";
			this.chartDashboardItem8.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension71});
			this.chartDashboardItem8.AxisX.TitleVisible = false;
			this.chartDashboardItem8.ComponentName = "chartDashboardItem8";
			measure49.DataMember = "Rejected Rate";
			measure49.Name = "Rejection Rate";
			this.chartDashboardItem8.DataItemRepository.Clear();
			this.chartDashboardItem8.DataItemRepository.Add(measure49, "DataItem1");
			this.chartDashboardItem8.DataItemRepository.Add(dimension71, "DataItem0");
			this.chartDashboardItem8.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem8.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem8.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem8.Legend.Visible = false;
			this.chartDashboardItem8.Name = "Rejection Rate";
			chartPane3.Name = "Pane 1";
			chartPane3.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane3.PrimaryAxisY.ShowGridLines = true;
			chartPane3.PrimaryAxisY.TitleVisible = true;
			chartPane3.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane3.SecondaryAxisY.ShowGridLines = false;
			chartPane3.SecondaryAxisY.TitleVisible = true;
			simpleSeries23.DataItemContainer.AddDataItem("Value", measure49);
			chartPane3.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries23});
			this.chartDashboardItem8.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane3});
			this.chartDashboardItem8.ParentContainer = this.dashboardTabPage1;
			this.chartDashboardItem8.Rotated = true;
			this.chartDashboardItem8.ShowCaption = false;
			dimension72.DataMember = "DWT Classification";
			measure50.DataMember = "DWT Class No";
			measure50.SummaryType = DevExpress.DashboardCommon.SummaryType.Average;
			dimension72.SortByMeasure = measure50;
			this.chartDashboardItem4.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension72});
			this.chartDashboardItem4.AxisX.TitleVisible = true;
			this.chartDashboardItem4.ComponentName = "chartDashboardItem4";
			dimension73.DataMember = "type";
			measure51.DataMember = "Observations";
			measure51.Name = "No. of Observations";
			measure52.DataMember = "Obs per Inspections";
			dimension74.DataMember = "currentQuarter";
			dimension75.DataMember = "quarterInspection";
			measure53.DataMember = "documentKey";
			measure53.Name = "No. of Inspections";
			measure53.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure53.NumericFormat.Precision = 0;
			measure53.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure53.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			this.chartDashboardItem4.DataItemRepository.Clear();
			this.chartDashboardItem4.DataItemRepository.Add(dimension73, "DataItem0");
			this.chartDashboardItem4.DataItemRepository.Add(dimension72, "DataItem1");
			this.chartDashboardItem4.DataItemRepository.Add(measure51, "DataItem5");
			this.chartDashboardItem4.DataItemRepository.Add(measure52, "DataItem3");
			this.chartDashboardItem4.DataItemRepository.Add(dimension74, "DataItem4");
			this.chartDashboardItem4.DataItemRepository.Add(dimension75, "DataItem6");
			this.chartDashboardItem4.DataItemRepository.Add(measure53, "DataItem7");
			this.chartDashboardItem4.DataItemRepository.Add(measure50, "DataItem2");
			this.chartDashboardItem4.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem4.FilterString = "[DataItem4] = [DataItem6]";
			this.chartDashboardItem4.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension73,
			dimension74,
			dimension75});
			this.chartDashboardItem4.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure50});
			this.chartDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem4.Legend.Visible = false;
			this.chartDashboardItem4.Name = "By DWT";
			chartPane4.Name = "Pane 1";
			chartPane4.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane4.PrimaryAxisY.ShowGridLines = true;
			chartPane4.PrimaryAxisY.TitleVisible = false;
			chartPane4.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane4.SecondaryAxisY.ShowGridLines = false;
			chartPane4.SecondaryAxisY.TitleVisible = false;
			simpleSeries24.DataItemContainer.AddDataItem("Value", measure53);
			simpleSeries25.DataItemContainer.AddDataItem("Value", measure51);
			simpleSeries26.PlotOnSecondaryAxis = true;
			simpleSeries26.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
			simpleSeries26.DataItemContainer.AddDataItem("Value", measure52);
			chartPane4.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries24,
			simpleSeries25,
			simpleSeries26});
			this.chartDashboardItem4.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane4});
			this.chartDashboardItem4.ParentContainer = this.dashboardTabPage4;
			this.chartDashboardItem4.ShowCaption = true;
			this.dashboardTabPage4.ComponentName = "dashboardTabPage4";
			this.dashboardTabPage4.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage4.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage4.Name = "By DWT/AGE";
			this.dashboardTabPage4.ShowCaption = true;
			this.dashboardTabPage4.ShowItemAsTabPage = false;
			dimension76.DataMember = "Year Classifcation";
			measure55.DataMember = "Year Class No";
			measure55.SummaryType = DevExpress.DashboardCommon.SummaryType.Average;
			dimension76.SortByMeasure = measure55;
			this.chartDashboardItem9.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension76});
			this.chartDashboardItem9.AxisX.Title = "Vessel Age (yrs)";
			this.chartDashboardItem9.AxisX.TitleVisible = true;
			this.chartDashboardItem9.ComponentName = "chartDashboardItem9";
			dimension77.DataMember = "type";
			measure56.DataMember = "Observations";
			measure56.Name = "No. of Observations";
			measure54.DataMember = "Obs per Inspections";
			dimension79.DataMember = "quarterInspection";
			dimension80.DataMember = "currentQuarter";
			measure57.DataMember = "documentKey";
			measure57.Name = "No. of Inspections";
			measure57.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure57.NumericFormat.Precision = 0;
			measure57.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure57.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			this.chartDashboardItem9.DataItemRepository.Clear();
			this.chartDashboardItem9.DataItemRepository.Add(dimension77, "DataItem0");
			this.chartDashboardItem9.DataItemRepository.Add(measure56, "DataItem5");
			this.chartDashboardItem9.DataItemRepository.Add(measure54, "DataItem3");
			this.chartDashboardItem9.DataItemRepository.Add(dimension76, "DataItem1");
			this.chartDashboardItem9.DataItemRepository.Add(dimension79, "DataItem4");
			this.chartDashboardItem9.DataItemRepository.Add(dimension80, "DataItem6");
			this.chartDashboardItem9.DataItemRepository.Add(measure57, "DataItem7");
			this.chartDashboardItem9.DataItemRepository.Add(measure55, "DataItem2");
			this.chartDashboardItem9.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem9.FilterString = "[DataItem6] = [DataItem4]";
			this.chartDashboardItem9.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension77,
			dimension79,
			dimension80});
			this.chartDashboardItem9.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure55});
			this.chartDashboardItem9.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem9.Legend.Visible = false;
			this.chartDashboardItem9.Name = "By Age";
			chartPane5.Name = "Pane 1";
			chartPane5.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane5.PrimaryAxisY.ShowGridLines = true;
			chartPane5.PrimaryAxisY.TitleVisible = false;
			chartPane5.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane5.SecondaryAxisY.ShowGridLines = false;
			chartPane5.SecondaryAxisY.TitleVisible = false;
			simpleSeries27.DataItemContainer.AddDataItem("Value", measure57);
			simpleSeries28.DataItemContainer.AddDataItem("Value", measure56);
			simpleSeries29.PlotOnSecondaryAxis = true;
			simpleSeries29.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
			simpleSeries29.DataItemContainer.AddDataItem("Value", measure54);
			chartPane5.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries27,
			simpleSeries28,
			simpleSeries29});
			this.chartDashboardItem9.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane5});
			this.chartDashboardItem9.ParentContainer = this.dashboardTabPage4;
			this.chartDashboardItem9.ShowCaption = true;
			dimension81.DataMember = "Quarter";
			this.chartDashboardItem3.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension81});
			this.chartDashboardItem3.AxisX.NumericFormat.Precision = 0;
			this.chartDashboardItem3.AxisX.TitleVisible = false;
			this.chartDashboardItem3.ComponentName = "chartDashboardItem3";
			measure58.DataMember = "Observations";
			measure58.Name = "Number of Observations";
			measure58.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			dimension82.DataMember = "chapterNo";
			dimension82.Name = "Chapter";
			this.chartDashboardItem3.DataItemRepository.Clear();
			this.chartDashboardItem3.DataItemRepository.Add(measure58, "DataItem1");
			this.chartDashboardItem3.DataItemRepository.Add(dimension81, "DataItem2");
			this.chartDashboardItem3.DataItemRepository.Add(dimension82, "DataItem0");
			this.chartDashboardItem3.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem3.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem3.Name = "";
			chartPane6.Name = "Pane 1";
			chartPane6.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane6.PrimaryAxisY.ShowGridLines = true;
			chartPane6.PrimaryAxisY.TitleVisible = true;
			chartPane6.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane6.SecondaryAxisY.ShowGridLines = false;
			chartPane6.SecondaryAxisY.TitleVisible = true;
			simpleSeries30.DataItemContainer.AddDataItem("Value", measure58);
			chartPane6.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries30});
			this.chartDashboardItem3.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane6});
			this.chartDashboardItem3.ParentContainer = this.dashboardTabPage6;
			this.chartDashboardItem3.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension82});
			this.chartDashboardItem3.ShowCaption = true;
			this.dashboardTabPage6.ComponentName = "dashboardTabPage6";
			this.dashboardTabPage6.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage6.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage6.Name = "By Chapter";
			this.dashboardTabPage6.ShowCaption = true;
			this.dashboardTabPage6.ShowItemAsTabPage = false;
			dimension84.DataMember = "Quarter";
			this.pivotDashboardItem13.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension84});
			this.pivotDashboardItem13.ComponentName = "pivotDashboardItem13";
			measure59.DataMember = "Observations";
			this.pivotDashboardItem13.DataItemRepository.Clear();
			this.pivotDashboardItem13.DataItemRepository.Add(measure59, "DataItem1");
			this.pivotDashboardItem13.DataItemRepository.Add(dimension84, "DataItem0");
			this.pivotDashboardItem13.DataSource = this.dashboardObjectDataSource6;
			this.pivotDashboardItem13.InteractivityOptions.IgnoreMasterFilters = false;
			this.pivotDashboardItem13.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
			this.pivotDashboardItem13.Name = "Totals";
			this.pivotDashboardItem13.ParentContainer = this.dashboardTabPage6;
			this.pivotDashboardItem13.ShowCaption = true;
			this.pivotDashboardItem13.ShowColumnGrandTotals = false;
			this.pivotDashboardItem13.ShowColumnTotals = false;
			this.pivotDashboardItem13.ShowRowGrandTotals = false;
			this.pivotDashboardItem13.ShowRowTotals = false;
			this.pivotDashboardItem13.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure59});
			dimension85.DataMember = "inspectingCompany";
			dimension86.DataMember = "chapterNo";
			dimension86.Name = "Chapter";
			this.chartDashboardItem17.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension85,
			dimension86});
			this.chartDashboardItem17.AxisX.EnableZooming = true;
			this.chartDashboardItem17.AxisX.Title = "Company";
			this.chartDashboardItem17.AxisX.TitleVisible = true;
			this.chartDashboardItem17.ComponentName = "chartDashboardItem17";
			measure60.DataMember = "Observations";
			measure60.Name = "Number of Observations";
			measure60.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			dimension87.DataMember = "currentQuarter";
			dimension88.DataMember = "quarterInspection";
			this.chartDashboardItem17.DataItemRepository.Clear();
			this.chartDashboardItem17.DataItemRepository.Add(measure60, "DataItem2");
			this.chartDashboardItem17.DataItemRepository.Add(dimension85, "DataItem1");
			this.chartDashboardItem17.DataItemRepository.Add(dimension86, "DataItem0");
			this.chartDashboardItem17.DataItemRepository.Add(dimension87, "DataItem3");
			this.chartDashboardItem17.DataItemRepository.Add(dimension88, "DataItem4");
			this.chartDashboardItem17.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem17.FilterString = "[DataItem3] = [DataItem4]";
			this.chartDashboardItem17.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension87,
			dimension88});
			this.chartDashboardItem17.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem17.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem17.Name = "";
			chartPane7.Name = "Pane 1";
			chartPane7.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane7.PrimaryAxisY.ShowGridLines = true;
			chartPane7.PrimaryAxisY.TitleVisible = true;
			chartPane7.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane7.SecondaryAxisY.ShowGridLines = false;
			chartPane7.SecondaryAxisY.TitleVisible = true;
			simpleSeries31.DataItemContainer.AddDataItem("Value", measure60);
			chartPane7.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries31});
			this.chartDashboardItem17.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane7});
			this.chartDashboardItem17.ParentContainer = this.dashboardTabPage10;
			this.chartDashboardItem17.ShowCaption = true;
			this.dashboardTabPage10.ComponentName = "dashboardTabPage10";
			this.dashboardTabPage10.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage10.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage10.Name = "By Inspection Company";
			this.dashboardTabPage10.ShowCaption = true;
			this.dashboardTabPage10.ShowItemAsTabPage = false;
			dimension89.DataMember = "inspectingCompany";
			dimension90.DataMember = "chapterNo";
			dimension90.Name = "Chapter";
			this.chartDashboardItem18.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension89,
			dimension90});
			this.chartDashboardItem18.AxisX.EnableZooming = true;
			this.chartDashboardItem18.AxisX.Title = "Company";
			this.chartDashboardItem18.AxisX.TitleVisible = true;
			this.chartDashboardItem18.ComponentName = "chartDashboardItem18";
			measure61.DataMember = "documentKey";
			measure61.Name = "No. of Inspections";
			measure61.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure62.DataMember = "Observations";
			measure63.DataMember = "Obs per Inspections";
			measure63.Name = "Rate";
			dimension91.DataMember = "quarterInspection";
			dimension92.DataMember = "currentQuarter";
			this.chartDashboardItem18.DataItemRepository.Clear();
			this.chartDashboardItem18.DataItemRepository.Add(measure61, "DataItem2");
			this.chartDashboardItem18.DataItemRepository.Add(measure62, "DataItem3");
			this.chartDashboardItem18.DataItemRepository.Add(dimension89, "DataItem1");
			this.chartDashboardItem18.DataItemRepository.Add(dimension90, "DataItem0");
			this.chartDashboardItem18.DataItemRepository.Add(measure63, "DataItem4");
			this.chartDashboardItem18.DataItemRepository.Add(dimension91, "DataItem5");
			this.chartDashboardItem18.DataItemRepository.Add(dimension92, "DataItem6");
			this.chartDashboardItem18.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem18.FilterString = "[DataItem6] = [DataItem5]";
			this.chartDashboardItem18.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension91,
			dimension92});
			this.chartDashboardItem18.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem18.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem18.Name = "";
			chartPane8.Name = "Pane 1";
			chartPane8.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane8.PrimaryAxisY.ShowGridLines = true;
			chartPane8.PrimaryAxisY.Title = "Number of Obs/Insps";
			chartPane8.PrimaryAxisY.TitleVisible = true;
			chartPane8.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane8.SecondaryAxisY.ShowGridLines = false;
			chartPane8.SecondaryAxisY.TitleVisible = true;
			simpleSeries32.DataItemContainer.AddDataItem("Value", measure61);
			simpleSeries33.DataItemContainer.AddDataItem("Value", measure62);
			simpleSeries34.PlotOnSecondaryAxis = true;
			simpleSeries34.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
			simpleSeries34.DataItemContainer.AddDataItem("Value", measure63);
			chartPane8.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries32,
			simpleSeries33,
			simpleSeries34});
			this.chartDashboardItem18.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane8});
			this.chartDashboardItem18.ParentContainer = this.dashboardTabPage10;
			this.chartDashboardItem18.ShowCaption = true;
			this.pivotDashboardItem2.ComponentName = "pivotDashboardItem2";
			dimension94.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
			dimension94.DataMember = "Quarter";
			dimension95.DataMember = "office";
			measure65.DataMember = "documentKey";
			measure65.Name = "No. of Inspections";
			measure65.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure65.NumericFormat.IncludeGroupSeparator = true;
			measure65.NumericFormat.Precision = 0;
			measure65.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure65.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure66.DataMember = "Accepted Total";
			measure66.Name = "Accepted";
			measure66.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure66.NumericFormat.Precision = 0;
			measure66.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure67.DataMember = "Rejected Total";
			measure67.Name = "Rejected";
			measure67.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure67.NumericFormat.Precision = 0;
			measure67.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure68.DataMember = "Pending Total";
			measure68.Name = "Pending";
			measure68.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure68.NumericFormat.Precision = 0;
			measure68.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure69.DataMember = "Observations";
			measure69.Name = "Number of Observations";
			measure69.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure70.DataMember = "Obs per Inspections";
			measure70.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure70.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			this.pivotDashboardItem2.DataItemRepository.Clear();
			this.pivotDashboardItem2.DataItemRepository.Add(dimension94, "DataItem0");
			this.pivotDashboardItem2.DataItemRepository.Add(dimension95, "DataItem1");
			this.pivotDashboardItem2.DataItemRepository.Add(measure65, "DataItem2");
			this.pivotDashboardItem2.DataItemRepository.Add(measure66, "DataItem3");
			this.pivotDashboardItem2.DataItemRepository.Add(measure67, "DataItem4");
			this.pivotDashboardItem2.DataItemRepository.Add(measure68, "DataItem5");
			this.pivotDashboardItem2.DataItemRepository.Add(measure69, "DataItem6");
			this.pivotDashboardItem2.DataItemRepository.Add(measure70, "DataItem7");
			this.pivotDashboardItem2.DataSource = this.dashboardObjectDataSource6;
			this.pivotDashboardItem2.FilterString = "";
			this.pivotDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
			this.pivotDashboardItem2.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
			this.pivotDashboardItem2.Name = "";
			this.pivotDashboardItem2.ParentContainer = this.dashboardTabPage9;
			this.pivotDashboardItem2.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension94,
			dimension95});
			this.pivotDashboardItem2.ShowCaption = false;
			this.pivotDashboardItem2.ShowColumnGrandTotals = false;
			this.pivotDashboardItem2.ShowColumnTotals = false;
			this.pivotDashboardItem2.ShowRowGrandTotals = false;
			this.pivotDashboardItem2.ShowRowTotals = false;
			this.pivotDashboardItem2.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure65,
			measure66,
			measure67,
			measure68,
			measure69,
			measure70});
			this.dashboardTabPage9.ComponentName = "dashboardTabPage9";
			this.dashboardTabPage9.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage9.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage9.Name = "By Office/Region";
			this.dashboardTabPage9.ShowCaption = true;
			this.dashboardTabPage9.ShowItemAsTabPage = false;
			this.pivotDashboardItem3.ComponentName = "pivotDashboardItem3";
			dimension96.ColoringMode = DevExpress.DashboardCommon.ColoringMode.Hue;
			dimension96.DataMember = "Quarter";
			measure71.DataMember = "documentKey";
			measure71.Name = "No. of Inspections";
			measure71.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure71.NumericFormat.IncludeGroupSeparator = true;
			measure71.NumericFormat.Precision = 0;
			measure71.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure71.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure72.DataMember = "Accepted Total";
			measure72.Name = "Accepted";
			measure72.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure72.NumericFormat.Precision = 0;
			measure72.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure73.DataMember = "Rejected Total";
			measure73.Name = "Rejected";
			measure73.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure73.NumericFormat.Precision = 0;
			measure73.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure74.DataMember = "Pending Total";
			measure74.Name = "Pending";
			measure74.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure74.NumericFormat.Precision = 0;
			measure74.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure75.DataMember = "Observations";
			measure75.Name = "Number of Observations";
			measure75.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure76.DataMember = "Obs per Inspections";
			measure76.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure76.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			dimension97.DataMember = "Region";
			this.pivotDashboardItem3.DataItemRepository.Clear();
			this.pivotDashboardItem3.DataItemRepository.Add(dimension96, "DataItem0");
			this.pivotDashboardItem3.DataItemRepository.Add(measure71, "DataItem2");
			this.pivotDashboardItem3.DataItemRepository.Add(measure72, "DataItem3");
			this.pivotDashboardItem3.DataItemRepository.Add(measure73, "DataItem4");
			this.pivotDashboardItem3.DataItemRepository.Add(measure74, "DataItem5");
			this.pivotDashboardItem3.DataItemRepository.Add(measure75, "DataItem6");
			this.pivotDashboardItem3.DataItemRepository.Add(measure76, "DataItem7");
			this.pivotDashboardItem3.DataItemRepository.Add(dimension97, "DataItem1");
			this.pivotDashboardItem3.DataSource = this.dashboardObjectDataSource6;
			this.pivotDashboardItem3.InteractivityOptions.IgnoreMasterFilters = false;
			this.pivotDashboardItem3.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Tabular;
			this.pivotDashboardItem3.Name = "";
			this.pivotDashboardItem3.ParentContainer = this.dashboardTabPage9;
			this.pivotDashboardItem3.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension96,
			dimension97});
			this.pivotDashboardItem3.ShowCaption = false;
			this.pivotDashboardItem3.ShowColumnGrandTotals = false;
			this.pivotDashboardItem3.ShowColumnTotals = false;
			this.pivotDashboardItem3.ShowRowGrandTotals = false;
			this.pivotDashboardItem3.ShowRowTotals = false;
			this.pivotDashboardItem3.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure71,
			measure72,
			measure73,
			measure74,
			measure75,
			measure76});
			dimension98.DataMember = "Quarter";
			this.pivotDashboardItem1.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension98});
			this.pivotDashboardItem1.ComponentName = "pivotDashboardItem1";
			measure77.DataMember = "Observations";
			measure77.Name = "No of Observations";
			measure77.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure77.NumericFormat.Precision = 0;
			measure77.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure77.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure78.DataMember = "No Inspections Per Quart ";
			measure78.Name = "No of Inspections";
			measure78.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure79.DataMember = "Rate per Quart";
			measure79.Name = "Rate";
			measure79.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure79.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure80.DataMember = "Question";
			measure80.SummaryType = DevExpress.DashboardCommon.SummaryType.Average;
			dimension99.DataMember = "questionNumFull";
			dimension99.SortByMeasure = measure80;
			this.pivotDashboardItem1.DataItemRepository.Clear();
			this.pivotDashboardItem1.DataItemRepository.Add(measure77, "DataItem2");
			this.pivotDashboardItem1.DataItemRepository.Add(dimension98, "DataItem4");
			this.pivotDashboardItem1.DataItemRepository.Add(measure78, "DataItem5");
			this.pivotDashboardItem1.DataItemRepository.Add(measure79, "DataItem1");
			this.pivotDashboardItem1.DataItemRepository.Add(measure80, "DataItem3");
			this.pivotDashboardItem1.DataItemRepository.Add(dimension99, "DataItem0");
			this.pivotDashboardItem1.DataSource = this.dashboardObjectDataSource6;
			this.pivotDashboardItem1.FilterString = "";
			this.pivotDashboardItem1.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure80});
			this.pivotDashboardItem1.InteractivityOptions.IgnoreMasterFilters = false;
			this.pivotDashboardItem1.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Compact;
			this.pivotDashboardItem1.Name = "All Questions";
			this.pivotDashboardItem1.ParentContainer = this.dashboardTabPage5;
			this.pivotDashboardItem1.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension99});
			this.pivotDashboardItem1.ShowCaption = true;
			this.pivotDashboardItem1.ShowColumnGrandTotals = false;
			this.pivotDashboardItem1.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure78,
			measure77,
			measure79});
			this.dashboardTabPage5.ComponentName = "dashboardTabPage5";
			this.dashboardTabPage5.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage5.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage5.Name = "Acceptance Rates";
			this.dashboardTabPage5.ShowCaption = true;
			this.dashboardTabPage5.ShowItemAsTabPage = false;
			dimension100.DataMember = "Question";
			dimension100.Name = "Question Num";
			dimension100.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			dimension100.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			dimension100.TopNOptions.Count = 10;
			dimension100.TopNOptions.Enabled = true;
			measure82.DataMember = "Rate";
			dimension100.TopNOptions.Measure = measure82;
			this.chartDashboardItem5.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension100});
			this.chartDashboardItem5.AxisX.TitleVisible = false;
			this.chartDashboardItem5.ComponentName = "chartDashboardItem5";
			dimension101.DataMember = "currentQuarter";
			dimension102.DataMember = "quarterInspection";
			dimension103.DataMember = "Spacer";
			dimension103.Name = " ";
			measure83.DataMember = "Observations";
			measure83.Name = "No of Observations";
			measure83.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure83.NumericFormat.Precision = 0;
			measure83.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure83.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			this.chartDashboardItem5.DataItemRepository.Clear();
			this.chartDashboardItem5.DataItemRepository.Add(dimension101, "DataItem0");
			this.chartDashboardItem5.DataItemRepository.Add(dimension102, "DataItem1");
			this.chartDashboardItem5.DataItemRepository.Add(dimension100, "DataItem2");
			this.chartDashboardItem5.DataItemRepository.Add(dimension103, "DataItem3");
			this.chartDashboardItem5.DataItemRepository.Add(measure83, "DataItem5");
			this.chartDashboardItem5.DataItemRepository.Add(measure82, "DataItem4");
			this.chartDashboardItem5.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem5.FilterString = "[DataItem1] = [DataItem0]";
			this.chartDashboardItem5.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension101,
			dimension102});
			this.chartDashboardItem5.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem5.Legend.Visible = false;
			this.chartDashboardItem5.Name = "Highest Observations (Current Quarter)";
			chartPane9.Name = "Pane 1";
			chartPane9.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane9.PrimaryAxisY.ShowGridLines = true;
			chartPane9.PrimaryAxisY.TitleVisible = true;
			chartPane9.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane9.SecondaryAxisY.ShowGridLines = false;
			chartPane9.SecondaryAxisY.TitleVisible = true;
			simpleSeries35.DataItemContainer.AddDataItem("Value", measure83);
			simpleSeries36.PlotOnSecondaryAxis = true;
			simpleSeries36.SeriesType = DevExpress.DashboardCommon.SimpleSeriesType.Line;
			simpleSeries36.DataItemContainer.AddDataItem("Value", measure82);
			chartPane9.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries35,
			simpleSeries36});
			this.chartDashboardItem5.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane9});
			this.chartDashboardItem5.ParentContainer = this.dashboardTabPage5;
			this.chartDashboardItem5.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension103});
			this.chartDashboardItem5.ShowCaption = true;
			dimension104.DataMember = "inspDateMonthYear";
			this.chartDashboardItem6.Arguments.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension104});
			this.chartDashboardItem6.AxisX.NumericFormat.Precision = 0;
			this.chartDashboardItem6.AxisX.TitleVisible = false;
			this.chartDashboardItem6.ComponentName = "chartDashboardItem6";
			measure84.DataMember = "Observations";
			measure84.Name = "Number of Observations";
			measure84.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			dimension105.DataMember = "processind";
			this.chartDashboardItem6.DataItemRepository.Clear();
			this.chartDashboardItem6.DataItemRepository.Add(measure84, "DataItem1");
			this.chartDashboardItem6.DataItemRepository.Add(dimension104, "DataItem2");
			this.chartDashboardItem6.DataItemRepository.Add(dimension105, "DataItem0");
			this.chartDashboardItem6.DataSource = this.dashboardObjectDataSource6;
			this.chartDashboardItem6.FilterString = "Not IsNullOrEmpty([DataItem0])";
			this.chartDashboardItem6.InteractivityOptions.IgnoreMasterFilters = false;
			this.chartDashboardItem6.InteractivityOptions.IsDrillDownEnabled = true;
			this.chartDashboardItem6.Name = "";
			chartPane10.Name = "Pane 1";
			chartPane10.PrimaryAxisY.AlwaysShowZeroLevel = true;
			chartPane10.PrimaryAxisY.ShowGridLines = true;
			chartPane10.PrimaryAxisY.TitleVisible = true;
			chartPane10.SecondaryAxisY.AlwaysShowZeroLevel = true;
			chartPane10.SecondaryAxisY.ShowGridLines = false;
			chartPane10.SecondaryAxisY.TitleVisible = true;
			simpleSeries37.DataItemContainer.AddDataItem("Value", measure84);
			chartPane10.Series.AddRange(new DevExpress.DashboardCommon.ChartSeries[] {
			simpleSeries37});
			this.chartDashboardItem6.Panes.AddRange(new DevExpress.DashboardCommon.ChartPane[] {
			chartPane10});
			this.chartDashboardItem6.ParentContainer = this.dashboardTabPage3;
			this.chartDashboardItem6.SeriesDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension105});
			this.chartDashboardItem6.ShowCaption = true;
			this.dashboardTabPage3.ComponentName = "dashboardTabPage3";
			this.dashboardTabPage3.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage3.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage3.Name = "Process Safety Indicators";
			this.dashboardTabPage3.ShowCaption = true;
			this.dashboardTabPage3.ShowItemAsTabPage = false;
			dimension106.DataMember = "inspDateMonthYear";
			this.pivotDashboardItem4.Columns.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension106});
			this.pivotDashboardItem4.ComponentName = "pivotDashboardItem4";
			measure85.DataMember = "Observations";
			measure85.Name = "No of Observations";
			measure85.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure85.NumericFormat.Precision = 0;
			measure85.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			measure85.SummaryType = DevExpress.DashboardCommon.SummaryType.CountDistinct;
			measure86.DataMember = "Calculated Field 1";
			measure86.Name = "Rate";
			measure86.NumericFormat.FormatType = DevExpress.DashboardCommon.DataItemNumericFormatType.Number;
			measure86.NumericFormat.Unit = DevExpress.DashboardCommon.DataItemNumericUnit.Ones;
			dimension107.DataMember = "processind";
			measure87.DataMember = "No inspections per month";
			measure87.Name = "No of Inspections";
			measure88.DataMember = "processind";
			measure88.SummaryType = DevExpress.DashboardCommon.SummaryType.Count;
			this.pivotDashboardItem4.DataItemRepository.Clear();
			this.pivotDashboardItem4.DataItemRepository.Add(measure85, "DataItem2");
			this.pivotDashboardItem4.DataItemRepository.Add(measure86, "DataItem1");
			this.pivotDashboardItem4.DataItemRepository.Add(dimension106, "DataItem4");
			this.pivotDashboardItem4.DataItemRepository.Add(dimension107, "DataItem0");
			this.pivotDashboardItem4.DataItemRepository.Add(measure87, "DataItem5");
			this.pivotDashboardItem4.DataItemRepository.Add(measure88, "DataItem3");
			this.pivotDashboardItem4.DataSource = this.dashboardObjectDataSource6;
			this.pivotDashboardItem4.FilterString = "Not IsNullOrEmpty([DataItem0])";
			this.pivotDashboardItem4.HiddenMeasures.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure88});
			this.pivotDashboardItem4.InteractivityOptions.IgnoreMasterFilters = false;
			this.pivotDashboardItem4.LayoutType = DevExpress.DashboardCommon.PivotLayoutType.Compact;
			this.pivotDashboardItem4.Name = "";
			this.pivotDashboardItem4.ParentContainer = this.dashboardTabPage3;
			this.pivotDashboardItem4.Rows.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension107});
			this.pivotDashboardItem4.ShowCaption = true;
			this.pivotDashboardItem4.ShowColumnGrandTotals = false;
			this.pivotDashboardItem4.Values.AddRange(new DevExpress.DashboardCommon.Measure[] {
			measure87,
			measure85,
			measure86});
			dimension109.DataMember = "inspectionDate";
			dimension109.Name = "Inspection Date";
			gridDimensionColumn67.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn67.DataItemContainer.AddDataItem("Dimension", dimension109);
			dimension111.DataMember = "created";
			dimension111.Name = "Report Date";
			gridDimensionColumn68.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn68.DataItemContainer.AddDataItem("Dimension", dimension111);
			dimension108.DataMember = "vesselName";
			dimension108.Name = "Vessel";
			gridDimensionColumn69.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn69.DataItemContainer.AddDataItem("Dimension", dimension108);
			dimension110.DataMember = "client";
			dimension110.Name = "Client";
			gridDimensionColumn70.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn70.DataItemContainer.AddDataItem("Dimension", dimension110);
			dimension112.DataMember = "port";
			dimension112.Name = "Port";
			gridDimensionColumn71.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn71.DataItemContainer.AddDataItem("Dimension", dimension112);
			dimension114.DataMember = "documentKey";
			dimension114.Name = "Report ID";
			gridDimensionColumn72.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn72.DataItemContainer.AddDataItem("Dimension", dimension114);
			measure91.DataMember = "Observations";
			gridMeasureColumn74.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridMeasureColumn74.DataItemContainer.AddDataItem("Measure", measure91);
			dimension116.DataMember = "status";
			dimension116.Name = "Status";
			gridDimensionColumn73.WidthType = DevExpress.DashboardCommon.GridColumnFixedWidthType.Weight;
			gridDimensionColumn73.DataItemContainer.AddDataItem("Dimension", dimension116);
			this.gridDashboardItem2.Columns.AddRange(new DevExpress.DashboardCommon.GridColumnBase[] {
			gridDimensionColumn67,
			gridDimensionColumn68,
			gridDimensionColumn69,
			gridDimensionColumn70,
			gridDimensionColumn71,
			gridDimensionColumn72,
			gridMeasureColumn74,
			gridDimensionColumn73});
			this.gridDashboardItem2.ComponentName = "gridDashboardItem2";
			dimension117.DataMember = "quarterInspection";
			dimension118.DataMember = "currentQuarter";
			this.gridDashboardItem2.DataItemRepository.Clear();
			this.gridDashboardItem2.DataItemRepository.Add(dimension109, "DataItem0");
			this.gridDashboardItem2.DataItemRepository.Add(dimension111, "DataItem1");
			this.gridDashboardItem2.DataItemRepository.Add(dimension110, "DataItem3");
			this.gridDashboardItem2.DataItemRepository.Add(dimension112, "DataItem4");
			this.gridDashboardItem2.DataItemRepository.Add(dimension114, "DataItem5");
			this.gridDashboardItem2.DataItemRepository.Add(measure91, "DataItem6");
			this.gridDashboardItem2.DataItemRepository.Add(dimension116, "DataItem7");
			this.gridDashboardItem2.DataItemRepository.Add(dimension108, "DataItem2");
			this.gridDashboardItem2.DataItemRepository.Add(dimension117, "DataItem8");
			this.gridDashboardItem2.DataItemRepository.Add(dimension118, "DataItem9");
			this.gridDashboardItem2.DataSource = this.dashboardObjectDataSource6;
			this.gridDashboardItem2.FilterString = "[DataItem8] = [DataItem9]";
			this.gridDashboardItem2.GridOptions.EnableBandedRows = true;
			this.gridDashboardItem2.HiddenDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension117,
			dimension118});
			this.gridDashboardItem2.InteractivityOptions.IgnoreMasterFilters = false;
			this.gridDashboardItem2.Name = "Quarterly Performance Results";
			this.gridDashboardItem2.ParentContainer = this.dashboardTabPage2;
			this.gridDashboardItem2.ShowCaption = true;
			this.dashboardTabPage2.ComponentName = "dashboardTabPage2";
			this.dashboardTabPage2.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage2.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage2.Name = "Index";
			this.dashboardTabPage2.ShowCaption = true;
			this.dashboardTabPage2.ShowItemAsTabPage = false;
			this.tabContainerDashboardItem1.ComponentName = "tabContainerDashboardItem1";
			this.tabContainerDashboardItem1.Name = "Tab Container 1";
			this.tabContainerDashboardItem1.ShowCaption = true;
			this.tabContainerDashboardItem1.TabPages.AddRange(new DevExpress.DashboardCommon.DashboardTabPage[] {
			this.dashboardTabPage1,
			this.dashboardTabPage4,
			this.dashboardTabPage6,
			this.dashboardTabPage10,
			this.dashboardTabPage9,
			this.dashboardTabPage5,
			this.dashboardTabPage3,
			this.dashboardTabPage2});
			this.dashboardTabPage11.ComponentName = "dashboardTabPage11";
			this.dashboardTabPage11.InteractivityOptions.IgnoreMasterFilters = false;
			this.dashboardTabPage11.InteractivityOptions.IsMasterFilter = true;
			this.dashboardTabPage11.Name = "Report Filters";
			this.dashboardTabPage11.ShowCaption = true;
			this.dashboardTabPage11.ShowItemAsTabPage = false;
			this.listBoxDashboardItem2.ComponentName = "listBoxDashboardItem2";
			dimension120.DataMember = "client";
			this.listBoxDashboardItem2.DataItemRepository.Clear();
			this.listBoxDashboardItem2.DataItemRepository.Add(dimension120, "DataItem0");
			this.listBoxDashboardItem2.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem2.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension120});
			this.listBoxDashboardItem2.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem2.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem2.Name = "Clients";
			this.listBoxDashboardItem2.ParentContainer = this.dashboardTabPage11;
			this.listBoxDashboardItem2.ShowCaption = true;
			this.listBoxDashboardItem4.ComponentName = "listBoxDashboardItem4";
			dimension121.DataMember = "chapterNo";
			this.listBoxDashboardItem4.DataItemRepository.Clear();
			this.listBoxDashboardItem4.DataItemRepository.Add(dimension121, "DataItem0");
			this.listBoxDashboardItem4.DataSource = this.dashboardObjectDataSource6;
			this.listBoxDashboardItem4.FilterDimensions.AddRange(new DevExpress.DashboardCommon.Dimension[] {
			dimension121});
			this.listBoxDashboardItem4.InteractivityOptions.IgnoreMasterFilters = true;
			this.listBoxDashboardItem4.IsMasterFilterCrossDataSource = true;
			this.listBoxDashboardItem4.Name = "Chapters";
			this.listBoxDashboardItem4.ParentContainer = this.dashboardTabPage11;
			this.listBoxDashboardItem4.ShowCaption = true;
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
			this.chartDashboardItem8,
			this.gridDashboardItem1,
			this.gridDashboardItem2,
			this.chartDashboardItem4,
			this.listBoxDashboardItem1,
			this.chartDashboardItem3,
			this.pivotDashboardItem13,
			this.chartDashboardItem9,
			this.chartDashboardItem17,
			this.chartDashboardItem18,
			this.listBoxDashboardItem3,
			this.pivotDashboardItem1,
			this.pivotDashboardItem2,
			this.pivotDashboardItem3,
			this.chartDashboardItem5,
			this.pivotDashboardItem4,
			this.chartDashboardItem6,
			this.listBoxDashboardItem2,
			this.listBoxDashboardItem4});
			dashboardLayoutItem61.DashboardItem = this.listBoxDashboardItem6;
			dashboardLayoutItem61.Weight = 34.04255319148936;
			dashboardLayoutItem62.DashboardItem = this.listBoxDashboardItem1;
			dashboardLayoutItem62.Weight = 36.7504835589942;
			dashboardLayoutItem63.DashboardItem = this.listBoxDashboardItem3;
			dashboardLayoutItem63.Weight = 29.20696324951644;
			dashboardLayoutGroup17.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem61,
			dashboardLayoutItem62,
			dashboardLayoutItem63});
			dashboardLayoutGroup17.DashboardItem = this.dashboardTabPage7;
			dashboardLayoutGroup17.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup17.Weight = 100D;
			dashboardLayoutItem64.DashboardItem = this.listBoxDashboardItem2;
			dashboardLayoutItem64.Weight = 49.90328820116054;
			dashboardLayoutItem65.DashboardItem = this.listBoxDashboardItem4;
			dashboardLayoutItem65.Weight = 50.09671179883946;
			dashboardLayoutGroup18.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem64,
			dashboardLayoutItem65});
			dashboardLayoutGroup18.DashboardItem = this.dashboardTabPage11;
			dashboardLayoutGroup18.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup18.Weight = 100D;
			dashboardLayoutItem66.DashboardItem = this.textBoxDashboardItem1;
			dashboardLayoutItem66.Weight = 10.638297872340425;
			dashboardLayoutItem67.DashboardItem = this.listBoxDashboardItem5;
			dashboardLayoutItem67.Weight = 89.36170212765957;
			dashboardLayoutGroup19.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem66,
			dashboardLayoutItem67});
			dashboardLayoutGroup19.DashboardItem = this.dashboardTabPage8;
			dashboardLayoutGroup19.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup19.Weight = 100D;
			dashboardLayoutGroup20.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutGroup17,
			dashboardLayoutGroup18,
			dashboardLayoutGroup19});
			dashboardLayoutGroup20.DashboardItem = this.tabContainerDashboardItem2;
			dashboardLayoutGroup20.Weight = 20.75971731448763;
			dashboardLayoutItem68.DashboardItem = this.chartDashboardItem1;
			dashboardLayoutItem68.Weight = 44.10058027079304;
			dashboardLayoutItem69.DashboardItem = this.gridDashboardItem1;
			dashboardLayoutItem69.Weight = 15.473887814313347;
			dashboardLayoutItem70.DashboardItem = this.chartDashboardItem2;
			dashboardLayoutItem70.Weight = 52.109464082098064;
			dashboardLayoutItem71.DashboardItem = this.chartDashboardItem8;
			dashboardLayoutItem71.Weight = 47.890535917901936;
			dashboardLayoutGroup21.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem70,
			dashboardLayoutItem71});
			dashboardLayoutGroup21.DashboardItem = null;
			dashboardLayoutGroup21.Weight = 40.42553191489362;
			dashboardLayoutGroup22.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem68,
			dashboardLayoutItem69,
			dashboardLayoutGroup21});
			dashboardLayoutGroup22.DashboardItem = this.dashboardTabPage1;
			dashboardLayoutGroup22.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup22.Weight = 100D;
			dashboardLayoutItem72.DashboardItem = this.chartDashboardItem4;
			dashboardLayoutItem72.Weight = 50.29013539651837;
			dashboardLayoutItem73.DashboardItem = this.chartDashboardItem9;
			dashboardLayoutItem73.Weight = 49.70986460348163;
			dashboardLayoutGroup23.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem72,
			dashboardLayoutItem73});
			dashboardLayoutGroup23.DashboardItem = this.dashboardTabPage4;
			dashboardLayoutGroup23.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup23.Weight = 100D;
			dashboardLayoutItem74.DashboardItem = this.chartDashboardItem3;
			dashboardLayoutItem74.Weight = 81.04448742746615;
			dashboardLayoutItem75.DashboardItem = this.pivotDashboardItem13;
			dashboardLayoutItem75.Weight = 18.95551257253385;
			dashboardLayoutGroup24.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem74,
			dashboardLayoutItem75});
			dashboardLayoutGroup24.DashboardItem = this.dashboardTabPage6;
			dashboardLayoutGroup24.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup24.Weight = 100D;
			dashboardLayoutItem76.DashboardItem = this.chartDashboardItem17;
			dashboardLayoutItem76.Weight = 49.70986460348163;
			dashboardLayoutItem77.DashboardItem = this.chartDashboardItem18;
			dashboardLayoutItem77.Weight = 50.29013539651837;
			dashboardLayoutGroup25.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem76,
			dashboardLayoutItem77});
			dashboardLayoutGroup25.DashboardItem = this.dashboardTabPage10;
			dashboardLayoutGroup25.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup25.Weight = 100D;
			dashboardLayoutItem78.DashboardItem = this.pivotDashboardItem2;
			dashboardLayoutItem78.Weight = 49.90328820116054;
			dashboardLayoutItem79.DashboardItem = this.pivotDashboardItem3;
			dashboardLayoutItem79.Weight = 50.09671179883946;
			dashboardLayoutGroup26.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem78,
			dashboardLayoutItem79});
			dashboardLayoutGroup26.DashboardItem = this.dashboardTabPage9;
			dashboardLayoutGroup26.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup26.Weight = 100D;
			dashboardLayoutItem80.DashboardItem = this.pivotDashboardItem1;
			dashboardLayoutItem80.Weight = 41.19922630560929;
			dashboardLayoutItem81.DashboardItem = this.chartDashboardItem5;
			dashboardLayoutItem81.Weight = 58.80077369439071;
			dashboardLayoutGroup27.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem80,
			dashboardLayoutItem81});
			dashboardLayoutGroup27.DashboardItem = this.dashboardTabPage5;
			dashboardLayoutGroup27.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup27.Weight = 100D;
			dashboardLayoutItem82.DashboardItem = this.chartDashboardItem6;
			dashboardLayoutItem82.Weight = 49.90328820116054;
			dashboardLayoutItem83.DashboardItem = this.pivotDashboardItem4;
			dashboardLayoutItem83.Weight = 50.09671179883946;
			dashboardLayoutGroup28.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem82,
			dashboardLayoutItem83});
			dashboardLayoutGroup28.DashboardItem = this.dashboardTabPage3;
			dashboardLayoutGroup28.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup28.Weight = 100D;
			dashboardLayoutItem84.DashboardItem = this.gridDashboardItem2;
			dashboardLayoutItem84.Weight = 100D;
			dashboardLayoutGroup29.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutItem84});
			dashboardLayoutGroup29.DashboardItem = this.dashboardTabPage2;
			dashboardLayoutGroup29.Orientation = DevExpress.DashboardCommon.DashboardLayoutGroupOrientation.Vertical;
			dashboardLayoutGroup29.Weight = 100D;
			dashboardLayoutGroup30.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutGroup22,
			dashboardLayoutGroup23,
			dashboardLayoutGroup24,
			dashboardLayoutGroup25,
			dashboardLayoutGroup26,
			dashboardLayoutGroup27,
			dashboardLayoutGroup28,
			dashboardLayoutGroup29});
			dashboardLayoutGroup30.DashboardItem = this.tabContainerDashboardItem1;
			dashboardLayoutGroup30.Weight = 79.24028268551237;
			dashboardLayoutGroup31.ChildNodes.AddRange(new DevExpress.DashboardCommon.DashboardLayoutNode[] {
			dashboardLayoutGroup20,
			dashboardLayoutGroup30});
			dashboardLayoutGroup31.DashboardItem = null;
			dashboardLayoutGroup31.Weight = 100D;
			this.LayoutRoot = dashboardLayoutGroup31;
			dashboardParameter20.Name = "Chemical";
			dashboardParameter20.Type = typeof(string);
			dashboardParameter20.Value = "";
			dashboardParameter21.Name = "OCIMF";
			dashboardParameter21.Type = typeof(string);
			dashboardParameter21.Value = "";
			this.Parameters.AddRange(new DevExpress.DashboardCommon.DashboardParameter[] {
			dashboardParameter20,
			dashboardParameter21});
			this.Title.ShowMasterFilterState = false;
			this.Title.Text = "Oil Major Vetting Analysis Summary";
			((System.ComponentModel.ISupportInitialize)(dimension61)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardObjectDataSource6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension65)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension66)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textBoxDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension67)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension68)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure45)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure46)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure47)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension69)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension70)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension71)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure49)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure50)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension72)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension73)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure51)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure52)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension74)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension75)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure53)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure55)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension76)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension77)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure56)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure54)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension79)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension80)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure57)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension81)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure58)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension82)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension84)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure59)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension85)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension86)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure60)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension87)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension88)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension89)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension90)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure61)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure62)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure63)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension91)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension92)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension94)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension95)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure65)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure66)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure67)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure68)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure69)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure70)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension96)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure71)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure72)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure73)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure74)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure75)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure76)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension97)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension98)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure77)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure78)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure79)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure80)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension99)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure82)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension100)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension101)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension102)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension103)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure83)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension104)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure84)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension105)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartDashboardItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension106)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure85)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure86)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension107)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure87)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure88)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pivotDashboardItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension109)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension111)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension108)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension110)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension112)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension114)).EndInit();
			((System.ComponentModel.ISupportInitialize)(measure91)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension116)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension117)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension118)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabContainerDashboardItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dashboardTabPage11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension120)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dimension121)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxDashboardItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
    }
}
