/*
 * Wraps a SlopchestSaleDetail entity for an edit screen and adds a port lookup and a single-file
 * attachment list to the entity's pass-through properties. Entity properties follow a guarded
 * pattern of compare, store, flag dirty and notify, and InputAmount is rounded to two decimals
 * before its compare. VesselId is held in the wrapper rather than the entity and should be set
 * before InitialiseData and InitialiseAttachments, since both read it when building their
 * controls. Port choices come back through SelectedPortChanged, which copies the port id into the
 * entity. Attachment changes are relayed as IsDocumentAdded notifications and through the
 * IsCollectionChanged callback, and Cleanup releases the lookup, port and list and clears the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Module;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SlopchestSaleDetailViewModel : BaseEntityWrapper<SlopchestSaleDetail>
    {
        /// <summary>
        /// Lookup control created by InitialiseData; it reports the chosen port back through
        /// SelectedPortChanged.
        /// </summary>
        private PortLookupControlViewModel _portNameLookup;
        /// <summary>
        /// Held in the wrapper, not in the entity, so setting it never marks the record dirty.
        /// </summary>
        private string _vesselId;
        private PortLookupWrapper _selectedPort;
        private DocumentDetailCollectionViewModel _attachmentList;
        /// <summary>
        /// Public callback invoked by RaiseIsCollectionChanged whenever the attachment collection
        /// changes; because it is a plain field, assigning it replaces any earlier handler rather
        /// than adding to it.
        /// </summary>
        public Action IsCollectionChanged;

        #region Public Properties

        public System.String ObaId
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.ObaId;
            }
            set
            {
                // Writes made before an entity is attached are dropped with no notification.
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.ObaId, value))
                {
                    Entity.ObaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ObaId);
            }
        }

        public System.DateTime? TransactionDate
        {
            get
            {
                return Entity == null ? default(System.DateTime?) : Entity.TransactionDate;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                // DateTime equality compares the full value, so the same day with a different time
                // of day counts as a change and marks the wrapper dirty.
                if (!object.Equals(Entity.TransactionDate, value))
                {
                    Entity.TransactionDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TransactionDate);
            }
        }

        public System.String PtrId
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.PtrId;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }

        /// <summary>
        /// PortName and CountryCode are read by InitialiseData to rebuild the selected port;
        /// SelectedPortChanged does not update them.
        /// </summary>
        public System.String PortName
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.PortName;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PortName);
            }
        }

        public System.String CountryCode
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.CountryCode;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.CountryCode, value))
                {
                    Entity.CountryCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CountryCode);
            }
        }

        public System.Int32? NoOfOfficals
        {
            get
            {
                return Entity == null ? default(System.Int32?) : Entity.NoOfOfficals;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.NoOfOfficals, value))
                {
                    Entity.NoOfOfficals = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => NoOfOfficals);
            }
        }

        public System.String Reason
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.Reason;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.Reason, value))
                {
                    Entity.Reason = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Reason);
            }
        }

        public System.String GratuityId
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.GratuityId;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.GratuityId, value))
                {
                    Entity.GratuityId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => GratuityId);
            }
        }

        public System.String ItemDescription
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.ItemDescription;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.ItemDescription, value))
                {
                    Entity.ItemDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ItemDescription);
            }
        }

        public System.Decimal? InputAmount
        {
            get
            {
                return Entity == null ? default(System.Decimal?) : Entity.InputAmount;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                // Rounding runs before the equality check, so the compare and the stored value
                // both use the rounded amount. For example, entering 12.341 when 12.34 is stored
                // leaves the entity unchanged and not dirty, yet the notification below makes the
                // view show 12.34.
                OnInputAmountChanging(ref value);

                if (!object.Equals(Entity.InputAmount, value))
                {
                    Entity.InputAmount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InputAmount);
            }
        }

        public System.String InputCurrency
        {
            get
            {
                return Entity == null ? default(System.String) : Entity.InputCurrency;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.InputCurrency, value))
                {
                    Entity.InputCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InputCurrency);
            }
        }

        public System.Guid RowGuiId
        {
            get
            {
                return Entity == null ? default(System.Guid) : Entity.RowGuiId;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.RowGuiId, value))
                {
                    Entity.RowGuiId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RowGuiId);
            }
        }
        #endregion

        /// <summary>
        ///  Make sure the value is no more than 2 decimal digits.
        /// </summary>
        /// <param name="value"></param>
        private void OnInputAmountChanging(ref decimal? value)
        {
            // Decimal.Round with two arguments uses banker's rounding, so 2.345 becomes 2.34 and
            // 2.355 becomes 2.36; a null value passes through unchanged.
            if (value.HasValue == true)
            {
                value = Decimal.Round(value.GetValueOrDefault(), 2);
            }
        }

        /// <summary>
        /// True only when at least one attachment is not flagged deleted. A list whose sole item
        /// has IsDeleted set counts as no document, and so does a list that has not been created
        /// yet.
        /// </summary>
        public bool IsDocumentAdded
        {
            get
            {
                return AttachmentList != null
                    ? AttachmentList.Any(x => x.IsDeleted == false)
                    : false;
            }
        }

        #region Bool method for AddFunc
        /// <summary>
        /// Passed to the attachment list as its add check: adding is allowed only once the list
        /// exists and AttachmentCount is zero, which matches MaxUploadFileCount of 1. The selected
        /// item argument is ignored.
        /// </summary>
        private bool CanAddAttachmentsFunc(object selectedItem)
        {
            return AttachmentList != null
                    ? AttachmentList.AttachmentCount == 0
                    : false;
        }


        #endregion

        /// <summary>
        /// Builds the attachment list for this sale, keyed by the entity's ObaId and the wrapper's
        /// VesselId, so Entity and VesselId need to be set first.
        /// </summary>
        public async Task InitialiseAttachments()
        {
            AttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
            {
                SourceId = Entity.ObaId,
                VesselId = VesselId,
                DocumentSubModule = SubModule.OnboardAction,
                Category = DocumentCategory.SlopchestSale,
                MaxUploadFileCount = 1,
                CanAddFunc = CanAddAttachmentsFunc,
                EtxId = "GLAS00000102"
            });
            // Subscribed before any loading starts, so collection changes raised while the list
            // fills also update IsDocumentAdded and reach IsCollectionChanged.
            AttachmentList.CollectionChanged += AttachmentList_CollectionChanged;
            
            // With a non-blank ObaId the list is refreshed against that id; for a blank id
            // GetModuleDetailForAttachment is awaited instead.
            if (!string.IsNullOrWhiteSpace(ObaId))
            {
                AttachmentList.Refresh();
            }
            else
            {
                await AttachmentList.GetModuleDetailForAttachment();
            }
        }


        /// <summary>
        /// Relays attachment changes: IsDocumentAdded is re-notified first so bindings see the
        /// current state, then the external IsCollectionChanged callback runs.
        /// </summary>
        private void AttachmentList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            RaisePropertyChanged(() => IsDocumentAdded);
            RaiseIsCollectionChanged();
        }
        #region Public Methods
        /// <summary>
        /// Rebuilds the selected port from the stored PtrId, PortName and CountryCode, then creates
        /// the lookup control with it, so call it after the entity and VesselId are in place. With
        /// a blank PtrId, _selectedPort keeps whatever it already held, possibly null, and the
        /// lookup starts from that.
        /// </summary>
        public void InitialiseData()
        {
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                // The field is written directly and notified by hand just after, which bypasses
                // the SelectedPort setter but gives the same notification.
                _selectedPort = new PortLookupWrapper(new PortDetail()
                {
                    PortIdentifier = PtrId,
                    PortName = PortName,
                    CountryCode = CountryCode,
                });
                RaisePropertyChanged(() => SelectedPort);
            }

            // SelectedPortChanged is passed as the callback so the lookup can push the user's
            // choice back into this wrapper.
            PortNameLookup = new PortLookupControlViewModel(NavigationContext,_selectedPort, VesselId, SelectedPortChanged);
        }



        /// <summary>
        /// Copies only PortIdentifier into Entity.PtrId by writing the entity field directly, so
        /// neither AddConditionalIsDirty nor a PtrId notification runs. A null port, or a port with
        /// no entity, clears the id to null. SelectedPort is then updated, which notifies the view.
        /// </summary>
        private void SelectedPortChanged(PortLookupWrapper selectedPort)
        {
            if (Entity != null)
            {
                Entity.PtrId = selectedPort != null && selectedPort.Entity != null ? selectedPort.Entity.PortIdentifier : null;
            }
            SelectedPort = selectedPort;
        }

        #endregion

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => TransactionDate, () =>
            {
                return !TransactionDate.HasValue ? "Transaction date cannot be blank." : string.Empty;
            });

            // The rule is keyed to DisplayPortNameWithCountryCode on SelectedPort, and its check
            // treats a null SelectedPort as a blank port.
            AddPropertyValidation(() => SelectedPort.DisplayPortNameWithCountryCode, () =>
            {
               return  (SelectedPort == null || string.IsNullOrWhiteSpace(SelectedPort.DisplayPortNameWithCountryCode))
                    ? "Port cannot be blank" : string.Empty;
            });

            AddPropertyValidation(() => Reason, () =>
            {
                return string.IsNullOrWhiteSpace(Reason) ? "Reason cannot be blank." : string.Empty;
            });
          
            AddPropertyValidation(() => GratuityId, () =>
            {
                return string.IsNullOrWhiteSpace(GratuityId) ? "Gratuity cannot be blank." : string.Empty;
            });
            
            // Only null and zero are rejected, so a negative amount such as -5 passes. The check
            // sees the already rounded value, so entering 0.004 stores 0.00 and fails as zero.
            AddPropertyValidation(() => InputAmount, () =>
            {
                return !InputAmount.HasValue  ? "Amount cannot be blank."
                     : InputAmount == 0 ? "Amount cannot be zero."
                     : string.Empty;
            });

            // Same shape as the amount rule: null and 0 fail, and every other value, negatives
            // included, passes.
            AddPropertyValidation(() => NoOfOfficals, () =>
            {
                return !NoOfOfficals.HasValue  ? "Number of officials cannot be blank."
                     : NoOfOfficals == 0 ? "Number of officials cannot be zero."
                     : string.Empty;
            });


        }

        /// <summary>
        /// Lets outside code force bindings to re-read IsDocumentAdded, which has no backing field
        /// and is computed on each read.
        /// </summary>
        public void RaiseIsDocumentAdded()
        {
            RaisePropertyChanged(() => IsDocumentAdded);
        }

        
        public void RaiseIsCollectionChanged()
        {
            // The callback is invoked only when a handler is set, so an unassigned callback is
            // harmless.
            if (IsCollectionChanged != null)
            {
                IsCollectionChanged();
            }
        }

        /// <summary>
        /// Releases the lookup, the port wrapper and the attachment list, nulling each so a second
        /// call skips them, and clears the callback before handing over to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (PortNameLookup != null)
            {
                PortNameLookup.Cleanup();
                PortNameLookup = null;
            }

            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            if (AttachmentList != null)
            {
                // The handler is detached before the list is cleaned up, so the list's teardown
                // does not call back into this wrapper.
                AttachmentList.CollectionChanged -= AttachmentList_CollectionChanged;
                AttachmentList.Cleanup();
                AttachmentList = null;
            }

            if (IsCollectionChanged != null)
            {
                // Dropping the delegate releases whatever object supplied it.
                IsCollectionChanged = null;
            }

            // The base cleanup runs last, after this wrapper's own resources are gone.
            base.Cleanup();
        }

        public PortLookupControlViewModel PortNameLookup
        {
            get { return _portNameLookup; }
            set
            {
                _portNameLookup = value;
                RaisePropertyChanged(() => PortNameLookup);
            }
        }

        /// <summary>
        /// Plain backing-field property: unlike the entity properties it notifies on every set and
        /// never marks the record dirty.
        /// </summary>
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
        /// The setter only stores and notifies; writing the port id to the entity is done by
        /// SelectedPortChanged.
        /// </summary>
        public PortLookupWrapper SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                _selectedPort = value;
                RaisePropertyChanged(() => SelectedPort);
            }
        }

        /// <summary>
        /// Assigned by InitialiseAttachments; assigning a different list here does not move the
        /// CollectionChanged subscription to it.
        /// </summary>
        public DocumentDetailCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set
            {
                _attachmentList = value;
                RaisePropertyChanged(() => AttachmentList);
            }
        }
    }
}
