namespace EvraTo.Framework.EnvironmentalManagement.View.Summary {
    using Unity;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Windows.Markup;
    using EvraTo.DataServices.ShipSure.DAL;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;
    using System.ComponentModel;
    using EvraTo.Framework.Common.Module;
    
    
    /// <summary>
    /// ODSGasSupplyLogSummaryView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ODSGasSupplyLogSummaryView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal EvraTo.Framework.Resource.Controls.VToolbar VToolbarChangeDetails;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEditSummary;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonSubmitForApproval;
        
        internal System.Windows.Controls.GroupBox GroupBoxOrderDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOrderNo;
        
        internal System.Windows.Controls.Button ButtonNavigateOrderDetails;
        
        internal System.Windows.Controls.TextBlock TextBlockOrderNumber;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOrderType;
        
        internal System.Windows.Controls.TextBlock TextBlockOrderType;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOrderPriority;
        
        internal System.Windows.Controls.TextBlock TextBlockOrderPriority;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOrderDept;
        
        internal System.Windows.Controls.TextBlock TextBlockOrderDept;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlOrderTitle;
        
        internal System.Windows.Controls.TextBlock TextBlockOrderTitle;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAccountCode;
        
        internal System.Windows.Controls.TextBlock TextBlockAccountCode;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlRequestedDate;
        
        internal System.Windows.Controls.TextBlock TextBlockRequestedDate;
        
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutOrderDetails;
        
        internal System.Windows.Shapes.Path PathInformationGeometryDetails;
        
        internal System.Windows.Controls.GroupBox GroupboxDischargeDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDate;
        
        internal System.Windows.Controls.TextBox TextBoxFromDate;
        
        internal System.Windows.Controls.TextBox TextBoxFromTime;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPort;
        
        internal System.Windows.Controls.TextBox TexBoxPortDetails;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlBarge;
        
        internal System.Windows.Controls.TextBox TexBoxBarge;
        
        internal System.Windows.Controls.GroupBox GroupBoxSupplyDetails;
        
        internal System.Windows.Controls.TextBlock TextBlockSupplyHeaders;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewSupplyList;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPartName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMakerRefNo;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDrawingPosition;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnODSGasType;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnBottleNumber;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTotalMass;
        
        internal System.Windows.Controls.GroupBox GroupBoxNotes;
        
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// ODSGasSupplyLogSummaryView
        /// </summary>
        public ODSGasSupplyLogSummaryView() {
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.EnvironmentalManagement;component/view/summary/odsgassupplylog" +
                        "summaryview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Summary\ODSGasSupplyLogSummaryView.xaml"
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
            this.GroupBoxOrderDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.LabelControlOrderNo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 6:
            this.ButtonNavigateOrderDetails = ((System.Windows.Controls.Button)(target));
            return;
            case 7:
            this.TextBlockOrderNumber = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.LabelControlOrderType = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBlockOrderType = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.LabelControlOrderPriority = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBlockOrderPriority = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.LabelControlOrderDept = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBlockOrderDept = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.LabelControlOrderTitle = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 15:
            this.TextBlockOrderTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.LabelControlAccountCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.TextBlockAccountCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.LabelControlRequestedDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.TextBlockRequestedDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.CallOutOrderDetails = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 21:
            this.PathInformationGeometryDetails = ((System.Windows.Shapes.Path)(target));
            return;
            case 22:
            this.GroupboxDischargeDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 23:
            this.LabelControlFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 24:
            this.TextBoxFromDate = ((System.Windows.Controls.TextBox)(target));
            return;
            case 25:
            this.TextBoxFromTime = ((System.Windows.Controls.TextBox)(target));
            return;
            case 26:
            this.LabelControlPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 27:
            this.TexBoxPortDetails = ((System.Windows.Controls.TextBox)(target));
            return;
            case 28:
            this.LabelControlBarge = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 29:
            this.TexBoxBarge = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this.GroupBoxSupplyDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 31:
            this.TextBlockSupplyHeaders = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 32:
            this.GridViewSupplyList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 33:
            this.GridViewDataColumnPartName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 34:
            this.GridViewDataColumnMakerRefNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 35:
            this.GridViewDataColumnDrawingPosition = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 36:
            this.GridViewDataColumnODSGasType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 37:
            this.GridViewDataColumnBottleNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 38:
            this.GridViewDataColumnTotalMass = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 39:
            this.GroupBoxNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 40:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
