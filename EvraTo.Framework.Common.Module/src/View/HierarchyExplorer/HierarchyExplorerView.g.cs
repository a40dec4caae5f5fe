#pragma warning disable 1591

namespace EvraTo.Framework.Common.Module.View.HierarchyExplorer {
    
    
    /// <summary>
    /// HierarchyExplorerView
    /// </summary>
    public class HierarchyExplorerView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 44 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.Grid GridSelectComponent;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponentTree;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadTreeView TreeViewVesselFilter;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponentSearch;
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNote;
        
        #line default
        #line hidden
        
        
        #line 71 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockMessageNot;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.SearchExpander SearchExpanderComponentSearch;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlComponentName;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBox TextBoxComponentName;
        
        #line default
        #line hidden
        
        
        #line 81 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlClassCode;
        
        #line default
        #line hidden
        
        
        #line 85 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBox TextBoxClassCode;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAdvanceComponentName;
        
        #line default
        #line hidden
        
        
        #line 91 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBox TextBoxAdvanceComponentName;
        
        #line default
        #line hidden
        
        
        #line 95 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDesigner;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlDesigner;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDesigner;
        
        #line default
        #line hidden
        
        
        #line 105 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlModel;
        
        #line default
        #line hidden
        
        
        #line 108 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlModel;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnModel;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabbelControlAlternativeNumber;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBox TextBoxAlternativeNumber;
        
        #line default
        #line hidden
        
        
        #line 121 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAdvanceClassCode;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBox TextBoxClassCodeAdvanceSerch;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMaker;
        
        #line default
        #line hidden
        
        
        #line 131 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlMaker;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCompany;
        
        #line default
        #line hidden
        
        
        #line 139 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCountry;
        
        #line default
        #line hidden
        
        
        #line 142 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCriticality;
        
        #line default
        #line hidden
        
        
        #line 145 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxCrticality;
        
        #line default
        #line hidden
        
        
        #line 148 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxOnlyUnassigned;
        
        #line default
        #line hidden
        
        
        #line 153 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxOnlyWithClassCode;
        
        #line default
        #line hidden
        
        
        #line 158 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponentDetails;
        
        #line default
        #line hidden
        
        
        #line 165 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockSelectedActivitiesHeader;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelSelectedComponentsFilter;
        
        #line default
        #line hidden
        
        
        #line 176 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonToggleShowAll;
        
        #line default
        #line hidden
        
        
        #line 181 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonToggleShowSelectedItems;
        
        #line default
        #line hidden
        
        
        #line 184 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewComponents;
        
        #line default
        #line hidden
        
        
        #line 189 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelect;
        
        #line default
        #line hidden
        
        
        #line 190 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnName;
        
        #line default
        #line hidden
        
        
        #line 191 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumPosition;
        
        #line default
        #line hidden
        
        
        #line 192 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnClassId;
        
        #line default
        #line hidden
        
        
        #line 193 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnComponentType;
        
        #line default
        #line hidden
        
        
        #line 194 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMaker;
        
        #line default
        #line hidden
        
        
        #line 197 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewSelectedComponents;
        
        #line default
        #line hidden
        
        
        #line 202 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelectedComponentsListSelect;
        
        #line default
        #line hidden
        
        
        #line 203 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelectedComponentsListName;
        
        #line default
        #line hidden
        
        
        #line 204 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumSelectedComponentsListPosition;
        
        #line default
        #line hidden
        
        
        #line 205 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelectedComponentsListClassId;
        
        #line default
        #line hidden
        
        
        #line 206 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelectedComponentsListComponentType;
        
        #line default
        #line hidden
        
        
        #line 207 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSelectedComponentsListMaker;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 213 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSelect;
        
        #line default
        #line hidden
        
        
        #line 218 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        private bool _isInitialized = true;
        
        public HierarchyExplorerView() {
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/hierarchyexplorer/hierarchyexplorer" +
                    "view.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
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
            this.TreeViewVesselFilter = ((Telerik.Windows.Controls.RadTreeView)(target));
            
            #line 51 "..\..\..\View\HierarchyExplorer\HierarchyExplorerView.xaml"
            this.TreeViewVesselFilter.LoadOnDemand += new System.EventHandler<Telerik.Windows.RadRoutedEventArgs>(this.TreeView_LoadOnDemand);
            
            #line default
            #line hidden
            return;
            case 4:
            this.GroupBoxComponentSearch = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.TextBlockNote = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.TextBlockMessageNot = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.SearchExpanderComponentSearch = ((EvraTo.Framework.Resource.Controls.SearchExpander)(target));
            return;
            case 8:
            this.LabelControlComponentName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBoxComponentName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.LabelControlClassCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBoxClassCode = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.LabelControlAdvanceComponentName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBoxAdvanceComponentName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this.LabelControlDesigner = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 15:
            this.LookupControlDesigner = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 16:
            this.GridViewDataColumnDesigner = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.LabelControlModel = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 18:
            this.LookupControlModel = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 19:
            this.GridViewDataColumnModel = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 20:
            this.LabbelControlAlternativeNumber = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 21:
            this.TextBoxAlternativeNumber = ((System.Windows.Controls.TextBox)(target));
            return;
            case 22:
            this.LabelControlAdvanceClassCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 23:
            this.TextBoxClassCodeAdvanceSerch = ((System.Windows.Controls.TextBox)(target));
            return;
            case 24:
            this.LabelControlMaker = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 25:
            this.LookupControlMaker = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 26:
            this.GridViewDataColumnCompany = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 27:
            this.GridViewDataColumnCountry = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 28:
            this.LabelControlCriticality = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 29:
            this.ComboBoxCrticality = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 30:
            this.CheckBoxOnlyUnassigned = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 31:
            this.CheckBoxOnlyWithClassCode = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 32:
            this.GroupBoxComponentDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 33:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 34:
            this.TextBlockSelectedActivitiesHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 35:
            this.StackPanelSelectedComponentsFilter = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 36:
            this.ButtonToggleShowAll = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 37:
            this.ButtonToggleShowSelectedItems = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 38:
            this.GridViewComponents = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 39:
            this.GridViewDataColumnSelect = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 40:
            this.GridViewDataColumnName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 41:
            this.GridViewDataColumPosition = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 42:
            this.GridViewDataColumnClassId = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 43:
            this.GridViewDataColumnComponentType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 44:
            this.GridViewDataColumnMaker = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 45:
            this.GridViewSelectedComponents = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 46:
            this.GridViewDataColumnSelectedComponentsListSelect = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 47:
            this.GridViewDataColumnSelectedComponentsListName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 48:
            this.GridViewDataColumSelectedComponentsListPosition = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 49:
            this.GridViewDataColumnSelectedComponentsListClassId = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 50:
            this.GridViewDataColumnSelectedComponentsListComponentType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 51:
            this.GridViewDataColumnSelectedComponentsListMaker = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 52:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 53:
            this.ButtonSelect = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 54:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
