#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// LeaveManagementDetailsTabView
    /// </summary>
    public partial class LeaveManagementDetailsTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VToolbar ToolBarAdditional;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonRefresh;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonExport;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxGridView;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockLeaveLiabilities;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewCrewLeave;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCrewName;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRank;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPCN;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnNationality;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLeaveStartDate;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCurrentBalance;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadExpander RadExpanderLeaveLedger;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ContentPresenter ContentPresenterLeaveLedger;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/leavem" +
                    "anagementdetailstabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\ClientSetup\LeaveManagementDetailsTabView.xaml"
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
            this.ToolBarAdditional = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 2:
            this.PathButtonRefresh = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 3:
            this.PathButtonExport = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.GroupBoxGridView = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.TextBlockLeaveLiabilities = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.GridViewCrewLeave = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 7:
            this.GridViewDataColumnCrewName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnRank = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.GridViewDataColumnPCN = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 10:
            this.GridViewDataColumnNationality = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.GridViewDataColumnLeaveStartDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 12:
            this.GridViewDataColumnCurrentBalance = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.RadExpanderLeaveLedger = ((Telerik.Windows.Controls.RadExpander)(target));
            return;
            case 14:
            this.ContentPresenterLeaveLedger = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
