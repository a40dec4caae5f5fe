/*
 * Lets the user pick a SEEMP period either as an explicit from/to date range or as a quarter of a
 * year, then asks the vessel SEEMP service to build the record for that period. Toggling
 * IsDateSelection clears all four period inputs. The property validations and the two future
 * checks in Validate gate the request. GetVoyage turns a quarter into a concrete FromDate/ToDate,
 * loads the current user and posts a SeempDetailRequest, and OnSaveSeempDetails routes the result
 * to a voyage details dialog, the add/approve view or the remark dialog before closing this view.
 * Busy and dirty changes both refresh the command's can-execute state.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using static EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data.Enumeration;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP
{
    public class AddSEEMPNavigationViewModel : BaseNavigationViewModel
    {
        #region Properties

        #region Members

        /// <summary>
        /// Navigation argument stored by Refresh; its VesselId is required for the request and
        /// reused in every follow-up navigation.
        /// </summary>
        private SeempNavParameter _parameter = null;
        /// <summary>
        /// Set by SetCurrentUserAsync before each request; if the lookup is cancelled it stays null
        /// and the save is skipped.
        /// </summary>
        private User _user = null;
        private List<Lookup> _quarterList = null;
        private Lookup _selectedQuarter = null;
        private DateTime? _fromDate = null;
        private DateTime? _toDate = null;
        private DateTime? _selectedYear = null;
        /// <summary>
        /// True means FromDate/ToDate are entered directly; false means SelectedQuarter plus
        /// SelectedYear. It starts true, so the switch to false in Refresh is a real change and
        /// clears the inputs.
        /// </summary>
        private bool _isDateSelection = true;

        #endregion Members

        #region Command Binders

        private RelayCommand _getVoyageCommand = null;

        #endregion Command Binders

        #region Data Binders

        public bool IsDateSelection
        {
            get => _isDateSelection;
            set
            {
                // Only a real mode change clears quarter, year and both dates, so values from the
                // other mode never reach SetFromDateAndToDate or the validations.
                if (Set(() => IsDateSelection, ref _isDateSelection, value))
                {
                    SetDateParameters();
                }
            }
        }

        public List<Lookup> QuarterList
        {
            get => _quarterList;
            set => Set(() => QuarterList, ref _quarterList, value);
        }

        public Lookup SelectedQuarter
        {
            get => _selectedQuarter;
            set
            {
                if (Set(() => SelectedQuarter, ref _selectedQuarter, value))
                {
                    // A real change marks the view dirty; OnIsDirtyChanged then re-evaluates
                    // GetVoyageCommand.
                    if (!IsDirty) { AddIsDirty(); };
                }
            }
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (!IsDirty) { AddIsDirty(); };
                }
            }
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (!IsDirty) { AddIsDirty(); };
                }
            }
        }

        public DateTime? SelectedYear
        {
            get => _selectedYear;
            set
            {
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    if (!IsDirty) { AddIsDirty(); };
                }
            }
        }

        #endregion Data Binders

        #region Command Accessors

        /// <summary>
        /// Created lazily; CanGetVoyage reads NavigationContext.IsDirty, so the command stays
        /// disabled until the context reports changes.
        /// </summary>
        public RelayCommand GetVoyageCommand => _getVoyageCommand ?? (_getVoyageCommand = new RelayCommand(GetVoyage, CanGetVoyage));

        #endregion Command Accessors

        #endregion Properties

        public AddSEEMPNavigationViewModel() : base("Add SEEMP", "Add SEEMP", new ResourceIcon(string.Empty))
        {
            // Design-mode sample values for the designer; at runtime the quarter list and
            // validations are set up in Initialise instead.
            if (IsInDesignMode)
            {
                IsDateSelection = false;
                SelectedYear = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                GetQuarterList();
                CreateValidations();
            }

            // OnClosed unsubscribes itself, so this handler runs once.
            Closed += OnClosed;
        }

        protected override void Initialise()
        {
            GetQuarterList();
            CreateValidations();
        }

        protected override void Refresh(object parameter)
        {
            _parameter = (parameter as SeempNavParameter);
            // Every refresh starts in quarter mode.
            IsDateSelection = false;
        }

        protected override void OnIsDirtyChanged()
        {
            // Busy and dirty both feed command availability, so each change refreshes CanExecute
            // before the base handling.
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }

        protected override void OnIsBusyChanged()
        {
            RaiseCommandChanges();
            base.OnIsBusyChanged();
        }

        public override void RaiseCommandChanges()
        {
            if (_getVoyageCommand != null)
            {
                _getVoyageCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is blocked while a user lookup or save call holds the busy counter.
            return !IsBusy;
        }

        public override bool Validate()
        {
            // Both checks run before the alert, so one message covers either case. base.Validate
            // comes first in the return expression, so the property messages are always evaluated
            // too.
            bool isValidQuarter = ValidateFutureQuarter();
            bool isValidDate = ValidateFutureDate();

            if (!isValidQuarter || !isValidDate)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "SEEMP cannot be added for future quarters.");
            }

            return base.Validate() && isValidQuarter && isValidDate;
        }

        private bool ValidateFutureDate()
        {
            // Only the start date is compared with today; ToDate may be later. Quarter mode skips
            // this check.
            if (_isDateSelection && _fromDate.HasValue && _fromDate.Value.Date > DateTime.Now.Date)
            {
                return false;
            }

            return true;
        }

        private bool ValidateFutureQuarter()
        {
            if (!_isDateSelection && _selectedQuarter != null && _selectedYear.HasValue && SelectedYear.Value.Year == DateTime.Now.Year)
            {
                int currentMonth = DateTime.Now.Month;
                // Maps a month to its quarter: month 5 gives 5/3 = 1 plus 1 for the remainder, so
                // quarter 2; month 6 gives 2 with no remainder, also quarter 2.
                int currentQuarter = (currentMonth / 3) + (currentMonth % 3 > 0 ? 1 : 0);
                // The Identifier must convert to 1–4, or the start month computed in
                // SetFromDateAndToDate falls outside 1–12.
                int selectedQuarter = Convert.ToInt32(_selectedQuarter.Identifier);

                return selectedQuarter <= currentQuarter;
            }
            else if (!_isDateSelection && _selectedYear.HasValue && SelectedYear.Value.Year > DateTime.Now.Year)
            {
                return false;
            }

            return true;
        }

        private void OnClosed(object sender, EventArgs eventArg)
        {
            Closed -= OnClosed;
        }

        private void CreateValidations()
        {
            // Validators return null when valid. A blank FromDate only fails in date mode; with
            // both dates set, differing years fail, e.g. a range from month 12 into month 1 of the
            // next year.
            AddPropertyValidation(() => FromDate, () =>
                !IsDateSelection || FromDate.HasValue
                ? (!IsDateSelection || !ToDate.HasValue || ToDate.Value.Year == FromDate.Value.Year ? null : " From date & To date cannot be across years.")
                : "From date cannot be blank.");

            // ToDate checks run in order: blank, then earlier than FromDate by calendar day, then
            // across years. Quarter mode skips all three.
            AddPropertyValidation(() => ToDate, () =>
                !IsDateSelection || ToDate.HasValue
                ? (!IsDateSelection || !FromDate.HasValue || ToDate.GetValueOrDefault().Date >= FromDate.GetValueOrDefault().Date
                    ? (!IsDateSelection || !ToDate.HasValue || !FromDate.HasValue || ToDate.Value.Year == FromDate.Value.Year ? null : " From date & To date cannot be across years.")
                    : "To date cannot be less than from date.")
                : "To date cannot be blank.");

            // Quarter and year are required only in quarter mode.
            AddPropertyValidation(() => SelectedQuarter, () =>
                IsDateSelection || this.SelectedQuarter != null ? null : "Quarter cannot be blank.");

            AddPropertyValidation(() => SelectedYear, () =>
                IsDateSelection || SelectedYear.HasValue ? null : "Year cannot be blank.");
        }

        private void GetQuarterList()
        {
            // Four entries built from the enum key values and descriptions. The selected entry's
            // Identifier is later read as the quarter number.
            QuarterList = new List<Lookup>()
            {
                new Lookup(){ Identifier = EnumsHelper.GetKeyValue(Data.Enumeration.QuarterList.Quarter1), Description = EnumsHelper.GetDescription(Data.Enumeration.QuarterList.Quarter1)},
                new Lookup(){ Identifier = EnumsHelper.GetKeyValue(Data.Enumeration.QuarterList.Quarter2), Description = EnumsHelper.GetDescription(Data.Enumeration.QuarterList.Quarter2)},
                new Lookup(){ Identifier = EnumsHelper.GetKeyValue(Data.Enumeration.QuarterList.Quarter3), Description = EnumsHelper.GetDescription(Data.Enumeration.QuarterList.Quarter3)},
                new Lookup(){ Identifier = EnumsHelper.GetKeyValue(Data.Enumeration.QuarterList.Quarter4), Description = EnumsHelper.GetDescription(Data.Enumeration.QuarterList.Quarter4)}
            };
        }

        private bool CanGetVoyage()
        {
            // Reads the navigation context's dirty flag, not this view model's own IsDirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void GetVoyage()
        {
            // Validation has to pass before quarter mode is turned into dates, since the
            // conversion needs both a quarter and a year.
            if (Validate())
            {
                // Runs synchronously so FromDate/ToDate are final before the async request reads
                // them.
                SetFromDateAndToDate();

                // Any previous token is released and a fresh one is passed to the request. The
                // task is started without awaiting, so GetVoyage returns at once.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var task = GetVoyageDetailsAsync(token);
            }
        }

        private async Task GetVoyageDetailsAsync(CancellationToken token)
        {
            // The user is fetched first. If the user, the navigation parameter or either date is
            // missing, no save is made and nothing is shown.
            await SetCurrentUserAsync(token);

            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.VesselId) && _user != null && !string.IsNullOrWhiteSpace(_user.UserId) &&
                FromDate.HasValue && ToDate.HasValue)
            {
                await SaveSeempDetailsAsync(new SeempDetailRequest()
                {
                    VesselId = _parameter.VesselId,
                    LoginUserId = _user.UserId,
                    FromDate = FromDate.Value,
                    ToDate = ToDate.Value
                }, token, OnSaveSeempDetails);
            }
        }

        private void SetFromDateAndToDate()
        {
            if (!IsDateSelection && SelectedQuarter != null && SelectedYear.HasValue)
            {
                var selectedDate = SelectedYear.Value;
                // Quarter q starts on day 1 of month (q-1)*3+1, so quarter 3 gives month 7 of the
                // selected year.
                FromDate = new DateTime(selectedDate.Year
                                    , ((Convert.ToInt32(SelectedQuarter.Identifier) - 1) * 3) + 1
                                    , 1
                                    );

                // The end is three months on, minus one day, at 23:59. For quarter 3 that is the
                // last day of month 9 at 23:59.
                ToDate = DateTime.SpecifyKind(FromDate.Value.AddMonths(3).AddDays(-1).AddHours(23).AddMinutes(59), DateTimeKind.Unspecified);
            }
            else if (FromDate.HasValue && ToDate.HasValue)
            {
                // FromDate keeps its time of day; only its Kind is reset to Unspecified.
                FromDate = DateTime.SpecifyKind(FromDate.Value, DateTimeKind.Unspecified);
                // Moves the end to 23:59 so voyages on the last selected day are included. The
                // time is taken from the start of the ToDate day, so repeated calls give the same
                // end.
                ToDate = DateTime.SpecifyKind(ToDate.Value.Date.AddHours(23).AddMinutes(59), DateTimeKind.Unspecified);
            }
        }

        private async Task SaveSeempDetailsAsync(SeempDetailRequest request, CancellationToken token, Action<SeempVoyageMissingRecord> OnCompleted)
        {
            SeempVoyageMissingRecord response = null;

            // The busy count wraps the call and is always released. A cancellation leaves response
            // null, so OnCompleted is skipped; other exceptions propagate after RemoveIsBusy.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselSEEMPService.SaveSeempDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && OnCompleted != null)
            {
                OnCompleted(response);
            }
        }

        private async Task SetCurrentUserAsync(CancellationToken token)
        {
            // Cleared first so a cancelled lookup leaves no user from an earlier run.
            _user = null;

            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSaveSeempDetails(SeempVoyageMissingRecord result)
        {
            // Routing by status: Unsuccessful opens the voyage details dialog through the
            // messenger token; Successful navigates to the add/approve view with the new SphId;
            // NoDataFound opens the remark dialog under the parent context with the computed
            // dates.
            if (result != null && !result.Status &&
                result.StatusCode == EnumsHelper.GetKeyValue(SeempMissingStatusCode.Unsuccessful))
            {
                Messenger.Default.Send(new SeempNavParameter()
                {
                    SharedObj = result,
                    VesselId = _parameter.VesselId,
                    HasVoyageData = true
                }, "SEEMPOpenVoyageDetailsDialog");
            }
            else if (result != null && result.Status &&
                result.StatusCode == EnumsHelper.GetKeyValue(SeempMissingStatusCode.Successful))
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddApproveSEEMPNavigationView(
                    new SeempNavParameter()
                    {
                        VesselId = _parameter.VesselId,
                        SphId = result.SphId,
                        CanEditView = true,
                        HasVoyageData = true,
                    });
            }
            else if (result != null && !result.Status &&
                result.StatusCode == EnumsHelper.GetKeyValue(SeempMissingStatusCode.NoDataFound))
            {
                // Without a parent context the NoDataFound case shows nothing but still closes.
                if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddSEEMPWitRemark(NavigationContext.ParentNavigationContext,
                       new SeempNavParameter()
                       {
                           VesselId = _parameter.VesselId,
                           ParentId = NavigationContext.ParentNavigationContext.ID,
                           FromDate = _fromDate.Value,
                           ToDate = _toDate.Value,
                           HasVoyageData = false
                       });
                }
            }

            // Reached for every non-null result, including status codes that match no branch.
            CloseAfterSave();
        }

        private void SetDateParameters()
        {
            // Each clear goes through its property setter, so clearing a non-null value marks the
            // view dirty.
            if (SelectedQuarter != null)
            {
                SelectedQuarter = null;
            }

            if (SelectedYear != null)
            {
                SelectedYear = null;
            }

            if (FromDate != null)
            {
                FromDate = null;
            }

            if (ToDate != null)
            {
                ToDate = null;
            }
        }

        public override void Cleanup()
        {
            // Drops the parameter, user and command; the command is rebuilt lazily if it is
            // accessed again.
            _parameter = null;
            _user = null;
            _getVoyageCommand = null;
            base.Cleanup();
        }
    }
}
