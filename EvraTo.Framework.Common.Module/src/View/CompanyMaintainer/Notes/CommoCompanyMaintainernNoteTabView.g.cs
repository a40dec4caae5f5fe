namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Notes {
    
    
    /// <summary>
    /// CommoCompanyMaintainernNoteTabView
    /// </summary>
    public class CommoCompanyMaintainernNoteTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 26 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxNotes;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal System.Windows.Controls.Grid GridNotesUI;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal System.Windows.Controls.TextBox TextBoxAddNote;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal Telerik.Windows.Controls.RadButton RadButtonAdd;
        
        #line default
        #line hidden
        
        
        #line 46 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal Telerik.Windows.Controls.RadButton RadButtonCancel;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VListBox VListBoxNotesDetailList;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/companymaintainer/notes/commocompanymain" +
                    "tainernnotetabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CompanyMaintainer\Notes\CommoCompanyMaintainernNoteTabView.xaml"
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
            this.GroupBoxNotes = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.GridNotesUI = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.TextBoxAddNote = ((System.Windows.Controls.TextBox)(target));
            return;
            case 4:
            this.RadButtonAdd = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 5:
            this.RadButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 6:
            this.VListBoxNotesDetailList = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
