/*
 * Shows and manages the attachment list for the discharge record picked in the environmental
 * module. Refresh takes the selected record and decides whether attachments may be added. It
 * creates the document collection once, with permission callbacks that read that decision, then
 * points the collection at the record's source id, vessel, sub-module, category and extension id
 * and reloads it. After each reload, RefreshParameter hooks item deletes and, when the
 * _refreshParam flag is armed, sends a DischargeEntityChangeMessage of type Update for the source
 * id. Upload messages, attachment-change messages and deletes either reload the list or arm that
 * flag, and Cleanup unregisters both subscriptions and cleans up the collection.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment
{
    public class AttachmentTabViewModel : TabItemViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Id of the collection, captured when it is created; it forms the "RefreshAttachments"
        /// token, so Cleanup can unregister the same subscription.
        /// </summary>
        private string _itemsId;
        /// <summary>
        /// Last value passed to Refresh, even a null one; the message handlers and RefreshParameter
        /// read it later.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;

        private DocumentDetailCollectionViewModel _items;

        public DocumentDetailCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        /// Read directly by CanUploadAttachmentsFunc, so add, edit and delete in the collection
        /// follow the most recent Refresh.
        /// </summary>
        private bool _canAddAttachments;

        public bool CanAddAttachments
        {
            get => _canAddAttachments;
            set => Set(() => CanAddAttachments, ref _canAddAttachments, value);
        }

        private bool _requiredFlag;

        public bool RequiredFlag
        {
            get => _requiredFlag;
            set => Set(() => RequiredFlag, ref _requiredFlag, value);
        }

        /// <summary>
        /// When true, the next RefreshParameter sends a discharge update message and clears it. It
        /// starts true, but SetItemsParameters clears it before every reload, so a plain reload
        /// does not broadcast.
        /// </summary>
        private bool _refreshParam = true;

        public AttachmentTabViewModel(INavigationContext context) : base(context, "ATTACHMENTS", false)
        {
            // The add and edit record screens announce their uploads on this token before they
            // close, so the selected record's attachments are reloaded.
            Messenger.Default.Register<string>(this, Constant.EnvironmentAttachmentUploaded, OnAttachmentUploaded);
        }

        /// <summary>
        /// Parameterless constructor for the designer: it uses the design navigation context,
        /// registers no messages, and creates an empty collection only in design mode.
        /// </summary>
        public AttachmentTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
            "ATTACHMENTS", false)
        {
            if (IsInDesignMode)
            {
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// _parameter is replaced before the null check, so a null parameter or null DischargeType
        /// changes nothing else but is still what the handlers see afterwards.
        /// </summary>
        public override void Refresh(VesselDischargeDetailsResponseViewModel parameter)
        {
            _parameter = parameter;

            if (parameter?.DischargeType != null)
            {
                // Adding is allowed only for an editable, undeleted record whose status
                // description equals the description of Draft or OwnerUpdatesRequested; an
                // editable Draft record gives true, and any other status gives false.
                CanAddAttachments = _parameter != null && _parameter.IsEditable && !_parameter.IsDeleted && (_parameter.DischargeStatusDescription==EnumsHelper.GetDescription(EnvironmentalStatus.Draft) || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.OwnerUpdatesRequested));

                // DischargeMatrix and ProtestLog records never allow adding attachments, whatever
                // their status.
                if (_parameter?.DischargeType == DischargeType.DischargeMatrix || _parameter?.DischargeType == DischargeType.ProtestLog)
                {
                    CanAddAttachments = false;
                }

                // The collection is built once and reused across refreshes; its permission
                // callbacks are method delegates, so they read the current _canAddAttachments
                // rather than the value at creation.
                if (Items == null)
                {
                    Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                    {
                        IsFinalSave = true,
                        CanAddFunc = CanUploadAttachmentsFunc,
                        CanEditFunc = CanUploadAttachmentsFunc,
                        CanDeleteFunc = CanUploadAttachmentsFunc,
                        CanViewFunc = CanViewAttachmentsFunc,
                        IsAuditLog = true,
                        IsInlineEditing = false
                    });

                    // Registered only here, once per collection, with a token keyed by the
                    // collection's ID.
                    _itemsId = Items.ID;
                    Messenger.Default.Register<EntityChangedMessage<DocumentDetailViewModel>>(this,
                        $"RefreshAttachments{_itemsId}", SetRefreshParam);
                }

                Items.OnRefreshComplete = RefreshParameter;
                // The collection is pointed at the record and reloaded only when there is a
                // vessel, a type and a non-blank DischargeId; otherwise it keeps its previous
                // source.
                if (parameter.SelectedVessel != null && parameter.DischargeType != null &&
                    !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    // DischargeMatrix and ProtestLog attachments are keyed by PosId instead of
                    // DischargeId, although a DischargeId is still required to get here.
                    SetItemsParameters(parameter.SelectedVessel.Identifier,
                        parameter.DischargeType == DischargeType.DischargeMatrix ||
                        parameter.DischargeType == DischargeType.ProtestLog
                            ? _parameter.PosId
                            : parameter.DischargeId, parameter.DischargeType.Value);
                }
            }
        }

        /// <summary>
        /// The message text is ignored; the list reloads only once the collection has been given a
        /// source id.
        /// </summary>
        private void OnAttachmentUploaded(string message)
        {
            if (Items != null && !string.IsNullOrWhiteSpace(Items.Parameters?.SourceId))
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// After an attachment change, the flag is armed only when the record requires attachments,
        /// so the next reload broadcasts an update.
        /// </summary>
        private void SetRefreshParam(EntityChangedMessage<DocumentDetailViewModel> message)
        {
            _refreshParam = _parameter.IsAttachmentRequired;
        }

        /// <summary>
        /// Set as the collection's OnRefreshComplete, so it runs after every reload.
        /// </summary>
        private void RefreshParameter()
        {
            if (Items != null && Items.Any())
            {
                // Subscribes to each loaded item's delete event, so a delete can arm the broadcast
                // flag.
                Items.ToList().ForEach(x => x.DeleteExecuted += AttachmentDeleteRefresh);
            }

            // The flag is cleared before sending, so each arming produces at most one message.
            if (Items != null && Items.Parameters != null && _parameter != null && _parameter.DischargeType != null && _refreshParam)
            {
                _refreshParam = false;
                Messenger.Default.Send(new DischargeEntityChangeMessage(Items.Parameters.SourceId,
                    _parameter.DischargeType.Value, ChangeTypes.Update));
            }
        }

        private void AttachmentDeleteRefresh(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> e)
        {
            // Arms the flag only when no undeleted items remain. Example: with items A and B,
            // deleting A leaves B, so the flag is false; deleting B leaves none, so it is true.
            _refreshParam = Items == null ||  !Items.Any(x => !x.IsDeleted);
        }

        /// <summary>
        /// The selected item is not consulted; one flag governs add, edit and delete for every
        /// item.
        /// </summary>
        private bool CanUploadAttachmentsFunc(object selectedItem)
        {
            return _canAddAttachments;
        }

        /// <summary>
        /// Viewing is permitted for every item.
        /// </summary>
        private bool CanViewAttachmentsFunc(object selectedItem)
        {
            return true;
        }

        /// <summary>
        /// All five collection parameters are written before Refresh because the reload uses them;
        /// clearing the flag keeps this reload from broadcasting.
        /// </summary>
        private void SetItemsParameters(string vesselId, string dischargeId, DischargeType type)
        {
            Items.Parameters.SourceId = dischargeId;
            Items.Parameters.VesselId = vesselId;
            Items.Parameters.DocumentSubModule = GetSubModule(type);
            Items.Parameters.Category = GetDocumentCategory(type);
            Items.Parameters.EtxId = GetDocumentExtensionType(type);

            _refreshParam = false;

            Items.Refresh();
        }

        /// <summary>
        /// Maps discharge types to groups. JobReport and DAMLog share a result, and unlisted types
        /// fall back to EnvironmentalBallast, the same as the first group.
        /// </summary>
        private SubModule GetSubModule(DischargeType type)
        {
            if (type == DischargeType.OilGas || type == DischargeType.Ballast || type == DischargeType.Cargo ||
                type == DischargeType.FreshWater || type == DischargeType.BilgeProcessing ||
                type == DischargeType.CargoTankCleaning|| type == DischargeType.OilTestingProcedures)
                return SubModule.EnvironmentalBallast;
            if (type == DischargeType.JobReport)
                return SubModule.JOB_CSR;
            if (type == DischargeType.DAMLog)
                return SubModule.JOB_CSR;

            if (type == DischargeType.Reception || type == DischargeType.Barge || type == DischargeType.Reception2 ||
                type == DischargeType.BungkerReceipt || type == DischargeType.OutgoingGarbageLog ||
                type == DischargeType.LandBasedReceipt)
                return SubModule.ENVESSEL;
            if (type == DischargeType.DischargeMatrix || type == DischargeType.ProtestLog)
                return SubModule.ENCREW;
            if (type == DischargeType.IncineratorLog || type == DischargeType.InboundGarbageLog || type == DischargeType.SludgeLog)
                return SubModule.ENMACHINERY;
            return SubModule.EnvironmentalBallast;
        }

        /// <summary>
        /// Uses the same groupings and fallback as GetSubModule; the three mapping methods must be
        /// kept in step when a type is added.
        /// </summary>
        private DocumentCategory GetDocumentCategory(DischargeType type)
        {
            if (type == DischargeType.OilGas || type == DischargeType.Ballast || type == DischargeType.Cargo ||
                type == DischargeType.FreshWater || type == DischargeType.BilgeProcessing ||
                type == DischargeType.CargoTankCleaning|| type == DischargeType.OilTestingProcedures)
                return DocumentCategory.ENVESSELTAB;
            if (type == DischargeType.JobReport)
                return DocumentCategory.CSR;
            if (type == DischargeType.DAMLog) 
                return DocumentCategory.CSR;
            if (type == DischargeType.Reception || type == DischargeType.Barge || type == DischargeType.Reception2 ||
                type == DischargeType.BungkerReceipt || type == DischargeType.OutgoingGarbageLog ||
                type == DischargeType.LandBasedReceipt)
                return DocumentCategory.ENVTAB;
            if (type == DischargeType.DischargeMatrix || type == DischargeType.ProtestLog)
                return DocumentCategory.ENCREWTAB;
            if (type == DischargeType.IncineratorLog || type == DischargeType.InboundGarbageLog || type == DischargeType.SludgeLog)
                return DocumentCategory.ENMACHTAB;
            return DocumentCategory.ENVESSELTAB;
        }

        /// <summary>
        /// Same groupings and fallback again; each group gets a fixed string that is passed to the
        /// collection as EtxId.
        /// </summary>
        private string GetDocumentExtensionType(DischargeType type)
        {
            if (type == DischargeType.OilGas || type == DischargeType.Ballast || type == DischargeType.Cargo ||
                type == DischargeType.FreshWater || type == DischargeType.BilgeProcessing ||
                type == DischargeType.CargoTankCleaning|| type == DischargeType.OilTestingProcedures)
                return "GLAS00000083";
            if (type == DischargeType.JobReport)
                return "GLAS00000080";
            if (type == DischargeType.DAMLog)
                return "GLAS00000080";

            if (type == DischargeType.Reception || type == DischargeType.Barge || type == DischargeType.Reception2 ||
                type == DischargeType.BungkerReceipt || type == DischargeType.OutgoingGarbageLog ||
                type == DischargeType.LandBasedReceipt)
                return "GLAS00000082";
            if (type == DischargeType.DischargeMatrix || type == DischargeType.ProtestLog)
                return "GLAS00000076";
            if (type == DischargeType.IncineratorLog || type == DischargeType.InboundGarbageLog || type == DischargeType.SludgeLog)
                return "GLAS00000081";
            return "GLAS00000083";
        }

        /// <summary>
        /// The token is rebuilt from _itemsId; if the collection was never created, _itemsId is
        /// null and the token is the bare prefix.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<DocumentDetailViewModel>>(this,
                $"RefreshAttachments{_itemsId}", SetRefreshParam);
            Messenger.Default.Unregister<string>(this, Constant.EnvironmentAttachmentUploaded, OnAttachmentUploaded);

            if (Items != null)
            {
                Items.Cleanup();
                // Nulling Items makes OnAttachmentUploaded and RefreshParameter skip their work if
                // a message still arrives.
                Items = null;
            }

            base.Cleanup();
        }
    }
}
