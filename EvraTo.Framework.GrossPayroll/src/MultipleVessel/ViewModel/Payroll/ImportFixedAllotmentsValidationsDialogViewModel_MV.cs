/*
 * Builds the fixed-allotment validation list for a dialog tab. It checks that its object parameter
 * is a List<AllotmentValidationResponse>, keeps only FIX_ALLOTMENTS entries and wraps each in
 * AllotmentValidationResponseViewModel. It then flags whether any entry has a blocking error and
 * sets the note text from that flag. Cleanup releases the wrapped list and then calls the base
 * cleanup.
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


    public class ImportFixedAllotmentsValidationsDialogViewModel_MV : TabItemViewModel
    {
        #region Properties 

        /// <summary>
        /// Backing field for the filtered, wrapped entries; it is rebuilt on each Refresh that
        /// receives a matching list and set to null by Cleanup.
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
        /// Initializes a new instance of the <see cref="ImportFixedAllotmentsValidationsDialogViewModel_MV" /> class.
        /// </summary>
        public ImportFixedAllotmentsValidationsDialogViewModel_MV(INavigationContext context)
            : base(context, "FIXED", false)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportFixedAllotmentsValidationsDialogViewModel_MV" /> class.
        /// </summary>
        public ImportFixedAllotmentsValidationsDialogViewModel_MV()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FIXED", false)
        {

        }

        #endregion
        #region Methods

        
        /// <summary>
        /// True when at least one shown entry has a non-warning validation error; it is updated
        /// only when Refresh receives a matching list.
        /// </summary>
        bool _hasErrors = false;
        /// <summary>
        /// Any other parameter, including null, leaves the list untouched and reuses the stored
        /// flag, so the note is still rewritten from the last known state.
        /// </summary>
        public override void Refresh(object parameter)
        {
            //Extracting the allotments validations:
            if (parameter != null && parameter is List<AllotmentValidationResponse>)
            {
                // The type check above means this as cast yields the list rather than null.
                var res = parameter as List<AllotmentValidationResponse>;
                CrewAllotmentValidationList = new SpecialisedObservableCollection<AllotmentValidationResponseViewModel>();
                // Rows from other sheet types are dropped; for example, four fixed rows and one
                // extra row give four items, in their original order.
                CrewAllotmentValidationList.AddRange(res.Where(item => item.SheetType == AllotmentSheetsEnum.FIX_ALLOTMENTS)
                                                          .Select(x => new AllotmentValidationResponseViewModel(x, NavigationContext)));
                // An entry whose errors are all warnings does not set the flag and is treated as
                // importable.
                _hasErrors = CrewAllotmentValidationList.Any(x => x.Entity.ValidationErrors.Any(y => !y.IsWarning));
                

            }
            // The "will not be imported" wording is shown only when a blocking error exists.
            if (_hasErrors)
            {
                NoteMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
            }
            else
            {
                NoteMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported.";
            }
        }

        #endregion

        public override void Cleanup()
        {

            // The collection's Cleanup runs before the field is nulled, so its items are released
            // before the reference goes. The field is written directly, which raises no change
            // notification.
            if (_crewAllotmentValidationList != null)
            {
                _crewAllotmentValidationList.Cleanup();
                _crewAllotmentValidationList = null;
            }

          
            base.Cleanup();
        }

    }
}
