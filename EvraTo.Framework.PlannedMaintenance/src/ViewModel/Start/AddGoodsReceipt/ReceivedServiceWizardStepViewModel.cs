/*
 * Drives the "Receive Service" step of a goods-receipt wizard. The user picks a delivery date and
 * a port, chooses the order lines to receive, answers the certificate question and fills in
 * feedback ratings and notes. The constructor builds the part collection and starts a background
 * load of feedback types, followed by any earlier feedback. Property setters and part events all
 * run through RaiseCommandChanged, so the "select all" flag and the wizard buttons stay in step
 * with the parts. CanGoNext gates the step, and GoNext copies the date, port, part statuses,
 * service receipt lines and ratings into the shared GoodReceiptViewModelWrapper.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class ReceivedServiceWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {
        #region Fields
        /// <summary>
        /// RaiseCommandChanged writes this field directly rather than through the property, so that
        /// recomputing the flag does not push the selection back onto every part.
        /// </summary>
        private bool _isReceivedAll;
        /// <summary>
        /// Chooses where the port comes from: true uses the vessel position lookup (SelectedPort),
        /// false uses the free port lookup (PortLookupControl).
        /// </summary>
        private bool _isPositionList;
        private DateTime? _deliveryDate;
        private string _orderNotes;
        private string _serviceDescription;
        private CertificateRequired? _isCertificatesRequired;
        private PortLookupControlViewModel _portLookupControl;
        private SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;
        private GoodReceiptDetailResponseEditableCollectionViewModel _parts;
        private VesselPositionLookupViewModel _selectedPort;
        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> _previousFeedbackList;
        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> _currentFeedbackList;
        /// <summary>
        /// Choices offered for the certificate question, filled from the CertificateRequired enum
        /// without its All member.
        /// </summary>
        private List<CertificateRequired> _certificatesRequired;
        private RelayCommand _previousFeedbackCommand;
        #endregion

        #region Properties
        public bool IsReceivedAll
        {
            get
            {
                return _isReceivedAll;
            }
            set
            {
                // Set returns false when the value did not change, so re-assigning the same flag
                // does nothing.
                if (Set(() => IsReceivedAll, ref _isReceivedAll, value))
                {
                    if (Parts != null && Parts.Any())
                    {
                        var isSelectAll = IsReceivedAll;
                        // Only parts with IsGoodsReceiptEnable are touched. Each part's
                        // SelectionChanged handler then calls RaiseCommandChanged, which
                        // recomputes this flag from the parts.
                        Parts.Where(y => y.IsGoodsReceiptEnable).ToList().ForEach(x => x.IsSelect = isSelectAll);
                    }
                }
            }
        }

        public bool IsPositionList
        {
            get
            {
                return _isPositionList;
            }
            set
            {
                // Changing the port source changes which port CanGoNext checks, so the wizard
                // commands are re-evaluated.
                if (Set(() => IsPositionList, ref _isPositionList, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        public DateTime? DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    // Positions are looked up by date only in position-list mode. A cleared date
                    // still marks the step dirty but keeps the old position list.
                    if (Parts != null && DeliveryDate.HasValue && IsPositionList)
                    {
                        Parts.DeliveryDate = DeliveryDate;
                        // Fire-and-forget: the setter returns at once, and VesselPositionList is
                        // refilled when the request completes.
                        _ = GetPositionListAsync();
                    }
                    AddIsDirty();
                    RaiseCommandChanged();
                }
            }
        }

        public string OrderNotes
        {
            get
            {
                return _orderNotes;
            }
            set
            {
                if (Set(() => OrderNotes, ref _orderNotes, value))
                {
                    if (CurrentFeedbackList != null)
                    {
                        // The notes are mirrored into the OrderComment of the first non-rating
                        // feedback row. The rows are ordered ratings first, so this is the first
                        // comment-type row.
                        if (CurrentFeedbackList.Where(x => !x.IsRating).FirstOrDefault() != null)
                        {
                            CurrentFeedbackList.Where(x => !x.IsRating).FirstOrDefault().OrderComment = OrderNotes;
                        }
                        // Runs only once the feedback list exists, so notes typed before the
                        // feedback load finishes do not refresh the commands here.
                        RaiseCommandChanged();
                    }
                }
            }
        }

        public bool IsCommentVisible
        {
            get
            {
                // Read-only and computed. Nothing raises its change notification automatically, so
                // GetFeedbackList raises it by hand after filling the list.
                return CurrentFeedbackList != null && CurrentFeedbackList.Any(x => !x.IsRating);
            }
        }

        public string ServiceDescription
        {
            get
            {
                return _serviceDescription;
            }
            set
            {
                Set(() => ServiceDescription, ref _serviceDescription, value);
            }
        }

        public CertificateRequired? IsCertificatesRequired
        {
            get
            {
                return _isCertificatesRequired;
            }
            set
            {
                if (Set(() => IsCertificatesRequired, ref _isCertificatesRequired, value))
                {
                    RaiseCommandChanged();
                }
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }


        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList
        {
            get
            {
                return _vesselPositionList;
            }
            set
            {
                Set(() => VesselPositionList, ref _vesselPositionList, value);
            }
        }

        public GoodReceiptDetailResponseEditableCollectionViewModel Parts
        {
            get
            {
                return _parts;
            }
            set
            {
                Set(() => Parts, ref _parts, value);
            }
        }

        public VesselPositionLookupViewModel SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    // A cleared selection is ignored here: Parts keeps its last port and the step
                    // is not marked dirty.
                    if (SelectedPort != null)
                    {
                        if (Parts != null)
                        {
                            // The chosen vessel position is converted into the same
                            // PortLookupWrapper shape that the free port lookup produces, so Parts
                            // sees one port type whichever mode is active.
                            Parts.SelectedPort = new PortLookupWrapper(new PortDetail()
                            { PortIdentifier = SelectedPort.PortId, PortName = SelectedPort.Port, CountryCode = SelectedPort.CountryCode });
                        }
                        AddIsDirty();
                        RaiseCommandChanged();
                    }
                }
            }
        }

        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> PreviousFeedbackList
        {
            get
            {
                return _previousFeedbackList;
            }
            set
            {
                Set(() => PreviousFeedbackList, ref _previousFeedbackList, value);
            }
        }

        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> CurrentFeedbackList
        {
            get
            {
                return _currentFeedbackList;
            }
            set
            {
                Set(() => CurrentFeedbackList, ref _currentFeedbackList, value);
            }
        }

        public List<CertificateRequired> CertificatesRequired
        {
            get
            {
                return _certificatesRequired;
            }
            set
            {
                Set(() => CertificatesRequired, ref _certificatesRequired, value);
            }
        }

        public RelayCommand PreviousFeedbackCommand
        {
            // Created lazily on first read. CanShowPreviousFeedback decides whether it can run,
            // and GetFeedbackList raises RaiseCanExecuteChanged once the data is known.
            get { return _previousFeedbackCommand ?? (_previousFeedbackCommand = new RelayCommand(ShowPreviousFeedback, CanShowPreviousFeedback)); }
        }
        #endregion

        #region Constructor
        public ReceivedServiceWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, List<GoodReceiptDetailResponseViewModel> parts, string ordernotes, int index)
            : base(context, "Receive Service", raiseCommandChangesAction, sharedObject, index)
        {
            // Set before Parts exists, so the RaiseCommandChanged call from this setter skips the
            // select-all recompute.
            IsPositionList = true;
            PortLookupControl = new PortLookupControlViewModel(context, null, SharedData.VesselId, (PortLookupControl_SelectedItemChanged));
            // Hooks are attached right after construction so that any edit to an order line or any
            // selection change re-runs the select-all recompute and the command refresh. Cleanup
            // detaches the same handlers.
            Parts = new GoodReceiptDetailResponseEditableCollectionViewModel(NavigationContext, parts, SharedData.VesselId, true);
            Parts.OrderLineValueChanged += RaiseCommandChanged;
            Parts.ToList().ForEach(x => x.SelectionChanged += RaiseCommandChanged);
            ServiceDescription = GetOrderNotes(ordernotes);
            // Lists every CertificateRequired value and then drops All, so the choice list holds
            // only the single answers.
            CertificatesRequired = Enum.GetValues(typeof(CertificateRequired)).Cast<CertificateRequired>().ToList();
            CertificatesRequired.Remove(CertificateRequired.All);
            SetTrackSerialNumberFlag();
            // Both lists are still null in a fresh instance, so the feedback load starts once per
            // construction and is not awaited.
            if (CurrentFeedbackList == null && PreviousFeedbackList == null)
            {
                _ = GetFeedBackAndRatingAsync();
            }
        }
        #endregion
        public ReceivedServiceWizardStepViewModel() : base()
        {
            // The parameterless constructor only fills sample data for the XAML designer. At run
            // time it leaves every property unset.
            if (IsInDesignMode)
            {
                SharedData = new GoodReceiptViewModelWrapper();
                Parts = new GoodReceiptDetailResponseEditableCollectionViewModel();
                PortLookupControl = new PortLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, null, null);
                PortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail()
                { CountryCode = "IND", PortIdentifier = "IN", CountryName = "INDIA", PortName = "INDIA" });
                DeliveryDate = DateTime.Now;
                CurrentFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>() {
                    new GoodReceiptsFeedbackViewModelWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {FeedbackTypeId="GlS000005",FeedbackType="Packing",OrderRating=3,IsRating=true},
                    new GoodReceiptsFeedbackViewModelWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {FeedbackTypeId="GlS000006",FeedbackType="Documentation",OrderRating=4,IsRating=true},
                     new GoodReceiptsFeedbackViewModelWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                    {FeedbackTypeId="GlS000007",FeedbackType="Comment",IsRating=false},
                };
                OrderNotes = "Test";
                RaisePropertyChanged(() => IsCommentVisible);
                ServiceDescription = SharedData.ServiceDetails.ServiceDescription;
            }
        }

        #region Methods

        /// <summary>
        /// Raises SharedData.TrackSerialNumber to true when any part tracks serial numbers. It
        /// never resets the flag to false.
        /// </summary>
        private void SetTrackSerialNumberFlag()
        {
            if (Parts != null && _parts.Any(part => part.TrackSerialNumber) && SharedData != null)
            {
                SharedData.TrackSerialNumber = true;
            }
        }

        /// <summary>
        /// Builds the service description from order notes that may contain the four-pilcrow
        /// separator. With two pieces they are joined without the separator, so "a¶¶¶¶b" gives
        /// "ab". With more pieces only the first three are joined and the rest are dropped, so
        /// "a¶¶¶¶b¶¶¶¶c¶¶¶¶d" gives "abc". Notes without the separator, including null or blank
        /// notes, are returned unchanged.
        /// </summary>
        private string GetOrderNotes(string ordernotes)
        {
            var orderExNotes = string.Empty;

            // Contains guarantees at least one separator, so Split yields at least two pieces and
            // indexes 0 and 1 exist in both branches.
            if (!string.IsNullOrWhiteSpace(ordernotes) && ordernotes.Contains("¶¶¶¶"))
            {
                if (Regex.Split(ordernotes, @"¶¶¶¶").Count() == 2)
                {
                    orderExNotes = Regex.Split(ordernotes, @"¶¶¶¶")[0] + Regex.Split(ordernotes, @"¶¶¶¶")[1];
                }
                else
                {
                    orderExNotes = Regex.Split(ordernotes, @"¶¶¶¶")[0] + Regex.Split(ordernotes, @"¶¶¶¶")[1] + (Regex.Split(ordernotes, @"¶¶¶¶").Count() > 2 ? Regex.Split(ordernotes, @"¶¶¶¶")[2] : null);
                }
            }
            else
            {
                orderExNotes = ordernotes;
            }
            return orderExNotes;
        }

        /// <summary>
        /// Gets the vessel position list for the delivery date from the server.
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetPositionListAsync()
        {
            List<VesselPositionLookup> data = null;
            AddIsBusy();
            // The current cancellation token is replaced before each request. The same token
            // mechanism is shared with the feedback loads in this class.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Only the date part of DeliveryDate is sent, so any time of day is ignored. The
                // setter calls this method only when DeliveryDate has a value.
                data = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionListForReceipt(new GetVesPositionListForReceiptRequest { ReceiptDate = DeliveryDate.Value.Date, VesselId = SharedData.VesselId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            // A cancelled request leaves data null and, like an empty result, clears the list
            // instead of keeping positions from an earlier date.
            if (data != null && data.Any())
            {
                if (VesselPositionList == null)
                {
                    VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
                }
                VesselPositionList.Clear();
                VesselPositionList.AddRange(data.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
            }
            else if (VesselPositionList != null)
            {
                VesselPositionList.Clear();
            }
            // Pairs with AddIsBusy at the start of this method.
            RemoveIsBusy();
        }

        /// <summary>
        /// Central refresh after any change. It recomputes the select-all flag as "every
        /// receipt-enabled part is selected", writes the backing field, and then lets the wizard
        /// re-query its commands. With no receipt-enabled parts, All returns true, so the flag
        /// turns on.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (Parts != null && Parts.Any())
            {
                _isReceivedAll = Parts.Where(x => x.IsGoodsReceiptEnable).All(x => x.IsSelect);
                RaisePropertyChanged(() => IsReceivedAll);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Callback from the free port lookup. It forwards the chosen port to Parts, or null when
        /// the selection is cleared.
        /// </summary>
        private void PortLookupControl_SelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (Parts != null && selectedPort != null)
            {
                Parts.SelectedPort = selectedPort;
            }
            else
            {
                Parts.SelectedPort = null;
            }
            AddIsDirty();
            RaiseCommandChanged();
        }

        /// <summary>
        /// Attached to each current feedback row, so a rating or comment edit re-evaluates
        /// CanGoNext.
        /// </summary>
        private void CurrentFeedbackList_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanged();
        }

        /// <summary>
        /// Fills rows that GetFeedbackList has already created. It must run after that method,
        /// because only existing rows with a matching FeedbackTypeId receive data.
        /// </summary>
        private async Task GetPreviousFeedbackList()
        {
            List<GoodReceiptsFeedback> previousFeedback = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled request leaves previousFeedback null, which skips the update below.
                previousFeedback = await VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedback(SharedData.OrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (previousFeedback != null && PreviousFeedbackList != null)
            {
                foreach (var item in previousFeedback)
                {
                    foreach (var previousFeedbackRow in PreviousFeedbackList.Where(x => x.FeedbackTypeId == item.FeedbackTypeId))
                    {
                        // Earlier rating, comment and OrrId are copied onto the matching
                        // previous-feedback row. The matching current row receives only the OrrId,
                        // so the user still has to enter a new rating.
                        previousFeedbackRow.OrderRating = item.OrderRating;
                        previousFeedbackRow.OrderComment = item.OrderComment;
                        previousFeedbackRow.OrrId = item.OrrId;
                    }
                    foreach (var currentFeedbackRow in CurrentFeedbackList.Where(x => x.FeedbackTypeId == item.FeedbackTypeId))
                    {
                        currentFeedbackRow.OrrId = item.OrrId;
                    }
                }
                if (SharedData != null)
                {
                    // Publishes the filled previous list to the shared wizard data. GoNext later
                    // assigns it again after merging the current answers.
                    SharedData.RatingList = PreviousFeedbackList;
                }
            }
        }

        private async Task GetFeedbackList()
        {
            List<ReceiptFeedbackType> data = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                data = await VMService.DataService.PurchasingDataserviceAPI.GetReceiptFeedbackType(new GetReceiptFeedbackTypeRequest { OrderType = SharedData.OrderType }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Both lists are created only on the first load. They exist even when the request
            // returns nothing, and CanGoNext needs CurrentFeedbackList to be non-null.
            if (CurrentFeedbackList == null && PreviousFeedbackList == null)
            {
                PreviousFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>();
                CurrentFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>();
            }
            if (data != null && data.Any())
            {
                // The current list holds only feedback types that accept user input, while the
                // previous list below holds every type. Both are ordered ratings first, because
                // OrderByDescending on a bool places true before false.
                CurrentFeedbackList.AddRange(data.Where(x => x.AcceptUserInput).Select(x => new GoodReceiptsFeedbackViewModelWrapper(NavigationContext, new GoodReceiptsFeedback { FeedbackType = x.FeedbackType, FeedbackTypeId = x.FeedbackTypeId, OrderId = SharedData.OrderId }, false, x.AcceptUserInput, x.IsRating)).OrderByDescending(x => x.IsRating).ToList());
                PreviousFeedbackList.AddRange(data.Select(x => new GoodReceiptsFeedbackViewModelWrapper(NavigationContext, new GoodReceiptsFeedback { FeedbackType = x.FeedbackType, FeedbackTypeId = x.FeedbackTypeId, OrderId = SharedData.OrderId }, false, x.AcceptUserInput, x.IsRating)).OrderByDescending(x => x.IsRating).ToList());
                RaisePropertyChanged(() => IsCommentVisible);
                // Handlers are attached to the rows present now. Rows added later would not
                // refresh the commands.
                CurrentFeedbackList.ToList().ForEach(x => x.PropertyChanged += CurrentFeedbackList_PropertyChanged);
            }
            // Reading the property creates the command if needed, so this check always passes. The
            // call then updates any button bound to it now that the feedback state is known.
            if (PreviousFeedbackCommand != null)
            {
                PreviousFeedbackCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanShowPreviousFeedback()
        {
            // Same condition that GetFeedBackAndRatingAsync uses to decide whether earlier
            // feedback is loaded: some part has IsGoodsReceiptEnable false.
            return Parts != null && Parts.Any(x => !x.IsGoodsReceiptEnable);
        }

        private void ShowPreviousFeedback()
        {
        }
        /// <summary>
        /// Runs the two loads in sequence. Earlier feedback is only fetched after the feedback rows
        /// exist, and only when some part is not receipt-enabled.
        /// </summary>
        private async Task GetFeedBackAndRatingAsync()
        {
            await GetFeedbackList();
            if (Parts != null && Parts.Any(x => !x.IsGoodsReceiptEnable))
            {
                await GetPreviousFeedbackList();
            }
        }
        /// <summary>
        /// Maps a part status to its KPI colour: CompletedwithCompensation to BluK, Overdue to Red,
        /// Completed to WhiteK, and anything else, including null, to Green.
        /// </summary>
        private KPI GetOrderColor(PurchaseOrderStatus? status)
        {
            switch (status)
            {
                case PurchaseOrderStatus.CompletedwithCompensation:
                    return KPI.BluK;
                case PurchaseOrderStatus.Overdue:
                    return KPI.Red;
                case PurchaseOrderStatus.Completed:
                    return KPI.WhiteK;
                default:
                    return KPI.Green;
            }
        }
        #endregion

        /// <summary>
        /// Delegates attachment upload to the part collection and does nothing when there are no
        /// parts.
        /// </summary>
        public async Task UploadAttachments()
        {
            if (Parts != null && Parts.Any())
            {
                await Parts.UploadAttachments();
            }
        }

        /// <summary>
        /// This method is used to check the command button are enabled
        /// </summary>
        /// <returns></returns>
        public override bool CanGoNext()
        {
            // Every clause must hold: a port chosen from the active source, a delivery date,
            // acceptable parts, a certificate answer when the order requires certificates, loaded
            // feedback with no rating left at 0 or null, and non-blank notes. Parts are acceptable
            // when there are none, when none is receipt-enabled, or when at least one enabled part
            // is selected and every selected enabled part has its own port item, received port and
            // received date. For example, two enabled parts with one selected but lacking a
            // received date block the step.
            return (IsPositionList ? (SelectedPort != null) : PortLookupControl != null
                && PortLookupControl.SelectedItem != null)
                && DeliveryDate.HasValue
                && ((Parts != null && !Parts.Any()) || Parts.All(x => !x.IsGoodsReceiptEnable)
                || (Parts != null && Parts.Any(x => x.IsSelect && x.IsGoodsReceiptEnable)
                    ? Parts.ToList().Where(x => x.IsSelect && x.IsGoodsReceiptEnable)
                    .All(x => x.PortLookupControl.SelectedItem != null && x.ReceivedPort != null && x.ReceivedDate.HasValue) : false))
                && (SharedData.OrderCertificateRequired != null && SharedData.OrderCertificateRequired == true
                    ? IsCertificatesRequired.HasValue : true) && CurrentFeedbackList != null && !CurrentFeedbackList.Any(x => (x.IsRating && x.OrderRating == 0) || (x.IsRating && x.OrderRating == null)) && !string.IsNullOrWhiteSpace(OrderNotes);
        }


        /// <summary>
        /// This method is used to get the data when the command executes
        /// </summary>
        public override void GoNext()
        {
            // The shared part list is rebuilt from scratch on every GoNext, so going back and
            // forward again does not duplicate entries.
            if (SharedData.PartList == null)
            {
                SharedData.PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            }
            else
            {
                SharedData.PartList.Clear();
            }
            SharedData.ReceivedDate = DeliveryDate.Value;
            // Port id, name and wrapper are taken from the vessel position in position-list mode,
            // or from the free port lookup otherwise. CanGoNext has already ensured the active
            // source has a selection.
            SharedData.ReceivedPortId = IsPositionList ? SelectedPort.PortId : PortLookupControl.SelectedItem.Entity.PortIdentifier;
            SharedData.PortName = IsPositionList ? SelectedPort.Port : PortLookupControl.SelectedItem.Entity.PortName;
            SharedData.SelectedPort = IsPositionList ? new PortLookupWrapper(new PortDetail { CountryCode = SelectedPort.CountryCode, PortIdentifier = SelectedPort.PortId, PortName = SelectedPort.Port }) : PortLookupControl.SelectedItem;
            SharedData.PartList.AddRange(Parts.Select(y => new GoodReceiptDetailResponseViewModelWrapper(new GoodReceiptDetailResponse
            {
                CertificateReceived = y.CertificateReceived == null ? null : y.CertificateReceived,
                CertificateRequired = y.CertificateRequired,
                ComponentName = y.ComponentName,
                ComponentClassCode = y.Entity != null ? y.Entity.ComponentClassCode : string.Empty,
                ComponentMaker = y.Entity != null ? y.Entity.ComponentMaker : string.Empty,
                ComponentModel = y.Entity != null ? y.Entity.ComponentModel : string.Empty,
                DamagedQuantity = y.DamagedQuantity,
                DrawingPosition = y.DrawingPosition,
                IncorrectItem = y.IncorrectItem,
                IsCritical = y.IsCritical,
                MakerRefNo = y.MakerRefNo,
                OrderLineId = y.OrderLineId,
                OrderLineNumber = y.OrderLineNumber,
                PackingQuality = y.PackingQuality,
                PartName = y.PartName,
                PlateSheetNo = y.PlateSheetNo,
                PoorQuality = y.PoorQuality,
                Priority = y.Priority,
                QuantityOrdered = y.QuantityOrdered,
                QuantityRequested = y.QuantityRequested,
                ReceivedDate = y.ReceivedDate,
                ReceivedPort = y.ReceivedPort,
                ReceivedQty = y.ReceivedQty,
                RemarkForDamagedQuantity = y.RemarkForDamagedQuantity,
                Status = y.IsSelect && y.IsGoodsReceiptEnable ? (SharedData.OrderCertificateRequired != null && SharedData.OrderCertificateRequired == false
                     ? PurchaseOrderStatus.Overdue : (IsCertificatesRequired == CertificateRequired.No && SharedData.OrderCertificateRequired ==true ? PurchaseOrderStatus.CompletedwithCompensation : PurchaseOrderStatus.Overdue)) : y.Status,
                Unit = y.Unit,
                VivId = y.VivId,
                WarrantyDate = y.WarrantyDate
            }, null, NavigationContext, SharedData.IsService)
            {
                // Selection and enablement flags are copied onto the wrapper after construction,
                // because the response entity above carries no such fields.
                IsSelect = y.IsSelect,
                IsGoodsReceiptEnable = y.IsGoodsReceiptEnable,
                IsCertificateSelected = y.IsCertificateSelected
            }).ToList());
            // Colours are derived after the statuses are set. For example, an order that requires
            // certificates with the answer No gives CompletedwithCompensation and BluK for each
            // selected enabled part. Any other combination for those parts gives Overdue and Red.
            SharedData.PartList.ToList().ForEach(x => x.OrderStatusColor = GetOrderColor(x.Status));
            // Only selected, receipt-enabled parts whose Unit is "serv" become receipt detail
            // lines, each flagged as a service order line. When CertificateReceived is false, the
            // user's certificate checkbox is used instead.
            SharedData.Entity.GoodReceiptDetails = Parts.Where(x => x.IsSelect && x.IsGoodsReceiptEnable && x.Unit == "serv").Select(x =>
            new GoodReceiptDetail()
            {
                CertificateReceived = x.CertificateReceived == false ? x.IsCertificateSelected : x.CertificateReceived,
                IncorrectItem = x.IncorrectItem,
                OrderedQuantity = x.QuantityOrdered,
                OrderLineId = x.OrderLineId,
                PartName = x.PartName ,
                OrderLineNumber = x.OrderLineNumber,
                PoorQuality = x.PoorQuality,
                PortId = x.PortLookupControl.SelectedItem.Entity.PortIdentifier,
                ReceivedDate = x.ReceivedDate.GetValueOrDefault(),
                ReceivedQuantity = x.ReceivedQty.GetValueOrDefault(),
                VivId = x.VivId,
                PackingQuality = x.PackingQuality.GetValueOrDefault(),
                ItemDamagedQty = x.DamagedQuantity,
                DamagedQtyRemark = x.RemarkForDamagedQuantity,
                IsItemRejected = x.IsRejected,
                IsServiceOrderLine=true,
                WarrantyDate = x.WarrantyDate,
                PtrId = x.Entity != null ? x.Entity.ComponentId : null
            }).ToList();

            SharedData.DelieveryNotes = !string.IsNullOrWhiteSpace(OrderNotes) ? OrderNotes : string.Empty;
            // Each previous-feedback row takes the rating and comment from the current row with
            // the same FeedbackTypeId. Types absent from the current list, which are those not
            // accepting user input, keep the values loaded from the server.
            PreviousFeedbackList.ToList().ForEach(x =>
            {
                if (CurrentFeedbackList != null && CurrentFeedbackList.ToList().FirstOrDefault(y => y.FeedbackTypeId == x.FeedbackTypeId) != null)
                {
                    x.OrderRating = CurrentFeedbackList.ToList().Where(y => y.FeedbackTypeId == x.FeedbackTypeId).FirstOrDefault().OrderRating;
                    x.OrderComment = CurrentFeedbackList.ToList().Where(y => y.FeedbackTypeId == x.FeedbackTypeId).FirstOrDefault().OrderComment;
                }
            });
            SharedData.RatingList = PreviousFeedbackList;
            // The submitted ratings come from the merged previous list, so they cover every
            // feedback type, not only the ones the user edited.
            SharedData.Entity.Ratings = PreviousFeedbackList.Select(x => x.Entity).ToList();
            // The order-level certificate flag is written only when the order requires
            // certificates, and it is true only for the Yes answer.
            if (SharedData.OrderCertificateRequired != null && SharedData.OrderCertificateRequired==true)
            {
                SharedData.CertificateReceived = IsCertificatesRequired==CertificateRequired.Yes;
            }
        }

        /// <summary>
        /// CleanUp
        /// </summary>
        public override void Cleanup()
        {
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
            if (_vesselPositionList != null)
            {
                _vesselPositionList.Cleanup();
                _vesselPositionList = null;
            }
            if (_parts != null)
            {
                // Part and feedback handlers are removed before each collection is cleaned up and
                // released, so no event from a released part can call back into this step. The
                // base cleanup runs last.
                _parts.ToList().ForEach(x => x.SelectionChanged -= RaiseCommandChanged);
                _parts.OrderLineValueChanged -= RaiseCommandChanged;
                _parts.Cleanup();
                _parts = null;
            }
            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }
            if (_previousFeedbackList != null)
            {
                _previousFeedbackList.Cleanup();
                _previousFeedbackList = null;
            }
            if (_currentFeedbackList != null)
            {
                _currentFeedbackList.ToList().ForEach(x => x.PropertyChanged -= CurrentFeedbackList_PropertyChanged);
                _currentFeedbackList.Cleanup();
                _currentFeedbackList = null;
            }
            if (_certificatesRequired != null)
            {
                _certificatesRequired.Clear();
                _certificatesRequired = null;
            }
            _previousFeedbackCommand = null;
            base.Cleanup();
        }
    }
}
