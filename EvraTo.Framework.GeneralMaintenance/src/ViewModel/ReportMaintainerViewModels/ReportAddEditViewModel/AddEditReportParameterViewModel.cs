/*
 * Backs a dialog for adding or editing one report parameter. Refresh takes a dictionary of inputs
 * from the caller and copies the sibling parameters and lookup lists into properties. It then
 * builds a ReportParameterDetailsViewModel, either from the shared parameter in edit mode or from
 * a blank one with a random temporary id in add mode. Save validates the parameter, asks for
 * confirmation when a sibling has the same name, and passes the result to the caller's callback
 * before closing. Cleanup empties and releases the lists and resets the dirty flag that gates
 * saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.General;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    public class AddEditReportParameterViewModel : BaseNavigationViewModel
    {
        #region Field(s)
        /// <summary>
        /// One static generator is shared by every instance and is read only by RandomString.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// Supplied by the caller under "SaveAction"; Save calls it with the edited details, or
        /// skips it when it is null.
        /// </summary>
        private Action<ReportParameterDetailsViewModel> SavePerformed;
        /// <summary>
        /// True when no "SharedObject" was passed. ExtractParameters sets it before
        /// InitiailiseParameter and CheckAddEdit read it.
        /// </summary>
        private bool _isAdd;
        private ReportParameterDetailsViewModel _parameterDetails;
        /// <summary>
        /// Sibling parameters, used for dependency checks and for duplicate-name detection in Save.
        /// </summary>
        private SpecialisedObservableCollection<ReportParameterDetails> _parentParameterList;
        private List<ReportFetchFilterImplementation> _fetchImplementationList;
        private List<ReportFetchFilterImplementation> _filterImplementationList;
        private List<ReportStandardControl> _controlNameList;
        private List<ReportFileParameters> _reportFileParameters;
        private List<ReportParameterTypeDetails> _parameterTypeList;
        private RelayCommand _saveCommand;
        #endregion

        #region Property(ies)
        public ReportParameterDetailsViewModel ParameterDetails
        {
            get { return _parameterDetails; }
            set { Set(() => ParameterDetails, ref _parameterDetails, value); }
        }

        public SpecialisedObservableCollection<ReportParameterDetails> ParentParameterList
        {
            get { return _parentParameterList; }
            set { Set(() => ParentParameterList, ref _parentParameterList, value); }
        }

        public List<ReportFetchFilterImplementation> FetchImplementationList
        {
            get { return _fetchImplementationList; }
            set { Set(() => FetchImplementationList, ref _fetchImplementationList, value); }
        }

        public List<ReportFetchFilterImplementation> FilterImplementationList
        {
            get { return _filterImplementationList; }
            set { Set(() => FilterImplementationList, ref _filterImplementationList, value); }
        }

        public List<ReportStandardControl> ControlNameList
        {
            get { return _controlNameList; }
            set { Set(() => ControlNameList, ref _controlNameList, value); }
        }

        public List<ReportFileParameters> ReportFileParameters
        {
            get { return _reportFileParameters; }
            set { Set(() => ReportFileParameters, ref _reportFileParameters, value); }
        }

        public List<ReportParameterTypeDetails> ParameterTypeList
        {
            get { return _parameterTypeList; }
            set { Set(() => ParameterTypeList, ref _parameterTypeList, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave enables it only while the navigation context is
                // dirty.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructor

        public AddEditReportParameterViewModel()
            : base("Add Parameter", "Add Report Parameter")
        {
        }
        #endregion

        #region Command Implementation(s)

        /// <summary>
        /// ExtractParameters must run first because it sets _isAdd, which CheckAddEdit reads to
        /// choose the title.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            CancellationToken token = GetCurrentCancellationToken();
            ExtractParameters(parameter);
            CheckAddEdit();
        }

        /// <summary>
        /// Passed to the details view model as a callback, so edits there re-evaluate whether Save
        /// is enabled.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// ExtractParameters appends to these collections with AddRange rather than replacing them,
        /// so they must exist before it runs.
        /// </summary>
        protected override void Initialise()
        {
            ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
            ReportFileParameters = new List<ReportFileParameters>();
            RaiseCommandChanges();
        }
        #endregion

        #region Method(s)

        private void InitiailiseParameter(ReportParameterDetails parameterDetails)
        {
            // Generated on both paths, but only the add branch uses it.
            string tempParameterId = RandomString(12);

            // Because _isAdd equals parameterDetails == null, this branch is exactly the edit
            // case.
            if (parameterDetails != null && !_isAdd)
            {
                ReportStandardControl controlItem = null;
                if (ControlNameList != null && ControlNameList.Any())
                {
                    // Matches the control by title with a culture-aware, case-insensitive
                    // comparison; controlItem stays null when nothing matches.
                    controlItem = ControlNameList.FirstOrDefault(x => x.ControlTitle.Equals(parameterDetails.ControlName, StringComparison.CurrentCultureIgnoreCase));
                }
                ReportFetchFilterImplementation fetchItem = null;
                ReportFetchFilterImplementation filterItem = null;
                // Fetch and filter implementations are resolved only when the control needs them;
                // a null flag counts as false.
                if (controlItem != null && controlItem.IsFetchImplementationRequired.GetValueOrDefault())
                {
                    fetchItem = FetchImplementationList.FirstOrDefault(x => x.Implementation.Equals(parameterDetails.FetchImplementation, StringComparison.CurrentCultureIgnoreCase));
                    filterItem = FilterImplementationList.FirstOrDefault(x => x.Implementation.Equals(parameterDetails.FilterImplementation, StringComparison.CurrentCultureIgnoreCase));
                }

                ParameterDetails = new ReportParameterDetailsViewModel(parameterDetails, RaiseCommandChanges, NavigationContext
                            , controlItem, fetchItem, filterItem, ParameterTypeList, null, ParameterDeleted);

                if (ReportFileParameters != null && ReportFileParameters.Any())
                {
                    // Preselects the file parameter whose name matches, ignoring case; the
                    // selection is null when there is no match.
                    ParameterDetails.SelectedFileParameter = ReportFileParameters.Where(x => x.ParameterName.Equals(parameterDetails.ParameterName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                }
            }
            else
            {
                // Add mode starts from an empty parameter that carries only the temporary id, with
                // no control, fetch or filter selected.
                ParameterDetails = new ReportParameterDetailsViewModel(new ReportParameterDetails { TempParameterId = tempParameterId }
                            , RaiseCommandChanges, NavigationContext, null, null, null, ParameterTypeList, null, ParameterDeleted);
            }

            // Lets the details view model ask whether any sibling depends on it.
            ParameterDetails.CheckParametersDependentOnRequested = ParameterControlChanged;

            // Runs last, once the selection and the dependency callback are in place.
            ParameterDetails.SetStartMarkDirty();
        }

        /// <summary>
        /// For example, a sibling with DependentOn "AB12" makes this return true for an item whose
        /// TempParameterId is "AB12".
        /// </summary>
        private bool ParameterControlChanged(ReportParameterDetailsViewModel item)
        {
            return ParentParameterList.Any(x => x.DependentOn == item.TempParameterId);
        }

        private void ParameterDeleted(ReportParameterDetailsViewModel item)
        {
            // Blocks the change only when the item is being marked deleted and a sibling that is
            // not itself deleted depends on it. Resetting IsDeleted undoes the deactivation.
            if (ParentParameterList.Any(x => x.DependentOn == item.TempParameterId && !x.IsDeleted) && item.IsDeleted)
            {
                VMService.DialogService.Alert("Other parameter(s) are dependent on this parameter.\nPlease remove dependency before de - activation.");
                item.IsDeleted = false;
            }
        }

        /// <summary>
        /// Each of the length characters is drawn independently from 36 symbols, so a length of 12
        /// yields 12 characters such as "K3Z09QAB7TXM".
        /// </summary>
        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        private void CheckAddEdit()
        {
            Title = _isAdd ? "Add Report Parameter" : "Edit Report Parameter";
        }

        private void ExtractParameters(object parameter)
        {
            // Any other argument type is ignored, leaving the view model without details.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string,object> parameterDictionary = parameter as Dictionary<string, object>;
                ReportParameterDetails parameterDetails = null;
                List<ReportFileParameters> reportFileParameters = null;

                if (parameterDictionary != null)
                {
                    // The indexer throws KeyNotFoundException if a key is missing; a value of the
                    // wrong type becomes null through the as-cast.
                    SavePerformed = parameterDictionary["SaveAction"] as Action<ReportParameterDetailsViewModel>;
                    ParentParameterList.AddRange(parameterDictionary["Parameters"] as List<ReportParameterDetails>);
                    reportFileParameters = parameterDictionary["ReportFileParameters"] as List<ReportFileParameters>;
                    parameterDetails = parameterDictionary["SharedObject"] as ReportParameterDetails;
                    _isAdd = parameterDetails == null;
                    FetchImplementationList = parameterDictionary["FetchImplementationList"] as List<ReportFetchFilterImplementation>;
                    FilterImplementationList = parameterDictionary["FilterImplementationList"] as List<ReportFetchFilterImplementation>;
                    ControlNameList = parameterDictionary["ControlNameList"] as List<ReportStandardControl>;
                    ParameterTypeList = parameterDictionary["ParameterTypeList"] as List<ReportParameterTypeDetails>;
                }

                //Adding Path and other parameter values
                if (reportFileParameters != null && reportFileParameters.Any())
                {
                    // File parameters arrive only in the dictionary and are appended to the list
                    // created in Initialise, before InitiailiseParameter selects one from it.
                    ReportFileParameters.AddRange(reportFileParameters);
                }

                // Details are built only once, so a later refresh keeps the current edits.
                if (ParameterDetails == null)
                {
                    InitiailiseParameter(parameterDetails);
                }
            }
        }

        private void Save()
        {
            if (ParameterDetails.Validate())
            {
                // The sibling with the same TempParameterId is skipped so an item does not match
                // itself. For example, a new "region" prompts when a sibling "Region" has a
                // different id, while re-saving "Region" with its own id does not.
                if (ParentParameterList.Any(x => string.Equals(x.ParameterName, ParameterDetails.ParameterName, StringComparison.OrdinalIgnoreCase)
                                                    && x.TempParameterId != ParameterDetails.TempParameterId))
                {
                    // If the user declines, nothing is saved and the dialog stays open.
                    VMService.DialogService.Confirm("The parameter already exist. Do you wish to add it again?",
                    confirm =>
                    {
                        if (confirm.GetValueOrDefault())
                        {
                            if (SavePerformed != null)
                                SavePerformed(ParameterDetails);

                            CloseAfterSave();
                        }
                    });
                }
                else
                {
                    if (SavePerformed != null)
                        SavePerformed(ParameterDetails);

                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// A missing navigation context disables saving.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// The details view model is cleaned up before its reference is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (ParameterDetails != null)
            {
                ParameterDetails.Cleanup();
                ParameterDetails = null;
            }

            ParameterDetails = null;

            if (ParentParameterList != null)
            {
                ParentParameterList.Clear();
                ParentParameterList = null;
            }
            if (ControlNameList != null)
            {
                ControlNameList.Clear();
                ControlNameList = null;
            }
            if (FetchImplementationList != null)
            {
                FetchImplementationList.Clear();
                FetchImplementationList = null;
            }
            if (FilterImplementationList != null)
            {
                FilterImplementationList.Clear();
                FilterImplementationList = null;
            }
            if (ReportFileParameters != null)
            {
                ReportFileParameters.Clear();
                ReportFileParameters = null;
            }
            if (ParameterTypeList != null)
            {
                ParameterTypeList.Clear();
                ParameterTypeList = null;
            }
            // Resets the flag that CanSave reads.
            NavigationContext.ClearIsDirty();
            // Dropping the cached command means the next SaveCommand access creates a new one.
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
