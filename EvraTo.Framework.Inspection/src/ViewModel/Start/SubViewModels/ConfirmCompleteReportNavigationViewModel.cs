/*
 * Drives a confirmation screen that loads one inspection and lets the user set who inspected it, a
 * company and a department, then saves it either as a completed report or by sending it to the
 * office. RefreshAsync reads the navigation parameter, and GetInspectionDetail fetches the
 * inspection, wraps it in an InspectionViewModel and subscribes to its change events.
 * InspectedByChanged rebuilds the company lookup and department list for the current inspector
 * kind, and CalculateNextDueDate fills the next visit from the end date and the type's default
 * interval. Save builds the inspector name, and SaveInspectionDetail calls the save service, shows
 * an alert, broadcasts refresh messages and closes the view. Office and onboard department lists
 * are cached in fields after their first load, and Cleanup detaches events and releases the child
 * view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class ConfirmCompleteReportNavigationViewModel : BaseNavigationViewModel
    {

        #region Fields
        /// <summary>
        /// Set from the navigation parameter in RefreshAsync and used by GetInspectionDetail as the
        /// key for the fetch.
        /// </summary>
        private string _inspectionId;
        /// <summary>
        /// Filled on the first onboard load and then reused by GetOnboardDepartmentDetail for the
        /// life of this view model.
        /// </summary>
        private List<Lookup> _onboardDepartments;
        /// <summary>
        /// Filled on the first office load, with LongDescription copied from Description, and then
        /// reused by GetAllOfficeDepartments.
        /// </summary>
        private List<Lookup> _officeDepartments;
        /// <summary>
        /// Set from the navigation parameter and used as a Messenger token after a save, so a
        /// listener registered under this id receives the inspection id.
        /// </summary>
        private string _parentId;
        #endregion

        #region Properties
        private InspectionViewModel _inspectionDetail;
        public InspectionViewModel InspectionDetail
        {
            get { return _inspectionDetail; }
            set
            {
                Set(() => InspectionDetail, ref _inspectionDetail, value);
            }
        }

        private bool _isSendToOffice;
        public bool IsSendToOffice
        {
            get { return _isSendToOffice; }
            set
            {
                Set(() => IsSendToOffice, ref _isSendToOffice, value);
            }
        }

        private bool _isDepartmentEnabled;
        public bool IsDepartmentEnabled
        {
            get { return _isDepartmentEnabled; }
            set
            {
                Set(() => IsDepartmentEnabled, ref _isDepartmentEnabled, value);
            }
        }

        private CompanyLookupControlViewModel _companyList;
        public CompanyLookupControlViewModel CompanyList
        {
            get { return _companyList; }
            set
            {
                Set(() => CompanyList, ref _companyList, value);
            }
        }

        private CompanySearchResponse _selectedCompany;
        public CompanySearchResponse SelectedCompany
        {
            get { return _selectedCompany; }
            set
            {
                Set(() => SelectedCompany, ref _selectedCompany, value);
            }
        }

        private Lookup _department;
        public Lookup Department
        {
            get { return _department; }
            set
            {
                Set(() => Department, ref _department, value);
                // Only a non-null department is written through to InspectionDetail.DepartmentId;
                // assigning null leaves DepartmentId as it was, so the reset in InspectedByChanged
                // does not erase the stored department.
                if (Department != null && InspectionDetail != null)
                {
                    InspectionDetail.DepartmentId = Department.Identifier;
                }
            }
        }

        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Comes from the inspection type's InspectionTypeRequiredNextDueDate flag and gates
        /// CalculateNextDueDate and both visibility flags below.
        /// </summary>
        private bool _isNextVisitDateMandatory;
        public bool IsNextVisitDateMandatory
        {
            get { return _isNextVisitDateMandatory; }
            set
            {
                Set(() => IsNextVisitDateMandatory, ref _isNextVisitDateMandatory, value);
            }
        }

        private bool _isNextVisitDateReadonly;
        public bool IsNextVisitDateReadonly
        {
            get { return _isNextVisitDateReadonly; }
            set
            {
                Set(() => IsNextVisitDateReadonly, ref _isNextVisitDateReadonly, value);
            }
        }

        /// <summary>
        /// True only when the next due date is mandatory and the type has a non-zero default
        /// interval.
        /// </summary>
        private bool _isDueIntervalVisible;
        public bool IsDueIntervalVisible
        {
            get { return _isDueIntervalVisible; }
            set
            {
                Set(() => IsDueIntervalVisible, ref _isDueIntervalVisible, value);
            }
        }

        /// <summary>
        /// The opposite case to IsDueIntervalVisible: mandatory but with no interval, so a prompt
        /// is shown instead of a computed date.
        /// </summary>
        private bool _isNextDueDateMessageVisible;
        public bool IsNextDueDateMessageVisible
        {
            get { return _isNextDueDateMessageVisible; }
            set
            {
                Set(() => IsNextDueDateMessageVisible, ref _isNextDueDateMessageVisible, value);
            }
        }

        private string _nextDueDateMessage;
        public string NextDueDateMessage
        {
            get { return _nextDueDateMessage; }
            set
            {
                Set(() => NextDueDateMessage, ref _nextDueDateMessage, value);
            }
        }
        #region Commands
        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access. With no CanExecute predicate the command stays
        /// executable, so Save checks Validate itself.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(() => Save()));
        #endregion

        #endregion

        #region Constructors
        public ConfirmCompleteReportNavigationViewModel() : base("Confirm", "Confirm", null)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A null parameter does nothing. A non-null one is cast with as, so it must be an
        /// InspectionNavigationParameter for the reads below to work.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var _inspectionParam = parameter as InspectionNavigationParameter;
                IsSendToOffice = _inspectionParam.IsSendToOffice;
                _inspectionId = _inspectionParam.InspectionId;
                _parentId = _inspectionParam.ParentId;

                // Written to the field and then raised explicitly, so bindings get the prompt text
                // before the load starts.
                _nextDueDateMessage = "Please enter Next Due Date";
                RaisePropertyChanged(() => NextDueDateMessage);

                await GetInspectionDetail();
            }
        }

        /// <summary>
        /// False until GetInspectionDetail has produced InspectionDetail, so Save does nothing
        /// while the load is still running.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate() && InspectionDetail != null && InspectionDetail.Validate();
        }
        #endregion

        /// <summary>
        /// Also reached on every PropertyChanged of InspectionDetail through RaiseCommandChange, so
        /// the command state is re-queried on each edit.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #region Save

        /// <summary>
        /// Does nothing if validation fails. Inspector name example: title "T", forename "F",
        /// surname "S" gives "T F S"; a blank title gives "F S"; a blank forename or surname leaves
        /// InspectorName unchanged.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                if (!string.IsNullOrWhiteSpace(InspectionDetail.InspectorTitle) && !string.IsNullOrWhiteSpace(InspectionDetail.InspectorForename) && !string.IsNullOrWhiteSpace(InspectionDetail.InspectorSurname))
                {
                    InspectionDetail.InspectorName = string.Format("{0} {1} {2}", InspectionDetail.InspectorTitle, InspectionDetail.InspectorForename, InspectionDetail.InspectorSurname);
                }
                else if (!string.IsNullOrWhiteSpace(InspectionDetail.InspectorForename) && !string.IsNullOrWhiteSpace(InspectionDetail.InspectorSurname))
                {
                    InspectionDetail.InspectorName = string.Format("{0} {1}", InspectionDetail.InspectorForename, InspectionDetail.InspectorSurname);
                }

                // The save task is started but not awaited, so Save returns at once while
                // SaveInspectionDetail handles busy state, errors and closing.
                var job = SaveInspectionDetail();
            }
        }

        /// <summary>
        /// The busy count is lowered in finally on every path. Any exception from
        /// CallInspectionSave is logged and ends the method, so no alert, messages or close follow.
        /// A cancellation is caught inside CallInspectionSave and so reaches the success path.
        /// </summary>
        private async Task SaveInspectionDetail()
        {
            AddIsBusy();
            try
            {
                await CallInspectionSave();
            }
            catch (Exception e)
            {
                VMService.LoggerService.Error(string.Format("An error occurred calling SaveInspection"), e.Message, e);
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            // The alert text follows the same IsSendToOffice flag that chose the service path in
            // CallInspectionSave.
            if (IsSendToOffice == false)
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report completed successfully.");
            else
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report sent to office successfully.");
            // Three broadcasts go out before closing: the inspection id under
            // "RefreshSelectedInspection", the inspection id under the parent id token, and true
            // under "RefreshTabsToken".
            Messenger.Default.Send(InspectionDetail.InspectionId, "RefreshSelectedInspection");
            Messenger.Default.Send(InspectionDetail.InspectionId, _parentId);           
            Messenger.Default.Send(true, "RefreshTabsToken");
            CloseAfterSave();
        }

        /// <summary>
        /// On the complete path it sets IsCompleteReport and the Completed status key before
        /// saving. On the send path it saves first and calls SendVesselInspectionReportToOffice
        /// only if the save returned a Result. A null response or Result throws, and
        /// SaveInspectionDetail logs that.
        /// </summary>
        private async Task CallInspectionSave()
        {
            // A default-constructed token is not tied to any source, so it is never cancelled.
            CancellationToken token = new CancellationToken();
            try
            {
                if (!IsSendToOffice)
                {
                    InspectionDetail.IsCompleteReport = true;
                    InspectionDetail.IalIdReportStatus = EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Completed);
                }

                var resultSave = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionNew(InspectionDetail.Entity, token);
                if (resultSave != null && resultSave.Result != null && IsSendToOffice)
                {
                    var result = await VMService.DataService.VesselServiceCoreAPI.SendVesselInspectionReportToOffice(InspectionDetail.InspectionId, token);
                }
                else if (resultSave == null || resultSave.Result == null)
                {
                    throw new InvalidOperationException("SaveInspectionNew returned no result.");
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion

        #region Data Access
        /// <summary>
        /// Each load releases the current token and takes a fresh one for the fetch. A cancellation
        /// leaves inspectionDetail null, so none of the setup below runs. Other exceptions pass to
        /// RefreshAsync after the busy count is lowered.
        /// </summary>
        private async Task GetInspectionDetail()
        {
            EvraTo.Contracts.DtoClasses.Inspection inspectionDetail = null;
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                inspectionDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(_inspectionId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (inspectionDetail != null)
            {
                // The OnInspectedByChanged and OnEndDateChanges handlers attached here are
                // detached again in Cleanup.
                InspectionDetail = new InspectionViewModel(inspectionDetail, NavigationContext, false, true);
                InspectionDetail.PropertyChanged += RaiseCommandChange;
                InspectionDetail.OnInspectedByChanged += InspectedByChanged;
                InspectionDetail.OnEndDateChanges += CalculateNextDueDate;

                // Called once directly so the company lookup and departments match the loaded
                // inspector kind. It is async void, so this method continues without waiting for
                // it.
                InspectedByChanged();

                #region Next Due Date Validation
                // Converted from the inspection type's flag and pushed into InspectionDetail as
                // well, so its own validation can use it.
                _isNextVisitDateMandatory = Convert.ToBoolean(inspectionDetail.InspectionTypeRequiredNextDueDate);
                RaisePropertyChanged(() => IsNextVisitDateMandatory);
                InspectionDetail.IsNextDueDateMandatory = IsNextVisitDateMandatory;

                // On load, only a missing NextVisit is filled, and an existing value is kept.
                if (IsNextVisitDateMandatory && InspectionDetail != null && InspectionDetail.EndDate.HasValue && !InspectionDetail.NextVisit.HasValue)
                {
                    CalculateNextDueDate();
                }

                _isNextVisitDateReadonly = !Convert.ToBoolean(inspectionDetail.InspectionTypeNextDueDateEditable);
                RaisePropertyChanged(() => IsNextVisitDateReadonly);

                // Example: mandatory with interval 12 shows the interval and hides the message;
                // mandatory with interval null or 0 shows the message; not mandatory hides both.
                _isDueIntervalVisible = (inspectionDetail.InspectionTypeDefaultInterval != null && inspectionDetail.InspectionTypeDefaultInterval != 0) && IsNextVisitDateMandatory;
                RaisePropertyChanged(() => IsDueIntervalVisible);

                _isNextDueDateMessageVisible = IsNextVisitDateMandatory && (inspectionDetail.InspectionTypeDefaultInterval == null || inspectionDetail.InspectionTypeDefaultInterval == 0);
                RaisePropertyChanged(() => IsNextDueDateMessageVisible);
                #endregion

                InspectionDetail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Also runs on every OnEndDateChanges event, where it overwrites NextVisit. Example:
        /// interval 6 moves the end date six months on. DateTime.AddMonths clamps the day, so the
        /// 31st landing in a 30-day month gives the 30th.
        /// </summary>
        private void CalculateNextDueDate()
        {
            if (IsNextVisitDateMandatory && InspectionDetail != null && InspectionDetail.EndDate.HasValue && InspectionDetail.InspectionTypeDefaultInterval.HasValue && InspectionDetail.InspectionTypeDefaultInterval.Value > 0)
            {
                InspectionDetail.NextVisit = InspectionDetail.EndDate.Value.AddMonths(InspectionDetail.InspectionTypeDefaultInterval.Value);
            }
        }

        private void RaiseCommandChange(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Clears the company and department state, then rebuilds it for the inspector kind. Office
        /// uses the VSHIPSOFFICE company type and office departments. Ship staff uses the same
        /// company type with the company disabled and the vessel's departments. Third party uses
        /// three company types and no department. If none of the three is set, everything stays
        /// cleared and disabled.
        /// </summary>
        private async void InspectedByChanged()
        {
            // The busy count stays raised across every await below and is lowered only at the end.
            AddIsBusy();

            if (SelectedCompany != null)
            {
                SelectedCompany = null;
            }

            if (CompanyList != null)
            {
                // The old lookup's Cleanup is called before its reference is dropped and a new one
                // is built.
                CompanyList.Cleanup();
                CompanyList = null;
            }

            if (DepartmentList != null)
            {
                DepartmentList = null;
            }

            if (Department != null)
            {
                Department = null;
            }

            IsDepartmentEnabled = false;

            InspectionDetail.IsCompanyEnabled = false;

            if (InspectionDetail != null)
            {
                if (InspectionDetail.IsInspectedByOffice)
                {
                    InspectionDetail.IsCompanyEnabled = true;

                    var companyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.VSHIPSOFFICE
                    };
                    // SelectedCompanyChanged is the callback that writes the chosen company's
                    // CompanyId into InspectionDetail.
                    CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                    {
                        CompanyType = null,
                        SelectedItem = null,
                        CompanyTypes = companyTypes,
                        ShowCurrency = false
                    },
                        SelectedCompanyChanged);

                    // Restores the saved company when the inspection already has one.
                    if (!string.IsNullOrEmpty(InspectionDetail.CompanyId))
                        await CompanyList.UpdateSelectionFromId(InspectionDetail.CompanyId);

                    await GetAllOfficeDepartments();

                    if (InspectionDetail == null || string.IsNullOrWhiteSpace(InspectionDetail.DepartmentId))
                        Department = null;
                    else
                        Department = _officeDepartments.Where(x => x.Identifier == InspectionDetail.DepartmentId).FirstOrDefault();

                    IsDepartmentEnabled = true;
                }
                else if (InspectionDetail.IsInspectedByShipStaff)
                {
                    InspectionDetail.IsCompanyEnabled = false;

                    var companyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.VSHIPSOFFICE
                    };
                    CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                    {
                        CompanyType = null,
                        SelectedItem = null,
                        CompanyTypes = companyTypes,
                        ShowCurrency = false
                    },
                        SelectedCompanyChanged);

                    if (!string.IsNullOrEmpty(InspectionDetail.CompanyId))
                        await CompanyList.UpdateSelectionFromId(InspectionDetail.CompanyId);

                    await GetOnboardDepartmentDetail();

                    if (string.IsNullOrWhiteSpace(InspectionDetail.DepartmentId))
                        Department = null;
                    else
                        Department = _onboardDepartments?.Where(x => x.Identifier == InspectionDetail.DepartmentId).FirstOrDefault();

                    IsDepartmentEnabled = true;
                }
                else if (InspectionDetail.IsInspectedByThirdParty)
                {
                    InspectionDetail.IsCompanyEnabled = true;

                    // All Suppliers CompanytypeId = 29
                    // Executive Call CompanytypeId = 19
                    // Class Surveyor CompanytypeId = 33
                    var companyTypes = new List<CompanyTypeEnum>
                    {
                        CompanyTypeEnum.VENDOR, 
                        CompanyTypeEnum.EXECUTIVECALLDETAILS, 
                        CompanyTypeEnum.CLASSSURVEYOR
                    };
                    CompanyList = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                    {
                        CompanyType = null,
                        SelectedItem = null,
                        CompanyTypes = companyTypes,
                        ShowCurrency = false
                    },
                        SelectedCompanyChanged);

                    if (!string.IsNullOrEmpty(InspectionDetail.CompanyId))
                        await CompanyList.UpdateSelectionFromId(InspectionDetail.CompanyId);

                    // Cleared explicitly because setting Department to null does not clear
                    // DepartmentId, and a third-party inspection has no department.
                    if (InspectionDetail != null)
                    {
                        InspectionDetail.DepartmentId = null;
                    }

                    IsDepartmentEnabled = false;
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The first call fetches the list, copies Description into LongDescription for each item
        /// and caches it. Later calls reuse the cache. A cancellation leaves both the cache and
        /// DepartmentList unset.
        /// </summary>
        private async Task GetAllOfficeDepartments()
        {
            if (_officeDepartments != null)
                DepartmentList = _officeDepartments;
            else
            {
                CancellationToken token = new CancellationToken();

                try
                {
                    _officeDepartments = await VMService.DataService.SSSharedAPI.GetActiveOfficeDepartments(token);

                    foreach (var item in _officeDepartments)
                    {
                        item.LongDescription = item.Description;
                    }

                    DepartmentList = _officeDepartments;
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private async Task GetOnboardDepartmentDetail()
        {
            // A blank vessel id returns without touching DepartmentList, which stays null from the
            // reset in InspectedByChanged.
            if (InspectionDetail != null && string.IsNullOrWhiteSpace(InspectionDetail.VesselId))
                return;

            if (_onboardDepartments != null)
                DepartmentList = _onboardDepartments;
            else
            {
                CancellationToken token = new CancellationToken();

                try
                {
                    _onboardDepartments = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(InspectionDetail.VesselId, token);
                    DepartmentList = _onboardDepartments;

                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Receives selection changes from the company lookup. A null item clears both
        /// SelectedCompany and InspectionDetail.CompanyId.
        /// </summary>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedCompany = selectedItem.Entity;
                InspectionDetail.CompanyId = SelectedCompany.CompanyId;
            }
            else
            {
                SelectedCompany = null;
                InspectionDetail.CompanyId = null;
            }
        }

        /// <summary>
        /// Detaches the inspection events and cleans up the child view models before clearing the
        /// rest. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (InspectionDetail != null)
            {
                InspectionDetail.OnInspectedByChanged -= InspectedByChanged;
                InspectionDetail.OnEndDateChanges -= CalculateNextDueDate;
                InspectionDetail.Cleanup();
                InspectionDetail = null;
            }

            if (CompanyList != null)
            {
                CompanyList.Cleanup();
                CompanyList = null;
            }

            if (SelectedCompany != null)
            {
                SelectedCompany = null;
            }

            // The backing fields are cleared directly, so no change notifications are raised and
            // the Department setter logic is skipped.
            if (_department != null)
            {
                _department = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
