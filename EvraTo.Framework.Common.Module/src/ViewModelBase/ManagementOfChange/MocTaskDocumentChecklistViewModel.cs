#region Using

using System;
using System.ComponentModel;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	/// <summary>
	/// The view model for a MocTaskDocumentChecklist entity.
	/// </summary>
	public partial class MocTaskDocumentChecklistViewModel : BaseEntityWrapper<MocTaskDocumentChecklist>
	{
		#region Field

		// This operation is executed to update the exernal view model from the Original View Model

		// will call external changes if any value changes
		public Action ExternalChanges;
		private bool _isDuplicate;

		#endregion

		private MOCAttributeLookup _selectedType;

		/// <summary>
		/// Sets the backing field directly, so OnSelectedTypeChanged does not run and
		/// MoaIdChecklist and ChecklistDescription are not overwritten when loading an existing
		/// row.
		/// </summary>
		public void SetSelectedType(MOCAttributeLookup type)
		{
			this._selectedType = type;
			RaisePropertyChanged(() => SelectedType);
		}

		private void CreateValidations()
		{
			AddPropertyValidation(() => SelectedType, () => SelectedType == null ? "Type cannot be blank." : string.Empty);

			AddPropertyValidation(() => Description,
				() => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
		}

		private void RaiseExternalChanges()
		{
			if (this.ExternalChanges != null)
			{
				this.ExternalChanges();
			}
		}

		/// <summary>
		/// if selected type is not null update necessary property values
		/// </summary>
		private void OnSelectedTypeChanged()
		{
			// Choosing a type copies its id and description into the checklist entry and clears
			// the duplicate flag; a null selection leaves them unchanged.
			if (this._selectedType != null)
			{
				MoaIdChecklist = this._selectedType.MoaId;
				ChecklistDescription = this._selectedType.MoaDescription;
				IsDuplicate = false;
			}
		}
	}
}
