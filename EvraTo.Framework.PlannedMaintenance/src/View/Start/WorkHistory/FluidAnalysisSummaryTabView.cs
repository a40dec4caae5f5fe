using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    public class FluidAnalysisSummaryTabView : UserControl, System.Windows.Markup.IComponentConnector
    {
        internal GroupBox GroupBoxJobDetails;
        internal Framework.Resource.Controls.LabelControl LabelControlWorkDoneDate;
        internal TextBlock TextBlockWorkDoneDate;
        internal Framework.Resource.Controls.LabelControl LabelControlDueDate;
        internal TextBlock TextBlockWorkDueDate;
        internal Framework.Resource.Controls.LabelControl LabelControlOilCondition;
        internal TextBlock TextBlockOilCondition;
        internal Framework.Resource.Controls.LabelControl LabelControlReportReceivedDate;
        internal TextBlock TextBlockReportReceivedDate;
        internal Framework.Resource.Controls.LabelControl LabelControlTotalRunningHours;
        internal StackPanel StackPanelTotalRunningHours;
        internal TextBlock TextBlockTotalRunningHoursLabel;
        internal Framework.Resource.Controls.VCallOut VCallOutFuelType;
        internal Framework.Resource.Controls.LabelControl LabelControlMeterMode;
        internal TextBlock TextBlockMeterMode;
        internal System.Windows.Shapes.Path PathFuelType;
        internal TextBlock TextBlockTotalRunningHours;
        internal TextBlock TextBlockRunningHoursUnit;
        internal Framework.Resource.Controls.LabelControl LabelControlTotalRevolutions;
        internal TextBlock TextBlockTotalRevolutions;
        internal TextBlock TextBlockRevolutionsUnit;
        internal Framework.Resource.Controls.LabelControl LabelControlTotalEvents;
        internal TextBlock TextBlockTotalEvents;
        internal TextBlock TextBlockEventsUnit;
        internal Framework.Resource.Controls.LabelControl LabelControlReason;
        internal TextBlock TextBlockReason;
        internal Framework.Resource.Controls.VCallOut DropDownButtonOwner;
        internal Framework.Resource.Controls.LabelControl LabelControlSymptom;
        internal TextBlock TextBlockSymptoms;
        internal Framework.Resource.Controls.LabelControl LabelOtherSymptoms;
        internal TextBlock TextBlockOtherSymptoms;
        internal Framework.Resource.Controls.LabelControl LabelControlMappedJSA;
        internal StackPanel StackPanelMappedJSA;
        internal System.Windows.Controls.Button ButtonTextBlockNavigateJSA;
        internal TextBlock TextBlockMappedJSA;
        internal Framework.Resource.Controls.VCallOut VCallOutMapJSA;
        internal System.Windows.Shapes.Path PathPermitCallout;
        internal Framework.Resource.Controls.LabelControl LabelControlRescheduleWork;
        internal Framework.Resource.Controls.PathButton PathButtonApproveRescheduleWorkOrder;
        internal TextBlock TextBlockUnplannedTask;
        internal GroupBox GroupBoxLandingFormDetails;
        internal Framework.Resource.Controls.LabelControl LabelControlLandingFormNumber;
        internal TextBlock TextBlockLandingFormNumber;
        internal Framework.Resource.Controls.LabelControl LabelControlLandingFormDescription;
        internal TextBlock TextBlockLandingFormDescription;
        internal Framework.Resource.Controls.LabelControl LabelControlLandedDate;
        internal TextBlock TextBlockLandedDate;
        internal Framework.Resource.Controls.LabelControl LabelControlLandedPort;
        internal Grid GridLandingPort;
        internal StackPanel StackPanelPortNotDecided;
        internal System.Windows.Shapes.Path PathLocationPortNotDecided;
        internal TextBlock TextBlockPortNotDecided;
        internal StackPanel StackPanelLandingPortDetails;
        internal System.Windows.Shapes.Path PathLocationLandingPort;
        internal TextBlock TextBlockLandingPort;
        internal Framework.Resource.Controls.VCallOut CallOutLandingPortInfo;
        internal System.Windows.Shapes.Path PathInformationLandingPort;
        internal Framework.Resource.Controls.LabelControl LabelControlLandingFormStatus;
        internal TextBlock TextBlockLandingStatus;
        internal Framework.Resource.Controls.LabelControl LabelControlLandingFormItems;
        internal System.Windows.Controls.Button ButtonItemsCount;
        internal Framework.Resource.Controls.LabelControl LabelControlLandedWithDetail;
        internal TextBlock TextBlockLandedWithDetail;
        internal Framework.Resource.Controls.VCallOut CallOutLandedWithDetail;
        internal System.Windows.Shapes.Path PathLandedWithDetail;
        internal Framework.Resource.Controls.LabelControl LabelControlForwardingDetail;
        internal TextBlock TextBlockForwardingDetail;
        internal Framework.Resource.Controls.VCallOut CallOutForwardingDetail;
        internal System.Windows.Shapes.Path PathForwardingDetail;
        internal GroupBox GroupBoxRemarks;
        internal System.Windows.Controls.TextBox TextBoxRemarks;
        internal GroupBox GroupBoxTriggeredJobs;
        internal System.Windows.Controls.ContentPresenter ContentPresenterTriggeredWorkOrder;
        private bool _contentLoaded;

		public FluidAnalysisSummaryTabView()
		{
			this.InitializeComponent();
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/workhistory/fluidanalysissummarytabview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }
		
		[System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                this.GroupBoxJobDetails = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 2:
                this.LabelControlWorkDoneDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 3:
                this.TextBlockWorkDoneDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 4:
                this.LabelControlDueDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 5:
                this.TextBlockWorkDueDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 6:
                this.LabelControlOilCondition = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 7:
                this.TextBlockOilCondition = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 8:
                this.LabelControlReportReceivedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 9:
                this.TextBlockReportReceivedDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 10:
                this.LabelControlTotalRunningHours = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 11:
                this.StackPanelTotalRunningHours = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 12:
                this.TextBlockTotalRunningHoursLabel = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 13:
                this.VCallOutFuelType = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 14:
                this.LabelControlMeterMode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 15:
                this.TextBlockMeterMode = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 16:
                this.PathFuelType = ((System.Windows.Shapes.Path)(target));
                return;
            case 17:
                this.TextBlockTotalRunningHours = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 18:
                this.TextBlockRunningHoursUnit = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 19:
                this.LabelControlTotalRevolutions = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 20:
                this.TextBlockTotalRevolutions = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 21:
                this.TextBlockRevolutionsUnit = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 22:
                this.LabelControlTotalEvents = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 23:
                this.TextBlockTotalEvents = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 24:
                this.TextBlockEventsUnit = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 25:
                this.LabelControlReason = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 26:
                this.TextBlockReason = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 27:
                this.DropDownButtonOwner = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 28:
                this.LabelControlSymptom = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 29:
                this.TextBlockSymptoms = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 30:
                this.LabelOtherSymptoms = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 31:
                this.TextBlockOtherSymptoms = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 32:
                this.LabelControlMappedJSA = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 33:
                this.StackPanelMappedJSA = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 34:
                this.ButtonTextBlockNavigateJSA = ((System.Windows.Controls.Button)(target));
                return;
            case 35:
                this.TextBlockMappedJSA = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 36:
                this.VCallOutMapJSA = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 37:
                this.PathPermitCallout = ((System.Windows.Shapes.Path)(target));
                return;
            case 38:
                this.LabelControlRescheduleWork = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 39:
                this.PathButtonApproveRescheduleWorkOrder = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
                return;
            case 40:
                this.TextBlockUnplannedTask = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 41:
                this.GroupBoxLandingFormDetails = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 42:
                this.LabelControlLandingFormNumber = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 43:
                this.TextBlockLandingFormNumber = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 44:
                this.LabelControlLandingFormDescription = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 45:
                this.TextBlockLandingFormDescription = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 46:
                this.LabelControlLandedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 47:
                this.TextBlockLandedDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 48:
                this.LabelControlLandedPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 49:
                this.GridLandingPort = ((System.Windows.Controls.Grid)(target));
                return;
            case 50:
                this.StackPanelPortNotDecided = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 51:
                this.PathLocationPortNotDecided = ((System.Windows.Shapes.Path)(target));
                return;
            case 52:
                this.TextBlockPortNotDecided = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 53:
                this.StackPanelLandingPortDetails = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 54:
                this.PathLocationLandingPort = ((System.Windows.Shapes.Path)(target));
                return;
            case 55:
                this.TextBlockLandingPort = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 56:
                this.CallOutLandingPortInfo = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 57:
                this.PathInformationLandingPort = ((System.Windows.Shapes.Path)(target));
                return;
            case 58:
                this.LabelControlLandingFormStatus = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 59:
                this.TextBlockLandingStatus = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 60:
                this.LabelControlLandingFormItems = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 61:
                this.ButtonItemsCount = ((System.Windows.Controls.Button)(target));
                return;
            case 62:
                this.LabelControlLandedWithDetail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 63:
                this.TextBlockLandedWithDetail = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 64:
                this.CallOutLandedWithDetail = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 65:
                this.PathLandedWithDetail = ((System.Windows.Shapes.Path)(target));
                return;
            case 66:
                this.LabelControlForwardingDetail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 67:
                this.TextBlockForwardingDetail = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 68:
                this.CallOutForwardingDetail = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
                return;
            case 69:
                this.PathForwardingDetail = ((System.Windows.Shapes.Path)(target));
                return;
            case 70:
                this.GroupBoxRemarks = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 71:
                this.TextBoxRemarks = ((System.Windows.Controls.TextBox)(target));
                return;
            case 72:
                this.GroupBoxTriggeredJobs = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 73:
                this.ContentPresenterTriggeredWorkOrder = ((System.Windows.Controls.ContentPresenter)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
