/*
 * Backs the Add Extra tab of the allotment import validation dialog. Refresh keeps only AddExtra
 * sheet rows from a list of validation responses, wraps each in a row view model, and picks a note
 * depending on whether any row carries a non-warning error.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll {
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ImportAddExtraAllotmentsValidationsDialogViewModel : TabItemViewModel {
        #region Fields

        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;

        private String _noteMessage;

        /// <summary>
        /// Set only when Refresh receives a list; otherwise it keeps its earlier value (false at
        /// first), and the note is still chosen from it.
        /// </summary>
        private bool _hasErrors;

        #endregion

        #region Properties
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentValidationList {
            get {
                return this._crewAllotmentValidationList;
            }
            set {
                Set(() => this.CrewAllotmentValidationList, ref this._crewAllotmentValidationList, value);
            }
        }

        public String NoteMessage {
            get {
                return this._noteMessage;
            }

            set {
                Set(() => this.NoteMessage, ref this._noteMessage, value);
            }
        }

        #endregion

        #region Constructors & Destructor

        public ImportAddExtraAllotmentsValidationsDialogViewModel(INavigationContext context) : base(context, "ADD EXTRA", false) {
        }

        /// <summary>
        /// Builds on the context returned by NavigationContext.DesignContext() instead of one
        /// supplied by a caller.
        /// </summary>
        public ImportAddExtraAllotmentsValidationsDialogViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ADD EXTRA", false) {

        }

        #endregion

        #region Methods

        /// <summary>
        /// A parameter that is not a List&lt;AllotmentValidationResponse&gt;, including null,
        /// leaves the current rows untouched but still resets the note.
        /// </summary>
        public override void Refresh(object parameter) {
            if (parameter != null && parameter is List<AllotmentValidationResponse>) {
                List<AllotmentValidationResponse> datalist = parameter as List<AllotmentValidationResponse>;
                // A fresh collection replaces the old one, so rows from other sheet types never
                // appear on this tab.
                this.CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                this.CrewAllotmentValidationList.AddRange(
                            datalist.Where(item => item.SheetType == AllotmentSheetsEnum.AddExtra)
                                                .Select(x => new AllotmentValidationResponseViewModel(x, this.NavigationContext)));
                // Example: a row with one error whose IsWarning is false makes this true; rows
                // that have only warnings leave it false.
                this._hasErrors = this.CrewAllotmentValidationList.Any(x => x.Entity.ValidationErrors.Any(y => !y.IsWarning));
            }

            if (this._hasErrors) {
                this.NoteMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
            }
            else {
                this.NoteMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported.";
            }
        }

        public override void Cleanup() {
            if (this._crewAllotmentValidationList != null) {
                this._crewAllotmentValidationList.Cleanup();
                this._crewAllotmentValidationList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
