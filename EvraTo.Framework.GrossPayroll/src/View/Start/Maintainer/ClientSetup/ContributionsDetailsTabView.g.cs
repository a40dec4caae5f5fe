#pragma warning disable 1591

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup {
    
    
    /// <summary>
    /// ContributionsDetailsTabView
    /// </summary>
    public partial class ContributionsDetailsTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.Grid GridMainDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxPensionFund;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox CheckBoxAllowPension;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMaxContribution;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadNumericUpDown TextboxMaxContribution;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox CheckBoxMacth;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxUnionFees;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextblockHeaderName;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlAllowCheck;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.CheckBox CheckBoxAllow;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewUnionFees;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnNationality;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFormula;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridVIewDataColumnValue;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCurrency;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.GroupBox GroupBoxOtherContribution;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.TextBlock TextBlockContributionCountHeader;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDeleteContributionDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewOtherContributions;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.ContextMenu ContextMenuPayScaleItemList;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal EvraTo.Framework.Resource.Controls.VGridViewSelectColumn GridViewSelectColumn;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnContributionDetails;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOtherContributionsNationality;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOtherContributionsFormula;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnValue;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal System.Windows.Controls.StackPanel StackPanelSaveClear;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1823:AvoidUnusedPrivateFields")]
        internal Telerik.Windows.Controls.RadButton ButtonClear;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.GrossPayroll;component/view/start/maintainer/clientsetup/contribut" +
                    "ionsdetailstabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\View\Start\Maintainer\ClientSetup\ContributionsDetailsTabView.xaml"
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
            this.GridMainDetails = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.GroupBoxPensionFund = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.CheckBoxAllowPension = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 4:
            this.LabelControlMaxContribution = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.TextboxMaxContribution = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 6:
            this.CheckBoxMacth = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 7:
            this.GroupBoxUnionFees = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 8:
            this.TextblockHeaderName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.LabelControlAllowCheck = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 10:
            this.CheckBoxAllow = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 11:
            this.GridViewUnionFees = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 12:
            this.GridViewDataColumnNationality = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnFormula = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridVIewDataColumnValue = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnCurrency = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GroupBoxOtherContribution = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 17:
            this.TextBlockContributionCountHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this.PathButtonDeleteContributionDetails = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 19:
            this.GridViewOtherContributions = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 20:
            this.ContextMenuPayScaleItemList = ((System.Windows.Controls.ContextMenu)(target));
            return;
            case 21:
            this.GridViewSelectColumn = ((EvraTo.Framework.Resource.Controls.VGridViewSelectColumn)(target));
            return;
            case 22:
            this.GridViewDataColumnContributionDetails = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 23:
            this.GridViewDataColumnOtherContributionsNationality = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 24:
            this.GridViewDataColumnOtherContributionsFormula = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 25:
            this.GridViewDataColumnValue = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 26:
            this.StackPanelSaveClear = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 27:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 28:
            this.ButtonClear = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
