/*
 * Wraps one permit response entity for binding, with the same read-through and conditional
 * dirty-marking pattern as the checklist row wrapper. Getters yield null, false, zero or the
 * type's default when no entity is set, and setters are ignored in that case. A set runs the
 * Changing hook, writes and marks dirty only when Equals finds a difference, and then always
 * raises PropertyChanged. Creating a wrapper from a context builds a new entity, registers the
 * single MoaId validation, and gives the entity a new RowIdentifier when MtpId is blank. Wrapping
 * an existing entity skips both steps.
 */
using System;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine;
using CommonServiceLocator;
using GalaSoft.MvvmLight.CommandWpf;
using Unity;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary {
	#region MOCLibraryTaskPermitResponseViewModel
	/// <summary>
	/// MOCLibraryTaskPermitResponseViewModel public class.
	/// The view-model  for MOCLibraryTaskPermitResponse data.
	/// </summary>
	public partial class MOCLibraryTaskPermitResponseViewModel: BaseEntityWrapper<MOCLibraryTaskPermitResponse>{
		#region Events
		/// <summary>
		/// Invoked only through RaiseExternalChanges; null means no listener.
		/// </summary>
		public Action ExternalChanges;
		#endregion

		#region Members
		#endregion		

		#region Wrapper properties

		/// <summary>
		/// Wrapper for MtpId.
		/// </summary>
		public string MtpId {
			get {
				return (Entity != null) ? Entity.MtpId : null;
			}
			// With no entity the assignment is ignored and nothing is raised.
			set {
				if(Entity != null) {
					OnMtpIdChanging(ref value);
				
					// The Changing hook runs first and may rewrite value before this comparison.
					if (!Equals(Entity.MtpId, value)) {
						Entity.MtpId = value;
						AddConditionalIsDirty();
						OnMtpIdChanged();
					}

					#pragma warning disable 618
					// Raised even without a change, so bindings pick up a value rewritten by the
					// hook.
					RaisePropertyChanged(()=>MtpId);
				}	
			}
		}

		/// <summary>
		/// Wrapper for MtdId.
		/// </summary>
		public string MtdId {
			get {
				return (Entity != null) ? Entity.MtdId : null;
			}
			set {
				if(Entity != null) {
					OnMtdIdChanging(ref value);
				
					if (!Equals(Entity.MtdId, value)) {
						Entity.MtdId = value;
						AddConditionalIsDirty();
						OnMtdIdChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>MtdId);
				}	
			}
		}

		/// <summary>
		/// Wrapper for MoaId.
		/// </summary>
		public string MoaId {
			get {
				return (Entity != null) ? Entity.MoaId : null;
			}
			set {
				if(Entity != null) {
					OnMoaIdChanging(ref value);
				
					// MoaId is the only property with a validation rule, so this setter decides
					// whether the row is valid.
					if (!Equals(Entity.MoaId, value)) {
						Entity.MoaId = value;
						AddConditionalIsDirty();
						OnMoaIdChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>MoaId);
				}	
			}
		}

		/// <summary>
		/// Wrapper for PermitType.
		/// </summary>
		public string PermitType {
			get {
				return (Entity != null) ? Entity.PermitType : null;
			}
			set {
				if(Entity != null) {
					OnPermitTypeChanging(ref value);
				
					if (!Equals(Entity.PermitType, value)) {
						Entity.PermitType = value;
						AddConditionalIsDirty();
						OnPermitTypeChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>PermitType);
				}	
			}
		}

		/// <summary>
		/// Wrapper for PermitNumber.
		/// </summary>
		public string PermitNumber {
			get {
				return (Entity != null) ? Entity.PermitNumber : null;
			}
			set {
				if(Entity != null) {
					OnPermitNumberChanging(ref value);
				
					if (!Equals(Entity.PermitNumber, value)) {
						Entity.PermitNumber = value;
						AddConditionalIsDirty();
						OnPermitNumberChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>PermitNumber);
				}	
			}
		}

		/// <summary>
		/// Wrapper for PermitDescription.
		/// </summary>
		public string PermitDescription {
			get {
				return (Entity != null) ? Entity.PermitDescription : null;
			}
			set {
				if(Entity != null) {
					OnPermitDescriptionChanging(ref value);
				
					if (!Equals(Entity.PermitDescription, value)) {
						Entity.PermitDescription = value;
						AddConditionalIsDirty();
						OnPermitDescriptionChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>PermitDescription);
				}	
			}
		}

		/// <summary>
		/// Wrapper for RequestDate.
		/// </summary>
		public DateTime RequestDate {
			get {
				// Without an entity this returns DateTime.MinValue rather than null, because the
				// type is not nullable.
				return (Entity != null) ? Entity.RequestDate : default(DateTime) ;
			}
			set {
				if(Entity != null) {
					OnRequestDateChanging(ref value);
				
					// DateTime equality compares ticks only, so a value that differs only in Kind
					// counts as unchanged and is not written.
					if (!Equals(Entity.RequestDate, value)) {
						Entity.RequestDate = value;
						AddConditionalIsDirty();
						OnRequestDateChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>RequestDate);
				}	
			}
		}

		/// <summary>
		/// Wrapper for ValidFromDate.
		/// </summary>
		public DateTime? ValidFromDate {
			get {
				return (Entity != null) ? Entity.ValidFromDate : default(DateTime?) ;
			}
			set {
				if(Entity != null) {
					OnValidFromDateChanging(ref value);
				
					// Boxed nullables compare by value: null against null is unchanged, and null
					// against any date is a change.
					if (!Equals(Entity.ValidFromDate, value)) {
						Entity.ValidFromDate = value;
						AddConditionalIsDirty();
						OnValidFromDateChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>ValidFromDate);
				}	
			}
		}

		/// <summary>
		/// Wrapper for ValidToDate.
		/// </summary>
		public DateTime? ValidToDate {
			get {
				return (Entity != null) ? Entity.ValidToDate : default(DateTime?) ;
			}
			set {
				if(Entity != null) {
					OnValidToDateChanging(ref value);
				
					if (!Equals(Entity.ValidToDate, value)) {
						Entity.ValidToDate = value;
						AddConditionalIsDirty();
						OnValidToDateChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>ValidToDate);
				}	
			}
		}

		/// <summary>
		/// Wrapper for IsDeleted.
		/// </summary>
		public bool IsDeleted {
			get {
				return (Entity != null) ? Entity.IsDeleted : false;
			}
			set {
				if(Entity != null) {
					OnIsDeletedChanging(ref value);
				
					if (!Equals(Entity.IsDeleted, value)) {
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
						OnIsDeletedChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>IsDeleted);
				}	
			}
		}

		/// <summary>
		/// Wrapper for RowIdentifier.
		/// </summary>
		public Guid? RowIdentifier {
			get {
				// Normally filled by InitialiseRowGuid on new wrappers, and null when there is no
				// entity.
				return (Entity != null) ? Entity.RowIdentifier : default(Guid?) ;
			}
			set {
				if(Entity != null) {
					OnRowIdentifierChanging(ref value);
				
					if (!Equals(Entity.RowIdentifier, value)) {
						Entity.RowIdentifier = value;
						AddConditionalIsDirty();
						OnRowIdentifierChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>RowIdentifier);
				}	
			}
		}

		/// <summary>
		/// Wrapper for AttachmentCount.
		/// </summary>
		public int AttachmentCount {
			get {
				// Zero when there is no entity, the same as a permit with no attachments.
				return (Entity != null) ? Entity.AttachmentCount : 0;
			}
			set {
				if(Entity != null) {
					OnAttachmentCountChanging(ref value);
				
					// For example, setting 3 when the entity already holds 3 leaves dirty state
					// and the Changed hook untouched, but still raises PropertyChanged.
					if (!Equals(Entity.AttachmentCount, value)) {
						Entity.AttachmentCount = value;
						AddConditionalIsDirty();
						OnAttachmentCountChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>AttachmentCount);
				}	
			}
		}

		/// <summary>
		/// Wrapper for JjdId.
		/// </summary>
		public string JjdId {
			get {
				return (Entity != null) ? Entity.JjdId : null;
			}
			set {
				if(Entity != null) {
					OnJjdIdChanging(ref value);
				
					if (!Equals(Entity.JjdId, value)) {
						Entity.JjdId = value;
						AddConditionalIsDirty();
						OnJjdIdChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>JjdId);
				}	
			}
		}
		#endregion
			
		#region Constructors
			/// <summary>
			/// Always wraps a new empty entity; isStartMarkingDirty is passed through to the base.
			/// </summary>
			public MOCLibraryTaskPermitResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryTaskPermitResponse(), context, true, isStartMarkingDirty, true) {
				OnCreated();
				OnInitialised();
			}
			
		#endregion

		#region Methods
		private void OnInitialised(){
			CreateValidations();
			// Runs after the validations; the generated Guid is written straight to the entity.
			InitialiseRowGuid();
		}

		/// <summary>
		/// Tells the base entity wrapper what it needs to validate. 
		/// </summary>
		private void CreateValidations(){
			#pragma warning disable 618
		// Null, empty or whitespace MoaId gives the message; any other value gives an empty
		// string, meaning valid.
		AddPropertyValidation(()=>MoaId,()=>string.IsNullOrWhiteSpace(MoaId) ? "Type cannot be blank.": string.Empty);
		}

		void RaiseExternalChanges() {
			if (ExternalChanges != null) {
				ExternalChanges();
			}
		}

		#region RowIdentifier Initialiser
		void InitialiseRowGuid() {
			// The Guid goes straight onto Entity, so no hook, dirty mark or PropertyChanged
			// follows. Any non-blank MtpId keeps the existing RowIdentifier.
			if (Entity != null && string.IsNullOrWhiteSpace(MtpId)) {
				Entity.RowIdentifier = Guid.NewGuid();
			}
		}

		#endregion

		#endregion
		/// <summary>
		/// Partial hooks; any without an implementation vanish with their calls under C# rules.
		/// </summary>
		partial void OnMtpIdChanging(ref string value);
		partial void OnMtpIdChanged();
		partial void OnMtdIdChanging(ref string value);
		partial void OnMtdIdChanged();
		partial void OnMoaIdChanging(ref string value);
		partial void OnMoaIdChanged();
		partial void OnPermitTypeChanging(ref string value);
		partial void OnPermitTypeChanged();
		partial void OnPermitNumberChanging(ref string value);
		partial void OnPermitNumberChanged();
		partial void OnPermitDescriptionChanging(ref string value);
		partial void OnPermitDescriptionChanged();
		partial void OnRequestDateChanging(ref DateTime value);
		partial void OnRequestDateChanged();
		partial void OnValidFromDateChanging(ref DateTime? value);
		partial void OnValidFromDateChanged();
		partial void OnValidToDateChanging(ref DateTime? value);
		partial void OnValidToDateChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnRowIdentifierChanging(ref Guid? value);
		partial void OnRowIdentifierChanged();
		partial void OnAttachmentCountChanging(ref int value);
		partial void OnAttachmentCountChanged();
		partial void OnJjdIdChanging(ref string value);
		partial void OnJjdIdChanged();
		/// <summary>
		/// OnCreated and OnInitialised are not called, so there is no MoaId validation and the
		/// entity's RowIdentifier is left as it is.
		/// </summary>
		public MOCLibraryTaskPermitResponseViewModel(MOCLibraryTaskPermitResponse entity, INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

	}
	#endregion
}
