/*
 * Exposes the fields of an InspFindingAttachmentResponse entity as bindable properties that read
 * and write through the wrapper's Entity. Every property follows one pattern: a read falls back to
 * the type's default when no entity is attached, and a write is ignored entirely in that case. A
 * write first passes through a by-ref Changing hook and is then compared with the stored value.
 * Only a real difference updates the entity and calls AddConditionalIsDirty and the Changed hook,
 * while the property-changed notification goes out on every write to an attached entity. The
 * constructor always starts from a fresh empty entity and fires its creation hooks after the base
 * setup.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Shared;
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
	public partial class InspFindingAttachmentResponseViewModel : BaseEntityWrapper<InspFindingAttachmentResponse>
	{
		/// <summary>
		/// Reads yield null when no entity is attached, so a binding sees an empty value instead of
		/// hitting a null Entity.
		/// </summary>
		public string FindingReferenceNumber
		{
			get { return this.Entity == null ? default(string) : this.Entity.FindingReferenceNumber; }
			set
			{
				// With no entity the assignment is dropped silently: no hook runs, nothing is
				// marked dirty and no notification is raised.
				if(this.Entity != null)
                {
					// The hook gets the value by ref and may replace it, and the comparison and
					// write below use whatever it leaves; for example, a hook that trims " A1 " to
					// "A1" makes a write of " A1 " over a stored "A1" count as no change.
					OnFindingReferenceNumberChanging(ref value);
					// Static object.Equals treats two nulls as equal and otherwise defers to the
					// stored value's Equals, so strings compare by content and a null replacing
					// text counts as a change.
					if (!Equals(this.Entity.FindingReferenceNumber, value))
					{
						this.Entity.FindingReferenceNumber = value;
						// Dirty marking sits inside the change check, so assigning the value
						// already held never marks the wrapper dirty.
						this.AddConditionalIsDirty();
						OnFindingReferenceNumberChanged();
					}
					// Raised outside the change check, so bound views re-read the property after
					// every write to an attached entity, including writes that change nothing or
					// that the hook rewrote.
					this.RaisePropertyChanged(() => this.FindingReferenceNumber);
				}
			}
		}
		
		/// <summary>
		/// The same guarded pattern repeats for each property below, differing only in field and
		/// type; a new property also needs its own hook pair declared at the bottom, because the
		/// setter calls both hooks by name.
		/// </summary>
		public string DatId
		{
			get { return this.Entity == null ? default(string) : this.Entity.DatId; }
			set
			{
				if(this.Entity != null)
                {
					OnDatIdChanging(ref value);
					if (!Equals(this.Entity.DatId, value))
					{
						this.Entity.DatId = value;
						this.AddConditionalIsDirty();
						OnDatIdChanged();
					}
					this.RaisePropertyChanged(() => this.DatId);
				}
			}
		}
		
		public string DctId
		{
			get { return this.Entity == null ? default(string) : this.Entity.DctId; }
			set
			{
				if(this.Entity != null)
                {
					OnDctIdChanging(ref value);
					if (!Equals(this.Entity.DctId, value))
					{
						this.Entity.DctId = value;
						this.AddConditionalIsDirty();
						OnDctIdChanged();
					}
					this.RaisePropertyChanged(() => this.DctId);
				}
			}
		}
		
		public string CategoryName
		{
			get { return this.Entity == null ? default(string) : this.Entity.CategoryName; }
			set
			{
				if(this.Entity != null)
                {
					OnCategoryNameChanging(ref value);
					if (!Equals(this.Entity.CategoryName, value))
					{
						this.Entity.CategoryName = value;
						this.AddConditionalIsDirty();
						OnCategoryNameChanged();
					}
					this.RaisePropertyChanged(() => this.CategoryName);
				}
			}
		}
		
		public string SsmId
		{
			get { return this.Entity == null ? default(string) : this.Entity.SsmId; }
			set
			{
				if(this.Entity != null)
                {
					OnSsmIdChanging(ref value);
					if (!Equals(this.Entity.SsmId, value))
					{
						this.Entity.SsmId = value;
						this.AddConditionalIsDirty();
						OnSsmIdChanged();
					}
					this.RaisePropertyChanged(() => this.SsmId);
				}
			}
		}
		
		public string SourceId
		{
			get { return this.Entity == null ? default(string) : this.Entity.SourceId; }
			set
			{
				if(this.Entity != null)
                {
					OnSourceIdChanging(ref value);
					if (!Equals(this.Entity.SourceId, value))
					{
						this.Entity.SourceId = value;
						this.AddConditionalIsDirty();
						OnSourceIdChanged();
					}
					this.RaisePropertyChanged(() => this.SourceId);
				}
			}
		}
		
		public string AttachmentTitle
		{
			get { return this.Entity == null ? default(string) : this.Entity.AttachmentTitle; }
			set
			{
				if(this.Entity != null)
                {
					OnAttachmentTitleChanging(ref value);
					if (!Equals(this.Entity.AttachmentTitle, value))
					{
						this.Entity.AttachmentTitle = value;
						this.AddConditionalIsDirty();
						OnAttachmentTitleChanged();
					}
					this.RaisePropertyChanged(() => this.AttachmentTitle);
				}
			}
		}
		
		public string AttachmentDescription
		{
			get { return this.Entity == null ? default(string) : this.Entity.AttachmentDescription; }
			set
			{
				if(this.Entity != null)
                {
					OnAttachmentDescriptionChanging(ref value);
					if (!Equals(this.Entity.AttachmentDescription, value))
					{
						this.Entity.AttachmentDescription = value;
						this.AddConditionalIsDirty();
						OnAttachmentDescriptionChanged();
					}
					this.RaisePropertyChanged(() => this.AttachmentDescription);
				}
			}
		}
		
		public string Originator
		{
			get { return this.Entity == null ? default(string) : this.Entity.Originator; }
			set
			{
				if(this.Entity != null)
                {
					OnOriginatorChanging(ref value);
					if (!Equals(this.Entity.Originator, value))
					{
						this.Entity.Originator = value;
						this.AddConditionalIsDirty();
						OnOriginatorChanged();
					}
					this.RaisePropertyChanged(() => this.Originator);
				}
			}
		}
		
		/// <summary>
		/// Without an entity this reads as false, which cannot be told apart from a stored false.
		/// </summary>
		public bool TransferToOffice
		{
			get { return this.Entity == null ? default(bool) : this.Entity.TransferToOffice; }
			set
			{
				// Equals boxes both bools, so assigning true over true is no change and neither
				// dirty marking nor the Changed hook runs.
				if(this.Entity != null)
                {
					OnTransferToOfficeChanging(ref value);
					if (!Equals(this.Entity.TransferToOffice, value))
					{
						this.Entity.TransferToOffice = value;
						this.AddConditionalIsDirty();
						OnTransferToOfficeChanged();
					}
					this.RaisePropertyChanged(() => this.TransferToOffice);
				}
			}
		}
		
		public string EttId
		{
			get { return this.Entity == null ? default(string) : this.Entity.EttId; }
			set
			{
				if(this.Entity != null)
                {
					OnEttIdChanging(ref value);
					if (!Equals(this.Entity.EttId, value))
					{
						this.Entity.EttId = value;
						this.AddConditionalIsDirty();
						OnEttIdChanged();
					}
					this.RaisePropertyChanged(() => this.EttId);
				}
			}
		}
		
		/// <summary>
		/// Reads as null without an entity; both sides are boxed for Equals, so null against null
		/// is unchanged, and two dates with the same ticks count as equal even if their
		/// DateTimeKind differs.
		/// </summary>
		public DateTime? CreatedDate
		{
			get { return this.Entity == null ? default(DateTime?) : this.Entity.CreatedDate; }
			set
			{
				if(this.Entity != null)
                {
					OnCreatedDateChanging(ref value);
					if (!Equals(this.Entity.CreatedDate, value))
					{
						this.Entity.CreatedDate = value;
						this.AddConditionalIsDirty();
						OnCreatedDateChanged();
					}
					this.RaisePropertyChanged(() => this.CreatedDate);
				}
			}
		}
		
		public string ThbId
		{
			get { return this.Entity == null ? default(string) : this.Entity.ThbId; }
			set
			{
				if(this.Entity != null)
                {
					OnThbIdChanging(ref value);
					if (!Equals(this.Entity.ThbId, value))
					{
						this.Entity.ThbId = value;
						this.AddConditionalIsDirty();
						OnThbIdChanged();
					}
					this.RaisePropertyChanged(() => this.ThbId);
				}
			}
		}
		
		/// <summary>
		/// Arrays compare by reference here: assigning a new array with identical bytes counts as a
		/// change and marks dirty, while changing the bytes inside the array already held and
		/// assigning it back counts as none, so only the notification fires.
		/// </summary>
		public byte[] ThbFileData
		{
			get { return this.Entity == null ? default(byte[]) : this.Entity.ThbFileData; }
			set
			{
				if(this.Entity != null)
                {
					OnThbFileDataChanging(ref value);
					if (!Equals(this.Entity.ThbFileData, value))
					{
						this.Entity.ThbFileData = value;
						this.AddConditionalIsDirty();
						OnThbFileDataChanged();
					}
					this.RaisePropertyChanged(() => this.ThbFileData);
				}
			}
		}
		
		public string CloudFileName
		{
			get { return this.Entity == null ? default(string) : this.Entity.CloudFileName; }
			set
			{
				if(this.Entity != null)
                {
					OnCloudFileNameChanging(ref value);
					if (!Equals(this.Entity.CloudFileName, value))
					{
						this.Entity.CloudFileName = value;
						this.AddConditionalIsDirty();
						OnCloudFileNameChanged();
					}
					this.RaisePropertyChanged(() => this.CloudFileName);
				}
			}
		}
		
		/// <summary>
		/// Reads as null, not zero, when no entity is attached; setting null over a stored 5 is a
		/// change and marks dirty.
		/// </summary>
		public int? DocumentType
		{
			get { return this.Entity == null ? default(int?) : this.Entity.DocumentType; }
			set
			{
				if(this.Entity != null)
                {
					OnDocumentTypeChanging(ref value);
					if (!Equals(this.Entity.DocumentType, value))
					{
						this.Entity.DocumentType = value;
						this.AddConditionalIsDirty();
						OnDocumentTypeChanged();
					}
					this.RaisePropertyChanged(() => this.DocumentType);
				}
			}
		}
		
		public string WebAddress
		{
			get { return this.Entity == null ? default(string) : this.Entity.WebAddress; }
			set
			{
				if(this.Entity != null)
                {
					OnWebAddressChanging(ref value);
					if (!Equals(this.Entity.WebAddress, value))
					{
						this.Entity.WebAddress = value;
						this.AddConditionalIsDirty();
						OnWebAddressChanged();
					}
					this.RaisePropertyChanged(() => this.WebAddress);
				}
			}
		}
		
		public bool IsDestSync
		{
			get { return this.Entity == null ? default(bool) : this.Entity.IsDestSync; }
			set
			{
				if(this.Entity != null)
                {
					OnIsDestSyncChanging(ref value);
					if (!Equals(this.Entity.IsDestSync, value))
					{
						this.Entity.IsDestSync = value;
						this.AddConditionalIsDirty();
						OnIsDestSyncChanged();
					}
					this.RaisePropertyChanged(() => this.IsDestSync);
				}
			}
		}
		
		/// <summary>
		/// Boxed enum values compare by type and underlying value, so re-assigning the same status
		/// is no change.
		/// </summary>
		public CloudUploadStatus? CloudDocumentStatus
		{
			get { return this.Entity == null ? default(CloudUploadStatus?) : this.Entity.CloudDocumentStatus; }
			set
			{
				if(this.Entity != null)
                {
					OnCloudDocumentStatusChanging(ref value);
					if (!Equals(this.Entity.CloudDocumentStatus, value))
					{
						this.Entity.CloudDocumentStatus = value;
						this.AddConditionalIsDirty();
						OnCloudDocumentStatusChanged();
					}
					this.RaisePropertyChanged(() => this.CloudDocumentStatus);
				}
			}
		}
		
		public string EtxId
		{
			get { return this.Entity == null ? default(string) : this.Entity.EtxId; }
			set
			{
				if(this.Entity != null)
                {
					OnEtxIdChanging(ref value);
					if (!Equals(this.Entity.EtxId, value))
					{
						this.Entity.EtxId = value;
						this.AddConditionalIsDirty();
						OnEtxIdChanged();
					}
					this.RaisePropertyChanged(() => this.EtxId);
				}
			}
		}
		
		public string EtxTable
		{
			get { return this.Entity == null ? default(string) : this.Entity.EtxTable; }
			set
			{
				if(this.Entity != null)
                {
					OnEtxTableChanging(ref value);
					if (!Equals(this.Entity.EtxTable, value))
					{
						this.Entity.EtxTable = value;
						this.AddConditionalIsDirty();
						OnEtxTableChanged();
					}
					this.RaisePropertyChanged(() => this.EtxTable);
				}
			}
		}

		public string CreatedBy
		{
			get { return this.Entity == null ? default(string) : this.Entity.CreatedBy; }
			set
			{
				if (this.Entity != null)
				{
					OnCreatedByChanging(ref value);
					if (!Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						this.AddConditionalIsDirty();
						OnCreatedByChanged();
					}
					this.RaisePropertyChanged(() => this.CreatedBy);
				}
			}
		}

		public string CreatedByName
		{
			get { return this.Entity == null ? default(string) : this.Entity.CreatedByName; }
			set
			{
				if (this.Entity != null)
				{
					OnCreatedByNameChanging(ref value);
					if (!Equals(this.Entity.CreatedByName, value))
					{
						this.Entity.CreatedByName = value;
						this.AddConditionalIsDirty();
						OnCreatedByNameChanged();
					}
					this.RaisePropertyChanged(() => this.CreatedByName);
				}
			}
		}
		/// <summary>
		/// Like the other bool properties, this reports false when no entity is attached.
		/// </summary>
		public bool IsFindingAttachment
		{
			get { return this.Entity == null ? default(bool) : this.Entity.IsFindingAttachment; }
			set
			{
				if (this.Entity != null)
				{
					OnIsFindingAttachmentChanging(ref value);
					if (!Equals(this.Entity.IsFindingAttachment, value))
					{
						this.Entity.IsFindingAttachment = value;
						this.AddConditionalIsDirty();
						OnIsFindingAttachmentChanged();
					}
					this.RaisePropertyChanged(() => this.IsFindingAttachment);
				}
			}
		}


        public bool CanRequestDocument
        {
            get { return this.Entity == null ? default(bool) : this.Entity.CanRequestDocument; }
            set
            {
                if (this.Entity != null)
                {
                    OnCanRequestDocumentChanging(ref value);
                    if (!Equals(this.Entity.CanRequestDocument, value))
                    {
                        this.Entity.CanRequestDocument = value;
                        this.AddConditionalIsDirty();
                        OnCanRequestDocumentChanged();
                    }
                    this.RaisePropertyChanged(() => this.CanRequestDocument);
                }
            }
        }

        /// <summary>
        /// Always wraps a newly created, empty entity, so Entity is non-null once construction ends
        /// and every setter takes effect; isStartMarkingDirty and the literal true arguments are
        /// passed to the base unchanged.
        /// </summary>
        public InspFindingAttachmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base
            (
                new InspFindingAttachmentResponse(),
                context,
                true,
                isStartMarkingDirty,
                true
            )
		{
			// Raise event Created
			OnCreated();

			// Raise event Initialised
			OnInitialised();
		}
        /// <summary>
        /// Each property has one hook pair: the Changing form sees the incoming value by ref before
        /// the comparison, and the Changed form runs only after a real change has been written and
        /// marked dirty, just before the notification. A partial method with no implementing
        /// declaration in any part of the class does nothing, and its calls are dropped. Because
        /// these hooks return void, the ref argument is their only way to affect the write.
        /// </summary>
        partial void OnFindingReferenceNumberChanging(ref string value);
        partial void OnFindingReferenceNumberChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnDctIdChanging(ref string value);
        partial void OnDctIdChanged();
        partial void OnCategoryNameChanging(ref string value);
        partial void OnCategoryNameChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnAttachmentTitleChanging(ref string value);
        partial void OnAttachmentTitleChanged();
        partial void OnAttachmentDescriptionChanging(ref string value);
        partial void OnAttachmentDescriptionChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnTransferToOfficeChanging(ref bool value);
        partial void OnTransferToOfficeChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnThbIdChanging(ref string value);
        partial void OnThbIdChanged();
        /// <summary>
        /// A hook that swaps in a different array here also decides the reference that the identity
        /// comparison checks.
        /// </summary>
        partial void OnThbFileDataChanging(ref byte[] value);
        partial void OnThbFileDataChanged();
        partial void OnCloudFileNameChanging(ref string value);
        partial void OnCloudFileNameChanged();
        partial void OnDocumentTypeChanging(ref int? value);
        partial void OnDocumentTypeChanged();
        partial void OnWebAddressChanging(ref string value);
        partial void OnWebAddressChanged();
        partial void OnIsDestSyncChanging(ref bool value);
        partial void OnIsDestSyncChanged();
        /// <summary>
        /// Nullable hooks may set the value to null, which then clears the entity's field if it
        /// held a value.
        /// </summary>
        partial void OnCloudDocumentStatusChanging(ref CloudUploadStatus? value);
        partial void OnCloudDocumentStatusChanged();
        partial void OnEtxIdChanging(ref string value);
        partial void OnEtxIdChanged();
        partial void OnEtxTableChanging(ref string value);
        partial void OnEtxTableChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnCreatedByNameChanging(ref string value);
        partial void OnCreatedByNameChanged();
        partial void OnIsFindingAttachmentChanging(ref bool value);
        partial void OnIsFindingAttachmentChanged();
        /// <summary>
        /// This is the last pair, and it follows the same order as the rest: Changing runs before
        /// the comparison and Changed runs after the write.
        /// </summary>
        partial void OnCanRequestDocumentChanging(ref bool value);
        partial void OnCanRequestDocumentChanged();
    }
}
