/*
 * Drives a "FROM OFFICE" tab that loads a vessel's crew from the office service, lets the user
 * check rows and copies a shared sign-on or sign-off date onto the checked rows. Refresh stores
 * the vessel id and loads departments and crew together on one cancellation token. Once both loads
 * finish, _isInitialLoad becomes true, and from then on a department change reloads the crew list.
 * Row check changes arrive through the messenger under the "CrewSelectionChanged" token and
 * recompute the bulk-date and select-all flags. Row edits reach the owning view model through the
 * OnChanged callback, and Cleanup unregisters the messenger and drops the lists.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Crew;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class SignOnFromOfficeViewModel : TabItemViewModel
    {
        #region private variables

        /// <summary>
        /// Owner callback given to the constructor; each row receives RaiseCommandChanges, which
        /// forwards row changes here.
        /// </summary>
        private Action<SignOnFromOfficeViewModel> OnChanged;
        private string _vesselId = null;
        /// <summary>
        /// False until the first RefreshOfficeList completes, so the department that GetDepartments
        /// selects during the first load does not start a second crew fetch; it is never reset
        /// afterwards.
        /// </summary>
        private bool _isInitialLoad;
        private bool _isAllSignOn = false;
        private bool _isAllSignOff = false;

        private DateTime? _allSignOnDate;
        private DateTime? _allSignOffDate;

        #endregion

        #region Properties

        public bool IsAllSignOn
        {
            get { return _isAllSignOn; }
            set { Set(() => IsAllSignOn, ref _isAllSignOn, value); }
        }

        public bool IsAllSignOff
        {
            get { return _isAllSignOff; }
            set { Set(() => IsAllSignOff, ref _isAllSignOff, value); }
        }

        public DateTime? AllSignOnDate
        {
            get { return _allSignOnDate; }
            set
            {
                // Set returns true only when the date actually changes, and only checked rows
                // receive it; unchecked rows keep their own start date, and a null date clears it
                // on checked rows.
                if (Set(() => AllSignOnDate, ref _allSignOnDate, value))
                {
                    if (OfficeList != null && OfficeList.Any())
                    {
                        IEnumerable<CrewServiceDetailResponseViewModel> filteredList = OfficeList.Where(x => x.IsChecked);
                        foreach (CrewServiceDetailResponseViewModel item in filteredList)
                        {
                            item.StartDate = AllSignOnDate;
                        }
                    }
                }
            }
        }

        public DateTime? AllSignOffDate
        {
            get { return _allSignOffDate; }
            set
            {
                // Same rule as AllSignOnDate, but applied to each checked row's EndDate.
                if (Set(() => AllSignOffDate, ref _allSignOffDate, value))
                {
                    if (OfficeList != null && OfficeList.Any())
                    {
                        IEnumerable<CrewServiceDetailResponseViewModel> filteredList = OfficeList.Where(x => x.IsChecked);
                        foreach (CrewServiceDetailResponseViewModel item in filteredList)
                        {
                            item.EndDate = AllSignOffDate;
                        }
                    }
                }
            }
        }

        private bool _isTabEnabled = true;
        public bool IsTabEnabled
        {
            get { return _isTabEnabled; }
            set
            {
                Set(() => IsTabEnabled, ref _isTabEnabled, value);
            }
        }

        private CrewOfficeList _officeList;
        public CrewOfficeList OfficeList
        {
            get { return _officeList; }
            set { Set(() => OfficeList, ref _officeList, value); }
        }
        List<Lookup> _departments;
        public List<Lookup> Departments
        {
            get { return _departments; }
            set { Set(() => Departments, ref _departments, value); }
        }

        Lookup _selectedDepartment;
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                Set(() => SelectedDepartment, ref _selectedDepartment, value);

                // Before the first load completes, selection changes only update the property;
                // after it, each change reloads the crew filtered by the new department.
                if (_isInitialLoad)
                {
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    // The fetch is started without awaiting, so the setter returns at once and
                    // OfficeList is replaced when the call completes.
                    var task = GetDataFromOffice(cancelToken);
                }
            }
        }
        private bool _isSelectAllRecords;
        public bool IsSelectAllRecords
        {
            get
            {
                return _isSelectAllRecords;
            }
            set
            {
                // Runs SelectAllAction only on a real change; GridSelectionChange writes the
                // backing field directly, so a single row check that happens to complete the set
                // does not re-apply the selection to every row.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                    SelectAllAction();
            }
        }

        #endregion

        #region Constructor

        public SignOnFromOfficeViewModel(INavigationContext context, Action<SignOnFromOfficeViewModel> onChanged)
            : base(context, "FROM OFFICE", true, true)
        {
            // The bool payload is ignored by GridSelectionChange, which recomputes everything from
            // OfficeList.
            Messenger.Default.Register<bool>(this, "CrewSelectionChanged", GridSelectionChange);
            OnChanged = onChanged;
        }

        public SignOnFromOfficeViewModel()
            : base(NavigationContext.DesignContext(), "FROM OFFICE", true)
        {
            // The sample row exists only in the designer; at run time this constructor leaves
            // OfficeList null.
            if (IsInDesignMode)
            {
                OfficeList = new CrewOfficeList(NavigationContext.DesignContext());
                OfficeList.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse
                {
                    DateOfBirth = new DateTime(1988, 5, 8),
                }
                , NavigationContext.DesignContext()));
            }
        }

        #endregion

        #region DataMethods

        private async Task GetDataFromOffice(CancellationToken cancelToken)
        {
            List<CrewServiceDetailResponse> _officeData = null;
            // With no vessel id nothing is requested and the current list is left untouched.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The "All" entry added by GetDepartments sends a null DepId, meaning no
                // department filter; any other selection sends its Identifier, and a null
                // selection also sends null.
                var _parameter = new CrewServiceDetailRequest
                {
                    DepId = SelectedDepartment?.Description == "All" ? null : SelectedDepartment?.Identifier,
                    VesId = _vesselId,
                    IsConsideredPlannedCrew = true,
                    ConsiderDaysForPlannedCrew = 30
                };

                // Busy is added before the call and removed in finally, so the indicator clears on
                // success, cancellation or exception.
                AddIsBusy();
                try
                {
                    // ConfigureAwait(true) resumes on the captured context, so the OfficeList
                    // assignments below raise change notifications there.
                    _officeData = await VMService.DataService.VesselServiceCoreAPI.GetCrewFromOffice(_parameter, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    //logger - silent swallow
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled call leaves _officeData null, so cancellation, like an empty result,
                // clears the existing list rather than keeping it.
                if (_officeData != null && _officeData.Any())
                {
                    // A new list instance replaces the old one so bindings see OfficeList change;
                    // each row gets RaiseCommandChanges as its change callback.
                    OfficeList = new CrewOfficeList(NavigationContext);
                    OfficeList.AddRange(_officeData.Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext, RaiseCommandChanges)).ToList());
                    OfficeList.ToList().ForEach(x =>
                    {
                        x.IsDateReadOnly = true;
                        if (!string.IsNullOrWhiteSpace(x.CsaId))
                        {
                            // CsaId is mapped by EnumsHelper to an enum member name and parsed;
                            // Enum.Parse throws if that name is not a CrewPlanningStatus member.
                            // Rows with a blank CsaId keep their default status fields.
                            var PlanningStatusType = (CrewPlanningStatus)Enum.Parse(typeof(CrewPlanningStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewPlanningStatus), x.CsaId));
                            x.CrewPlanningStatusShortCode = PlanningStatusType.GetDescription();
                            x.CrewPlanningStatusDescription = PlanningStatusType.ToString();
                            // Statuses not listed keep the row's existing colour; for example
                            // booked gives Amber and inservice gives Green.
                            switch (PlanningStatusType)
                            {
                                case CrewPlanningStatus.NotPlanned:
                                    x.CrewPlanningStatusColour = KPI.NoColour;
                                    break;
                                case CrewPlanningStatus.AwaitingCrew:
                                    x.CrewPlanningStatusColour = KPI.Yellow;
                                    break;
                                case CrewPlanningStatus.AwaitingCompliance:
                                    x.CrewPlanningStatusColour = KPI.NoColour;
                                    break;
                                case CrewPlanningStatus.booked:
                                    x.CrewPlanningStatusColour = KPI.Amber;
                                    break;
                                case CrewPlanningStatus.arrived:
                                    x.CrewPlanningStatusColour = KPI.NoColour;
                                    break;
                                case CrewPlanningStatus.inservice:
                                    x.CrewPlanningStatusColour = KPI.Green;
                                    break;
                                case CrewPlanningStatus.servicecomplete:
                                    x.CrewPlanningStatusColour = KPI.Blue;
                                    break;
                                case CrewPlanningStatus.Cancelled:
                                    x.CrewPlanningStatusColour = KPI.Green;
                                    break;
                                case CrewPlanningStatus.Released:
                                    x.CrewPlanningStatusColour = KPI.Yellow;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    );
                }
                else
                {
                    OfficeList?.Clear();
                }
            }
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> data = null;
            // Departments is created in Initialise; a new list instance is assigned below when data
            // is returned.
            if (Departments != null)
            {
                // Resetting to an empty list hides the previous vessel's departments while
                // loading; if nothing comes back it stays empty and SelectedDepartment is not
                // changed.
                Departments = new List<Lookup>();
            }
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, cancelToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                //logger - silent swallow
            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                // Ordering is by string, so "0" precedes identifiers such as "12" and "3" (giving
                // 0, 12, 3), and "All" then becomes the default selection when it sorts first.
                data.Add(new Lookup { Description = "All", Identifier = "0", LongDescription = "All" });
                Departments = data.OrderBy(x => x.Identifier).ToList();
                // On the first load this runs in parallel with GetDataFromOffice, which has
                // already read the earlier selection (null at first, so unfiltered).
                SelectedDepartment = Departments.FirstOrDefault();
            }
        }
        #endregion

        #region Helper Methods

        private void GridSelectionChange(bool isCrewSelected)
        {
            // The bulk date controls are enabled while at least one row is checked and disabled
            // otherwise.
            if (OfficeList != null && OfficeList.Any(x => x.IsChecked))
            {
                IsAllSignOn = true;
                IsAllSignOff = true;
            }
            else
            {
                IsAllSignOn = false;
                IsAllSignOff = false;
            }

            if (OfficeList != null)
            {
                // True only when the list is non-empty and every row is checked; for example three
                // rows with three checked give true, and an empty list gives false.
                _isSelectAllRecords = OfficeList.Any() && !OfficeList.Where(x => !x.IsChecked).Any();
            }
            // Raised manually because the field was written without going through the setter.
            this.RaisePropertyChanged(() => this.IsSelectAllRecords);
        }
        private void RaiseCommandChanges()
        {
            if (OnChanged != null)
            {
                OnChanged(this);
            }
        }
        private void SelectAllAction()
        {
            if (OfficeList != null && OfficeList.Any())
            {
                // The setter has already stored the new value, so every row is checked or
                // unchecked to match it; both bulk flags are set to true in either case.
                bool isSelectAll = IsSelectAllRecords;
                IsAllSignOn = true;
                IsAllSignOff = true;
                // ForEach runs over a copied list, not over OfficeList itself.
                OfficeList.ToList().ForEach(x => x.IsChecked = isSelectAll);
            }
        }
        #endregion

        #region Overrides

        public override void Initialise()
        {
            // Gives GetDepartments a non-null list, so its reset branch runs on every load.
            Departments = new List<Lookup>();
        }

        public override void Refresh(object parameter)
        {
            // A non-string parameter gives a null vessel id, so the crew fetch does nothing while
            // the department call still runs with null.
            _vesselId = parameter as string;
            // Runs before RefreshOfficeList creates the token that both loads share.
            ReleaseCurrentCancelationToken();
            var task = RefreshOfficeList();
        }

        async Task RefreshOfficeList()
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Both calls share one token and run concurrently, so the crew fetch uses the
            // department selected when it starts, not the one GetDepartments selects.
            await Task.WhenAll(GetDepartments(cancelToken), GetDataFromOffice(cancelToken));
            // Set only after both loads complete; if either throws an exception other than
            // cancellation, WhenAll rethrows and this line is not reached.
            _isInitialLoad = true;
        }

        public override void Cleanup()
        {
            // Unregistered first so no selection messages arrive while the lists are being torn
            // down.
            Messenger.Default.Unregister<bool>(this, "CrewSelectionChanged");
            if (_officeList != null)
            {
                // Items are cleaned up before the list is cleared, since clearing drops the
                // references needed to reach them.
                _officeList.CleanupItems();
                _officeList.Clear();
                _officeList.Cleanup();
                _officeList = null;
            }

            if (_departments != null)
            {
                _departments.Clear();
                _departments = null;
            }
            if (OnChanged != null)
            {
                OnChanged = null;
            }
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            // The base cleanup runs last, after this view model's own state has been released.
            base.Cleanup();
        }
        #endregion
    }
}
