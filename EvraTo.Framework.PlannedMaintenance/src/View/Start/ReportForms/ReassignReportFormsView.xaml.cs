namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForms {
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource.Controls;
    using System.Windows.Controls.Primitives;
    using Unity;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms;

    /// <summary>
    /// Interaction logic for ReassignReportFormsView.xaml
    /// </summary>
    public class ReassignReportFormsView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.GroupBox GroupBoxDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFormName;
        
        internal System.Windows.Controls.TextBlock TextBlockFormName;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCuurentSystemArea;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterSystemAreaPath;
        
        internal System.Windows.Controls.GroupBox GroupBoxNewSystemArea;
        
        internal System.Windows.Controls.ContentPresenter TreeViewVesselFilter;
        
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        private bool _contentLoaded;
        
        public ReassignReportFormsView() {
            this.InitializeComponent();
        }

        #region Private methods
        private void TreeViewVesselFilter_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {           
            RadTreeViewItem treeViewItemSelected = eventArgs.OriginalSource as RadTreeViewItem;
           treeViewItemSelected.IsSelected = true;
        }
        #endregion
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/reportforms/reassignrep" +
                    "ortformsview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\ReportForms\ReassignReportFormsView.xaml"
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
            this.GroupBoxDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.LabelControlFormName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 3:
            this.TextBlockFormName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.LabelControlCuurentSystemArea = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.ContentPresenterSystemAreaPath = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 6:
            this.GroupBoxNewSystemArea = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 7:
            this.TreeViewVesselFilter = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 8:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 9:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
