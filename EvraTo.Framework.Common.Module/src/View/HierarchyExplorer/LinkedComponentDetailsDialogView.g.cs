#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HierarchyExplorer {
    
    
    /// <summary>
    /// LinkedComponentDetailsDialogView
    /// </summary>
    public class LinkedComponentDetailsDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 40 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponentDetails;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewComponentList;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnComponentName;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSystemArea;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnMaker;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnType;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnDesigner;
        
        #line default
        #line hidden
        
        
        #line 61 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnPosition;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hierarchyexplorer/linkedcomponentd" +
                    "etailsdialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HierarchyExplorer\LinkedComponentDetailsDialogView.xaml"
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
            this.GroupBoxComponentDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.GridViewComponentList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 3:
            this.GridViewColumnComponentName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this.GridViewDataColumnSystemArea = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this.GridViewColumnMaker = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this.GridViewColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.GridViewColumnDesigner = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewColumnPosition = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.ButtonClose = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
