namespace EvraTo.Framework.Common.Module.View.Crew {
    /// <summary>
    /// WorkingListView
    /// </summary>
    public partial class WorkingListView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #line 140 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathDropDownButton PathDropDownWorkingList;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockWorkingListCount;
        
        #line default
        #line hidden
        
        
        #line 173 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal System.Windows.Shapes.Path PathWorkingListIcon;
        
        #line default
        #line hidden
        
        
        #line 174 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockWorkingListCountValue;
        
        #line default
        #line hidden
        
        
        #line 200 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonViewList;
        
        #line default
        #line hidden
        
        
        #line 215 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonClear;
        
        #line default
        #line hidden
        
        
        #line 237 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal Telerik.Windows.Controls.RadComboBox RadComboBoxWorkingListType;
        
        #line default
        #line hidden
        
        
        #line 261 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
        internal EvraTo.Framework.Resource.Controls.VListBox VListBoxWorkingList;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/crew/workinglistview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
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
            this.PathDropDownWorkingList = ((EvraTo.Framework.Resource.Controls.PathDropDownButton)(target));
            
            #line 140 "..\..\..\..\Modules\Common\View\Crew\WorkingListView.xaml"
            this.PathDropDownWorkingList.Click += new System.Windows.RoutedEventHandler(this.PathDropDownWorkingList_OnClick);
            
            #line default
            #line hidden
            return;
            case 2:
            this.TextBlockWorkingListCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.PathWorkingListIcon = ((System.Windows.Shapes.Path)(target));
            return;
            case 4:
            this.TextBlockWorkingListCountValue = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.ButtonViewList = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 6:
            this.ButtonClear = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 7:
            this.RadComboBoxWorkingListType = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 8:
            this.VListBoxWorkingList = ((EvraTo.Framework.Resource.Controls.VListBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
