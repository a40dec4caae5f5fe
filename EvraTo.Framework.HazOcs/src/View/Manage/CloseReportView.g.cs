#pragma warning disable 1591

namespace EvraTo.Framework.HazOcs.View.Manage {
    
    
    /// <summary>
    /// CloseReportView
    /// </summary>
    public partial class CloseReportView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 24 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.Grid GridRoot;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxHeader;
        
        #line default
        #line hidden
        
        
        #line 31 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.ContentPresenter ContentPresenterVesselDetails;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelHazoccHeaderDetail;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        
        #line default
        #line hidden
        
        
        #line 50 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlReportType;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockReportType;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.GroupBox GroboxClosureDetail;
        
        #line default
        #line hidden
        
        
        #line 96 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCompletionDate;
        
        #line default
        #line hidden
        
        
        #line 109 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerCompletionDate;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl labelControlMSQMan;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockMSQMan;
        
        #line default
        #line hidden
        
        
        #line 141 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFltMan;
        
        #line default
        #line hidden
        
        
        #line 160 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockFltMan;
        
        #line default
        #line hidden
        
        
        #line 178 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.ItemsControl ItemsControlClosureQuestions;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelCompletionComments;
        
        #line default
        #line hidden
        
        
        #line 188 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.TextBox TextBoxCompletionComments;
        
        #line default
        #line hidden
        
        
        #line 196 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        #line default
        #line hidden
        
        
        #line 197 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 213 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.HazOcs;component/view/manage/closereportview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\View\Manage\CloseReportView.xaml"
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
            this.GroupBoxHeader = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.ContentPresenterVesselDetails = ((System.Windows.Controls.ContentPresenter)(target));
            return;
            case 4:
            this.StackPanelHazoccHeaderDetail = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.LabelControlReportType = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.TextBlockReportType = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.GroboxClosureDetail = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 9:
            this.LabelControlCompletionDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 10:
            this.DatePickerCompletionDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 11:
            this.labelControlMSQMan = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 12:
            this.TextBlockMSQMan = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this.LabelControlFltMan = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 14:
            this.TextBlockFltMan = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.ItemsControlClosureQuestions = ((System.Windows.Controls.ItemsControl)(target));
            return;
            case 16:
            this.LabelCompletionComments = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 17:
            this.TextBoxCompletionComments = ((System.Windows.Controls.TextBox)(target));
            return;
            case 18:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 19:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 20:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
