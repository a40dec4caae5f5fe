namespace EvraTo.Framework.Common.Module.View.CrewInvoicesOverview {
    /// <summary>
    /// CostApprovalCrewInvoicesOverviewDetail
    /// </summary>
    public partial class CostApprovalCrewInvoicesOverviewDetail : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 72 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.RadBusyIndicator RadBusyIndicatorCrewInvoicesOverviewDetail;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewDetailNonPOInvoiceList;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnBeneficiaryName;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal System.Windows.Controls.TextBlock TextBlockFooter;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCurrency;
        
        #line default
        #line hidden
        
        
        #line 104 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCurrencyHeader;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTotal;
        
        #line default
        #line hidden
        
        
        #line 117 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnInvoiceAmountUSD;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal System.Windows.Controls.TextBlock GroupHeaderTemplate;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAccount;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVoucherNo;
        
        #line default
        #line hidden
        
        
        #line 138 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal System.Windows.Controls.TextBlock TextBlockVoucherHeader;
        
        #line default
        #line hidden
        
        
        #line 149 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnInvoiceNo;
        
        #line default
        #line hidden
        
        
        #line 152 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnInvoiceDate;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnInvoiceAgedDays;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal System.Windows.Controls.TextBlock TextBlockInvoiceAgedDaysHeader;
        
        #line default
        #line hidden
        
        
        #line 165 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDepartment;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/crewinvoicesoverview/costapprovalcre" +
                    "winvoicesoverviewdetail.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\CrewInvoicesOverview\CostApprovalCrewInvoicesOverviewDetail.xaml"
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
            this.RadBusyIndicatorCrewInvoicesOverviewDetail = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 2:
            this.GridViewDetailNonPOInvoiceList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 3:
            this.GridViewDataColumnBeneficiaryName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this.TextBlockFooter = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.GridViewDataColumnCurrency = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this.TextBlockCurrencyHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.GridViewDataColumnTotal = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnInvoiceAmountUSD = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.GroupHeaderTemplate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.GridViewDataColumnAccount = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.GridViewDataColumnVoucherNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 12:
            this.TextBlockVoucherHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this.GridViewDataColumnInvoiceNo = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridViewDataColumnInvoiceDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnInvoiceAgedDays = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.TextBlockInvoiceAgedDaysHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 18:
            this.GridViewDataColumnDepartment = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
