using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    public class FluidAnalysisCBMReadingTabView : UserControl, System.Windows.Markup.IComponentConnector
    {
        internal GroupBox GroupBoxLubeOilParameters;
        internal StackPanel StackPanelLubeOilSource;
        internal Framework.Resource.Controls.LabelControl LabelControlLubeOilSource;
        internal TextBlock TextBlockLubeOilSource;
        internal Separator SeparatorLabelsSourceAndGrade;
        internal Framework.Resource.Controls.LabelControl LabelControlLubeOilGrade;
        internal TextBlock TextBlockLubeOilGrade;
        internal Separator SeparatorLabelsGradeAndCompany;
        internal Framework.Resource.Controls.LabelControl LabelControlAnalyseByCompany;
        internal TextBlock TextBlockAnalyseByCompany;
        internal Framework.Resource.Controls.VGridView GridViewLubeOilParametersList;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnParameter;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnUnit;
        internal Telerik.Windows.Controls.GridViewDataColumn VGridViewDataColumnMinParameterValue;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnMaxParameterValue;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnSecondLastReadingHistoricalReading;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnLastHistoricalReading;
        internal Framework.Resource.Controls.VGridViewNumericColumn GridViewNumericColumnReadings;
        private bool _contentLoaded;

		public FluidAnalysisCBMReadingTabView()
		{
			this.InitializeComponent();
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocator = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/workhistory/fluidanalysiscbmreadingtabview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }
		
		[System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                this.GroupBoxLubeOilParameters = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 2:
                this.StackPanelLubeOilSource = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 3:
                this.LabelControlLubeOilSource = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 4:
                this.TextBlockLubeOilSource = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 5:
                this.SeparatorLabelsSourceAndGrade = ((System.Windows.Controls.Separator)(target));
                return;
            case 6:
                this.LabelControlLubeOilGrade = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 7:
                this.TextBlockLubeOilGrade = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 8:
                this.SeparatorLabelsGradeAndCompany = ((System.Windows.Controls.Separator)(target));
                return;
            case 9:
                this.LabelControlAnalyseByCompany = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 10:
                this.TextBlockAnalyseByCompany = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 11:
                this.GridViewLubeOilParametersList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
                return;
            case 12:
                this.GridViewDataColumnParameter = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 13:
                this.GridViewDataColumnUnit = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 14:
                this.VGridViewDataColumnMinParameterValue = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 15:
                this.GridViewDataColumnMaxParameterValue = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 16:
                this.GridViewDataColumnSecondLastReadingHistoricalReading = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 17:
                this.GridViewDataColumnLastHistoricalReading = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 18:
                this.GridViewNumericColumnReadings = ((EvraTo.Framework.Resource.Controls.VGridViewNumericColumn)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
