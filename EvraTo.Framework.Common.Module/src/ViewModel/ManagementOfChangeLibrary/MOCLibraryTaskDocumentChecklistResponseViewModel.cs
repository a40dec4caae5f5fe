/*
 * Wraps one checklist response entity for binding. Each wrapper property reads through to the
 * entity and yields null or false when there is none. A set runs the Changing hook, which may
 * rewrite the value; it writes and marks dirty only on a real change, and it raises
 * PropertyChanged either way. SelectedType and IsDuplicate live only in the view-model: assigning
 * SelectedType through its setter copies the type's id and description into the entity and clears
 * IsDuplicate, while SetSelectedType only stores it. The context constructors build a new entity
 * and add the type and description validations.
 */
using System;
using System.ComponentModel;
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
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary {
	#region MOCLibraryTaskDocumentChecklistResponseViewModel
	/// <summary>
	/// MOCLibraryTaskDocumentChecklistResponseViewModel public class.
	/// The view-model  for MOCLibraryTaskDocumentChecklistResponse data.
	/// </summary>
	public partial class MOCLibraryTaskDocumentChecklistResponseViewModel: BaseEntityWrapper<MOCLibraryTaskDocumentChecklistResponse>{
		#region Events
		/// <summary>
		/// Set by the owning collection: Create assigns its outer change callback and AddItem
		/// assigns its command refresh.
		/// </summary>
		public Action ExternalChanges;
		#endregion

		#region Members
			/// <summary>
			/// Written by the collection's ValidateItem when another live row has the same type
			/// MoaId.
			/// </summary>
			private bool _isDuplicate;
			/// <summary>
			/// Not stored in the entity; only its MoaId and MoaDescription are copied there.
			/// </summary>
			private MOCAttributeLookup _selectedType;
		#endregion		

		#region Wrapper properties

		/// <summary>
		/// Wrapper for MtcId.
		/// </summary>
		public string MtcId {
			get {
				return (Entity != null) ? Entity.MtcId : null;
			}
			// With no entity the assignment is ignored entirely, including the notification.
			set {
				if(Entity != null) {
					OnMtcIdChanging(ref value);
				
					// Equals on two equal strings returns true, so re-entering the same text
					// neither marks dirty nor calls the Changed hook.
					if (!Equals(Entity.MtcId, value)) {
						Entity.MtcId = value;
						AddConditionalIsDirty();
						OnMtcIdChanged();
					}

					#pragma warning disable 618
					// Raised even when the value did not change, so bindings refresh after a
					// Changing hook rewrites the input.
					RaisePropertyChanged(()=>MtcId);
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
		/// Wrapper for MoaIdChecklist.
		/// </summary>
		public string MoaIdChecklist {
			get {
				return (Entity != null) ? Entity.MoaIdChecklist : null;
			}
			set {
				if(Entity != null) {
					OnMoaIdChecklistChanging(ref value);
				
					// Normally filled by OnSelectedTypeChanged from the chosen type's MoaId.
					if (!Equals(Entity.MoaIdChecklist, value)) {
						Entity.MoaIdChecklist = value;
						AddConditionalIsDirty();
						OnMoaIdChecklistChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>MoaIdChecklist);
				}	
			}
		}

		/// <summary>
		/// Wrapper for ChecklistDescription.
		/// </summary>
		public string ChecklistDescription {
			get {
				return (Entity != null) ? Entity.ChecklistDescription : null;
			}
			set {
				if(Entity != null) {
					OnChecklistDescriptionChanging(ref value);
				
					// Filled by OnSelectedTypeChanged from the type's MoaDescription and kept
					// apart from the user-entered Description.
					if (!Equals(Entity.ChecklistDescription, value)) {
						Entity.ChecklistDescription = value;
						AddConditionalIsDirty();
						OnChecklistDescriptionChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>ChecklistDescription);
				}	
			}
		}

		/// <summary>
		/// Wrapper for Description.
		/// </summary>
		public string Description {
			get {
				return (Entity != null) ? Entity.Description : null;
			}
			set {
				if(Entity != null) {
					OnDescriptionChanging(ref value);
				
					if (!Equals(Entity.Description, value)) {
						Entity.Description = value;
						AddConditionalIsDirty();
						OnDescriptionChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>Description);
				}	
			}
		}

		/// <summary>
		/// Wrapper for IsRequired.
		/// </summary>
		public bool IsRequired {
			get {
				return (Entity != null) ? Entity.IsRequired : false;
			}
			set {
				if(Entity != null) {
					OnIsRequiredChanging(ref value);
				
					if (!Equals(Entity.IsRequired, value)) {
						Entity.IsRequired = value;
						AddConditionalIsDirty();
						OnIsRequiredChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>IsRequired);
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
				
					// The collection's ExecuteDelete sets this for rows that have an MtcId, making
					// a soft delete that the count and duplicate checks skip.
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
		/// Wrapper for ChecklistStatusId.
		/// </summary>
		public string ChecklistStatusId {
			get {
				return (Entity != null) ? Entity.ChecklistStatusId : null;
			}
			set {
				if(Entity != null) {
					OnChecklistStatusIdChanging(ref value);
				
					if (!Equals(Entity.ChecklistStatusId, value)) {
						Entity.ChecklistStatusId = value;
						AddConditionalIsDirty();
						OnChecklistStatusIdChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>ChecklistStatusId);
				}	
			}
		}

		/// <summary>
		/// Wrapper for ChecklistStatusDescription.
		/// </summary>
		public string ChecklistStatusDescription {
			get {
				return (Entity != null) ? Entity.ChecklistStatusDescription : null;
			}
			set {
				if(Entity != null) {
					OnChecklistStatusDescriptionChanging(ref value);
				
					if (!Equals(Entity.ChecklistStatusDescription, value)) {
						Entity.ChecklistStatusDescription = value;
						AddConditionalIsDirty();
						OnChecklistStatusDescriptionChanged();
					}

					#pragma warning disable 618
					RaisePropertyChanged(()=>ChecklistStatusDescription);
				}	
			}
		}
		public bool IsDuplicate {
			get {
				return _isDuplicate;
			}
			set {
				// Set raises the change only when the value differs.
				Set(() => IsDuplicate, ref _isDuplicate, value);
			}
			
		}
		public MOCAttributeLookup SelectedType {
			get {
				return _selectedType;
			}
			set {
				// Set returns false for the same instance, so reassigning the current type does
				// not recopy fields or clear IsDuplicate.
				if (Set(() => SelectedType, ref _selectedType, value)) {
					OnSelectedTypeChanged();
				}
			}
			
		}
		#endregion
			
		#region Constructors
		/// <summary>
		/// Starts dirty tracking at once by passing true.
		/// </summary>
		public MOCLibraryTaskDocumentChecklistResponseViewModel(INavigationContext context)
			: this(context, true)
		{
		}

			/// <summary>
			/// Always wraps a new empty entity; OnCreated runs before the validations are
			/// registered.
			/// </summary>
			public MOCLibraryTaskDocumentChecklistResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryTaskDocumentChecklistResponse(), context, true, isStartMarkingDirty, true) {
				OnCreated();
				OnInitialised();
			}
			
		#endregion

		#region Methods

		/// <summary>
		/// Bypasses OnSelectedTypeChanged, so the entity fields, IsDuplicate and the dirty state
		/// are untouched; this suits showing the type of an existing row.
		/// </summary>
		public void SetSelectedType(MOCAttributeLookup type) {
			_selectedType = type;
			#pragma warning disable 618
			RaisePropertyChanged(()=>SelectedType);
		}

		private void OnInitialised(){
			CreateValidations();
		}

		/// <summary>
		/// Tells the base entity wrapper what it needs to validate. 
		/// </summary>
		private void CreateValidations(){
			#pragma warning disable 618
		// An empty string means valid; any other text is the error shown for that property.
		AddPropertyValidation(()=>SelectedType,()=>SelectedType == null ? "Type cannot be blank.": string.Empty);
		AddPropertyValidation(()=>Description,()=>string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank.": string.Empty);
		}

		void RaiseExternalChanges() {
			if (ExternalChanges != null) {
				ExternalChanges();
			}
		}
		private void OnSelectedTypeChanged() {
			// A null type leaves MoaIdChecklist and ChecklistDescription as they were. Each
			// assignment goes through its wrapper setter, so each field that changes is marked
			// dirty separately.
			if (_selectedType != null) {
				MoaIdChecklist = _selectedType.MoaId;
				ChecklistDescription = _selectedType.MoaDescription;
				IsDuplicate = false;
			}
			
		}
		#endregion
		/// <summary>
		/// Partial hooks; under C# rules, any hook with no implementation is dropped together with
		/// its calls.
		/// </summary>
		partial void OnMtcIdChanging(ref string value);
		partial void OnMtcIdChanged();
		partial void OnMtdIdChanging(ref string value);
		partial void OnMtdIdChanged();
		partial void OnMoaIdChecklistChanging(ref string value);
		partial void OnMoaIdChecklistChanged();
		partial void OnChecklistDescriptionChanging(ref string value);
		partial void OnChecklistDescriptionChanged();
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnIsRequiredChanging(ref bool value);
		partial void OnIsRequiredChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnChecklistStatusIdChanging(ref string value);
		partial void OnChecklistStatusIdChanged();
		partial void OnChecklistStatusDescriptionChanging(ref string value);
		partial void OnChecklistStatusDescriptionChanged();
		/// <summary>
		/// Wraps an existing entity without calling OnCreated or OnInitialised, so the validations
		/// are not added here.
		/// </summary>
		public MOCLibraryTaskDocumentChecklistResponseViewModel(MOCLibraryTaskDocumentChecklistResponse entity, INavigationContext context)
			: base(entity, context, false, true, true)
		{
		}

	}
	#endregion
}
