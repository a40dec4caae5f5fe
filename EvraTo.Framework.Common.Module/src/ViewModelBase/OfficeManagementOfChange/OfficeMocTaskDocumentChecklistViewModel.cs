using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange
{

    /// <summary>
    /// git: OfficeMocTaskDocumentChecklistViewModel: ViewModel class for TM_OfficeMocTaskDocumentChecklist entity
    /// </summary>
    /// <seealso cref="BaseEntityWrapper{OfficeMocTaskDocumentChecklist}" />
    public partial class OfficeMocTaskDocumentChecklistViewModel : BaseEntityWrapper<OfficeMocTaskDocumentChecklist>
    {
        /// <summary>
        /// The external changes.
        /// </summary>
        public Action ExternalChanges;

        #region private methods

        private bool _isDuplicate;

        /// <summary>
        /// Sets the type of the selected.
        /// </summary>
        /// <param name="type">The type.</param>
        public void SetSelectedType(OfficeMOCAttributeLookup type)
        {
            // The backing field is set directly, so OnSelectedTypeChanged does not run and
            // MoaIdChecklist, ChecklistDescription and IsDuplicate keep their current values.
            _selectedType = type;
            RaisePropertyChanged(() => SelectedType);
        }


        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // An empty string means the value passes; any other text is shown as the error.
            AddPropertyValidation(() => SelectedType,
                                      () => SelectedType == null ? "Type cannot be blank." : string.Empty);

            AddPropertyValidation(() => Description,
                                      () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // ExternalChanges is an optional callback, so nothing is raised when no owner has
            // attached one.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private OfficeMOCAttributeLookup _selectedType;

      
        /// <summary>
        /// Handles the <see cref="E:SelectedTypeChanged" /> event.
        /// </summary>
        private void OnSelectedTypeChanged()
        {
            // Clearing the type leaves the earlier checklist id and description in place.
            if (_selectedType != null)
            {
                MoaIdChecklist = _selectedType.MoaId;
                ChecklistDescription = _selectedType.MoaDescription;
                // Picking a new type clears the duplicate mark until it is checked again.
                IsDuplicate = false;
            }
        }

        #endregion
    }
}
