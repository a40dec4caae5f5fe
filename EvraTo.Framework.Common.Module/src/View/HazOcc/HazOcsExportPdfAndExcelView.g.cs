#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HazOcc {
    
    
    /// <summary>
    /// HazOcsExportPdfAndExcelView
    /// </summary>
    public class HazOcsExportPdfAndExcelView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 35 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal System.Windows.Controls.Grid GridMain;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxDetails;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlExportAs;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal System.Windows.Controls.ItemsControl itemcontrol_headerItems;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonPrint;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hazocc/hazocsexportpdfandexcelvie" +
                    "w.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HazOcc\HazOcsExportPdfAndExcelView.xaml"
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
            this.GridMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.GroupBoxDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 4:
            this.LabelControlExportAs = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.itemcontrol_headerItems = ((System.Windows.Controls.ItemsControl)(target));
            return;
            case 6:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 7:
            this.ButtonPrint = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 8:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
