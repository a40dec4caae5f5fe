#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// CrewLeaveLedgerDetailsView
    /// </summary>
    public partial class CrewLeaveLedgerDetailsView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicatorServiceDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridLeaveDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxServiceDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockLeaveLedger;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton RadioButtonAll;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton RadioButtonService;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.RadioButton RadioButtonManual;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridServiceView;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewLeaveLedger;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnStatus;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSubStatus;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFrom;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTo;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVessel;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnServiceDays;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLeaveRatio;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDays;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnBalance;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnNotes;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel DockPanelCreateAndCancel;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/crewlea" +
                    "veledgerdetailsview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\ClientSetup\CrewLeaveLedgerDetailsView.xaml"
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
            this.BusyIndicatorServiceDetails = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 2:
            this.GridLeaveDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.GroupBoxServiceDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 4:
            this.TextBlockLeaveLedger = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.RadioButtonAll = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 6:
            this.RadioButtonService = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 7:
            this.RadioButtonManual = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 8:
            this.GridServiceView = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.GridViewLeaveLedger = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 10:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.GridViewDataColumnStatus = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 12:
            this.GridViewDataColumnSubStatus = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnFrom = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridViewDataColumnTo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnVessel = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GridViewDataColumnServiceDays = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.GridViewDataColumnLeaveRatio = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 18:
            this.GridViewDataColumnDays = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 19:
            this.GridViewDataColumnBalance = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 20:
            this.GridViewDataColumnNotes = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 21:
            this.DockPanelCreateAndCancel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 22:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
