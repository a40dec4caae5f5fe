namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Procurement {
    /// <summary>
    /// CompanyMaintainerCommonProcurementView
    /// </summary>
    public class CompanyMaintainerCommonProcurementView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        internal System.Windows.Controls.GroupBox GroupBoxDetails;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlRating;
        internal Telerik.Windows.Controls.RadRating RatingCompanyRating;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlProcurementMethod;
        internal Telerik.Windows.Controls.RadComboBox ComboBoxProcurementMethod;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlUserName;
        internal System.Windows.Controls.TextBox TextBoxUserName;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlECommerceID;
        internal System.Windows.Controls.TextBox TextBoxECommerceID;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSupplierCategory;
        internal Telerik.Windows.Controls.RadComboBox ComboBoxSupplierCategory;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlHasMakerAttched;
        internal System.Windows.Controls.TextBlock TextBlockHasMakerAttached;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPortEnabled;
        internal System.Windows.Controls.CheckBox CheckBoxPortEnabled;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlSupplierTermsAndConditions;
        internal System.Windows.Controls.TextBox TextBoxTermsAndConditionFileName;
        internal EvraTo.Framework.Resource.Controls.PathButton ButtonOpenFileDialog;
        internal EvraTo.Framework.Resource.Controls.PathButton ButtonViewDocument;
        internal System.Windows.Controls.GroupBox GroupBoxSupplierStatistics;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFromDate;
        internal Telerik.Windows.Controls.RadDatePicker DatePickerFromDate;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlToDate;
        internal Telerik.Windows.Controls.RadDatePicker DatePickerToDate;
        internal Telerik.Windows.Controls.RadButton ButtonSearch;
        internal System.Windows.Controls.TextBlock TextBlockSupplierStatisticsLabel;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlRFQIssued;
        internal System.Windows.Controls.TextBlock TextBoxRFQIssued;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPOWon;
        internal System.Windows.Controls.TextBlock TextBoxPOWon;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTotalSpend;
        internal System.Windows.Controls.TextBlock TextBlockBaseCurrency_;
        internal System.Windows.Controls.TextBlock TextBoxTotalSpend;
        internal System.Windows.Controls.GroupBox GroupBoxMappedCatalogues;
        internal System.Windows.Controls.TextBlock TextBlockPartListCount;
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonSelect;
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewCatalogList;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCatalogName;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTYPE;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnActive;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnIsContract;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCatalogStartDate;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTo;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCurrency;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnPort;
        internal System.Windows.Controls.GroupBox GroupBoxB2BApplication;
        internal System.Windows.Controls.WrapPanel StackPanelFunctionalityAllowed;
        internal System.Windows.Controls.CheckBox CheckBoxQuotes;
        internal System.Windows.Controls.CheckBox CheckBoxInvoice;
        internal System.Windows.Controls.CheckBox CheckBoxPurchaseOrder;
        internal System.Windows.Controls.CheckBox CheckBoxFreight;
        internal System.Windows.Controls.CheckBox CheckBoxCatering;
        internal System.Windows.Controls.GroupBox GroupBoxSupplierFeedback;
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDeliveryFromDate;
        internal Telerik.Windows.Controls.RadDatePicker DatePickerDeliveryFromDate;
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDeliveryToDate;
        internal Telerik.Windows.Controls.RadDatePicker DatePickerDeliveryToDate;
        internal Telerik.Windows.Controls.RadButton ButtonDeliverySearch;
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewSupplierDeliveryDetails;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselName;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOrderNumber;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnReceivedDate;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnReceivedPort;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnViewFeedbackDetail;
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        internal Telerik.Windows.Controls.RadButton ButtonCancel;

        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/companymaintainer/procurement/companymaintainercommonprocurementview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
            this.GroupBoxDetails = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.LabelControlRating = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 3:
            this.RatingCompanyRating = ((Telerik.Windows.Controls.RadRating)(target));
            return;
            case 4:
            this.LabelControlProcurementMethod = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.ComboBoxProcurementMethod = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 6:
            this.LabelControlUserName = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.TextBoxUserName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.LabelControlECommerceID = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBoxECommerceID = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.LabelControlSupplierCategory = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 11:
            this.ComboBoxSupplierCategory = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 12:
            this.LabelControlHasMakerAttched = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBlockHasMakerAttached = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.LabelControlPortEnabled = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 15:
            this.CheckBoxPortEnabled = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 16:
            this.LabelControlSupplierTermsAndConditions = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.TextBoxTermsAndConditionFileName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 18:
            this.ButtonOpenFileDialog = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 19:
            this.ButtonViewDocument = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 20:
            this.GroupBoxSupplierStatistics = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 21:
            this.LabelControlFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 22:
            this.DatePickerFromDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 23:
            this.LabelControlToDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 24:
            this.DatePickerToDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 25:
            this.ButtonSearch = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 26:
            this.TextBlockSupplierStatisticsLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 27:
            this.LabelControlRFQIssued = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 28:
            this.TextBoxRFQIssued = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 29:
            this.LabelControlPOWon = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 30:
            this.TextBoxPOWon = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 31:
            this.LabelControlTotalSpend = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 32:
            this.TextBlockBaseCurrency_ = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 33:
            this.TextBoxTotalSpend = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 34:
            this.GroupBoxMappedCatalogues = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 35:
            this.TextBlockPartListCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 36:
            this.PathButtonSelect = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 37:
            this.GridViewCatalogList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 38:
            this.GridViewDataColumnCatalogName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 39:
            this.GridViewDataColumnTYPE = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 40:
            this.GridViewDataColumnActive = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 41:
            this.GridViewDataColumnIsContract = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 42:
            this.GridViewDataColumnCatalogStartDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 43:
            this.GridViewDataColumnTo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 44:
            this.GridViewDataColumnCurrency = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 45:
            this.GridViewDataColumnPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 46:
            this.GroupBoxB2BApplication = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 47:
            this.StackPanelFunctionalityAllowed = ((System.Windows.Controls.WrapPanel)(target));
            return;
            case 48:
            this.CheckBoxQuotes = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 49:
            this.CheckBoxInvoice = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 50:
            this.CheckBoxPurchaseOrder = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 51:
            this.CheckBoxFreight = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 52:
            this.CheckBoxCatering = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 53:
            this.GroupBoxSupplierFeedback = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 54:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 55:
            this.LabelControlDeliveryFromDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 56:
            this.DatePickerDeliveryFromDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 57:
            this.LabelControlDeliveryToDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 58:
            this.DatePickerDeliveryToDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 59:
            this.ButtonDeliverySearch = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 60:
            this.GridViewSupplierDeliveryDetails = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 61:
            this.GridViewDataColumnVesselName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 62:
            this.GridViewDataColumnOrderNumber = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 63:
            this.GridViewDataColumnReceivedDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 64:
            this.GridViewDataColumnReceivedPort = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 65:
            this.GridViewDataColumnViewFeedbackDetail = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 66:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 67:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
