/*
 * Lists the validation results of the Add Extra sheet of an allotment import. Refresh keeps only
 * responses of that sheet type, wraps each in a row view model, and picks a note depending on
 * whether any row has a validation error that is not a warning. Cleanup releases the row
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ImportAddExtraAllotmentsValidationsDialogViewModel_MV : TabItemViewModel
    {
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;
        private string _noteMessage;
        /// <summary>
        /// Kept across Refresh calls; when the parameter is not a response list, the previous value
        /// still decides which note is shown.
        /// </summary>
        private bool _hasErrors;

        //Properties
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

        public ImportAddExtraAllotmentsValidationsDialogViewModel_MV(INavigationContext context) : base(context, "ADD EXTRA", false)
        {
        }

        public ImportAddExtraAllotmentsValidationsDialogViewModel_MV() : base(NavigationContext.DesignContext(), "ADD EXTRA", false)
        {
        }

        /// <summary>
        /// The note is always reassigned, even when the parameter is null or of another type.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is List<AllotmentValidationResponse>)
            {
                List<AllotmentValidationResponse> response = parameter as List<AllotmentValidationResponse>;

                CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();

                // Example: three responses, two with SheetType Add_Extra, give two rows; responses
                // for other sheets are dropped.
                CrewAllotmentValidationList.AddRange(response.Where(item => item.SheetType == AllotmentSheetsEnum.Add_Extra).Select(x => new AllotmentValidationResponseViewModel(x, NavigationContext)));

                // True when any row has an error whose IsWarning is false; rows with only warnings
                // do not count.
                _hasErrors = _crewAllotmentValidationList.Any(x => x.Entity.ValidationErrors.Any(y => !y.IsWarning));
            }

            // Errors give the note saying those details will not be imported; otherwise the note
            // only says that records with warnings still import.
            if (_hasErrors)
            {
                NoteMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
            }
            else
            {
                NoteMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported.";
            }
        }

        /// <summary>
        /// Cleans the row collection before dropping it, then runs base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewAllotmentValidationList != null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }

            base.Cleanup();
        }
    }
}
