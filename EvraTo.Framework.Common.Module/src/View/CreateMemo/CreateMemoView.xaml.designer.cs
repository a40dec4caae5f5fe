namespace EvraTo.Framework.Common.Module.View.CreateMemo {
    /// <summary>
    /// CreateMemoView
    /// </summary>
    public partial class CreateMemoView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 79 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMemoTo;
        
        #line default
        #line hidden
        
        
        #line 82 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxRecipient;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCategory;
        
        #line default
        #line hidden
        
        
        #line 89 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal Telerik.Windows.Controls.RadComboBox ComboBoxCategory;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlTitle;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxTitle;
        
        #line default
        #line hidden
        
        
        #line 103 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlMessage;
        
        #line default
        #line hidden
        
        
        #line 106 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxOrderMessage;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCompanyName;
        
        #line default
        #line hidden
        
        
        #line 128 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutCompanyDetails;
        
        #line default
        #line hidden
        
        
        #line 131 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Shapes.Path PathInformationGeometry;
        
        #line default
        #line hidden
        
        
        #line 136 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlEmail;
        
        #line default
        #line hidden
        
        
        #line 139 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNotAvailable;
        
        #line default
        #line hidden
        
        
        #line 142 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockEmail;
        
        #line default
        #line hidden
        
        
        #line 144 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlFax;
        
        #line default
        #line hidden
        
        
        #line 147 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockFax;
        
        #line default
        #line hidden
        
        
        #line 149 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlPreferCommunication;
        
        #line default
        #line hidden
        
        
        #line 152 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockPreferCommunication;
        
        #line default
        #line hidden
        
        
        #line 154 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlCcEmail;
        
        #line default
        #line hidden
        
        
        #line 156 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal Telerik.Windows.Controls.RadAutoCompleteBox TextBoxCcEmail;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxOrderNotes;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal EvraTo.Framework.Resource.Controls.VCallOut CallOutNotes;
        
        #line default
        #line hidden
        
        
        #line 176 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Controls.TextBox TextBoxNotes;
        
        #line default
        #line hidden
        
        
        #line 179 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal System.Windows.Shapes.Path PathNotesGeometry;
        
        #line default
        #line hidden
        
        
        #line 189 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/creatememo/creatememoview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\Crew Teams\View\CreateMemoView.xaml"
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
            this.LabelControlMemoTo = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 2:
            this.ComboBoxRecipient = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 3:
            this.LabelControlCategory = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 4:
            this.ComboBoxCategory = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 5:
            this.LabelControlTitle = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 6:
            this.TextBoxTitle = ((System.Windows.Controls.TextBox)(target));
            return;
            case 7:
            this.LabelControlMessage = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 8:
            this.TextBoxOrderMessage = ((System.Windows.Controls.TextBox)(target));
            return;
            case 9:
            this.TextBlockCompanyName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.CallOutCompanyDetails = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 11:
            this.PathInformationGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 12:
            this.LabelControlEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 13:
            this.TextBlockNotAvailable = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.TextBlockEmail = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this.LabelControlFax = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 16:
            this.TextBlockFax = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 17:
            this.LabelControlPreferCommunication = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 18:
            this.TextBlockPreferCommunication = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 19:
            this.LabelControlCcEmail = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 20:
            this.TextBoxCcEmail = ((Telerik.Windows.Controls.RadAutoCompleteBox)(target));
            return;
            case 21:
            this.CheckBoxOrderNotes = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 22:
            this.CallOutNotes = ((EvraTo.Framework.Resource.Controls.VCallOut)(target));
            return;
            case 23:
            this.TextBoxNotes = ((System.Windows.Controls.TextBox)(target));
            return;
            case 24:
            this.PathNotesGeometry = ((System.Windows.Shapes.Path)(target));
            return;
            case 25:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 26:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
