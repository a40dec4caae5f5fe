#pragma warning disable 1591

namespace EvraTo.Framework.HazOcs.View.Notification {
    
    
    /// <summary>
    /// NotificationEditView
    /// </summary>
    public partial class NotificationEditView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 24 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal System.Windows.Controls.Grid GridNotification;
        
        #line default
        #line hidden
        
        
        #line 32 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal System.Windows.Controls.GroupBox GroupboxNotification;
        
        #line default
        #line hidden
        
        
        #line 34 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelConrolNotificationDate;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal Telerik.Windows.Controls.RadDatePicker DatePickerNotificationDate;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlNotificationBy;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal EvraTo.Framework.Resource.Controls.LookupControl LookupControlMSQManager;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMSQManagername;
        
        #line default
        #line hidden
        
        
        #line 71 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMSQManagerLocation;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlDescription;
        
        #line default
        #line hidden
        
        
        #line 86 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal System.Windows.Controls.TextBox TextboxComments;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelNotifcation;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonSave;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.HazOcs;component/view/notification/notificationeditview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\View\Notification\NotificationEditView.xaml"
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
            this.GridNotification = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.GroupboxNotification = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.LabelConrolNotificationDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 4:
            this.DatePickerNotificationDate = ((Telerik.Windows.Controls.RadDatePicker)(target));
            return;
            case 5:
            this.LabelControlNotificationBy = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 6:
            this.LookupControlMSQManager = ((EvraTo.Framework.Resource.Controls.LookupControl)(target));
            return;
            case 7:
            this.GridViewDataColumnMSQManagername = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnMSQManagerLocation = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.LabelControlDescription = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 10:
            this.TextboxComments = ((System.Windows.Controls.TextBox)(target));
            return;
            case 11:
            this.StackPanelNotifcation = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 12:
            this.ButtonSave = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 13:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
