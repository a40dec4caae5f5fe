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
    using EvraTo.Framework.Common.Module;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Gauge;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls.DataVisualization;
    using Telerik.Windows.Controls.Charting;
    using Telerik.Windows.Controls.Chart;
    using Telerik.Windows.Controls.IndicatorChart;
    using System.ComponentModel;
    
    
    /// <summary>
    /// LoadingAndBallastingDetailSummaryView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class LoadingAndBallastingDetailSummaryView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.Grid GridMain;
        
        internal EvraTo.Framework.Resource.Controls.VToolbar VToolbarActions;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonEdit;
        
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonSubmitForApproval;
        
        internal System.Windows.Controls.Grid GridDetail;
        
        internal System.Windows.Controls.Grid GridLeft;
        
        internal System.Windows.Controls.GroupBox GroupboxMainDetail;
        
        internal System.Windows.Controls.Grid GridMainDetail;
        
        internal System.Windows.Controls.TextBlock TextBlockDetailHeaders;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDischargeAt;
        
        internal System.Windows.Controls.TextBox TextBlockAtSea;
        
        internal System.Windows.Controls.TextBox TextBoxAtPort;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDate;
        
        internal Telerik.Windows.Controls.RadDateTimePicker DateTimePickerFromDate;
        
        internal Telerik.Windows.Controls.RadTimePicker RadTimePickerFromTime;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToDate;
        
        internal Telerik.Windows.Controls.RadDateTimePicker DateTimePickerToDate;
        
        internal Telerik.Windows.Controls.RadTimePicker RadTimePickerToTime;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLatitude;
        
        internal System.Windows.Controls.TextBox TextBoxFromLatitudeMinutes;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLatitude;
        
        internal System.Windows.Controls.TextBox TextBoxToLatitudeDegree;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromLongitude;
        
        internal System.Windows.Controls.TextBox TextBoxFromLongitudeDegree;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToLongitude;
        
        internal System.Windows.Controls.TextBox TextBoxToLongitudeDegree;
        
        internal System.Windows.Controls.StackPanel StackPanelRow1;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlBargeName;
        
        internal System.Windows.Controls.TextBox TextBoxBarge;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPort;
        
        internal System.Windows.Controls.TextBox TextBoxPort;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReceiver;
        
        internal System.Windows.Controls.TextBox TextBoxReceiver;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlWasteType;
        
        internal System.Windows.Controls.TextBox TextBoxSludgeWasteType;
        
        internal EvraTo.Framework.Resource.Controls.VCallOut VCallOutWateTypeDetails;
        
        internal System.Windows.Shapes.Path PathDetailIcon;
        
        internal System.Windows.Controls.TextBlock TextBlockWasteTypeDescription;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlItemCode;
        
        internal System.Windows.Controls.TextBox TextBoxItemCode;
        
        internal EvraTo.Framework.Resource.Controls.VCallOut VCallOutItemCodes;
        
        internal System.Windows.Shapes.Path PathDetailItemCode;
        
        internal System.Windows.Controls.TextBlock TextBlockItemCode;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDropDown;
        
        internal System.Windows.Controls.TextBox TextBoxDropdown;
        
        internal EvraTo.Framework.Resource.Controls.VCallOut VCallOutdropDowns;
        
        internal System.Windows.Shapes.Path PathDetailDropdown;
        
        internal System.Windows.Controls.TextBlock TextBlockDropdown;
        
        internal System.Windows.Controls.GroupBox GroupboxTankDetails;
        
        internal System.Windows.Controls.TextBlock TextBlockTankHeaders;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewTankDetails;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTank;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTotal;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewNumericTankQTY;
        
        internal System.Windows.Controls.TextBlock TextBlockCapacity;
        
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnInitialQty;
        
        internal System.Windows.Controls.TextBlock TextBlockInitialQuantity;
        
        internal System.Windows.Controls.TextBlock TextBlockTotalDist;
        
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnDischargeQty;
        
        internal System.Windows.Controls.TextBlock TextBlockDischargeQty;
        
        internal System.Windows.Controls.TextBlock TextBlockTotalDischargeQty;
        
        internal EvraTo.Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericFinalQTY;
        
        internal System.Windows.Controls.TextBlock TextBlockFinalQuantity;
        
        internal System.Windows.Controls.TextBlock TextBlockTotalFinalQty;
        
        internal System.Windows.Controls.Grid GridRight;
        
        internal System.Windows.Controls.ContentControl ContentControlAdditionalDetail;
        
        internal System.Windows.Controls.GroupBox GroupBoxNotes;
        
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// LoadingAndBallastingDetailSummaryView
        /// </summary>
        public LoadingAndBallastingDetailSummaryView() {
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.EnvironmentalManagement;component/view/summary/loadingandballa" +
                        "stingdetailsummaryview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Summary\LoadingAndBallastingDetailSummaryView.xaml"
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
            this.GridMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.VToolbarActions = ((EvraTo.Framework.Resource.Controls.VToolbar)(target));
            return;
            case 3:
            this.PathButtonEdit = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.PathButtonSubmitForApproval = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 5:
            this.GridDetail = ((System.Windows.Controls.Grid)(target));
            return;
            case 6:
            this.GridLeft = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.GroupboxMainDetail = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 8:
            this.GridMainDetail = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.TextBlockDetailHeaders = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.LabelControlDischargeAt = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBlockAtSea = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.TextBoxAtPort = ((System.Windows.Controls.TextBox)(target));
            return;
            case 13:
            this.LabelControlFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 14:
            this.DateTimePickerFromDate = ((Telerik.Windows.Controls.RadDateTimePicker)(target));
            return;
            case 15:
            this.RadTimePickerFromTime = ((Telerik.Windows.Controls.RadTimePicker)(target));
            return;
            case 16:
            this.LabelControlToDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.DateTimePickerToDate = ((Telerik.Windows.Controls.RadDateTimePicker)(target));
            return;
            case 18:
            this.RadTimePickerToTime = ((Telerik.Windows.Controls.RadTimePicker)(target));
            return;
            case 19:
            this.LabelControlFromLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 20:
            this.TextBoxFromLatitudeMinutes = ((System.Windows.Controls.TextBox)(target));
            return;
            case 21:
            this.LabelControlToLatitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 22:
            this.TextBoxToLatitudeDegree = ((System.Windows.Controls.TextBox)(target));
            return;
            case 23:
            this.LabelControlFromLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 24:
            this.TextBoxFromLongitudeDegree = ((System.Windows.Controls.TextBox)(target));
            return;
            case 25:
            this.LabelControlToLongitude = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 26:
            this.TextBoxToLongitudeDegree = ((System.Windows.Controls.TextBox)(target));
            return;
            case 27:
            this.StackPanelRow1 = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 28:
            this.LabelControlBargeName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 29:
            this.TextBoxBarge = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this.LabelControlPort = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 31:
            this.TextBoxPort = ((System.Windows.Controls.TextBox)(target));
            return;
            case 32:
            this.LabelControlReceiver = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 33:
            this.TextBoxReceiver = ((System.Windows.Controls.TextBox)(target));
            return;
            case 34:
            this.LabelControlWasteType = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 35:
            this.TextBoxSludgeWasteType = ((System.Windows.Controls.TextBox)(target));
            return;
            case 36:
            this.VCallOutWateTypeDetails = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 37:
            this.PathDetailIcon = ((System.Windows.Shapes.Path)(target));
            return;
            case 38:
            this.TextBlockWasteTypeDescription = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 39:
            this.LabelControlItemCode = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 40:
            this.TextBoxItemCode = ((System.Windows.Controls.TextBox)(target));
            return;
            case 41:
            this.VCallOutItemCodes = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 42:
            this.PathDetailItemCode = ((System.Windows.Shapes.Path)(target));
            return;
            case 43:
            this.TextBlockItemCode = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 44:
            this.LabelControlDropDown = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 45:
            this.TextBoxDropdown = ((System.Windows.Controls.TextBox)(target));
            return;
            case 46:
            this.VCallOutdropDowns = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 47:
            this.PathDetailDropdown = ((System.Windows.Shapes.Path)(target));
            return;
            case 48:
            this.TextBlockDropdown = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 49:
            this.GroupboxTankDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 50:
            this.TextBlockTankHeaders = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 51:
            this.GridViewTankDetails = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 52:
            this.GridViewDataColumnTank = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 53:
            this.LabelControlTotal = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 54:
            this.GridViewNumericTankQTY = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 55:
            this.TextBlockCapacity = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 56:
            this.GridViewNumericColumnInitialQty = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 57:
            this.TextBlockInitialQuantity = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 58:
            this.TextBlockTotalDist = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 59:
            this.GridViewNumericColumnDischargeQty = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 60:
            this.TextBlockDischargeQty = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 61:
            this.TextBlockTotalDischargeQty = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 62:
            this.GridViewNumericFinalQTY = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
            return;
            case 63:
            this.TextBlockFinalQuantity = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 64:
            this.TextBlockTotalFinalQty = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 65:
            this.GridRight = ((System.Windows.Controls.Grid)(target));
            return;
            case 66:
            this.ContentControlAdditionalDetail = ((System.Windows.Controls.ContentControl)(target));
            return;
            case 67:
            this.GroupBoxNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 68:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
