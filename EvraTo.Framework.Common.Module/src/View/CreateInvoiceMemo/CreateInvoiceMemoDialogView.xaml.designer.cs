namespace EvraTo.Framework.Common.Module.View.CreateInvoiceMemo {
    /// <summary>
    /// CreateInvoiceMemoDialogView
    /// </summary>
    public partial class CreateInvoiceMemoDialogView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 71 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelCreateMemo;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMemoTo;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxRecipient;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlUser;
        
        #line default
        #line hidden
        
        
        #line 91 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlLookup;
        
        #line default
        #line hidden
        
        
        #line 110 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnUserName;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnUserLocation;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCategory;
        
        #line default
        #line hidden
        
        
        #line 121 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxCategory;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTitle;
        
        #line default
        #line hidden
        
        
        #line 129 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.TextBox TextBoxTitle;
        
        #line default
        #line hidden
        
        
        #line 135 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMessage;
        
        #line default
        #line hidden
        
        
        #line 138 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.TextBox TextBoxLedgerMessage;
        
        #line default
        #line hidden
        
        
        #line 157 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCompanyName;
        
        #line default
        #line hidden
        
        
        #line 160 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut DropDownButtonSupplierDetail;
        
        #line default
        #line hidden
        
        
        #line 163 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometry;
        
        #line default
        #line hidden
        
        
        #line 168 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockUserName;
        
        #line default
        #line hidden
        
        
        #line 171 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEmail;
        
        #line default
        #line hidden
        
        
        #line 174 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEmail;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCcEmail;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.RadAutoCompleteBox RadAutoCompleteTo;
        
        #line default
        #line hidden
        
        
        #line 193 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 196 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/createinvoicememo/createinvoicememodialogview" +
                    ".xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\CreateInvoiceMemo\CreateInvoiceMemoDialogView.xaml"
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
            this.StackPanelCreateMemo = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this.LabelControlMemoTo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 3:
            this.ComboBoxRecipient = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 4:
            this.LabelControlUser = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.LookupControlLookup = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 6:
            this.GridViewDataColumnUserName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.GridViewDataColumnUserLocation = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.LabelControlCategory = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.ComboBoxCategory = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 10:
            this.LabelControlTitle = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.TextBoxTitle = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.LabelControlMessage = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBoxLedgerMessage = ((System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this.TextBlockCompanyName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.DropDownButtonSupplierDetail = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 16:
            this.PathInformationGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 17:
            this.TextBlockUserName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.LabelControlEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 19:
            this.TextBlockEmail = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.LabelControlCcEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 21:
            this.RadAutoCompleteTo = ((Telerik.Windows.Controls.RadAutoCompleteBox)(target));
            return;
            case 22:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 23:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
