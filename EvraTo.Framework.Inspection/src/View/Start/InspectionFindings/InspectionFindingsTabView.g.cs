#pragma warning disable 1591

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings {
    
    
    /// <summary>
    /// InspectionFindingsTabView
    /// </summary>
    public partial class InspectionFindingsTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 24 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VToolbar ToolbarHeader;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddFindings;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonViewFindings;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEditFinding;
        
        #line default
        #line hidden
        
        
        #line 111 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDelete;
        
        #line default
        #line hidden
        
        
        #line 121 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonAddAction;
        
        #line default
        #line hidden
        
        
        #line 132 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonReopenFinding;
        
        #line default
        #line hidden
        
        
        #line 143 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonCloseFinding;
        
        #line default
        #line hidden
        
        
        #line 154 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathDropDownButton PathDropDownManageLinks;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Shapes.Path Pathlink;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockLink;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxFindings;
        
        #line default
        #line hidden
        
        
        #line 203 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.Grid GridHeader;
        
        #line default
        #line hidden
        
        
        #line 204 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockHeader;
        
        #line default
        #line hidden
        
        
        #line 222 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxInspectionType;
        
        #line default
        #line hidden
        
        
        #line 234 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelLegends;
        
        #line default
        #line hidden
        
        
        #line 237 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Shapes.Path PathNoAction;
        
        #line default
        #line hidden
        
        
        #line 244 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNoActions;
        
        #line default
        #line hidden
        
        
        #line 249 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.Separator SeparatorNoActions;
        
        #line default
        #line hidden
        
        
        #line 258 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Shapes.Path PathPendingAction;
        
        #line default
        #line hidden
        
        
        #line 265 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockPending;
        
        #line default
        #line hidden
        
        
        #line 270 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.Separator SeparatorPending;
        
        #line default
        #line hidden
        
        
        #line 275 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Shapes.Path PathAllClearAction;
        
        #line default
        #line hidden
        
        
        #line 282 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockAllClear;
        
        #line default
        #line hidden
        
        
        #line 285 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockImportant;
        
        #line default
        #line hidden
        
        
        #line 292 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewFindings;
        
        #line default
        #line hidden
        
        
        #line 297 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselReferenceNumber;
        
        #line default
        #line hidden
        
        
        #line 305 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnInspectionReferenceNumber;
        
        #line default
        #line hidden
        
        
        #line 313 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOtherCode;
        
        #line default
        #line hidden
        
        
        #line 321 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        #line default
        #line hidden
        
        
        #line 329 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDescription;
        
        #line default
        #line hidden
        
        
        #line 337 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnResponsibility;
        
        #line default
        #line hidden
        
        
        #line 345 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataActionCode;
        
        #line default
        #line hidden
        
        
        #line 376 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataPscGroupCode;
        
        #line default
        #line hidden
        
        
        #line 384 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSystemArea;
        
        #line default
        #line hidden
        
        
        #line 392 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDueDate;
        
        #line default
        #line hidden
        
        
        #line 400 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnStatus;
        
        #line default
        #line hidden
        
        
        #line 408 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCleared;
        
        #line default
        #line hidden
        
        
        #line 416 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnActualRisk;
        
        #line default
        #line hidden
        
        
        #line 424 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVettingCategory;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Inspection;component/view/start/inspectionfindings/inspectionfin" +
                    "dingstabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\VShips.Framework.Inspection\View\Start\InspectionFindings\InspectionFindingsTabView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.BusyIndicator = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 2:
            this.ToolbarHeader = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 3:
            this.PathButtonAddFindings = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.PathButtonViewFindings = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 5:
            this.PathButtonEditFinding = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 6:
            this.PathButtonDelete = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 7:
            this.PathButtonAddAction = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 8:
            this.PathButtonReopenFinding = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 9:
            this.PathButtonCloseFinding = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 10:
            this.PathDropDownManageLinks = ((EvraTo.Framework.Resource.Controls.PathDropDownButton)(target));
            return;
            case 11:
            this.Pathlink = ((System.Windows.Shapes.Path)(target));
            return;
            case 12:
            this.TextBlockLink = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this.GroupBoxFindings = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 14:
            this.GridHeader = ((System.Windows.Controls.Grid)(target));
            return;
            case 15:
            this.TextBlockHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.ComboBoxInspectionType = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 17:
            this.StackPanelLegends = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.PathNoAction = ((System.Windows.Shapes.Path)(target));
            return;
            case 19:
            this.TextBlockNoActions = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.SeparatorNoActions = ((System.Windows.Controls.Separator)(target));
            return;
            case 21:
            this.PathPendingAction = ((System.Windows.Shapes.Path)(target));
            return;
            case 22:
            this.TextBlockPending = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 23:
            this.SeparatorPending = ((System.Windows.Controls.Separator)(target));
            return;
            case 24:
            this.PathAllClearAction = ((System.Windows.Shapes.Path)(target));
            return;
            case 25:
            this.TextBlockAllClear = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this.TextBlockImportant = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 27:
            this.GridViewFindings = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 28:
            this.GridViewDataColumnVesselReferenceNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 29:
            this.GridViewDataColumnInspectionReferenceNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 30:
            this.GridViewDataColumnOtherCode = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 31:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 32:
            this.GridViewDataColumnDescription = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 33:
            this.GridViewDataColumnResponsibility = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 34:
            this.GridViewDataActionCode = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 35:
            this.GridViewDataPscGroupCode = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 36:
            this.GridViewDataColumnSystemArea = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 37:
            this.GridViewDataColumnDueDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 38:
            this.GridViewDataColumnStatus = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 39:
            this.GridViewDataColumnCleared = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 40:
            this.GridViewDataColumnActualRisk = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 41:
            this.GridViewDataColumnVettingCategory = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
