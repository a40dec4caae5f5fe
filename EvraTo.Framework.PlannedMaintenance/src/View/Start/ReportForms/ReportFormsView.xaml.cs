namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForms
{
    using System;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.Resource.Controls;
    using System.Windows;
    using System.Windows.Controls;
    using Unity;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms;
    using EvraTo.Framework.Resource.Utilities;
    
    
    /// <summary>
    /// Interaction logic for ReportFormsView.xaml
    /// </summary>
    public class ReportFormsView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        
        internal EvraTo.Framework.Resource.Controls.AdditionalDetailsControl AdditionalDetailsControlSideView;
        
        internal EvraTo.Framework.Resource.Controls.VRibbon RibbonReportForms;

        internal EvraTo.Framework.Resource.Controls.VRibbonGroup RibbonGroupManage;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonMapForms;

        internal EvraTo.Framework.Resource.Controls.VRibbonGroup RibbonGroupOtherActions;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonPrint;
        
        internal System.Windows.Controls.GroupBox GroupBoxHeader;
        
        internal Telerik.Windows.Controls.RadToggleButton ToggleButtonFilter;
        
        internal System.Windows.Shapes.Path PathMenuGeometry;
        
        internal System.Windows.Shapes.Path PathMenuReportForms;
        
        internal System.Windows.Controls.TextBlock TextBlockReportFormsHeader;
        
        internal System.Windows.Controls.Separator SeparatorHeader;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterVesselDetails;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterVesselLocation;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterComponentAreaHierarchy;
        
        internal EvraTo.Framework.Resource.Controls.VToolbar ToolBarHeader;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonView;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonReassign;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonLocate;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDelete;
        
        internal System.Windows.Controls.Grid GridDetails;
        
        internal EvraTo.Framework.Resource.Controls.SlidePanel SlidePanelComponentDetails;
        
        internal System.Windows.Controls.GroupBox GroupBoxComponentSearch;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReportFormName;
        
        internal System.Windows.Controls.TextBox TextBoxReportFormName;
        
        internal Telerik.Windows.Controls.RadButton ButtonSearch;
        
        internal System.Windows.Controls.GroupBox GroupBoxMappedReportForms;
        
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewMappedReportForms;
        
        internal System.Windows.Controls.ContextMenu ContextMenuReportForms;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewColumnMappedSystemArea;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMappedJobs;
        
        private bool _contentLoaded;
        
        public ReportFormsView()
        {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/reportforms/reportforms" +
                    "view.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\ReportForms\ReportFormsView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
            this.AdditionalDetailsControlSideView = ((EvraTo.Framework.Resource.Controls.AdditionalDetailsControl)(target));
            return;
            case 2:
            this.RibbonReportForms = ((EvraTo.Framework.Resource.Controls.VRibbon)(target));
            return;

            case 3:
            this.RibbonGroupManage = ((EvraTo.Framework.Resource.Controls.VRibbonGroup)(target));
            return;
            case 4:
            this.PathButtonMapForms = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 5:
            this.RibbonGroupOtherActions = ((EvraTo.Framework.Resource.Controls.VRibbonGroup)(target));
            return;
            case 6:
            this.PathButtonPrint = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 7:
            this.GroupBoxHeader = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 8:
            this.ToggleButtonFilter = ((Telerik.Windows.Controls.RadToggleButton)(target));
            return;
            case 9:
            this.PathMenuGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 10:
            this.PathMenuReportForms = ((System.Windows.Shapes.Path)(target));
            return;
            case 11:
            this.TextBlockReportFormsHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.SeparatorHeader = ((System.Windows.Controls.Separator)(target));
            return;
            case 13:
            this.ContentPresenterVesselDetails = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 14:
            this.ContentPresenterVesselLocation = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 15:
            this.ContentPresenterComponentAreaHierarchy = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 16:
            this.ToolBarHeader = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 17:
            this.PathButtonView = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 18:
            this.PathButtonReassign = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 19:
            this.PathButtonLocate = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 20:
            this.PathButtonDelete = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 21:
            this.GridDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 22:
            this.SlidePanelComponentDetails = ((EvraTo.Framework.Resource.Controls.SlidePanel)(target));
            return;
            case 23:
            this.GroupBoxComponentSearch = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 24:
            this.LabelControlReportFormName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 25:
            this.TextBoxReportFormName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 26:
            this.ButtonSearch = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 27:
            this.GroupBoxMappedReportForms = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 28:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 29:
            this.GridViewMappedReportForms = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 30:
            this.ContextMenuReportForms = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 31:
            this.GridViewColumnName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 32:
            this.GridViewColumnMappedSystemArea = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 33:
            this.GridViewDataColumnMappedJobs = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
