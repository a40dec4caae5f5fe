/*
 * Defines a dashboard type that derives from the DevExpress Dashboard class and keeps private
 * references to its parts: object data sources, tab containers and tab pages, and chart, pie,
 * grid, list box and text box items. The class is partial, and none of these fields has an
 * initializer, so each stays null until something assigns it. The constructor's only work is
 * calling InitializeComponent. Dispose releases the components container first and then always
 * hands off to the base class's Dispose.
 */
using System.ComponentModel;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;


namespace EvraTo.Framework.HazOcs.Dashboard
{
    public partial class DsbBoardhazOcc : DevExpress.DashboardCommon.Dashboard
    {
         /// <summary>
         /// Each of these references reads null until assigned, so code that uses one before
         /// InitializeComponent has run gets a NullReferenceException rather than an empty item.
         /// Nine of the fields share the DashboardObjectDataSource type, counting HzOccRptsObs.
         /// </summary>
         private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource1;
         private DevExpress.DashboardCommon.TabContainerDashboardItem tabContainerDashboardItem1;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage1;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem1;
         private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem1;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage2;
         private DevExpress.DashboardCommon.PieDashboardItem pieAccClassifications;
         private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem5;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage3;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage5;
         private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem2;
         private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource3;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem2;
         private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource2;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem3;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem4;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem5;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem6;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem7;
         private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem2;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem1;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem8;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem9;
         private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource4;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem10;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem11;
         private DevExpress.DashboardCommon.DashboardObjectDataSource dashboardObjectDataSource5;
         private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem3;
         private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem4;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem12;
         private DevExpress.DashboardCommon.ChartDashboardItem chartDashboardItem13;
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
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage10;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem5;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem6;
         /// <summary>
         /// This field has the same type as the numbered data-source fields. Nothing in its
         /// declaration treats it differently despite its name.
         /// </summary>
         private DevExpress.DashboardCommon.DashboardObjectDataSource HzOccRptsObs;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage11;
         private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem3;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem7;
         private DevExpress.DashboardCommon.GridDashboardItem gridDashboardItem8;
         private DevExpress.DashboardCommon.PieDashboardItem pieDashboardItem1;
         private DevExpress.DashboardCommon.DashboardTabPage dashboardTabPage4;
         private DevExpress.DashboardCommon.ListBoxDashboardItem listBoxDashboardItem6;
         private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem2;
         private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem3;
         private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem4;
         private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem5;
         private DevExpress.DashboardCommon.TextBoxDashboardItem textBoxDashboardItem6;
         /// <summary>
        /// Required  designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Because the constructor does nothing besides InitializeComponent, any setup the
        /// dashboard needs before use has to happen in that call.
        /// </summary>
        public DsbBoardhazOcc()
        {
            InitializeComponent();
        }
                /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is true when cleanup comes through Dispose() and false when it
            // comes from a finalizer. Only in the first case is it valid to touch other managed
            // objects such as the container. The null check covers an instance whose components
            // field was never assigned, because its initializer leaves it null.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component that was added to it, so those
                // components must not be used after this point.
                components.Dispose();
            }
            // This call sits outside the if, so the base Dashboard cleanup always runs, whether
            // disposing is false, components is null, or both.
            base.Dispose(disposing);
        }
    }
}
