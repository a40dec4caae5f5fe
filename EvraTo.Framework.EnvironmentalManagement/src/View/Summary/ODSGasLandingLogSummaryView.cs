namespace EvraTo.Framework.EnvironmentalManagement.View.Summary {
    using Unity;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Markup;
    using EvraTo.DataServices.ShipSure.DAL;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;
    using System.ComponentModel;
    using EvraTo.Framework.Common.Module;
    
    
    /// <summary>
    /// ODSGasLandingLogSummaryView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ODSGasLandingLogSummaryView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal EvraTo.Framework.Resource.Controls.VToolbar VToolbarChangeDetails;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEditSummary;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonSubmitForApproval;
        
        internal System.Windows.Controls.GroupBox GroupboxDischargeDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDate;
        
        internal System.Windows.Controls.TextBox TextBoxFromDate;
        
        internal System.Windows.Controls.TextBox TextBoxFromTime;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPort;
        
        internal System.Windows.Controls.TextBox TexBoxPortDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlBarge;
        
        internal System.Windows.Controls.TextBox TexBoxBarge;
        
        internal System.Windows.Controls.GroupBox GroupBoxNotes;
        
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        internal System.Windows.Controls.GroupBox GroupboxLandedItems;
        
        internal System.Windows.Controls.DockPanel DockPanelLandedItemsHeader;
        
        internal System.Windows.Controls.TextBlock TextBlockLandedItemsHeaders;
        
        internal System.Windows.Controls.StackPanel StackPanelLandedItemsDetails;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewTankDetails;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFornNumber;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLandingDate;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLandingPort;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPartName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnODSGasType;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSerialNumber;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLocation;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCondition;
        
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnInitialQty;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// ODSGasLandingLogSummaryView
        /// </summary>
        public ODSGasLandingLogSummaryView() {
            this.InitializeComponent();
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.EnvironmentalManagement;component/view/summary/odsgaslanding" +
                        "logsummaryview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Summary\ODSGasLandingLogSummaryView.xaml"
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
            this.VToolbarChangeDetails = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 2:
            this.PathButtonEditSummary = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 3:
            this.PathButtonSubmitForApproval = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.GroupboxDischargeDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.LabelControlFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 6:
            this.TextBoxFromDate = ((System.Windows.Controls.TextBox)(target));
            return;
            case 7:
            this.TextBoxFromTime = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.LabelControlPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TexBoxPortDetails = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.LabelControlBarge = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TexBoxBarge = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.GroupBoxNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 13:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this.GroupboxLandedItems = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 15:
            this.DockPanelLandedItemsHeader = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 16:
            this.TextBlockLandedItemsHeaders = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.StackPanelLandedItemsDetails = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.GridViewTankDetails = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 19:
            this.GridViewDataColumnFornNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 20:
            this.GridViewDataColumnLandingDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 21:
            this.GridViewDataColumnLandingPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 22:
            this.GridViewDataColumnPartName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 23:
            this.GridViewDataColumnODSGasType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 24:
            this.GridViewDataColumnSerialNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 25:
            this.GridViewDataColumnLocation = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 26:
            this.GridViewDataColumnCondition = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 27:
            this.GridViewNumericColumnInitialQty = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
