#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer {
    
    
    /// <summary>
    /// AddEditAllowanceMaintainerDialogView
    /// </summary>
    public partial class AddEditAllowanceMaintainerDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxAllowanceDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridAllowanceDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPayscale;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VAutoCompleteBox VAutoCompleteBoxPayScaleItems;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCurrency;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VAutoCompleteBox VAutoCompleteBoxCurrency;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlValidFrom;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadDatePicker DatePickerValidFrom;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlValidTo;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadDatePicker DatePickerValidTo;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAllRanks;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox CheckBoxAllRanks;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox CheckBoxActive;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDescription;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBox TextBoxDescription;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.DockPanel DockPanelSaveAndCancel;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        #pragma warning restore 1591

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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/allowancemaintainer" +
                    "/addeditallowancemaintainerdialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\AllowanceMaintainer\AddEditAllowanceMaintainerDialogView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.BusyIndicator = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 2:
            this.GroupBoxAllowanceDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.GridAllowanceDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.LabelControlPayscale = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.VAutoCompleteBoxPayScaleItems = ((EvraTo.Framework.Resource.Controls.VAutoCompleteBox)(target));
            return;
            case 6:
            this.LabelControlCurrency = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.VAutoCompleteBoxCurrency = ((EvraTo.Framework.Resource.Controls.VAutoCompleteBox)(target));
            return;
            case 8:
            this.LabelControlValidFrom = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.DatePickerValidFrom = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 10:
            this.LabelControlValidTo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.DatePickerValidTo = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 12:
            this.LabelControlAllRanks = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.CheckBoxAllRanks = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 14:
            this.CheckBoxActive = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 15:
            this.LabelControlDescription = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 16:
            this.TextBoxDescription = ((System.Windows.Controls.TextBox)(target));
            return;
            case 17:
            this.DockPanelSaveAndCancel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 18:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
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
