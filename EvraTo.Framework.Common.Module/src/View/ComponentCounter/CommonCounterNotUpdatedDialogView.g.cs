namespace EvraTo.Framework.Common.Module.View.ComponentCounter {
    
    
    /// <summary>
    /// CommonCounterNotUpdatedDialogView
    /// </summary>
    public class CommonCounterNotUpdatedDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 30 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxMessage;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockAlertMessage;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxNotUpdatedCounters;
        
        #line default
        #line hidden
        
        
        #line 50 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewComponentList;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnComponentName;
        
        #line default
        #line hidden
        
        
        #line 64 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCounterType;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLastUpdatedOn;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTotal;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRemainingDays;
        
        #line default
        #line hidden
        
        
        #line 83 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/componentcounter/commoncounternotupdate" +
                    "ddialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\ComponentCounter\CommonCounterNotUpdatedDialogView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.BusyIndicator = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 2:
            this.GroupBoxMessage = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.TextBlockAlertMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.GroupBoxNotUpdatedCounters = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.GridViewComponentList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 6:
            this.GridViewDataColumnComponentName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.GridViewDataColumnCounterType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnLastUpdatedOn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.GridViewDataColumnTotal = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 10:
            this.GridViewDataColumnRemainingDays = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.ButtonClose = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
