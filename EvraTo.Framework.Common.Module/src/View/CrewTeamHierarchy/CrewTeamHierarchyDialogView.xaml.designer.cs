namespace EvraTo.Framework.Common.Module.View.CrewTeamHierarchy {
    /// <summary>
    /// CrewTeamHierarchyDialogView
    /// </summary>
    public partial class CrewTeamHierarchyDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 71 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxComponents;
        
        #line default
        #line hidden
        
        
        #line 99 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
        internal Telerik.Windows.Controls.RadTreeView TreeViewMembers;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 136 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSelect;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/crewteamhierarchy/crewteamhierarchydialogview" +
                    ".xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\Crew Teams\View\CrewTeamHierarchyDialogView.xaml"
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
            this.GroupBoxComponents = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.TreeViewMembers = ((Telerik.Windows.Controls.RadTreeView)(target));
            return;
            case 3:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.ButtonSelect = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 5:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
