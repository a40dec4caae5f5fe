namespace EvraTo.Framework.Common.Module.View.CrewRiskAssessment {
    /// <summary>
    /// AddEditTorvalixJobApproversView
    /// </summary>
    public partial class AddEditTorvalixJobApproversView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 76 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxApprovers;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockApproversCount;
        
        #line default
        #line hidden
        
        
        #line 147 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockImportantNote;
        
        #line default
        #line hidden
        
        
        #line 153 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
        internal System.Windows.Controls.ItemsControl ApplicableRoles;
        
        #line default
        #line hidden
        
        
        #line 174 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 180 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/crewriskassessment/addeditosajobapproversview.x" +
                    "aml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\Crew Teams\View\AddEditTorvalixJobApproversView.xaml"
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
            this.GroupBoxApprovers = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this.TextBlockApproversCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.TextBlockImportantNote = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.ApplicableRoles = ((System.Windows.Controls.ItemsControl)(target));
            return;
            case 5:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 6:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
