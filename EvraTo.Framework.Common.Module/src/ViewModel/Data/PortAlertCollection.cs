/*
 * Holds the port alerts shown either for a port or for a vessel's positions. Refresh loads them
 * through the maintainer service and wraps each one in a PortAlertDetailViewModel. The constructor
 * stores the port, vessel, position ids and dates that Refresh turns into one of two requests, and
 * the public PortId, VesselId, PosIds, StartDate and EndDate setters change those same fields for
 * the next refresh. After a load the first row is selected, which decides whether the current user
 * may confirm that alert and hands it to OnSelectedAlertChanged; OnRefreshComplete follows. The
 * same confirmation flag controls whether the attachment dialog opened for a checklist question
 * allows adding and deleting.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class PortAlertCollection : BaseEntityCollection<PortAlertDetailViewModel>
    {
        /// <summary>
        /// Raised at the end of Refresh whether or not anything loaded, including after a cancelled
        /// load; Cleanup sets it to null.
        /// </summary>
        public Action OnRefreshComplete;
        /// <summary>
        /// Receives the newly selected alert, and is called only when a selection exists.
        /// </summary>
        public Action<PortAlertDetailViewModel> OnSelectedAlertChanged;
        private string _portId;
        private string _vesselId;
        private List<string> _portIds;
        /// <summary>
        /// Only the first entry becomes the single PosId on the request and on each row; the whole
        /// list goes to the acknowledged-alert request.
        /// </summary>
        private List<string> _posIds;
        /// <summary>
        /// Together with _endDate, this gives the range for the port request; for a sea passage
        /// only one of the two is sent, as the transaction date.
        /// </summary>
        private DateTime? _startDate;
        private DateTime? _endDate;
        /// <summary>
        /// Set from the constructor's iSSPEvent argument; it only changes how Refresh passes the
        /// dates.
        /// </summary>
        private bool _isSeaPassage;
        /// <summary>
        /// The summary is shown at start and the checklist is hidden.
        /// </summary>
        private bool _isSummaryVisible = true;
        private bool _isInViewMode;
        /// <summary>
        /// Written only by UpdateConfirmationCheckboxVisibility, on each selection change.
        /// </summary>
        private bool _isConfirmationCheckboxVisible;
        private bool _isPortPlanningVesselView;
        private bool _isFromPortPlanningHeader;
        private bool _isChecklistVisible;
        private RelayCommand _showSummaryCommand;
        private RelayCommand _showChecklistCommand;
        private RelayCommand<QuestionDetailsResponseViewModel> _openAttachmentCommand;

        /// <summary>
        /// A new value takes effect at the next selection change, when checkbox visibility is
        /// recomputed.
        /// </summary>
        public bool IsInViewMode { get => _isInViewMode; set => _isInViewMode = value; }

        public bool IsConfirmationCheckboxVisible => _isConfirmationCheckboxVisible;

        public bool IsPortPlanningVesselView { get => _isPortPlanningVesselView; set => _isPortPlanningVesselView = value; }

        public bool IsFromPortPlanningHeader { get => _isFromPortPlanningHeader; set => _isFromPortPlanningHeader = value; }

        public bool IsSummaryVisible => _isSummaryVisible;

        public bool IsChecklistVisible => _isChecklistVisible;

        /// <summary>
        /// Each command is created on first read and cached until Cleanup clears its field; a later
        /// read then builds a fresh one.
        /// </summary>
        public RelayCommand ShowSummaryCommand => _showSummaryCommand ?? (_showSummaryCommand = new RelayCommand(ShowSummary));

        public RelayCommand ShowChecklistCommand => _showChecklistCommand ?? (_showChecklistCommand = new RelayCommand(ShowChecklist));

        /// <summary>
        /// The parameter is the checklist question whose attachments the dialog shows.
        /// </summary>
        public RelayCommand<QuestionDetailsResponseViewModel> OpenAttachmentCommand => _openAttachmentCommand ?? (_openAttachmentCommand = new RelayCommand<QuestionDetailsResponseViewModel>(OpenAttachment));

        /// <summary>
        /// Only stores the arguments; nothing is loaded until Refresh runs.
        /// </summary>
        public PortAlertCollection(EvraTo.Framework.Common.Services.INavigationContext context, string portId, string vesselId = null, List<string> portIds = null, List<string> posIds = null, DateTime? startDate = default(DateTime?), bool iSSPEvent = false, DateTime? endDate = default(DateTime?))
      : base(context)
        {
            this._portId = portId;
            this._vesselId = vesselId;
            this._portIds = portIds;
            this._posIds = posIds;
            this._startDate = startDate;
            this._endDate = endDate;
            this._isSeaPassage = iSSPEvent;
        }

        /// <summary>
        /// At runtime this leaves the collection empty; in design mode it adds one sample alert.
        /// </summary>
        public PortAlertCollection()
      : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (!this.IsInDesignMode)
                return;
            this.Add(new PortAlertDetailViewModel(new PortAlertDetail()
            {
                Description = "This is test.",
                IsActive = true,
                Title = "Test Alert"
            }, this.NavigationContext));
        }

        /// <summary>
        /// Loads alerts for the vessel's positions when a vessel and at least one position id are
        /// given, otherwise for the port; with neither, the list stays empty but OnRefreshComplete
        /// is still raised.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even when the
            // service call throws.
            this.AddIsBusy();
            // Stays null when neither branch runs or the load is cancelled, which skips adding
            // rows.
            List<PortAlertDetail> result = null;
            // From the port-planning header, the header's own vessel-view flag overrides the
            // inherited IsVesselView.
            AcknowledgeAlertRequest request = new AcknowledgeAlertRequest()
            {
                IsVesselView = this._isFromPortPlanningHeader ? this._isPortPlanningVesselView : this.IsVesselView,
                PortId = this._portId,
                VesselId = this._vesselId,
                PosIds = this._posIds,
                PosId = this._posIds == null || !this._posIds.Any<string>() ? null : this._posIds.FirstOrDefault<string>()
            };
            // Only cancellation is swallowed; any other exception escapes after the finally block,
            // so OnRefreshComplete is not raised for it.
            try
            {
                // Needs a non-blank vessel id and a non-empty position list. A vessel with an
                // empty PosIds list falls to the port branch when a port id is set; for example,
                // vessel V with no positions on port P loads P's alerts.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && request.PosIds != null && request.PosIds.Any<string>())
                    result = await this.VMService.DataService.MaintainerService.GetPortPositionAcknowledgedAlert(request, token);
                else if (!string.IsNullOrWhiteSpace(this._portId))
                {
                    // For a sea passage the dates collapse into one TransactionDate (start date,
                    // else end date) and the range is cleared; otherwise the range is passed and
                    // TransactionDate stays null.
                    PortAlertRequest requests = new PortAlertRequest()
                    {
                        PortId = this._portId,
                        TransactionDate = !this._isSeaPassage || !this._startDate.HasValue ? (!this._isSeaPassage || !this._endDate.HasValue ? new DateTime?() : this._endDate) : this._startDate,
                        StartDate = this._isSeaPassage ? new DateTime?() : this._startDate,
                        EndDate = this._isSeaPassage ? new DateTime?() : this._endDate,
                        IsRequiredOtherDetails = new bool?(false)
                    };
                    // Example: a sea passage with start S and end E sends TransactionDate S and no
                    // range; the same dates outside a sea passage send StartDate S, EndDate E and
                    // a null TransactionDate.
                    result = await this.VMService.DataService.MaintainerService.GetPortAlertsByPortId(requests, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs before the items are added, so the busy indicator is already cleared when
                // selection changes fire.
                this.RemoveIsBusy();
            }
            // A null or empty result adds and selects nothing, but the completion callback below
            // still fires.
            if (result != null && result.Any<PortAlertDetail>())
            {
                // Each row carries the collection's vessel, start date and first position id so it
                // can act on the alert without going back to the collection.
                this.AddRange(result.Select(alert => new PortAlertDetailViewModel(alert, this.NavigationContext, false)
                {
                    VesselId = this._vesselId,
                    StartDate = this._startDate,
                    PosId = this._posIds == null || !this._posIds.Any<string>() ? null : this._posIds.FirstOrDefault<string>()
                })
                );
                // Selecting the first row raises OnSelectedItemChanged, which sets checkbox
                // visibility and notifies OnSelectedAlertChanged.
                this.SelectFirstItem();
            }
            // Raised after selection, so handlers already see the first alert selected.
            this.RaiseOnRefreshComplete();
        }

        protected override void OnSelectedItemChanged()
        {
            // Visibility must be recomputed before listeners are told, since they may read
            // IsConfirmationCheckboxVisible.
            this.UpdateConfirmationCheckboxVisibility();
            this.RaiseOnSelectedAlertChanged();
            // The base handling runs after the local listeners have been told.
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The summary and the checklist share one place; showing one hides the other.
        /// </summary>
        private void ShowSummary()
        {
            _isSummaryVisible = true;
            _isChecklistVisible = false;
            // Both properties are raised because each toggle changes both flags.
            RaisePropertyChanged(() => IsSummaryVisible);
            RaisePropertyChanged(() => IsChecklistVisible);
        }

        private void ShowChecklist()
        {
            _isSummaryVisible = false;
            _isChecklistVisible = true;
            RaisePropertyChanged(() => IsSummaryVisible);
            RaisePropertyChanged(() => IsChecklistVisible);
        }

        /// <summary>
        /// Example: the user's rank is R and MappedRank holds R acknowledged and Q unacknowledged;
        /// no entry matches, so the checkbox is hidden. If R's entry were unacknowledged, the alert
        /// unacknowledged and view mode off, it would show.
        /// </summary>
        private void UpdateConfirmationCheckboxVisibility()
        {
            // The checkbox shows only outside view mode, for an unacknowledged alert that still
            // has an unacknowledged rank entry matching the current user's rank; a null MappedRank
            // hides it.
            this._isConfirmationCheckboxVisible = this.SelectedItem != null && !this._isInViewMode && this.SelectedItem.Entity.MappedRank != null && this.SelectedItem.Entity.MappedRank.Any<EvraTo.Framework.Common.Model.AlertMaintainer.AlertAcknowledgementRankResponse>(x =>
            {
                // The user's rank id is read again for each entry tested.
                if (!x.IsAcknowledged)
                    return x.RnkId == this.VMService.ModuleService.VesselUserDetail.RankId;
                return false;
            }) && !this.SelectedItem.IsAcknowledged;
        }

        /// <summary>
        /// A selection cleared to null is not passed on to the listener.
        /// </summary>
        private void RaiseOnSelectedAlertChanged()
        {
            if (this.SelectedItem == null || this.OnSelectedAlertChanged == null)
                return;
            this.OnSelectedAlertChanged(this.SelectedItem);
        }

        private void SelectFirstItem()
        {
            // The dirty marking and selection below are skipped on an empty list.
            if (this.Items == null || !this.Items.Any<PortAlertDetailViewModel>())
                return;
            // Every row is marked, not just the one about to be selected.
            this.Items.ForEach(item => item.SetStartMarkDirty());
            this.SelectedItem = this.Items.FirstOrDefault<PortAlertDetailViewModel>();
        }

        private void RaiseOnRefreshComplete()
        {
            if (this.OnRefreshComplete == null)
                return;
            this.OnRefreshComplete();
        }

        /// <summary>
        /// checklist must not be null, because its Items and ids are read directly.
        /// </summary>
        private void OpenAttachment(QuestionDetailsResponseViewModel checklist)
        {
            // Whoever may confirm the alert may also delete and add attachments; everyone else
            // gets a read-only view.
            ViewDocumentsParameters content = new ViewDocumentsParameters(this.NavigationContext)
            {
                Attachments = checklist.Items,
                HasDeleteButton = this.IsConfirmationCheckboxVisible,
                HideAddAttachmentsButton = !this.IsConfirmationCheckboxVisible,
                AttachmentsParameters = this.GetAttachmentParameters(checklist.MqaId, checklist.VesId),
                HasPreloadedAttachments = true,
                ParentId = this.ID,
                SourceId = checklist.MqaId
            };
            // The dialog opens in this collection's navigation context, with ParentId set to the
            // collection's ID.
            this.VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(this.NavigationContext, content);
        }

        /// <summary>
        /// Keys the attachments to the checklist question's MqaId and VesId, which OpenAttachment
        /// passes in.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(
          string sourceId,
          string vesselId)
        {
            // IsFinalSave is false and the category and sub-module are both the port alert ones.
            return new AttachmentParameters()
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.PortAlert,
                VesselId = vesselId,
                Category = DocumentCategory.PortAlert,
                SourceId = sourceId,
                EtxId = "METX00000004"
            };
        }

        public override void Cleanup()
        {
            // OnSelectedAlertChanged is not cleared here, so the owner must detach it itself.
            this.OnRefreshComplete = null;
            // Nulling the command fields only drops the cached instances; reading a command
            // property again recreates it.
            this._showChecklistCommand = null;
            this._showSummaryCommand = null;
            this._openAttachmentCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The setters store and notify but do not reload; the next Refresh uses the new values.
        /// </summary>
        public string PortId
        {
            get { return _portId; }
            set
            {
                _portId = value;
                RaisePropertyChanged(() => PortId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Replacing this list changes whether the next Refresh takes the vessel-position branch
        /// and which PosId each row gets.
        /// </summary>
        public List<string> PosIds
        {
            get { return _posIds; }
            set
            {
                _posIds = value;
                RaisePropertyChanged(() => PosIds);
            }
        }

        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }

        /// <summary>
        /// Outside a sea passage this becomes the request's EndDate; on a sea passage it is the
        /// transaction date only when no start date is set.
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged(() => EndDate);
            }
        }
    }
}
