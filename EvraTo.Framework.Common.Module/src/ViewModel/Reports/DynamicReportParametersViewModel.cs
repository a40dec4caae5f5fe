/*
 * Collects a configurable report's inputs and opens its listing with them. RefreshAsync wraps the
 * ReportLight in a ReportLightViewModel. CanSubmit enables Submit only when every visible,
 * required, non-nullable input has a value. Submit opens the listing with the wrapped report, then
 * closes this screen.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// Parameter screen of a configurable report: the user fills the report's inputs, then the
    /// report's listing opens with them.
    /// </summary>
    public class DynamicReportParametersViewModel : BaseNavigationViewModel
    {
        private ReportLightViewModel _report;
        private RelayCommand _submitCommand;
        private RelayCommand _cancelCommand;

        public DynamicReportParametersViewModel()
            : base("Report Parameters", "Report Parameters")
        {
        }

        /// <summary>
        /// The report opened, with one input per parameter.
        /// </summary>
        public ReportLightViewModel Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }

        public RelayCommand SubmitCommand
        {
            get { return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Close)); }
        }

        public override Task RefreshAsync(object parameter)
        {
            var report = parameter as ReportLight;
            if (report != null)
            {
                // The wrapper gets RaiseCommandChanges as a callback, which lets it re-evaluate
                // Submit.
                Report = new ReportLightViewModel(report, NavigationContext, RaiseCommandChanges);
                Title = report.Name;
            }

            // Runs even when the parameter is not a ReportLight, so Submit reflects whatever
            // Report currently holds.
            RaiseCommandChanges();
            return Task.FromResult<object>(null);
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            _submitCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Every visible input that is required and not nullable needs a value.
        /// </summary>
        private bool CanSubmit()
        {
            // A report with no parameter list can always be submitted. A hidden input, or one that
            // is optional or nullable, never blocks. Example: a visible, required, non-nullable
            // input whose ValueToSet is an empty list makes this false.
            return Report != null
                && (Report.Parameters == null
                    || Report.Parameters.All(x => !x.IsVisible || !x.IsRequired || x.Entity.IsNullable
                        || (x.Entity.ValueToSet != null && x.Entity.ValueToSet.Any())));
        }

        private void Submit()
        {
            // Checked again because the command may run without its enabled state having been
            // re-evaluated.
            if (CanSubmit())
            {
                // The listing's RefreshAsync receives this ReportLight and queues it.
                VMService.ModuleNavigationService.Common.NavigateToDynamicReportListingView(NavigationContext, Report.Entity);
                Close();
            }
        }

        public override void Cleanup()
        {
            if (Report != null)
            {
                // The wrapper is cleaned up before it is dropped.
                Report.Cleanup();
                Report = null;
            }

            base.Cleanup();
        }
    }
}
