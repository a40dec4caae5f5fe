namespace EvraTo.Framework.PlannedMaintenance.View.Start.MapJob
{
    using System;
    using System.Windows;
    using Unity;
    using System.Windows.Controls;

    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob;
    using System.Runtime.CompilerServices;
    using EvraTo.Framework.Resource.Utilities;

    /// <summary>
    /// Interaction logic for Map job To Component View
    /// </summary>
    public class MapJobsToComponentView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.Grid MainGrid;
        
        internal System.Windows.Controls.GroupBox GroupBoxSearch;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControl;
        
        internal System.Windows.Controls.TextBox TextBoxJobName;
        
        internal EvraTo.Framework.Resource.Controls.LabelControl LabelControlJobType;
        
        internal Telerik.Windows.Controls.RadComboBox ComboBoxJobType;
        
        internal Telerik.Windows.Controls.RadButton ButtonSearch;
        
        internal Telerik.Windows.Controls.RadButton ButtonClear;
        
        internal System.Windows.Controls.GroupBox GroupBoxJobList;
        
        internal System.Windows.Controls.TextBlock TextBlockTitle;
        
        internal EvraTo.Framework.Resource.Controls.VGridView GridViewJobDetails;
        
        internal EvraTo.Framework.Resource.Controls.VGridViewCheckboxColumn GridViewDataColumnIsSelectedToAdd;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnJobName;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnIntervalType;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCalendar;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRunningHours;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnRevolutions;
        
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnEvents;
        
        internal System.Windows.Controls.StackPanel StackPanelButtons;
        
        internal Telerik.Windows.Controls.RadButton ButtonAdd;
        
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        
        private bool _contentLoaded;
        
        public MapJobsToComponentView() {
            this.InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/mapjob/mapjobstocompo" +
                    "nentview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Start\MapJob\MapJobsToComponentView.xaml"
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
            this.MainGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.GroupBoxSearch = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this.LabelControl = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 4:
            this.TextBoxJobName = ((System.Windows.Controls.TextBox)(target));
            return;
            case 5:
            this.LabelControlJobType = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
            return;
            case 6:
            this.ComboBoxJobType = ((Telerik.Windows.Controls.RadComboBox)(target));
            return;
            case 7:
            this.ButtonSearch = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 8:
            this.ButtonClear = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 9:
            this.GroupBoxJobList = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 10:
            this.TextBlockTitle = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.GridViewJobDetails = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
            return;
            case 12:
            this.GridViewDataColumnIsSelectedToAdd = ((EvraTo.Framework.Resource.Controls.VGridViewCheckboxColumn)(target));
            return;
            case 13:
            this.GridViewDataColumnJobName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 14:
            this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 15:
            this.GridViewDataColumnIntervalType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 16:
            this.GridViewDataColumnCalendar = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 17:
            this.GridViewDataColumnRunningHours = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 18:
            this.GridViewDataColumnRevolutions = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 19:
            this.GridViewDataColumnEvents = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 20:
            this.StackPanelButtons = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 21:
            this.ButtonAdd = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 22:
            this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
