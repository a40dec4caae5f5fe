#pragma warning disable 1591

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings {
    
    
    /// <summary>
    /// FindingsCorrectiveActionViewLinksDialogView
    /// </summary>
    public partial class FindingsCorrectiveActionViewLinksDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 14 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxHeaderDetails;
        
        #line default
        #line hidden
        
        
        #line 18 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelHeaderDetails;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterVesselDetails;
        
        #line default
        #line hidden
        
        
        #line 26 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockInspectionType;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterDefectDetails;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxActionSummary;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.WrapPanel WrapPanelSubTitle;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlActionTitle;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockActionTitle;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorActionTitle;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlResponsibility;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockResponsibility;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextboxToolTipResponsibility;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorResponsibility;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCreatedDate;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCreatedDate;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorCreatedDate;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDueDate;
        
        #line default
        #line hidden
        
        
        #line 64 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockDueDate;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorDueDate;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlClosedDate;
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockClosedDate;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorClosedDate;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlClosedBy;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockClosedBy;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorClosedBy;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlStatus;
        
        #line default
        #line hidden
        
        
        #line 82 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockStatus;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxActionLinks;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterItemsControlRequisition;
        
        #line default
        #line hidden
        
        
        #line 101 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterLinkedDefect;
        
        #line default
        #line hidden
        
        
        #line 107 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterLinkedWorkOrder;
        
        #line default
        #line hidden
        
        
        #line 113 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterLinkedDrillAndCampaigns;
        
        #line default
        #line hidden
        
        
        #line 119 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterLinkedTechnicalCircular;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 129 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonClose;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Inspection;component/view/start/inspectionfindings/findingscorrec" +
                    "tiveactionviewlinksdialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\FindingsCorrectiveActionViewLinksDialogView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.GroupBoxHeaderDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.StackPanelHeaderDetails = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.ContentPresenterVesselDetails = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 4:
            this.TextBlockInspectionType = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.ContentPresenterDefectDetails = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 6:
            this.GroupBoxActionSummary = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 7:
            this.WrapPanelSubTitle = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 8:
            this.LabelControlActionTitle = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBlockActionTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.SeperatorActionTitle = ((System.Windows.Controls.Separator)(target));
            return;
            case 11:
            this.LabelControlResponsibility = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 12:
            this.TextBlockResponsibility = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this.TextboxToolTipResponsibility = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.SeperatorResponsibility = ((System.Windows.Controls.Separator)(target));
            return;
            case 15:
            this.LabelControlCreatedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 16:
            this.TextBlockCreatedDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.SeperatorCreatedDate = ((System.Windows.Controls.Separator)(target));
            return;
            case 18:
            this.LabelControlDueDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.TextBlockDueDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.SeperatorDueDate = ((System.Windows.Controls.Separator)(target));
            return;
            case 21:
            this.LabelControlClosedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 22:
            this.TextBlockClosedDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 23:
            this.SeperatorClosedDate = ((System.Windows.Controls.Separator)(target));
            return;
            case 24:
            this.LabelControlClosedBy = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 25:
            this.TextBlockClosedBy = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this.SeperatorClosedBy = ((System.Windows.Controls.Separator)(target));
            return;
            case 27:
            this.LabelControlStatus = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 28:
            this.TextBlockStatus = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 29:
            this.GroupBoxActionLinks = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 30:
            this.ContentPresenterItemsControlRequisition = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 31:
            this.ContentPresenterLinkedDefect = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 32:
            this.ContentPresenterLinkedWorkOrder = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 33:
            this.ContentPresenterLinkedDrillAndCampaigns = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 34:
            this.ContentPresenterLinkedTechnicalCircular = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 35:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 36:
            this.ButtonClose = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
