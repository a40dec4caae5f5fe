#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HierarchyExplorer {
    
    
    /// <summary>
    /// HierarchyExplorerControlView
    /// </summary>
    public class HierarchyExplorerControlView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 53 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal System.Windows.Controls.TextBox TextBoxHierarchyExplorer;
        
        #line default
        #line hidden
        
        
        #line 57 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutDetails;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometryDetails;
        
        #line default
        #line hidden
        
        
        #line 64 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockPendingOrderCount;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelLinkedComponentDetails;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton ButtonLinkedComponentDetails;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockOrderCount;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonHierarchyExplorer;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hierarchyexplorer/hierarchyexplorer" +
                    "controlview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HierarchyExplorer\HierarchyExplorerControlView.xaml"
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
            this.TextBoxHierarchyExplorer = ((System.Windows.Controls.TextBox)(target));
            return;
            case 2:
            this.CallOutDetails = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 3:
            this.PathInformationGeometryDetails = ((System.Windows.Shapes.Path)(target));
            return;
            case 4:
            this.TextBlockPendingOrderCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.StackPanelLinkedComponentDetails = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.ButtonLinkedComponentDetails = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 7:
            this.TextBlockOrderCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.PathButtonHierarchyExplorer = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
