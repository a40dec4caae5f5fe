namespace EvraTo.Framework.Common.Module.View.CreateMemo {
    /// <summary>
    /// CreateOrderMemoView
    /// </summary>
    public partial class CreateOrderMemoView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 83 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxDetail;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMemoTo;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxRecipient;
        
        #line default
        #line hidden
        
        
        #line 96 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCategory;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxCategory;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTitle;
        
        #line default
        #line hidden
        
        
        #line 105 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxTitle;
        
        #line default
        #line hidden
        
        
        #line 111 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMessage;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxOrderMessage;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxCommunication;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonEmail;
        
        #line default
        #line hidden
        
        
        #line 138 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonPrint;
        
        #line default
        #line hidden
        
        
        #line 143 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.RadioButton RadioButtonNone;
        
        #line default
        #line hidden
        
        
        #line 161 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCompanyName;
        
        #line default
        #line hidden
        
        
        #line 164 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutCompanyDetails;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometry;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEmail;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNotAvailable;
        
        #line default
        #line hidden
        
        
        #line 178 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEmail;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFax;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockFax;
        
        #line default
        #line hidden
        
        
        #line 185 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPreferCommunication;
        
        #line default
        #line hidden
        
        
        #line 188 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockPreferCommunication;
        
        #line default
        #line hidden
        
        
        #line 190 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCcEmail;
        
        #line default
        #line hidden
        
        
        #line 192 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal Telerik.Windows.Controls.RadAutoCompleteBox TextBoxCcEmail;
        
        #line default
        #line hidden
        
        
        #line 200 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxOrderNotes;
        
        #line default
        #line hidden
        
        
        #line 213 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxOrderNotes;
        
        #line default
        #line hidden
        
        
        #line 216 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutNotes;
        
        #line default
        #line hidden
        
        
        #line 221 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        #line default
        #line hidden
        
        
        #line 224 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal System.Windows.Shapes.Path PathNotesGeometry;
        
        #line default
        #line hidden
        
        
        #line 234 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 240 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/creatememo/createordermemoview.xaml" +
                    "", System.UriKind.Relative);

            #line 1 "..\..\..\..\Modules\Common\Crew Teams\View\CreateOrderMemoView.xaml"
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
            this.GroupBoxDetail = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.LabelControlMemoTo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 3:
            this.ComboBoxRecipient = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 4:
            this.LabelControlCategory = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 5:
            this.ComboBoxCategory = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 6:
            this.LabelControlTitle = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 7:
            this.TextBoxTitle = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.LabelControlMessage = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 9:
            this.TextBoxOrderMessage = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.GroupBoxCommunication = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 11:
            this.RadioButtonEmail = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 12:
            this.RadioButtonPrint = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 13:
            this.RadioButtonNone = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 14:
            this.TextBlockCompanyName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.CallOutCompanyDetails = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 16:
            this.PathInformationGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 17:
            this.LabelControlEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 18:
            this.TextBlockNotAvailable = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 19:
            this.TextBlockEmail = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 20:
            this.LabelControlFax = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 21:
            this.TextBlockFax = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 22:
            this.LabelControlPreferCommunication = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 23:
            this.TextBlockPreferCommunication = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 24:
            this.LabelControlCcEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 25:
            this.TextBoxCcEmail = ((Telerik.Windows.Controls.RadAutoCompleteBox)(target));
            return;
            case 26:
            this.GroupBoxOrderNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 27:
            this.CheckBoxOrderNotes = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 28:
            this.CallOutNotes = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 29:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this.PathNotesGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 31:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 32:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
