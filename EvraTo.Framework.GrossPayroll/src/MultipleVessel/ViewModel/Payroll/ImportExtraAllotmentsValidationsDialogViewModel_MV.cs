/*
 * Turns a list of allotment validation responses into a bindable list for a dialog tab. It keeps
 * only the extra-allotment sheet entries and wraps each one in
 * AllotmentValidationResponseViewModel. Refresh fills the list, works out from it whether any
 * entry has a blocking (non-warning) error, and picks one of two note messages from that flag
 * before handing the parameter to the base Refresh. Cleanup releases the wrapped list.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    #region Usings

    using System.Linq;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts;
    using EvraTo.Framework.Common;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Contracts.Custom.GrossPayroll; 
    
    #endregion


    public class ImportExtraAllotmentsValidationsDialogViewModel_MV : TabItemViewModel<List<AllotmentValidationResponse>>
    {
        #region Properties 
        /// <summary>
        /// Backing field for the filtered, wrapped validation entries; it is replaced as a whole on
        /// each non-empty Refresh and set to null by Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<AllotmentValidationResponseViewModel> _crewAllotmentValidationList;
        /// <summary>
        /// CrewAllotmentValidationList
        /// </summary>
        public SpecialisedObservableCollection<AllotmentValidationResponseViewModel> CrewAllotmentValidationList
        {
            get { return _crewAllotmentValidationList; }
            set { Set(() => CrewAllotmentValidationList, ref _crewAllotmentValidationList, value); }
        }

        private string _noteMessage;
        /// <summary>
        /// NoteMessage
        /// </summary>
        public string NoteMessage
        {
            get { return _noteMessage; }
            set { Set(() => NoteMessage, ref _noteMessage, value); }
        }

        #endregion

        #region Constructors



        /// <summary>
        /// Initializes a new instance of the <see cref="ImportExtraAllotmentsValidationsDialogViewModel_MV" /> class.
        /// </summary>
        public ImportExtraAllotmentsValidationsDialogViewModel_MV(INavigationContext context)
            : base(context, "EXTRA", false)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportExtraAllotmentsValidationsDialogViewModel_MV" /> class.
        /// </summary>
        public ImportExtraAllotmentsValidationsDialogViewModel_MV()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "EXTRA", false)
        {

        }

        #endregion
        #region Methods
        /// <summary>
        /// True when at least one shown entry has a validation error whose IsWarning is false. It
        /// is recomputed only when the parameter has items, so a null or empty parameter keeps the
        /// value from the previous call, which is false on first use.
        /// </summary>
        bool _hasErrors;
        public override void Refresh(List<AllotmentValidationResponse> parameter)
        {
            //Extracting the allotments validations:
            if (parameter != null && parameter.Any())
            {
                // A new collection is assigned through the property, so the view is notified of
                // the replacement rather than of each single add.
                CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                // Entries from other sheet types are dropped here; for example, a list with three
                // fixed rows and two extra rows yields two items.
                CrewAllotmentValidationList.AddRange(parameter.Where(item => item.SheetType == AllotmentSheetsEnum.EXTRA_ALLOTMENTS)
                                                          .Select(allotment => new AllotmentValidationResponseViewModel(allotment, NavigationContext)));
                // Warnings alone do not set the flag: an entry whose errors are all warnings still
                // counts as importable.
                _hasErrors= CrewAllotmentValidationList.Any(x => x.Entity.ValidationErrors.Any(y => !y.IsWarning));
               
            }
            // The message with the "will not be imported" clause is chosen only when a blocking
            // error exists; otherwise the warning-only text is shown.
            if (_hasErrors)
            {
                NoteMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
            }
            else {
                NoteMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported."; }
            // The base Refresh runs only after the list and the note have been set.
            base.Refresh(parameter);
        }
        #endregion
        public override void Cleanup()
        {
           
            // The collection's own Cleanup runs before the reference is dropped, so its items are
            // released first. Writing the field directly raises no property change notification.
            if (_crewAllotmentValidationList != null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }

            base.Cleanup();
        }

    }
}
