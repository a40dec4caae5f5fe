using System.Linq;

namespace EvraTo.Framework.Common.Module.View.CopyToVessel {
    
    
    /// <summary>
    /// CommonCopyToVesselView
    /// </summary>
    public class CommonCopyToVesselView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        
        #line 36 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.RadBusyIndicator BusyIndicator;
        
        #line default
        #line hidden
        
        
        #line 39 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.Grid GridMain;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal EvraTo.Framework.Resource.Controls.AdditionalDetailsControl AdditionalDetailsContentVesselFilter;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxControls;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.RadTreeView TreeViewVesselFilters;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.GroupBox GroupBoxVessel;
        
        #line default
        #line hidden
        
        
        #line 69 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockVesselsCount;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.StackPanel StackPanelCampaignOverdueMessage;
        
        #line default
        #line hidden
        
        
        #line 93 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockNoteCampaignOverdueMessage;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockCampaignOverdueMessage;
        
        #line default
        #line hidden
        
        
        #line 104 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.RadButton ButtonShowHideSelectedSpares;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.TextBlock TextBlockSelectedSpare;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewVesselList;
        
        #line default
        #line hidden
        
        
        #line 127 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnIsSelected;
        
        #line default
        #line hidden
        
        
        #line 156 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal System.Windows.Controls.CheckBox CheckBoxIsSelected;
        
        #line default
        #line hidden
        
        
        #line 163 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnVesselName;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnIMO;
        
        #line default
        #line hidden
        
        
        #line 171 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnFlag;
        
        #line default
        #line hidden
        
        
        #line 179 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnOffice;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnGroup;
        
        #line default
        #line hidden
        
        
        #line 187 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnClient;
        
        #line default
        #line hidden
        
        
        #line 191 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnBuiltDate;
        
        #line default
        #line hidden
        
        
        #line 195 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnAge;
        
        #line default
        #line hidden
        
        
        #line 199 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSize;
        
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
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.Common.Module;component/view/copytovessel/commoncopytovessel" +
                    "view.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\src\Framework\EvraTo.Framework.Common.Module\View\CopyToVessel\CommonCopyToVesselView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }

        private bool _isParentItemChecked = false;

        public CommonCopyToVesselView()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 2:
            this.BusyIndicator = ((Telerik.Windows.Controls.RadBusyIndicator)(target));
            return;
            case 3:
            this.GridMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.AdditionalDetailsContentVesselFilter = ((EvraTo.Framework.Resource.Controls.AdditionalDetailsControl)(target));
            return;
            case 5:
            this.GroupBoxControls = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 6:
            this.TreeViewVesselFilters = ((Telerik.Windows.Controls.RadTreeView)(target));
            return;
            case 7:
            this.GroupBoxVessel = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 8:
            this.TextBlockVesselsCount = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.StackPanelCampaignOverdueMessage = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 10:
            this.TextBlockNoteCampaignOverdueMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.TextBlockCampaignOverdueMessage = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this.ButtonShowHideSelectedSpares = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 13:
            this.TextBlockSelectedSpare = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this.GridViewVesselList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 15:
            this.GridViewDataColumnIsSelected = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.CheckBoxIsSelected = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 17:
            this.GridViewDataColumnVesselName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 18:
            this.GridViewDataColumnIMO = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 19:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 20:
            this.GridViewDataColumnFlag = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 21:
            this.GridViewDataColumnOffice = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 22:
            this.GridViewDataColumnGroup = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 23:
            this.GridViewDataColumnClient = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 24:
            this.GridViewDataColumnBuiltDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 25:
            this.GridViewDataColumnAge = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 26:
            this.GridViewDataColumnSize = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch(connectionId)
            {
            case 1:
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.CheckboxSelect_Checked);
            ((System.Windows.Controls.CheckBox)(target)).Click += new System.Windows.RoutedEventHandler(this.CheckboxSelect_Click);
            break;
            }
        }

        private void CheckboxSelect_Checked(object sender, System.Windows.RoutedEventArgs eventArgs)
        {

            if (!_isParentItemChecked)
            {
                System.Windows.Controls.CheckBox checkbox = eventArgs.OriginalSource as System.Windows.Controls.CheckBox;

                ViewModel.Data.CommonCheckableUserMenuItem menuItem = checkbox.DataContext as ViewModel.Data.CommonCheckableUserMenuItem;

                if (menuItem != null && menuItem.ParentRef != null)
                {
                    SetParentCheckState(menuItem.ParentRef);
                }
            }
        }
        private void CheckboxSelect_Click(object sender, System.Windows.RoutedEventArgs eventArgs)
        {
            System.Windows.Controls.CheckBox checkBox = eventArgs.OriginalSource as System.Windows.Controls.CheckBox;

            if (checkBox != null)
            {
                ViewModel.Data.CommonCheckableUserMenuItem menuItem = checkBox.DataContext as ViewModel.Data.CommonCheckableUserMenuItem;

                if (menuItem != null && menuItem.ParentRef != null)
                {
                    SetParentCheckState(menuItem.ParentRef);

                }
            }
        }

        private void SetParentCheckState(ViewModel.Data.CommonCheckableUserMenuItem parentRef)
        {
            if (parentRef != null)
            {
                if (parentRef.ChildItems != null)
                {
                    if (parentRef.ChildItems.All(x => x.IsChecked == false))
                        parentRef.UpdateIsCheckedInternally(false);
                    else if (parentRef.ChildItems.All(x => x.IsChecked == true))
                        parentRef.UpdateIsCheckedInternally(true);
                    else
                    {
                        parentRef.UpdateIsCheckedInternally(null);
                    }

                    _isParentItemChecked = true;
                }

                if (parentRef.ParentRef != null)
                {
                    SetParentCheckState(parentRef.ParentRef);
                }
            }

        }

    }
}
