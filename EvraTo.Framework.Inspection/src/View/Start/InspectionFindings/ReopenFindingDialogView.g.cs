#pragma warning disable 1591

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings {
    
    
    /// <summary>
    /// ReopenFindingDialogView
    /// </summary>
    public partial class ReopenFindingDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 15 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxReopenHeader;
        
        #line default
        #line hidden
        
        
        #line 23 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelHeader;
        
        #line default
        #line hidden
        
        
        #line 26 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockInspectionType;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlVesselReferenceNo;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockActionVesselReferenceNo;
        
        #line default
        #line hidden
        
        
        #line 37 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorActionVesselReferenceNo;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlInspectionReferenceNo;
        
        #line default
        #line hidden
        
        
        #line 41 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockActionInspectionReferenceNo;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.Separator SeperatorActionDateDue;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDateDue;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockActionDateDue;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxClosureDetails;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReopenReason;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBox TextBoxReopenReason;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelUserDetails;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlUserName;
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockUserName;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlUserRole;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockRole;
        
        #line default
        #line hidden
        
        
        #line 77 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReopenDate;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockReopenDate;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSaveContinue;
        
        #line default
        #line hidden
        
        
        #line 91 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Inspection;component/view/start/inspectionfindings/reopenfindingd" +
                    "ialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\ReopenFindingDialogView.xaml"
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
            this.GroupBoxReopenHeader = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.StackPanelHeader = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this.TextBlockInspectionType = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.LabelControlVesselReferenceNo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.TextBlockActionVesselReferenceNo = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.SeperatorActionVesselReferenceNo = ((System.Windows.Controls.Separator)(target));
            return;
            case 7:
            this.LabelControlInspectionReferenceNo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 8:
            this.TextBlockActionInspectionReferenceNo = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.SeperatorActionDateDue = ((System.Windows.Controls.Separator)(target));
            return;
            case 10:
            this.LabelControlDateDue = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBlockActionDateDue = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.GroupboxClosureDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 13:
            this.LabelControlReopenReason = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 14:
            this.TextBoxReopenReason = ((System.Windows.Controls.TextBox)(target));
            return;
            case 15:
            this.StackPanelUserDetails = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 16:
            this.LabelControlUserName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.TextBlockUserName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.LabelControlUserRole = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.TextBlockRole = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.LabelControlReopenDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 21:
            this.TextBlockReopenDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 22:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 23:
            this.ButtonSaveContinue = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 24:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
