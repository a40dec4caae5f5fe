/*
 * Tab listing allotment validation results for the EXTRA sheet only. Refresh filters the full
 * response list to EXTRA rows, wraps each row in a view model and records whether any row carries
 * a blocking (non-warning) error. That flag chooses which of two note messages appears, and the
 * unfiltered list is then passed to the base tab.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Generic tab base, so Refresh receives the response list already typed.
    /// </summary>
    public class ImportExtraAllotmentsValidationsDialogViewModel : TabItemViewModel<List<AllotmentValidationResponse>>
    {
        #region Fields
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;
        private string _noteMessage;

        /// <summary>
        /// Not reset when Refresh gets a null or empty list, so the note then reflects the previous
        /// non-empty refresh, or false if there never was one.
        /// </summary>
        private bool _hasErrors;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentValidationList
        {
            get { return _crewAllotmentValidationList; }
            set { Set(() => CrewAllotmentValidationList, ref _crewAllotmentValidationList, value); }
        }

        public string NoteMessage
        {
            get { return _noteMessage; }
            set { Set(() => NoteMessage, ref _noteMessage, value); }
        }
        #endregion

        #region ctor
        public ImportExtraAllotmentsValidationsDialogViewModel(INavigationContext context) : base(context, "EXTRA", false)
        {
        }
        /// <summary>
        /// Parameterless constructor for the designer, using the design-time navigation context.
        /// </summary>
        public ImportExtraAllotmentsValidationsDialogViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "EXTRA", false)
        {
        }
        #endregion

        #region Methods
        public override void Refresh(List<AllotmentValidationResponse> parameter)
        {
            // A null or empty list leaves the current rows untouched.
            if (parameter is not null && parameter.Any())
            {
                CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                CrewAllotmentValidationList.AddRange(parameter.Where(item => item.SheetType == AllotmentSheetsEnum.EXTRA).Select(allotment => new AllotmentValidationResponseViewModel(allotment, this.NavigationContext)));

                // Example: rows whose errors are all warnings give false; one row with a single
                // error whose IsWarning is false gives true.
                _hasErrors = CrewAllotmentValidationList.Any(x => x.Entity.ValidationErrors.Any(y => !y.IsWarning));
            }
            if (_hasErrors)
            {
                NoteMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
            }
            else
            {
                NoteMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported.";
            }
            // The base receives the whole unfiltered list, not just the EXTRA rows.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (this._crewAllotmentValidationList is not null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
