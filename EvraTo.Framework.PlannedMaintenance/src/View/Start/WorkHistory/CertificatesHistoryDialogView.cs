using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    public class CertificatesHistoryDialogView : UserControl, System.Windows.Markup.IComponentConnector
    {
        internal Grid MainGrid;
        internal GroupBox GroupboxCertificateHistoryHeader;
        internal Grid GridCertificateHeaderDetails;
        internal ContentPresenter ContentPresenterVesselDetails;
        internal StackPanel StackPanelDetails;
        internal ContentPresenter ContentPresenterSystemArea;
        internal ContentPresenter ContentPresenterComponentDetails;
        internal ContentPresenter ContentPresenterJobDetails;
        internal Grid GridCertificateHistoryDetails;
        internal GroupBox GroupBoxJobDetails;
        internal Framework.Resource.Controls.LabelControl LabelControlWorkDoneDate;
        internal TextBlock TextBlockWorkDoneDate;
        internal Framework.Resource.Controls.LabelControl LabelControlDueDate;
        internal TextBlock TextBlockWorkDueDate;
        internal Framework.Resource.Controls.LabelControl LabelControlResponsibleRank;
        internal TextBlock TextBlockResponsibleRank;
        internal Framework.Resource.Controls.LabelControl LabelControlRescheduleWork;
        internal Framework.Resource.Controls.PathButton PathButtonApproveRescheduleWorkOrder;
        internal GroupBox GroupBoxRemarks;
        internal TextBlock TextBlockRemarks;
        internal GroupBox GroupBoxJobDescription;
        internal Telerik.Windows.Documents.FormatProviders.Html.HtmlDataProvider OfficeJobDescriptionHtmlDataProvider;
        internal Telerik.Windows.Controls.RadRichTextBox RichTextBoxOfficeJobDescription;
        internal GroupBox GroupBoxAttachments;
        internal Framework.Resource.Controls.VGridView GridViewComponentDocumenList;
        internal Telerik.Windows.Controls.GridViewColumn GridViewColumnViewAttachments;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnCreatedDate;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnTitle;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnType;
        internal Telerik.Windows.Controls.GridViewDataColumn GridViewDataColumnDesc;
        internal Telerik.Windows.Controls.RadButton ButtonCancel;
        private bool _contentLoaded;
		
		public CertificatesHistoryDialogView()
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
            System.Uri resourceLocator = new System.Uri("/EvraTo.Framework.PlannedMaintenance;component/view/start/workhistory/certificateshistorydialogview.xaml", System.UriKind.Relative);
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
                this.MainGrid = ((System.Windows.Controls.Grid)(target));
                return;
            case 2:
                this.GroupboxCertificateHistoryHeader = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this.GridCertificateHeaderDetails = ((System.Windows.Controls.Grid)(target));
                return;
            case 4:
                this.ContentPresenterVesselDetails = ((System.Windows.Controls.ContentPresenter)(target));
                return;
            case 5:
                this.StackPanelDetails = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 6:
                this.ContentPresenterSystemArea = ((System.Windows.Controls.ContentPresenter)(target));
                return;
            case 7:
                this.ContentPresenterComponentDetails = ((System.Windows.Controls.ContentPresenter)(target));
                return;
            case 8:
                this.ContentPresenterJobDetails = ((System.Windows.Controls.ContentPresenter)(target));
                return;
            case 9:
                this.GridCertificateHistoryDetails = ((System.Windows.Controls.Grid)(target));
                return;
            case 10:
                this.GroupBoxJobDetails = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 11:
                this.LabelControlWorkDoneDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 12:
                this.TextBlockWorkDoneDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 13:
                this.LabelControlDueDate = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 14:
                this.TextBlockWorkDueDate = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 15:
                this.LabelControlResponsibleRank = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 16:
                this.TextBlockResponsibleRank = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 17:
                this.LabelControlRescheduleWork = ((EvraTo.Framework.Resource.Controls.LabelControl)(target));
                return;
            case 18:
                this.PathButtonApproveRescheduleWorkOrder = ((EvraTo.Framework.Resource.Controls.PathButton)(target));
                return;
            case 19:
                this.GroupBoxRemarks = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 20:
                this.TextBlockRemarks = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 21:
                this.GroupBoxJobDescription = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 22:
                this.OfficeJobDescriptionHtmlDataProvider = ((Telerik.Windows.Documents.FormatProviders.Html.HtmlDataProvider)(target));
                return;
            case 23:
                this.RichTextBoxOfficeJobDescription = ((Telerik.Windows.Controls.RadRichTextBox)(target));
                return;
            case 24:
                this.GroupBoxAttachments = ((System.Windows.Controls.GroupBox)(target));
                return;
            case 25:
                this.GridViewComponentDocumenList = ((EvraTo.Framework.Resource.Controls.VGridView)(target));
                return;
            case 26:
                this.GridViewColumnViewAttachments = ((Telerik.Windows.Controls.GridViewColumn)(target));
                return;
            case 27:
                this.GridViewDataColumnCreatedDate = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 28:
                this.GridViewDataColumnTitle = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 29:
                this.GridViewDataColumnType = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 30:
                this.GridViewDataColumnDesc = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
                return;
            case 31:
                this.ButtonCancel = ((Telerik.Windows.Controls.RadButton)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
