/*
 * Loads and shows one client's setup details on a tab, together with the lookup lists those
 * details refer to, and opens the edit screen for that client. Refresh takes the client identifier
 * from the tab parameter. GetClientDetail then fetches eight lookup lists in parallel, then the
 * client record, and finally marks configurable statuses as selected based on that record. Each
 * fetch pairs AddIsBusy with RemoveIsBusy in a finally block and swallows only cancellation, so a
 * cancelled fetch leaves its target property unchanged. The activity schedule for the client's
 * chosen template loads separately, on command, into its own collection with its own busy state.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// The tab parameter drives loading through its ClientIdentifier and is passed on to the edit
    /// screen through its MappedVesselCount.
    /// </summary>
    public class ClientSetupDetailsTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Holds the identifier from the last Refresh that had a non-blank identifier, and
        /// EditRecord passes it to the edit screen. It stays null until such a Refresh happens.
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Replaced with a new instance on each activity schedule request rather than cleared. It
        /// carries its own busy state, separate from the tab's.
        /// </summary>
        private SpecialisedObservableCollection<ScheduleActivitiesDetail> _activityDetailsList;

        /// <summary>
        /// Replaced only when the client fetch returns a record, so a cancelled or null fetch keeps
        /// the previous details.
        /// </summary>
        private ClientSetUpDetailViewModel _clientDetails;

        private List<Lookup> _portageTemplateList;

        private List<Lookup> _activityScheduleTemplateList;

        private List<Lookup> _periodClosureList;

        private List<TravelPayPayscaleDetails> _travelPayList;

        private List<Lookup> _paySlipFormat;

        private List<Lookup> _allotmentFileOptionList;

        private List<Lookup> _payFrequencyList;

        private bool _isEditable;

        /// <summary>
        /// One entry per comma-separated piece of the details' vessel master email.
        /// </summary>
        private ObservableCollection<string> _cCRecepientsList;

        /// <summary>
        /// Built from the configurable statuses lookup. GetClientDetail sets IsSelected on its
        /// items after the client record loads.
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _configurableStatusList;

        #endregion Fields

        #region Public Properties

        public SpecialisedObservableCollection<ScheduleActivitiesDetail> ActivityDetailsList
        {
            get { return _activityDetailsList; }
            set { Set(() => ActivityDetailsList, ref _activityDetailsList, value); }
        }

        public ClientSetUpDetailViewModel ClientDetails
        {
            get { return _clientDetails; }
            set { Set(() => ClientDetails, ref _clientDetails, value); }
        }

        public List<Lookup> PortageTemplateList
        {
            get { return _portageTemplateList; }
            set { Set(() => PortageTemplateList, ref _portageTemplateList, value); }
        }

        public List<Lookup> ActivityScheduleTemplateList
        {
            get { return _activityScheduleTemplateList; }
            set { Set(() => ActivityScheduleTemplateList, ref _activityScheduleTemplateList, value); }
        }

        public List<Lookup> PeriodClosureList
        {
            get { return _periodClosureList; }
            set { Set(() => PeriodClosureList, ref _periodClosureList, value); }
        }

        public List<TravelPayPayscaleDetails> TravelPayList
        {
            get { return _travelPayList; }
            set { Set(() => TravelPayList, ref _travelPayList, value); }
        }

        public List<Lookup> PaySlipFormat
        {
            get { return _paySlipFormat; }
            set { Set(() => PaySlipFormat, ref _paySlipFormat, value); }
        }

        public List<Lookup> AllotmentFileOptionList
        {
            get { return _allotmentFileOptionList; }
            set { Set(() => AllotmentFileOptionList, ref _allotmentFileOptionList, value); }
        }

        public List<Lookup> PayFrequencyList
        {
            get { return _payFrequencyList; }
            set { Set(() => PayFrequencyList, ref _payFrequencyList, value); }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        public ObservableCollection<string> CCRecipientsList
        {
            get { return _cCRecepientsList; }
            set { Set(() => CCRecipientsList, ref _cCRecepientsList, value); }
        }

        public SpecialisedObservableCollection<LookupViewModel> ConfigurableStatusList
        {
            get { return _configurableStatusList; }
            set { Set(() => ConfigurableStatusList, ref _configurableStatusList, value); }
        }

        #endregion Public Properties

        #region CT

        /// <summary>
        /// Edit permission comes from a module security key that is read once here. This class sets
        /// IsEditable nowhere else.
        /// </summary>
        public ClientSetupDetailsTabViewModel(INavigationContext NavigationContext) : base(NavigationContext, "CLIENT DETAILS",false)
        {
            //security key to decide if can edit client details
            IsEditable = VMService.ModuleService.GetSecurityKey(nameof(GrossPayroll), "6E3749D4-8AF5-4699-992F-3C701E4F4630").Permission;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and
        /// fills ClientDetails with fixed sample values only when IsInDesignMode is true; otherwise
        /// everything stays empty.
        /// </summary>
        public ClientSetupDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "CLIENT DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                ClientDetails = new ClientSetUpDetailViewModel(new ClientSetUpDetail
                {
                    AccountingCompanyName = "9997 - Sample Accounts",
                    ChartHeaderDescription = "SAMPLE CHART - HEAD OFFICE",
                    ClientName = "SAMPLE CLIENT",
                    CompanyName = "SAMPLE COMPANY LTD",
                    ContractDatesLock = true,
                    ContractDaysDIFF = 5,
                    CrewChangeInOffice = true,
                    CurrencyId = "GBP",
                    EndDate = DateTime.Today,
                    FrequencyDescription = "Monthly (1/30)",
                    IsActive = true,
                    IsVesselOnboard = true,
                    MaxTravelDays = 10,
                    PayPeriodClosureBehaviour = "Rollover Balances",
                    StartDate = DateTime.Today,
                    PayslipFormat = "Sample Format"
                }
                , NavigationContext);
            }
        }

        #endregion CT

        #region Methods

        /// <summary>
        /// Resets dirty tracking on the tab and on its navigation context, then starts loading if
        /// the parameter carries a non-blank client identifier. The load is not awaited, so Refresh
        /// returns before any data arrives. A null parameter or a blank identifier only clears
        /// dirty state and keeps the earlier _clientId and data.
        /// </summary>
        public override void Refresh(ClientSetUpResponseViewModel parameter)
        {
            ClearIsDirty();
            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ClientIdentifier))
            {
                _clientId = parameter.ClientIdentifier;
                _ = GetClientDetail(parameter.ClientIdentifier);
            }
        }

        private RelayCommand _activityScheduleCommand;

        /// <summary>
        /// Created on first access and reused after that. Cleanup nulls the field, so a later
        /// access builds a new command.
        /// </summary>
        public RelayCommand ActivityScheduleCommand
        {
            get
            {
                return _activityScheduleCommand
                    ?? (_activityScheduleCommand = new RelayCommand(GetActivitySchedule));
            }
        }

        /// <summary>
        /// Runs only when details are loaded and a template id is set. The returned task is not
        /// awaited, so the command returns at once.
        /// </summary>
        private void GetActivitySchedule()
        {
            if (ClientDetails != null && !string.IsNullOrWhiteSpace(ClientDetails.ActivityScheduleTemplateId))
            {
                var temp = GetActivityScheduleDetails();
            }
        }

        /// <summary>
        /// The previous collection gets its own Cleanup and is dropped. A fresh empty collection is
        /// published before the request, so the old rows disappear straight away rather than when
        /// the response arrives.
        /// </summary>
        private async Task GetActivityScheduleDetails()
        {
            if (ActivityDetailsList != null)
            {
                ActivityDetailsList.Cleanup();
                ActivityDetailsList = null;
            }
            ActivityDetailsList = new SpecialisedObservableCollection<ScheduleActivitiesDetail>();
            ActivityDetailsList.AddIsBusy();
            List<ScheduleActivitiesDetail> response = null;
            try
            {
                // The current cancellation token is released before a new one is created for this
                // request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetScheduleActivitiesDetail(this.ClientDetails.ActivityScheduleTemplateId, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                // Busy state is removed in finally, so it clears on cancellation and on any other
                // exception. Only cancellation is caught; other exceptions still leave the method.
                ActivityDetailsList.RemoveIsBusy();
            }
            // A cancelled, null or empty response leaves the new collection empty.
            if (response != null && response.Any())
            {
                ActivityDetailsList.AddRange(response);
            }
        }

        /// <summary>
        /// All eight lookup fetches start together with one shared token, and the method waits for
        /// every one of them. The client record is fetched only after they finish, because the
        /// pre-selection below reads ConfigurableStatusList.
        /// </summary>
        private async Task GetClientDetail(string clientIdentifier)
        {
            var token = GetCurrentCancellationToken();
            await Task.WhenAll(
                GetScheduleTemplate(token),
                GetPortageTemplateList(token),
                GetPeriodClosureList(token),
                GetPaySlipFormat(token),
                GetPayFrequencyList(token),
                GetTravelPay(token),
                GetConfigurableStatusesList(token),
                GetAllotmentFileOption(token)
            );
            //DO NOT REMOVE the below order to execute. Old client details don't have action statuses to load and show
            await GetClientDetailById(clientIdentifier, token);
            //pre - select the configurable statuses
            if (ClientDetails != null && ClientDetails.Entity != null)
            {
                if (ClientDetails.Entity.ClientConfigurableStatuses != null && ClientDetails.Entity.ClientConfigurableStatuses.Any())
                {
                    // Stored statuses act as exclusions: items whose Identifier is not among the
                    // stored PAL_ID values are selected. For example, with statuses A, B and C and
                    // B stored, A and C become selected and B is left as it was.
                    var excludedStatues = ClientDetails.Entity.ClientConfigurableStatuses.Select(x => x.PAL_ID).ToList();
                    if (excludedStatues != null)
                    {
                        ConfigurableStatusList.Where(x => !excludedStatues.Contains(x.Identifier)).ToList().ForEach(x =>
                        {
                            x.IsSelected = true;
                        });
                    }
                }
                else // Clients without stored statuses pre-select all.
                {
                    // This branch covers both a null and an empty stored list.
                    ConfigurableStatusList.ToList().ForEach(x =>
                    {
                        x.IsSelected = true;
                    });
                }
            }
        }

        /// <summary>
        /// Every lookup fetch follows the same pattern. It increments the tab's busy count, assigns
        /// the result to its property, and decrements the busy count in finally. On cancellation
        /// the property keeps its previous value.
        /// </summary>
        private async Task GetPayFrequencyList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PayFrequencyList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetFrequency(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPaySlipFormat(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // PaySlipFormat, AllotmentFileOptionList and PeriodClosureList all come from the
                // same attribute-definition call; only the table name passed differs.
                PaySlipFormat = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PaySlipFormat, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetAllotmentFileOption(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                AllotmentFileOptionList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.AllotmentFileOption, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPeriodClosureList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PeriodClosureList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PayPeriodClosureBehaviour, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Unlike the other lookup lists, TravelPayList holds payscale detail objects rather than
        /// Lookup items.
        /// </summary>
        private async Task GetTravelPay(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                TravelPayList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetTravelPayLookupList(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetPortageTemplateList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PortageTemplateList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPortageTemplate(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetScheduleTemplate(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ActivityScheduleTemplateList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetActivityScheduleTemplate(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the record, strips cancelled accumulators from it, and wraps it in a new details
        /// view model bound to this tab's navigation context.
        /// </summary>
        private async Task GetClientDetailById(string clientIdentifier, CancellationToken token)
        {
            ClientSetUpDetail result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientSetUpDetail(clientIdentifier, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // When result is null, ClientDetails keeps its earlier value and the recipients list
            // below is rebuilt from it. With no details or no email, the list becomes an empty
            // collection rather than null. Splitting is on commas only, so "a,b" gives two entries
            // and "a, b" keeps the leading space on the second.
            if (result != null)
            {
                GetActiveClientAccumulators(ref result);
                ClientDetails = new ClientSetUpDetailViewModel(result, NavigationContext);
            }
            //following validation cos if no vessels mapped AddIsBusy & RemoveIsBusy would invalidate bt leave screen blank
            CCRecipientsList = ClientDetails != null && ClientDetails.VesselMasterEmail != null ? new ObservableCollection<string>(ClientDetails.VesselMasterEmail.Split(',').ToList()) : new ObservableCollection<string>();
        }

        /// <summary>
        /// Removes, in place, every accumulator whose IsCancelled is exactly true, so the record
        /// keeps the same list object. A null record or a null list is left alone.
        /// </summary>
        private void GetActiveClientAccumulators(ref ClientSetUpDetail result)
        {
            if (result != null && result.AccumulatorList != null)
            {
                result.AccumulatorList.RemoveAll(x => x.IsCancelled == true);
            }
        }

        /// <summary>
        /// Public, and uses the caller's token. On a cancelled, null or empty result, the existing
        /// ConfigurableStatusList is kept rather than replaced.
        /// </summary>
        public async Task GetConfigurableStatusesList(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollConfigurableStatuses(token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each successful load builds fresh item view models, so selection set for an
                // earlier client does not carry over to these items.
                ConfigurableStatusList = new SpecialisedObservableCollection<LookupViewModel>();
                ConfigurableStatusList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        #endregion Methods

        #region Base Overrides

        #region Editing

        /// <summary>
        /// The third argument is true only when a parameter exists and has more than one mapped
        /// vessel. A count of 1, or a null Parameter, gives false.
        /// </summary>
        private void EditRecord()
        {
            //if only one vessel is mapped while adding a new client then that vessel is not included in the base parameter as ActiveVessels
            VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditClientDetails(NavigationContext, _clientId, Parameter != null ? Parameter.MappedVesselCount > 1 : false);
        }

        #endregion Editing

        #endregion Base Overrides

        #region EditCommand

        private RelayCommand _editCommand;

        /// <summary>
        /// Gets the EditCommand.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(EditRecord));
            }
        }

        #endregion EditCommand

        #region Cleanup

        /// <summary>
        /// Lists are emptied before their references are dropped, while ClientDetails and
        /// ActivityDetailsList get their own Cleanup instead. The recipients and status collections
        /// are released through their fields directly rather than through the properties.
        /// base.Cleanup runs last, after everything here is released.
        /// </summary>
        public override void Cleanup()
        {
            if (ActivityDetailsList != null)
            {
                ActivityDetailsList.Cleanup();
                ActivityDetailsList = null;
            }

            if (PortageTemplateList != null)
            {
                PortageTemplateList.Clear();
                PortageTemplateList = null;
            }

            if (PaySlipFormat != null)
            {
                PaySlipFormat.Clear();
                PaySlipFormat = null;
            }

            if (TravelPayList != null)
            {
                TravelPayList.Clear();
                TravelPayList = null;
            }

            if (PayFrequencyList != null)
            {
                PayFrequencyList.Clear();
                PayFrequencyList = null;
            }

            if (PeriodClosureList != null)
            {
                PeriodClosureList.Clear();
                PeriodClosureList = null;
            }

            if (ClientDetails != null)
            {
                ClientDetails.Cleanup();
                ClientDetails = null;
            }

            if (ActivityScheduleTemplateList != null)
            {
                ActivityScheduleTemplateList.Clear();
                ActivityScheduleTemplateList = null;
            }

            if (AllotmentFileOptionList != null)
            {
                AllotmentFileOptionList.Clear();
                AllotmentFileOptionList = null;
            }

            if (_cCRecepientsList != null)
            {
                _cCRecepientsList.Clear();
                _cCRecepientsList = null;
            }

            if (_configurableStatusList != null)
            {
                _configurableStatusList = null;
            }

            // With the commands nulled, the lazy getters create new instances if they are accessed
            // again.
            _activityScheduleCommand = null;
            _editCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
