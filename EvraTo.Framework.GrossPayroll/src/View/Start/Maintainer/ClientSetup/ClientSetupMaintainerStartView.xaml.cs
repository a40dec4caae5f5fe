#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// ClientSetupMaintainerStartView
    /// </summary>
    public class ClientSetupMaintainerStartView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 169, 649, 1591

        #line 34 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal EvraTo.Framework.Resource.Controls.VRibbonGroup RibbonGroupClient;

        #line default
        #line hidden


        #line 37 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal EvraTo.Framework.Resource.Controls.VRibbonGroup RibbonGroupStatusFilter;

        #line default
        #line hidden


        #line 40 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal EvraTo.Framework.Resource.Controls.VRibbonGroup RibbonGroupAction;

        #line default
        #line hidden


        #line 43 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonPrint;

        #line default
        #line hidden


        #line 52 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal System.Windows.Controls.Grid GridforStartItems;

        #line default
        #line hidden


        #line 59 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal ClientSetupItemsView StartItemsView;

        #line default
        #line hidden


        #line 70 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal EvraTo.Framework.Resource.Controls.DetailContentControl DetailContentControl;

        #line default
        #line hidden


        #line 73 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
        internal ClientSetupItemView StartItemView;

        #line default
        #line hidden

        private bool _contentLoaded;

        public ClientSetupMaintainerStartView() {
            InitializeComponent();
        }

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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/c" +
                    "lientsetupmaintainerstartview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\..\..\Framework\GrossPayroll\View\Start\Maintainer\ClientSetup\ClientSetupMaintainerStartView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification="Generated code.")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.RibbonGroupClient = ((EvraTo.Framework.Resource.Controls.VRibbonGroup)(target));
            return;
            case 2:
            this.RibbonGroupStatusFilter = ((EvraTo.Framework.Resource.Controls.VRibbonGroup)(target));
            return;
            case 3:
            this.RibbonGroupAction = ((EvraTo.Framework.Resource.Controls.VRibbonGroup)(target));
            return;
            case 4:
            this.PathButtonPrint = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 5:
            this.GridforStartItems = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.StartItemsView = ((ClientSetupItemsView)(target));
            return;
            case 7:
            this.DetailContentControl = ((EvraTo.Framework.Resource.Controls.DetailContentControl)(target));
            return;
            case 8:
            this.StartItemView = ((ClientSetupItemView)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
