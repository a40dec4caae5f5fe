/*
 * Tab listing allotment validation results for the FIXED sheet only. Refresh accepts an untyped
 * parameter and acts only when it is a List of AllotmentValidationResponse, keeping FIXED rows
 * wrapped in view models. It records whether any row has a non-warning error, and that flag
 * selects one of two note messages. Cleanup releases the collection.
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
    /// Non-generic tab base, so Refresh receives an object and must check the type itself.
    /// </summary>
    public class ImportFixedAllotmentsValidationsDialogViewModel : TabItemViewModel
    {
        #region Fields
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;
        private string _noteMessage;

        /// <summary>
        /// Keeps its last value when Refresh gets something other than a response list, so the note
        /// can come from an earlier refresh.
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
        public ImportFixedAllotmentsValidationsDialogViewModel(INavigationContext context) : base(context, "FIXED", false)
        {
        }
        /// <summary>
        /// Parameterless constructor for the designer, using the design-time navigation context.
        /// </summary>
        public ImportFixedAllotmentsValidationsDialogViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FIXED", false)
        {
        }
        #endregion

        #region Methods
        public override void Refresh(object parameter)
        {
            // Any other parameter type skips the rebuild but still updates the note from the
            // current flag.
            if (parameter is not null && parameter is List<AllotmentValidationResponse>)
            {
                var validationResponse = parameter as List<AllotmentValidationResponse>;
                CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                CrewAllotmentValidationList.AddRange(validationResponse.Where(item => item.SheetType == AllotmentSheetsEnum.FIXED).Select(x => new AllotmentValidationResponseViewModel(x, this.NavigationContext)));
                // True only if at least one FIXED row has at least one error with IsWarning false;
                // rows with only warnings keep it false.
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
        }

        /// <summary>
        /// The collection is cleaned before its reference is dropped; base cleanup runs last.
        /// </summary>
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
