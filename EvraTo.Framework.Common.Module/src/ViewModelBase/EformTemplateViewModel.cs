/*
 * Wraps an EformTemplate entity as a bindable view model. Each property reads from and writes to
 * the wrapped entity, adds the dirty mark only when a value actually changes, and raises a change
 * notification whenever an entity is present. Changes to IsActiveSs2 and IsApplicableToAllVessel
 * also fire public callbacks that an owner can assign. Validation rules are registered against
 * property expressions, with messages built from display labels. The form-group command is enabled
 * only for a template that has an id and groups; it starts an asynchronous fetch of the template's
 * details and publishes the flagged form-group attributes through SelectedFormGroups.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model.Marine.Eforms;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class EformTemplateViewModel : BaseEntityWrapper<EformTemplate>
	{
		public Action OnFormSelectionChanged;
		/// <summary>
		/// Callback run after IsApplicableToAllVessel changes to a different value; when left null,
		/// nothing is called.
		/// </summary>
		public Action OnApplicableToVesselChanged;
		/// <summary>
		/// Callback run after IsActiveSs2 changes to a different value; when left null, nothing is
		/// called.
		/// </summary>
		public Action OnIsActiveSs2ValueChanged;
		/// <summary>
		/// Form-group attributes from the last fetch that returned an attribute list; null until
		/// such a fetch completes.
		/// </summary>
		private List<EFormMaintainerAttributeDetailResponse> _selectedFormGroups;
		private bool _isFormSelected;
		/// <summary>
		/// Every entity-backed property follows one pattern. With no entity, the getter yields the
		/// type's empty value and the setter does nothing. With an entity, the dirty mark is added
		/// only when object.Equals reports a change, but the property-changed notification is
		/// raised even when the assigned value is unchanged.
		/// </summary>
		public string Description
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.Description : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.Description, value))
					{
						base.Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Description);
				}
			}
		}

		public string EformTemplateId
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EformTemplateId : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EformTemplateId, value))
					{
						base.Entity.EformTemplateId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EformTemplateId);
				}
			}
		}

		public string EformType
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EformType : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EformType, value))
					{
						base.Entity.EformType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EformType);
				}
			}
		}

		public string EformTypeId
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EformTypeId : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EformTypeId, value))
					{
						base.Entity.EformTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EformTypeId);
				}
			}
		}

		/// <summary>
		/// Returns null when there is no entity, unlike the plain bool properties such as
		/// IsActiveSs2, which fall back to false.
		/// </summary>
		public bool? EtpIsMandatory
		{
			get
			{
				bool? result;
				if (base.Entity == null)
				{
					bool? noValue = null;
					result = noValue;
				}
				else
				{
					result = base.Entity.EtpIsMandatory;
				}
				return result;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EtpIsMandatory, value))
					{
						base.Entity.EtpIsMandatory = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool?>(() => EtpIsMandatory);
				}
			}
		}

		public string FormName
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.FormName : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.FormName, value))
					{
						base.Entity.FormName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => FormName);
				}
			}
		}

		public bool IsActiveSs2
		{
			get
			{
				return base.Entity != null && base.Entity.IsActiveSs2;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsActiveSs2, value))
					{
						base.Entity.IsActiveSs2 = value;
						AddConditionalIsDirty();
						// The callback runs only on an actual change and before the notification
						// below, so a handler already sees the new value on the entity.
						OnIsActiveSs2Changed();
					}
					RaisePropertyChanged<bool>(() => IsActiveSs2);
				}
			}
		}

		public bool? IsApplicableToAllVessel
		{
			get
			{
				bool? result;
				if (base.Entity == null)
				{
					bool? noValue = null;
					result = noValue;
				}
				else
				{
					result = base.Entity.IsApplicableToAllVessel;
				}
				return result;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsApplicableToAllVessel, value))
					{
						base.Entity.IsApplicableToAllVessel = value;
						AddConditionalIsDirty();
						// Fires OnApplicableToVesselChanged only when the value really differs, so
						// re-assigning the same value never triggers it.
						OnIsApplicableToAllVesselChanged();
					}
					RaisePropertyChanged<bool?>(() => IsApplicableToAllVessel);
				}
			}
		}

		public bool? IsActive
		{
			get
			{
				bool? result;
				if (base.Entity == null)
				{
					bool? noValue = null;
					result = noValue;
				}
				else
				{
					result = base.Entity.IsActive;
				}
				return result;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsActive, value))
					{
						base.Entity.IsActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool?>(() => IsActive);
				}
			}
		}

		public bool IsDeprecated
		{
			get
			{
				return base.Entity != null && base.Entity.IsDeprecated;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.IsDeprecated, value))
					{
						base.Entity.IsDeprecated = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool>(() => IsDeprecated);
				}
			}
		}

		public string Interval
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.Interval : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.Interval, value))
					{
						base.Entity.Interval = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Interval);
				}
			}
		}

		public string KeyField
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.KeyField : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.KeyField, value))
					{
						base.Entity.KeyField = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => KeyField);
				}
			}
		}

		public byte[] TemplateByteStream
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.TemplateByteStream : null);
			}
			set
			{
				if (base.Entity != null)
				{
					// object.Equals compares arrays by reference, so assigning a different array
					// with identical bytes still counts as a change and adds the dirty mark.
					if (!object.Equals(base.Entity.TemplateByteStream, value))
					{
						base.Entity.TemplateByteStream = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<byte[]>(() => TemplateByteStream);
				}
			}
		}

		public string TemplateHtmlContent
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.TemplateHtmlContent : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.TemplateHtmlContent, value))
					{
						base.Entity.TemplateHtmlContent = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => TemplateHtmlContent);
				}
			}
		}

		public string Version
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.Version : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.Version, value))
					{
						base.Entity.Version = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Version);
				}
			}
		}

		public string EformTypeDescription
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EformTypeDescription : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EformTypeDescription, value))
					{
						base.Entity.EformTypeDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EformTypeDescription);
				}
			}
		}

		public string FormGroupDesc
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.FormGroupDesc : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.FormGroupDesc, value))
					{
						base.Entity.FormGroupDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => FormGroupDesc);
				}
			}
		}

		public int FormGroupCount
		{
			get
			{
				// Falls back to 0 without an entity, which also keeps CanGetSelectedFormGroups
				// false.
				return (base.Entity != null) ? base.Entity.FormGroupCount : 0;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.FormGroupCount, value))
					{
						base.Entity.FormGroupCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => FormGroupCount);
				}
			}
		}

		public int MappedVesselCount
		{
			get
			{
				return (base.Entity != null) ? base.Entity.MappedVesselCount : 0;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.MappedVesselCount, value))
					{
						base.Entity.MappedVesselCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => MappedVesselCount);
				}
			}
		}

		public string VlkIdDataSource
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.VlkIdDataSource : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.VlkIdDataSource, value))
					{
						base.Entity.VlkIdDataSource = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => VlkIdDataSource);
				}
			}
		}

		/// <summary>
		/// Hands the base wrapper a new EformTemplate to wrap instead of null, passes
		/// isStartMarkingDirty through unchanged, and calls OnInitialised only after the base
		/// constructor has run.
		/// </summary>
		public EformTemplateViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new EformTemplate(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		private void OnIsActiveSs2Changed()
		{
			// The null check skips the call when no owner has assigned a callback.
			if (OnIsActiveSs2ValueChanged != null)
			{
				OnIsActiveSs2ValueChanged();
			}
		}

		private void OnIsApplicableToAllVesselChanged()
		{
			if (OnApplicableToVesselChanged != null)
			{
				OnApplicableToVesselChanged();
			}
		}

		/// <summary>
		/// Identity is the template id alone: two view models with the same id are equal whatever
		/// their other fields. Two with null ids are also equal, because object.Equals treats two
		/// nulls as equal.
		/// </summary>
		public bool Equals(EformTemplateViewModel vm)
		{
			return object.Equals(vm.EformTemplateId, EformTemplateId);
		}

		private RelayCommand _getSelectedFormGroupsCommand;

		public RelayCommand GetSelectedFormGroupsCommand
		{
			get
			{
				// Created on first access and then cached, so every binding gets the same command
				// instance, with GetSelectedFormGroups as its action and CanGetSelectedFormGroups
				// as its guard.
				return _getSelectedFormGroupsCommand ?? (_getSelectedFormGroupsCommand = new RelayCommand(GetSelectedFormGroups, CanGetSelectedFormGroups));
			}
		}

		/// <summary>
		/// Each rule returns string.Empty when valid and "&lt;label&gt; cannot be blank" otherwise.
		/// The label is a display name, which is why Description's message says "Form Name".
		/// </summary>
		private void CreateValidations()
		{
			AddPropertyValidation(() => Description, () => (!string.IsNullOrWhiteSpace(Description)) ? string.Empty : string.Format("{0} cannot be blank", "Form Name"));
			AddPropertyValidation(() => EformTypeId, () => (!string.IsNullOrWhiteSpace(EformTypeId)) ? string.Empty : string.Format("{0} cannot be blank", "Eform Folder"));
			AddPropertyValidation(() => Version, () => (!string.IsNullOrWhiteSpace(Version)) ? string.Empty : string.Format("{0} cannot be blank", "Version"));
			// Applies only when EformType upper-cases to "HTML". For example, EformType "html"
			// with a blank TemplateHtmlContent gives "HTML Template cannot be blank", while
			// EformType "PDF" with the same blank content passes.
			AddPropertyValidation(() => TemplateHtmlContent, () => (string.IsNullOrWhiteSpace(EformType) || !(EformType.ToUpper() == "HTML") || !string.IsNullOrWhiteSpace(TemplateHtmlContent)) ? string.Empty : string.Format("{0} cannot be blank", "HTML Template"));
			// The PDF counterpart requires FormName. When EformType is null or blank, both this
			// rule and the HTML rule pass.
			AddPropertyValidation(() => FormName, () => (string.IsNullOrWhiteSpace(EformType) || !(EformType.ToUpper() == "PDF") || !string.IsNullOrWhiteSpace(FormName)) ? string.Empty : string.Format("{0} cannot be blank", "Template Name"));
			AddPropertyValidation(() => KeyField, () => (!string.IsNullOrWhiteSpace(KeyField)) ? string.Empty : string.Format("{0} cannot be blank", "Key Field"));
		}

		/// <summary>
		/// Requires both a non-blank id and a positive group count. For example, id "T1" with
		/// FormGroupCount 0 yields false, so no fetch is attempted for a template without groups.
		/// </summary>
		private bool CanGetSelectedFormGroups()
		{
			if (!string.IsNullOrWhiteSpace(EformTemplateId))
			{
				return FormGroupCount > 0;
			}
			return false;
		}

		private void GetSelectedFormGroups()
		{
			// The task is not awaited, so the command returns at once and the fetch completes in
			// the background.
			var task = GetEFormDetailsAsync();
		}

		private async Task GetEFormDetailsAsync()
		{
			// Releases the previous token before creating the one for this request, so each fetch
			// runs under its own token.
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			EformTemplateResponse latestEntity = null;
			// Busy is added before the call and removed in finally, so it is cleared whether the
			// request succeeds, is cancelled or throws.
			AddIsBusy();
			try
			{
				latestEntity = await base.VMService.DataService.SSMarineAPI.GetEformTemplatesEntity(EformTemplateId, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			// A cancelled request, a null response or a response without an attribute list leaves
			// SelectedFormGroups as it was rather than clearing it.
			if (latestEntity != null && latestEntity.AttributesList != null)
			{
				// Keeps only attributes whose type key equals the FormGroup enum key and whose bit
				// value is true. A list with no such entries yields an empty list, not null.
				SelectedFormGroups = new List<EFormMaintainerAttributeDetailResponse>(from x in latestEntity.AttributesList
					where x.VlkIdAttributeType == EnumsHelper.GetKeyValue<EFormAttributeEnum>(EFormAttributeEnum.FormGroup) && x.EtaAttributeValueBit
					select x);
			}
		}

        public List<EFormMaintainerAttributeDetailResponse> SelectedFormGroups
        {
            get { return _selectedFormGroups; }
            // Raises a change notification on every assignment, even when the same list is
            // assigned again.
            set
            {
                _selectedFormGroups = value;
                RaisePropertyChanged(() => SelectedFormGroups);
            }
        }
	}
}
