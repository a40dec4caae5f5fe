#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HierarchyExplorer {
    
    
    /// <summary>
    /// HierarchySystemAreaView
    /// </summary>
    public class HierarchySystemAreaView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 44 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal System.Windows.Controls.Grid GridSelectComponent;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponentTree;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal Telerik.Windows.Controls.RadTreeView TreeViewSystemAreaTree;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSelect;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        private bool _isInitialized = true;
        
        public HierarchySystemAreaView() {
            this.InitializeComponent();
        }
        
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            Telerik.Windows.Controls.RadTreeViewItem tvi = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            tvi.IsSelected = true;
        }
        
        private void TreeView_ItemPrepared(object sender, Telerik.Windows.Controls.RadTreeViewItemPreparedEventArgs eventArgs)
        {
            if (_isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;
                _isInitialized = false;
            }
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hierarchyexplorer/hierarchysystema" +
                    "reaview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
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
            this.GridSelectComponent = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.GroupBoxComponentTree = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.TreeViewSystemAreaTree = ((Telerik.Windows.Controls.RadTreeView)(target));
            
            #line 48 "..\..\..\View\HierarchyExplorer\HierarchySystemAreaView.xaml"
            this.TreeViewSystemAreaTree.LoadOnDemand += new System.EventHandler<Telerik.Windows.RadRoutedEventArgs>(this.TreeView_LoadOnDemand);
            
            #line default
            #line hidden
            return;
            case 4:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.ButtonSelect = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 6:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
