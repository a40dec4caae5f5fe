#pragma warning disable 1591

namespace EvraTo.Framework.HazOcs.View.Manage {
    
    
    /// <summary>
    /// AnalysisView
    /// </summary>
    public partial class AnalysisView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 24 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal System.Windows.Controls.Grid GridRoot;
        
        #line default
        #line hidden
        
        
        #line 32 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAccountingCompanyId;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselName;
        
        #line default
        #line hidden
        
        
        #line 37 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewStatementLines;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSel;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVessel;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnShipRefNo;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnClass;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOccDate;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRptDate;
        
        #line default
        #line hidden
        
        
        #line 85 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnStatus;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnClsDate;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRecmNo;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOutNo;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOvDNo;
        
        #line default
        #line hidden
        
        
        #line 108 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 109 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonPrint;
        
        #line default
        #line hidden
        
        
        #line 170 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.HazOcs;component/view/manage/analysisview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\View\Manage\AnalysisView.xaml"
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
            this.GridRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.GridViewDataColumnAccountingCompanyId = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 3:
            this.GridViewDataColumnVesselName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this.GridViewStatementLines = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 5:
            this.GridViewDataColumnSel = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this.GridViewDataColumnVessel = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.GridViewDataColumnShipRefNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.GridViewDataColumnClass = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 10:
            this.GridViewDataColumnOccDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.GridViewDataColumnRptDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 12:
            this.GridViewDataColumnStatus = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnClsDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridViewDataColumnRecmNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnOutNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GridViewDataColumnOvDNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.ButtonPrint = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 19:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
