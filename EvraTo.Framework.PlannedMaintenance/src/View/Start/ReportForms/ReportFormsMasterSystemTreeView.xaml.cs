namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForms {
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for ReportFormsMasterSystemTreeView.xaml
    /// </summary>
    public class ReportFormsMasterSystemTreeView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.GroupBox GroupBoxMasterSystemTree;
        
        internal System.Windows.Controls.ContentPresenter TreeViewVesselFilter;
        
        internal Telerik.Windows.Controls.RadButton ButtonSelect;
        
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        private bool _contentLoaded;
        
        public ReportFormsMasterSystemTreeView() {
            this.InitializeComponent();
        }
        private void TreeViewVesselFilter_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            RadTreeViewItem treeViewItemSelected = eventArgs.OriginalSource as RadTreeViewItem;
            treeViewItemSelected.IsSelected = true;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/reportforms/reportform" +
                    "smastersystemtreeview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\ReportForms\ReportFormsMasterSystemTreeView.xaml"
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
            this.GroupBoxMasterSystemTree = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.TreeViewVesselFilter = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 3:
            this.ButtonSelect = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 4:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
