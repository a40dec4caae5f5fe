/*
 * Wraps an e-form template entity so that its fields can be bound and validated. Each property
 * reads from and writes to the wrapped Entity and does nothing on write when no entity is set. On
 * a real change it updates the entity, marks it dirty and calls a Changed hook. Changes to
 * IsFormSelected, IsActiveSs2 and IsApplicableToAllVessel are passed on to outside listeners
 * through public Action fields. CreateValidations holds the blank-field rules, two of which depend
 * on EformType. The form-group command fetches the template again from the service and keeps only
 * its main attributes whose bit is set.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Eforms;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer;
using System.Collections.Generic;
using EformTemplate = EvraTo.Contracts.DtoClasses.EformTemplate;
using EformType = EvraTo.Contracts.DtoClasses.EformType;

namespace EvraTo.Framework.Common.Module.ViewModel.Eforms
{
	public partial class EformTemplateViewModel : BaseEntityWrapper<EformTemplate>
	{
		#region Members

		/// <summary>
		/// Listeners set by the owner of this view model; each is invoked only when non-null, so
		/// leaving one unset is allowed.
		/// </summary>
		public Action OnFormSelectionChanged;
		public Action OnApplicableToVesselChanged;
		public Action OnIsActiveSs2ValueChanged;

		/// <summary>
		/// Filled by GetEFormDetailsAsync with the filtered attribute list; it stays null until
		/// that load succeeds with a non-null attribute list.
		/// </summary>
		private List<EFormMaintainerAttributeDetailResponse> _selectedFormGroups;

		public List<EFormMaintainerAttributeDetailResponse> SelectedFormGroups
		{
			get { return _selectedFormGroups; }
			set
			{
				Set(() => SelectedFormGroups, ref _selectedFormGroups, value);
			}
		}

		private bool _isFormSelected;

		public bool IsFormSelected
		{
			get { return _isFormSelected; }
			set
			{
				// Set returns true only when the value actually differs, so assigning the current
				// value again does not fire OnFormSelectionChanged.
				if (Set(() => IsFormSelected, ref _isFormSelected, value))
				{
					if (OnFormSelectionChanged != null)
					{
						OnFormSelectionChanged();
					}
				}
			}
		}

		private RelayCommand _getSelectedFormGroupsCommand;

		public RelayCommand GetSelectedFormGroupsCommand
		{
			// Created on first access and cached; Cleanup nulls the field, so a later access
			// builds a new command.
			get { return _getSelectedFormGroupsCommand ?? (_getSelectedFormGroupsCommand = new RelayCommand(GetSelectedFormGroups, CanGetSelectedFormGroups)); }
		}
		#endregion

		/// <summary>
		/// Every entity-backed property below follows this pattern: the Changing hook may rewrite
		/// the value, the entity is updated and marked dirty only on a real change, and
		/// PropertyChanged is raised either way.
		/// </summary>
		public string Description
		{
			get { return Entity != null ? Entity.Description : default(string); }
			set
			{
				if (Entity != null)
				{
					// The value is passed by ref, so a hook body can replace it before the
					// comparison; the comparison and the stored value then use the replaced value.
					OnDescriptionChanging(ref value);
					// object.Equals handles null on either side, so null-to-null counts as no
					// change and does not mark the entity dirty.
					if (!object.Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
						OnDescriptionChanged();
					}
					// Raised even when nothing changed, so a binding shows the value the Changing
					// hook settled on rather than what the user typed.
					RaisePropertyChanged(() => Description);
				}
			}
		}

		public string EformTemplateId
		{
			get { return Entity != null ? Entity.EformTemplateId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnEformTemplateIdChanging(ref value);
					if (!object.Equals(Entity.EformTemplateId, value))
					{
						Entity.EformTemplateId = value;
						AddConditionalIsDirty();
						OnEformTemplateIdChanged();
					}
					RaisePropertyChanged(() => EformTemplateId);
				}
			}
		}

		public string EformType
		{
			get { return Entity != null ? Entity.EformType : default(string); }
			set
			{
				if (Entity != null)
				{
					OnEformTypeChanging(ref value);
					if (!object.Equals(Entity.EformType, value))
					{
						Entity.EformType = value;
						AddConditionalIsDirty();
						OnEformTypeChanged();
					}
					RaisePropertyChanged(() => EformType);
				}
			}
		}

		public string EformTypeId
		{
			get { return Entity != null ? Entity.EformTypeId : default(string); }
			set
			{
				if (Entity != null)
				{
					OnEformTypeIdChanging(ref value);
					if (!object.Equals(Entity.EformTypeId, value))
					{
						Entity.EformTypeId = value;
						AddConditionalIsDirty();
						OnEformTypeIdChanged();
					}
					RaisePropertyChanged(() => EformTypeId);
				}
			}
		}

		/// <summary>
		/// For nullable flags, null and false are different values: object.Equals(null, false) is
		/// false, so moving from null to false marks the entity dirty.
		/// </summary>
		public Nullable<bool> EtpIsMandatory
		{
			get { return Entity != null ? Entity.EtpIsMandatory : default(Nullable<bool>); }
			set
			{
				if (Entity != null)
				{
					OnEtpIsMandatoryChanging(ref value);
					if (!object.Equals(Entity.EtpIsMandatory, value))
					{
						Entity.EtpIsMandatory = value;
						AddConditionalIsDirty();
						OnEtpIsMandatoryChanged();
					}
					RaisePropertyChanged(() => EtpIsMandatory);
				}
			}
		}

		public string FormName
		{
			get { return Entity != null ? Entity.FormName : default(string); }
			set
			{
				if (Entity != null)
				{
					OnFormNameChanging(ref value);
					if (!object.Equals(Entity.FormName, value))
					{
						Entity.FormName = value;
						AddConditionalIsDirty();
						OnFormNameChanged();
					}
					RaisePropertyChanged(() => FormName);
				}
			}
		}

		public string Interval
		{
			get { return Entity != null ? Entity.Interval : default(string); }
			set
			{
				if (Entity != null)
				{
					OnIntervalChanging(ref value);
					if (!object.Equals(Entity.Interval, value))
					{
						Entity.Interval = value;
						AddConditionalIsDirty();
						OnIntervalChanged();
					}
					RaisePropertyChanged(() => Interval);
				}
			}
		}

		public Nullable<bool> IsActive
		{
			get { return Entity != null ? Entity.IsActive : default(Nullable<bool>); }
			set
			{
				if (Entity != null)
				{
					OnIsActiveChanging(ref value);
					if (!object.Equals(Entity.IsActive, value))
					{
						Entity.IsActive = value;
						AddConditionalIsDirty();
						OnIsActiveChanged();
					}
					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		/// <summary>
		/// A real change here runs OnIsActiveSs2Changed, which forwards to the
		/// OnIsActiveSs2ValueChanged listener.
		/// </summary>
		public bool IsActiveSs2
		{
			get { return Entity != null ? Entity.IsActiveSs2 : default(bool); }
			set
			{
				if (Entity != null)
				{
					OnIsActiveSs2Changing(ref value);
					if (!object.Equals(Entity.IsActiveSs2, value))
					{
						Entity.IsActiveSs2 = value;
						AddConditionalIsDirty();
						OnIsActiveSs2Changed();
					}
					RaisePropertyChanged(() => IsActiveSs2);
				}
			}
		}

		/// <summary>
		/// A real change here runs OnIsApplicableToAllVesselChanged, which forwards to the
		/// OnApplicableToVesselChanged listener.
		/// </summary>
		public Nullable<bool> IsApplicableToAllVessel
		{
			get { return Entity != null ? Entity.IsApplicableToAllVessel : default(Nullable<bool>); }
			set
			{
				if (Entity != null)
				{
					OnIsApplicableToAllVesselChanging(ref value);
					if (!object.Equals(Entity.IsApplicableToAllVessel, value))
					{
						Entity.IsApplicableToAllVessel = value;
						AddConditionalIsDirty();
						OnIsApplicableToAllVesselChanged();
					}
					RaisePropertyChanged(() => IsApplicableToAllVessel);
				}
			}
		}

		public bool IsDeprecated
		{
			get { return Entity != null ? Entity.IsDeprecated : default(bool); }
			set
			{
				if (Entity != null)
				{
					OnIsDeprecatedChanging(ref value);
					if (!object.Equals(Entity.IsDeprecated, value))
					{
						Entity.IsDeprecated = value;
						AddConditionalIsDirty();
						OnIsDeprecatedChanged();
					}
					RaisePropertyChanged(() => IsDeprecated);
				}
			}
		}

		public string KeyField
		{
			get { return Entity != null ? Entity.KeyField : default(string); }
			set
			{
				if (Entity != null)
				{
					OnKeyFieldChanging(ref value);
					if (!object.Equals(Entity.KeyField, value))
					{
						Entity.KeyField = value;
						AddConditionalIsDirty();
						OnKeyFieldChanged();
					}
					RaisePropertyChanged(() => KeyField);
				}
			}
		}

		/// <summary>
		/// Arrays are compared by reference through object.Equals, so assigning a new array with
		/// identical bytes still counts as a change and marks the entity dirty.
		/// </summary>
		public byte[] TemplateByteStream
		{
			get { return Entity != null ? Entity.TemplateByteStream : default(byte[]); }
			set
			{
				if (Entity != null)
				{
					OnTemplateByteStreamChanging(ref value);
					if (!object.Equals(Entity.TemplateByteStream, value))
					{
						Entity.TemplateByteStream = value;
						AddConditionalIsDirty();
						OnTemplateByteStreamChanged();
					}
					RaisePropertyChanged(() => TemplateByteStream);
				}
			}
		}

		public string TemplateHtmlContent
		{
			get { return Entity != null ? Entity.TemplateHtmlContent : default(string); }
			set
			{
				if (Entity != null)
				{
					OnTemplateHtmlContentChanging(ref value);
					if (!object.Equals(Entity.TemplateHtmlContent, value))
					{
						Entity.TemplateHtmlContent = value;
						AddConditionalIsDirty();
						OnTemplateHtmlContentChanged();
					}
					RaisePropertyChanged(() => TemplateHtmlContent);
				}
			}
		}

		public string Version
		{
			get { return Entity != null ? Entity.Version : default(string); }
			set
			{
				if (Entity != null)
				{
					OnVersionChanging(ref value);
					if (!object.Equals(Entity.Version, value))
					{
						Entity.Version = value;
						AddConditionalIsDirty();
						OnVersionChanged();
					}
					RaisePropertyChanged(() => Version);
				}
			}
		}

		public string EformTypeDescription
		{
			get { return Entity != null ? Entity.EformTypeDescription : default(string); }
			set
			{
				if (Entity != null)
				{
					OnEformTypeDescriptionChanging(ref value);
					if (!object.Equals(Entity.EformTypeDescription, value))
					{
						Entity.EformTypeDescription = value;
						AddConditionalIsDirty();
						OnEformTypeDescriptionChanged();
					}
					RaisePropertyChanged(() => EformTypeDescription);
				}
			}
		}

		public string FormGroupDesc
		{
			get { return Entity != null ? Entity.FormGroupDesc : default(string); }
			set
			{
				if (Entity != null)
				{
					OnFormGroupDescChanging(ref value);
					if (!object.Equals(Entity.FormGroupDesc, value))
					{
						Entity.FormGroupDesc = value;
						AddConditionalIsDirty();
						OnFormGroupDescChanged();
					}
					RaisePropertyChanged(() => FormGroupDesc);
				}
			}
		}

		/// <summary>
		/// Besides holding data, this count gates the form-group command: CanGetSelectedFormGroups
		/// requires it to be above zero.
		/// </summary>
		public int FormGroupCount
		{
			get { return Entity != null ? Entity.FormGroupCount : default(int); }
			set
			{
				if (Entity != null)
				{
					OnFormGroupCountChanging(ref value);
					if (!object.Equals(Entity.FormGroupCount, value))
					{
						Entity.FormGroupCount = value;
						AddConditionalIsDirty();
						OnFormGroupCountChanged();
					}
					RaisePropertyChanged(() => FormGroupCount);
				}
			}
		}

		public int MappedVesselCount
		{
			get { return Entity != null ? Entity.MappedVesselCount : default(int); }
			set
			{
				if (Entity != null)
				{
					OnMappedVesselCountChanging(ref value);
					if (!object.Equals(Entity.MappedVesselCount, value))
					{
						Entity.MappedVesselCount = value;
						AddConditionalIsDirty();
						OnMappedVesselCountChanged();
					}
					RaisePropertyChanged(() => MappedVesselCount);
				}
			}
		}

		public string VlkIdDataSource
		{
			get { return Entity != null ? Entity.VlkIdDataSource : default(string); }
			set
			{
				if (Entity != null)
				{
					OnVlkIdDataSourceChanging(ref value);
					if (!object.Equals(Entity.VlkIdDataSource, value))
					{
						Entity.VlkIdDataSource = value;
						AddConditionalIsDirty();
						OnVlkIdDataSourceChanged();
					}
					RaisePropertyChanged(() => VlkIdDataSource);
				}
			}
		}

		#region Constructor


		/// <summary>
		/// Starts from a fresh, empty EformTemplate flagged as new, with validation on property
		/// change. The OnCreated hook runs before OnInitialised.
		/// </summary>
		public EformTemplateViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EformTemplate(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Declared and given its body here, so the IsActiveSs2 setter always reaches the listener
		/// forwarding.
		/// </summary>
		partial void OnIsActiveSs2Changed();
		partial void OnIsActiveSs2Changed()
		{
			if (OnIsActiveSs2ValueChanged != null)
			{
				OnIsActiveSs2ValueChanged();
			}
		}

		/// <summary>
		/// Same forwarding as above, for the vessel-applicability flag.
		/// </summary>
		partial void OnIsApplicableToAllVesselChanged();
		partial void OnIsApplicableToAllVesselChanged()
		{
			if (OnApplicableToVesselChanged != null)
			{
				OnApplicableToVesselChanged();
			}
		}

		#region private methods

		/// <summary>
		/// Each rule returns an empty string when valid and a message otherwise. The labels are
		/// display names, not property names: Description reports "Form Name" and EformTypeId
		/// reports "Eform Folder".
		/// </summary>
		private void CreateValidations()
		{
			AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? string.Format("{0} cannot be blank", "Form Name") : string.Empty);
			AddPropertyValidation(() => EformTypeId, () => string.IsNullOrWhiteSpace(EformTypeId) ? string.Format("{0} cannot be blank", "Eform Folder") : string.Empty);
			AddPropertyValidation(() => Version, () => string.IsNullOrWhiteSpace(Version) ? string.Format("{0} cannot be blank", "Version") : string.Empty);

			// HTML content is required only for HTML templates, compared after ToUpper. For
			// example, EformType "html" with blank content gives "HTML Template cannot be blank",
			// while EformType "PDF" yields no error from this rule.
			AddPropertyValidation(() => TemplateHtmlContent, () => !string.IsNullOrWhiteSpace(EformType) && EformType.ToUpper() == "HTML" && string.IsNullOrWhiteSpace(TemplateHtmlContent) ? string.Format("{0} cannot be blank", "HTML Template") : string.Empty);
			// Mirror of the HTML rule: FormName is required only when EformType is "PDF" in any
			// letter case.
			AddPropertyValidation(() => FormName, () => !string.IsNullOrWhiteSpace(EformType) && EformType.ToUpper() == "PDF" && string.IsNullOrWhiteSpace(FormName) ? string.Format("{0} cannot be blank", "Template Name") : string.Empty);
			AddPropertyValidation(() => KeyField, () => string.IsNullOrWhiteSpace(KeyField) ? string.Format("{0} cannot be blank", "Key Field") : string.Empty);
		}

		/// <summary>
		/// Both an id and at least one form group are needed. For example, id "T1" with
		/// FormGroupCount 0 gives false, and the command cannot run.
		/// </summary>
		private bool CanGetSelectedFormGroups()
		{
			return !string.IsNullOrWhiteSpace(EformTemplateId) && FormGroupCount > 0;
		}

		private void GetSelectedFormGroups()
		{
			// The returned task is not awaited, so the command returns at once while the load
			// carries on in the background.
			Task.WhenAll(GetEFormDetailsAsync());
		}

		private async Task GetEFormDetailsAsync()
		{
			// Replaces the token from any earlier call with a new one before starting this
			// request.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			EformTemplateResponse latestEntity = null;
			// The busy counter raised here is always lowered in the finally block, even when the
			// call is cancelled or throws.
			AddIsBusy();
			try
			{
				// On cancellation the exception is swallowed and latestEntity stays null, so
				// SelectedFormGroups keeps its previous value.
				latestEntity = await VMService.DataService.SSMarineAPI.GetEformTemplatesEntity(EformTemplateId, token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			if (latestEntity != null)
			{
				if (latestEntity.AttributesList != null)
				{
					// Keeps only attributes whose type equals the Main key and whose bit value is
					// true. A new list instance is always assigned, so Set sees a change and
					// notifies bindings.
					SelectedFormGroups = new List<EFormMaintainerAttributeDetailResponse>(latestEntity.AttributesList.Where(x => x.VlkIdAttributeType == EnumsHelper.GetKeyValue(EFormAttributeEnum.Main) && x.EtaAttributeValueBit));
				}
			}
		}

		/// <summary>
		/// Drops the cached command and the SS2 listener before base cleanup, so this view model no
		/// longer holds the caller's delegate.
		/// </summary>
		public override void Cleanup()
		{
			_getSelectedFormGroupsCommand = null;
			OnIsActiveSs2ValueChanged = null;
			base.Cleanup();
		}
		#endregion
		/// <summary>
		/// Declarations only. When another part of the class gives one a body, the matching setter
		/// calls it; otherwise the call does nothing.
		/// </summary>
		partial void OnDescriptionChanging(ref string value);
		partial void OnDescriptionChanged();
		partial void OnEformTemplateIdChanging(ref string value);
		partial void OnEformTemplateIdChanged();
		partial void OnEformTypeChanging(ref string value);
		partial void OnEformTypeChanged();
		partial void OnEformTypeIdChanging(ref string value);
		partial void OnEformTypeIdChanged();
		partial void OnEtpIsMandatoryChanging(ref Nullable<bool> value);
		partial void OnEtpIsMandatoryChanged();
		partial void OnFormNameChanging(ref string value);
		partial void OnFormNameChanged();
		partial void OnIntervalChanging(ref string value);
		partial void OnIntervalChanged();
		partial void OnIsActiveChanging(ref Nullable<bool> value);
		partial void OnIsActiveChanged();
		partial void OnIsActiveSs2Changing(ref bool value);
		partial void OnIsApplicableToAllVesselChanging(ref Nullable<bool> value);
		partial void OnIsDeprecatedChanging(ref bool value);
		partial void OnIsDeprecatedChanged();
		partial void OnKeyFieldChanging(ref string value);
		partial void OnKeyFieldChanged();
		partial void OnTemplateByteStreamChanging(ref byte[] value);
		partial void OnTemplateByteStreamChanged();
		partial void OnTemplateHtmlContentChanging(ref string value);
		partial void OnTemplateHtmlContentChanged();
		partial void OnVersionChanging(ref string value);
		partial void OnVersionChanged();
		partial void OnEformTypeDescriptionChanging(ref string value);
		partial void OnEformTypeDescriptionChanged();
		partial void OnFormGroupDescChanging(ref string value);
		partial void OnFormGroupDescChanged();
		partial void OnFormGroupCountChanging(ref int value);
		partial void OnFormGroupCountChanged();
		partial void OnMappedVesselCountChanging(ref int value);
		partial void OnMappedVesselCountChanged();
		partial void OnVlkIdDataSourceChanging(ref string value);
		partial void OnVlkIdDataSourceChanged();
	}
	#endregion
}
