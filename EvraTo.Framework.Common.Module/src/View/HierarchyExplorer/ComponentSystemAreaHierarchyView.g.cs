#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HierarchyExplorer {
    
    
    /// <summary>
    /// ComponentSystemAreaHierarchyView
    /// </summary>
    public class ComponentSystemAreaHierarchyView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 38 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelComponentLookup;
        
        #line default
        #line hidden
        
        
        #line 41 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlComponentName;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnComponentCode;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnComponentName;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonClear;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal Telerik.Windows.Controls.RadTreeView TreeViewComponentTree;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
        internal Telerik.Windows.Controls.RadContextMenu ContextMenuSystemArea;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            Telerik.Windows.Controls.RadTreeViewItem tvi = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            tvi.IsSelected = true;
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hierarchyexplorer/componentsyst" +
                    "emareahierarchyview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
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
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.StackPanelComponentLookup = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this.LookupControlComponentName = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 3:
            this.GridViewDataColumnComponentCode = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this.GridViewDataColumnComponentName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this.ButtonClear = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 6:
            this.TreeViewComponentTree = ((Telerik.Windows.Controls.RadTreeView)(target));
            
            #line 48 "..\..\..\View\HierarchyExplorer\ComponentSystemAreaHierarchyView.xaml"
            this.TreeViewComponentTree.LoadOnDemand += new System.EventHandler<Telerik.Windows.RadRoutedEventArgs>(this.TreeView_LoadOnDemand);
            
            #line default
            #line hidden
            return;
            case 7:
            this.ContextMenuSystemArea = ((Telerik.Windows.Controls.RadContextMenu)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
