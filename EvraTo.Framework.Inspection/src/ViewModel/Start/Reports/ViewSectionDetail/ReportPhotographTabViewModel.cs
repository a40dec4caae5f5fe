/*
 * Backs a report tab that shows the photograph and document slots of one inspection section
 * rating, and the files attached to each slot. GetTabDetails runs four loads in a fixed order: the
 * maximum attachment size, the allowed extensions, the slot types, then the attached documents.
 * Each later step reads what the earlier ones stored in fields. Messenger registrations made in
 * the constructor reload only the documents, then broadcast a tab refresh. Cleanup undoes those
 * registrations with the same tokens and releases the collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

using GalaSoft.MvvmLight.Messaging;

using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail
{
    public class ReportPhotographTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Public delegate field that callers assign. RaiseOnTabSelected invokes it with true each
        /// time the tab is selected, and Cleanup sets it back to null.
        /// </summary>
        public Action<bool> OnTabSelected;
        #region Properties

        private string _vesselId;
        private string _inspectionId;
        private string _sectionId;
        private string _ratingId;
        private string _sectionName;
        /// <summary>
        /// The allowed-extension list and the size limit are copied into every slot view model
        /// during GetSectionPhotographTypes, so they must be loaded before that step runs.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private int? _maxAttachmentSizeAllowed;
        private SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel> _sectionPhotographTypes;
        public SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel> SectionPhotographTypes
        {
            get { return _sectionPhotographTypes; }
            set { Set(() => SectionPhotographTypes, ref _sectionPhotographTypes, value); }
        }

        private bool _enableAddAttachment;
        public bool EnableAddAttachment
        {
            get { return _enableAddAttachment; }
        }

        /// <summary>
        /// Counts every rating document returned, including those that match no slot.
        /// </summary>
        private int _photographsCount;
        public int PhotographsCount
        {
            get { return _photographsCount; }
        }

        private bool _areButtonEnable;
        public bool AreButtonEnable
        {
            get { return _areButtonEnable; }
            set
            {
                Set(() => AreButtonEnable, ref _areButtonEnable, value);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Both registrations include this instance's ID in their tokens, so only messages meant
        /// for this tab trigger a reload. Cleanup must unregister with the same token strings.
        /// </summary>
        public ReportPhotographTabViewModel(INavigationContext navigationContext, InspectionNavigationParameter navigationParameter)
            : base(navigationContext, "PHOTOGRAPHS & DOCS")
        {
            Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + ID, RefreshPhotographs);
            Messenger.Default.Register<bool>(this, ID, RefreshPhotographs);
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _inspectionId = navigationParameter.InspectionId;
                _sectionId = navigationParameter.SectionId;
                _ratingId = navigationParameter.RatingId;
                _sectionName = navigationParameter.SectionName;
                // The buttons stay on unless AreAccessible is explicitly false or the inspection
                // is deleted. A null AreAccessible counts as accessible, so null with
                // IsInspectionDeleted false gives true.
                AreButtonEnable = !(navigationParameter.AreAccessible == false) && !navigationParameter.IsInspectionDeleted;
            }
            // With no navigation parameter, _ratingId is still null here, so Parameter becomes
            // null.
            Parameter = _ratingId;
        }
        /// <summary>
        /// Design-time constructor: it uses the design navigation context, registers no messages
        /// and leaves every id null.
        /// </summary>
        public ReportPhotographTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "PHOTOGRAPH")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Refresh
        public override void Refresh(object parameter)
        {
            // Starts the full load without awaiting it, so Refresh returns before any data
            // arrives.
            var result = GetTabDetails();
        }
        #endregion

        #region Overrides
        protected override void OnSelected()
        {
            // The handler runs before the base selection logic.
            RaiseOnTabSelected();
            base.OnSelected();
        }

        public override bool Validate()
        {
            // Valid only when every required type has at least one photograph. A null
            // collection is not valid. An empty collection passes, because All is true when there
            // are no items.
            IsTabValid = SectionPhotographTypes != null && SectionPhotographTypes.All(x => !x.IsRequired || (x.Photographs != null && x.Photographs.Any()));
            return IsTabValid;
        }

        #endregion

        #region Methods
        private void RaiseOnTabSelected()
        {
            if (OnTabSelected != null)
            {
                OnTabSelected(true);
            }
        }

        private async Task GetTabDetails()
        {
            // Order matters. Size and extensions feed the slot view models. Slots must exist
            // before documents can be shared out among them.
            await GetMaxAttachmentSize();
            await GetAllowedFileExtensions();
            await GetSectionPhotographTypes();
            await GetSectionPhotographs();

            // A null collection sets the tab not valid here. An empty collection makes All true, so
            // the tab is marked valid.
            IsTabValid = SectionPhotographTypes != null && SectionPhotographTypes.All(x => !x.IsRequired || (x.Photographs != null && x.Photographs.Any()));
        }

        private async Task GetMaxAttachmentSize()
        {
            var request = new MaxAttachmentSizeRequest
            {
                VesselId = _vesselId,
                ExtId = "GLAS00000133"
            };

            AddIsBusy();
            // A default CancellationToken can never be cancelled. This call is not tied to the
            // current cancellation token that the later steps release and recreate.
            var token = new System.Threading.CancellationToken();
            try
            {
                if (request != null)
                {
                    _maxAttachmentSizeAllowed = await VMService.DataService.SSMarineDocumentAPI.GetMaxAttachmentSizeByVesselProfile(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetAllowedFileExtensions()
        {
            // Creates the current token without releasing the previous one. The next step,
            // GetSectionPhotographTypes, releases it before making its own.
            var token = CreateCurrentCancelationToken();
            // This fixed id is also the ExtId in the max-size request.
            var etxId = "GLAS00000133";
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxId, null, token);
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetSectionPhotographTypes()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            List<InspectionSectionPhotographDetail> photographTypes = null;
            try
            {
                // Without both a section id and a rating id, no request is sent, and the tab gets
                // an empty slot collection.
                if (!string.IsNullOrWhiteSpace(_sectionId) && !string.IsNullOrWhiteSpace(_ratingId))
                {
                    var request = new GetSectionImageDetailRequest
                    {
                        SectionId = _sectionId,
                        RatingId = _ratingId,
                    };
                    photographTypes = await VMService.DataService.VesselServiceCoreAPI.GetSectionImageDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Every slot view model shares this one parameter object. It carries AreButtonEnable
            // as it stands before the permission check further down narrows it.
            var parameters = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                SectionId = _sectionId,
                RatingId = _ratingId,
                ParentId = ID,
                SectionName = _sectionName,
                AreAccessible = AreButtonEnable
            };

            if (photographTypes != null && photographTypes.Any())
            {
                SectionPhotographTypes = new SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel>(NavigationContext, photographTypes.Select(x => new InspectionSectionPhotographDetailViewModel(NavigationContext, x, parameters)));
            }
            else
            {
                SectionPhotographTypes = new SpecialisedObservableCollection<InspectionSectionPhotographDetailViewModel>(NavigationContext);
            }

            // An empty collection makes this a no-op. Every slot receives the same list reference,
            // not a copy.
            SectionPhotographTypes.ToList().ForEach(x => { x.CloudEntityExtensionDetails = _cloudEntityExtensionDetails; x.MaxAttachmentSizeAllowed = _maxAttachmentSizeAllowed; });

            // Adding attachments needs at least one slot and the granted security key permission.
            // The field has no setter, so the change is raised by hand on the next line.
            _enableAddAttachment = SectionPhotographTypes != null && SectionPhotographTypes.Any() && VMService.ModuleService.GetSecurityKey("Inspection", "9D8D8D64-872F-457D-8A2A-0A46592760C7").Permission;
            RaisePropertyChanged(() => EnableAddAttachment);
            // The AND uses its own earlier value, so once the buttons turn off they stay off on
            // later reloads.
            AreButtonEnable = AreButtonEnable && _enableAddAttachment;
        }

        private async Task GetSectionPhotographs()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            List<InspectionSectionRatingDocument> result = null;
            var request = new InspectionRatingDocumentRequest
            {
                VesselId = _vesselId,
                VisId = _ratingId,
                IsVesselView = IsVesselView,
                VstId = _inspectionId,
                GetChildSectionAttachments = false
            };
            try
            {
                // Any missing id skips the fetch. result then stays null, and every slot's
                // photographs are cleared below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId) && !string.IsNullOrWhiteSpace(_ratingId))
                {
                    // The shared helper receives 10 and a callback that wraps each page request
                    // around the same filter request and token.
                    var ratingDocuments = await SharedFunctions.GetTotalItemsByPagedServiceAsync(10, pageRequest => VMService.DataService.VesselServiceCoreAPI.GetInspectionSectionRatingDocumentPaged(new CorePagedRequest<InspectionRatingDocumentRequest>(pageRequest, request), token));
                    result = ratingDocuments;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // With no slots, neither the photographs nor PhotographsCount change, so the count
            // keeps its earlier value.
            if (SectionPhotographTypes != null && SectionPhotographTypes.Any())
            {
                if (result != null && result.Any())
                {
                    // Each slot gets only the documents whose SdlId matches its own. For example,
                    // if 5 documents come back, 3 with slot A's SdlId and 2 with an SdlId no slot
                    // has, A gets 3 and the count is 5.
                    SectionPhotographTypes.ToList().ForEach(x => x.SetPhotographs(result.Where(y => y.SdlId == x.SdlId).ToList()));
                    _photographsCount = result.Count;
                }
                else
                {
                    // A cancelled fetch also ends here, because the caught exception leaves result
                    // null.
                    SectionPhotographTypes.ToList().ForEach(x => x.SetPhotographs(null));
                    _photographsCount = 0;
                }
                RaisePropertyChanged(() => PhotographsCount);
            }

        }
        #endregion

        #region Event Handlers

        private void RefreshPhotographs(EntityChangedMessage<DocumentDetailViewModel> message)
        {
            // Only the documents are reloaded. The slot types, size limit and extensions keep
            // their earlier values. The task is not awaited, so the broadcast below goes out
            // before the reload finishes.
            var refreshTask = GetSectionPhotographs();
            Messenger.Default.Send(true, "RefreshTabsToken");
        }

        private void RefreshPhotographs(bool obj)
        {
            // Handles a bool message sent on this tab's ID. The message value is ignored.
            var refreshTask = GetSectionPhotographs();
            Messenger.Default.Send(true, "RefreshTabsToken");
        }

        #endregion

        public override void Cleanup()
        {
            // These calls must match the constructor's message types, tokens and handlers, or the
            // instance stays registered.
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this, "RefreshAttachments" + ID, RefreshPhotographs);
            Messenger.Default.Unregister<bool>(this, ID, RefreshPhotographs);
            if (_sectionPhotographTypes != null)
            {
                _sectionPhotographTypes.Cleanup();
                _sectionPhotographTypes = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                // Clearing empties the same list that the slot view models received, so they lose
                // their extension details too.
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            OnTabSelected = null;
            base.Cleanup();
        }
    }
}
