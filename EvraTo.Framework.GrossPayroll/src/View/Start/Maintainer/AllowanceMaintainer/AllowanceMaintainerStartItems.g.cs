#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer {
    
    
    /// <summary>
    /// AllowanceMaintainerStartItems
    /// </summary>
    public partial class AllowanceMaintainerStartItems : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridMain;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.SideListControl SideListControlAllowancesList;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.SearchControl SearchControlContractName;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicatorContract;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VListBox ListBoxContract;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/allowancemaintainer" +
                    "/allowancemaintainerstartitems.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\AllowanceMaintainer\AllowanceMaintainerStartItems.xaml"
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
            this.GridMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.SideListControlAllowancesList = ((EvraTo.Framework.Resource.Controls.SideListControl)(target));
            return;
            case 3:
            this.SearchControlContractName = ((EvraTo.Framework.Resource.Controls.SearchControl)(target));
            return;
            case 4:
            this.BusyIndicatorContract = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 5:
            this.ListBoxContract = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
