#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// ClientSetupMappedVesselTabView
    /// </summary>
    public partial class ClientSetupMappedVesselTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxVesselMapping;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockMappedVesselHeader;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.StackPanel StackPanelImportant;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Label LabelControlImportant;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockImportant;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToggleButtonEnableEmail;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadToggleButton ToggleButtonEnableEmail;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDelete;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewVesselMapping;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ContextMenu ContextMenuForGrid;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockDueDay;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselName;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselFlag;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselType;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselStartDate;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselMasterEmail;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFundRequestEmail;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTimesheetApplicable;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnSendDueDays;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnReceiveDueDays;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnApproveDueDays;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.StackPanel StackPanelSaveAndCancelButtons;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #pragma warning restore 1591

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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/clientse" +
                    "tupmappedvesseltabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\ClientSetup\ClientSetupMappedVesselTabView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.GroupBoxVesselMapping = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.TextBlockMappedVesselHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.StackPanelImportant = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.LabelControlImportant = ((System.Windows.Controls.Label)(target));
            return;
            case 5:
            this.TextBlockImportant = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.LabelControlToggleButtonEnableEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.ToggleButtonEnableEmail = ((Telerik.Windows.Controls.RadToggleButton)(target));
            return;
            case 8:
            this.PathButtonDelete = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 9:
            this.GridViewVesselMapping = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 10:
            this.ContextMenuForGrid = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 11:
            this.TextBlockDueDay = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.GridViewDataColumnVesselName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnVesselFlag = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridViewDataColumnVesselType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnVesselStartDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GridViewDataColumnVesselMasterEmail = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.GridViewDataColumnFundRequestEmail = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 18:
            this.GridViewDataColumnTimesheetApplicable = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 19:
            this.GridViewNumericColumnSendDueDays = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 20:
            this.GridViewNumericColumnReceiveDueDays = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 21:
            this.GridViewNumericColumnApproveDueDays = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 22:
            this.StackPanelSaveAndCancelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 23:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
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
