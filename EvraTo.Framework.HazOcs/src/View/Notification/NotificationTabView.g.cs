#pragma warning disable 1591

namespace EvraTo.Framework.HazOcs.View.Notification {
    
    
    /// <summary>
    /// NotificationTabView
    /// </summary>
    public partial class NotificationTabView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 26 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonOrderLinesCommand;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonViewHistory;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.PathButton PathButtonDeleteDocument;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal System.Windows.Controls.GroupBox GroupbocNotification;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewNotifications;
        
        #line default
        #line hidden
        
        
        #line 57 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDate;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnBy;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDescription;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.HazOcs;component/view/notification/notificationtabview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\View\Notification\NotificationTabView.xaml"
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
            this.PathButtonOrderLinesCommand = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 2:
            this.PathButtonViewHistory = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 3:
            this.PathButtonDeleteDocument = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
            return;
            case 4:
            this.GroupbocNotification = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 5:
            this.GridViewNotifications = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 6:
            this.GridViewDataColumnDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.GridViewDataColumnBy = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.GridViewDataColumnDescription = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
