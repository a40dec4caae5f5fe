namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForms {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms;
    using Unity;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for ReportFormsSideFilterView.xaml
    /// </summary>
    public class ReportFormsSideFilterView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlVessel;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAccountingCompanyId;

        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselManagementStartDate;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselManagementEndDate;
        
        internal Telerik.Windows.Controls.RadTreeView TreeViewVesselFilter;
        
        private bool _contentLoaded;
        
        public ReportFormsSideFilterView() {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/reportforms/reportforms" +
                    "sidefilterview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\ReportForms\ReportFormsSideFilterView.xaml"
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
            this.LookupControlVessel = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 2:
            this.GridViewDataColumnAccountingCompanyId = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 3:
            this.GridViewDataColumnVesselName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this.GridViewDataColumnVesselManagementStartDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this.GridViewDataColumnVesselManagementEndDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this.TreeViewVesselFilter = ((Telerik.Windows.Controls.RadTreeView)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
