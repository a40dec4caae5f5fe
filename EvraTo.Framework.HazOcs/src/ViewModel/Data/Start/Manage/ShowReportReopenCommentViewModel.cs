/*
 * Holds one hazardous-occurrence preview for a view of reopen comments and exposes it as a
 * bindable property. The navigation framework hands the preview in through Refresh. In design mode
 * the constructor builds a sample preview instead, so a designer has text to show. Cleanup
 * releases the held preview before the base cleanup runs.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.Manage
{
    public class ShowReportReopenCommentViewModel : BaseNavigationViewModel
    {
        private HazOccPreviewResponseViewModel _incidentParameter;

        public HazOccPreviewResponseViewModel IncidentParameter
        {
            get { return _incidentParameter; }
            set { Set(() => IncidentParameter, ref _incidentParameter, value); }
        }

        public ShowReportReopenCommentViewModel()
            : base("Reopen Comments", "Reopen Comments", null)
        {
            if (IsInDesignMode)
            {
                IncidentParameter = new HazOccPreviewResponseViewModel(new HazOccPreviewResponse
                {
                    ReopenComments = "Report is not resolved properly",
                    ReopenAuthorisedBy = "Alex Reed"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        #region Refresh

        protected override void Refresh(object parameter)
        {
            // The as-cast sets the property to null, rather than throwing, when the parameter is
            // null or of another type.
            IncidentParameter = parameter as HazOccPreviewResponseViewModel;
        }

        #endregion

        public override void Cleanup()
        {
            // The backing field is used directly, so clearing it raises no change notification
            // during teardown.
            if (_incidentParameter != null)
            {
                _incidentParameter.Cleanup();
                _incidentParameter = null;
            }
            base.Cleanup();
        }
    }
}
