namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportForms
{
    using System;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.Resource.Controls;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using System.Windows;
    using Unity;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms;
    using GalaSoft.MvvmLight;
    
    
    /// <summary>
    /// Interaction logic for MapReportFormsView
    /// </summary>
    public class MapReportFormsView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        
        internal System.Windows.Controls.GroupBox GroupBoxVesselAndSystemAreaDetails;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterVesselDetails;
        
        internal System.Windows.Controls.ContentPresenter ContentPresenterSystemAreaPath;
        
        internal EvraTo.Framework.Resource.Controls.VToolbar ReportFormsToolBar;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonView;
        
        internal System.Windows.Controls.GroupBox GroupBoxSearchReportForm;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReportFormName;
        
        internal System.Windows.Controls.TextBox TextBoxReportFormName;
        
        internal Telerik.Windows.Controls.RadButton ButtonSearch;
        
        internal System.Windows.Controls.GroupBox GroupBoxRportForms;
        
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewPartList;
        
        internal System.Windows.Controls.ContextMenu ContextMenuReportForms;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMap;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFormName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMappedSystemArea;
        
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        private bool _contentLoaded;
        
        public MapReportFormsView()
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/reportforms/mapreportfo" +
                    "rmsview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\ReportForms\MapReportFormsView.xaml"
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
            this.GroupBoxVesselAndSystemAreaDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.ContentPresenterVesselDetails = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 3:
            this.ContentPresenterSystemAreaPath = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 4:
            this.ReportFormsToolBar = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 5:
            this.PathButtonView = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 6:
            this.GroupBoxSearchReportForm = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 7:
            this.LabelControlReportFormName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 8:
            this.TextBoxReportFormName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 9:
            this.ButtonSearch = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 10:
            this.GroupBoxRportForms = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 11:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.GridViewPartList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 13:
            this.ContextMenuReportForms = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 14:
            this.GridViewDataColumnMap = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnFormName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GridViewDataColumnMappedSystemArea = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 18:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
