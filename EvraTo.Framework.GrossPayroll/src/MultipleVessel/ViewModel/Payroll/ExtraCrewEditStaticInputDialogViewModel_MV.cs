/*
 * A dialog view model for editing the static inputs (OB days, travel days and OT hours) of extra
 * crew in one pay period. RefreshAsync reads the period and client from a parameter dictionary,
 * loads the client header and the static payscales at the same time, and then builds the crew row
 * collection using the client's maximum travel days. Saving turns each dirty row into three
 * payscale-keyed records and sends them under the loaded client's identifier. On success it
 * broadcasts the saved crew ids and closes the dialog. The loaded client and payscale lists are
 * shared between loading and saving.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.Custom.Common;
using MenuDetail = EvraTo.Framework.Common.Model.SharedAPI.MenuDetail;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ExtraCrewEditStaticInputDialogViewModel_MV : BaseNavigationViewModel
    {
        private int _payDays;
        private ClientSetUpResponse _clientEntity = null;
        private decimal? _maxTravelDays;
        private List<PayScaleItemResponse> _staticPayscales;
        private List<MenuDetail> _menus;

        private string _payId;
        private ExtraCrewStaticInputCollectionViewModel_MV _crewList;
        public ExtraCrewStaticInputCollectionViewModel_MV CrewList
        {
            get
            {
                return _crewList;
            }
            set
            {
                this.Set(() => this.CrewList, ref _crewList, value);
            }
        }

        private string _clientName;
        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                this.Set(() => this.ClientName, ref _clientName, value);
            }
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                this.Set(() => this.FromDate, ref _fromDate, value);
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                this.Set(() => this.ToDate, ref _toDate, value);
            }
        }

        private bool _isMultiVesselClient;
        public bool IsMultiVesselClient
        {
            get
            {
                return _isMultiVesselClient;
            }
            set
            {
                this.Set(() => this.IsMultiVesselClient, ref _isMultiVesselClient, value);
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first access; Cleanup nulls it, so the next access
                // builds a fresh one. RelayCommand asks CanSave whether the command is enabled.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public ExtraCrewEditStaticInputDialogViewModel_MV() : base("Extra Crew Edit Inputs", "Extra Crew Edit Inputs", null)
        {
            if (IsInDesignMode)
            {
                // In the designer there is no navigation context, so a design-time context is
                // attached to keep bindings working.
                this.HookContext(NavigationContext.DesignContext());
            }
        }

        public async override Task RefreshAsync(object parameter)
        {
            // The parameter must be a Dictionary<string, object> holding each key read below, or
            // the indexer or cast fails. The "as" casts yield null when a value has another type.
            var initialParams = parameter as Dictionary<string, object>;

            // The unboxing cast needs a boxed int under this key; a missing key or another type
            // throws.
            _payDays = (int)initialParams[nameof(ExtraCrewTransactionSummaryResponse.PayRollPeriodDate)];
            var clientSetupId = initialParams[nameof(ClientSetUpResponse.ClientId)] as string;
            _payId = initialParams[nameof(ExtraCrewTransactionSummaryResponse.PayPeriodId)] as string;
            this.FromDate = initialParams[nameof(ExtraCrewTransactionSummaryResponse.PayRollPeriodStartDate)] as DateTime?;
            this.ToDate = initialParams[nameof(ExtraCrewTransactionSummaryResponse.PayRollPeriodEndDate)] as DateTime?;

            string pecId = null;
            var request = new ExtraCrewSummaryRequest { PayId = _payId };
            // PecId is optional. When present, the collection request is limited to that single
            // crew member; otherwise it covers every crew member of the pay period.
            if (initialParams.ContainsKey("PecId"))
            {
                pecId = initialParams["PecId"] as string;
                request.PecIds = new List<string> { pecId };
            }

            // Both loads below share this token, and the one stored by the previous refresh or
            // save is replaced first.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Each loader swallows OperationCanceledException, so a cancelled load still lets
            // WhenAll finish, leaving its field null. Other exceptions propagate to the caller.
            await Task.WhenAll(GetClientDetails(clientSetupId,token),
                               GetStaticPayscales(token));


            // This must run after both loads, because _maxTravelDays is only set once
            // GetClientDetails finishes. RaiseCommandChanges is passed in so that edits to rows
            // re-evaluate SaveCommand.
            CrewList = new ExtraCrewStaticInputCollectionViewModel_MV(this.NavigationContext, request, this.RaiseCommandChanges, this._maxTravelDays);
        }

        public override void RaiseCommandChanges()
        {
            // The null check covers calls that come after Cleanup has cleared the command field.
            this.SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private async Task GetClientDetails(string clientSetupId, CancellationToken token)
        {
            // Clearing first means a failed or cancelled load leaves null rather than a previous
            // client. SaveAsync then skips the service call and reports failure.
            _clientEntity = null;
            // This is paired with RemoveIsBusy in the finally block, so the busy state is released
            // even if the request throws.
            this.AddIsBusy();
            try
            {
                PayrollClientHeaderRequest request = new PayrollClientHeaderRequest { ClientId = clientSetupId };
                this._clientEntity = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (this._clientEntity != null)
            {
                this.ClientName = this._clientEntity.ClientName;
                // A client with no maximum keeps _maxTravelDays null, which is what the crew
                // collection receives.
                this._maxTravelDays = this._clientEntity.MaxTravelDays.HasValue ? this._clientEntity.MaxTravelDays.Value : null;
                IsMultiVesselClient = _clientEntity.IsMultiVessel;
            }
        }

        private async Task GetStaticPayscales(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                _staticPayscales = await this.VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private bool CanSave()
        {
            // Save is enabled only while the navigation context exists and reports unsaved
            // changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // Saving needs at least one dirty row, no row failing Validate, and a non-empty
            // payscale list to resolve PSNIds. Any stops at the first failing row, so later rows
            // may not be validated.
            if (CrewList != null && this.CrewList.Any(x => x.IsDirty) && !this.CrewList.Any(x => !x.Validate()) && this._staticPayscales != null && this._staticPayscales.Any())
            {
                var allRowsValid = true;

                if (allRowsValid)
                {
                    var crewList = SetSaveData();

                    // The returned task is not awaited. Save returns while the request is still
                    // running, and busy state and alerts are handled inside SaveAsync.
                    this.SaveAsync(crewList);
                }
            }
        }

        /// <summary>
        /// Each dirty crew row produces three records, for OB days, travel days and OT hours, so
        /// two dirty rows give six records. Clean rows are skipped.
        /// </summary>
        private List<ExtraCrewStaticInputDetail> SetSaveData()
        {
            var data = new List<ExtraCrewStaticInputDetail>();
            foreach (var crew in CrewList.Where(x => x.IsDirty))
            {
                // PSNId is the PayScaleId of the first payscale whose Code equals the enum key
                // value, or null if none matches.
                data.Add(new ExtraCrewStaticInputDetail
                {
                    PECId = crew.PECId,
                    PSNId = this._staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.OB_DAYS_CODE))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.OB_DAYS_CODE))).PayScaleId : null,
                    PPEValue = crew.ObDays
                });

                data.Add(new ExtraCrewStaticInputDetail
                {
                    PECId = crew.PECId,
                    PSNId = this._staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.TRAVEL_DAYS_CODE))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.TRAVEL_DAYS_CODE))).PayScaleId : null,
                    PPEValue = crew.TravelDays
                });

                data.Add(new ExtraCrewStaticInputDetail
                {
                    PECId = crew.PECId,
                    PSNId = this._staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.OT_HOURS_CODE))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue<StaticPayscale>(StaticPayscale.OT_HOURS_CODE))).PayScaleId : null,
                    PPEValue = crew.OTHours

                });
            }

            return data;
        }

        private async Task SaveAsync(List<ExtraCrewStaticInputDetail> crewList)
        {
            // A fresh token replaces the one used by RefreshAsync.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            UpdateResponse<bool> result = null;

            this.AddIsBusy();
            try
            {
                // The save needs the ClientIdentifier from the loaded client header.
                if (this._clientEntity != null)
                {
                    result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SaveExtraCrewStaticInputs_MV(crewList, this._clientEntity.ClientIdentifier, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled save, or one for a client whose details did not load, leaves result
            // null, so it is reported as a failure.
            if (result != null && result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Inputs updated successfully.");
                // The dirty crew ids are sent before CloseAfterSave, while CrewList still holds
                // the edited rows. Recipients registered for this token receive the ids of the
                // rows just saved.
                if (CrewList != null && this.CrewList.Any(x => x.IsDirty))
                {
                    Messenger.Default.Send(this.CrewList.Where(x => x.IsDirty).Select(x => x.PECId).ToList(), "RefreshSelectedExtraCrewsToken");
                }

                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Inputs update failed.");
            }

        }

        public override void Cleanup()
        {
            // Dropping the command releases its delegates, which point to this instance.
            _saveCommand = null;
            if (_staticPayscales != null)
            {
                _staticPayscales.Clear();
                _staticPayscales = null;
            }

            if (CrewList != null)
            {
                // The collection is cleaned up before the reference is dropped, so its own
                // resources are released too.
                this.CrewList.Cleanup();
                this.CrewList = null;
            }

            if (_menus != null)
            {
                _menus.Clear();
                _menus = null;
            }

            // The base cleanup runs last, after this class's fields are cleared.
            base.Cleanup();
        }
    }
}
