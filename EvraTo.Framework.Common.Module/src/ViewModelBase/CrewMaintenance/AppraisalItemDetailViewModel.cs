/*
 * Wraps one appraisal scale detail line: its selected and deleted flags, plus a scale description
 * that must not be blank. OnScaleDescriptionChanged keeps IsDescriptionAdded in line with the
 * description text.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class AppraisalItemDetailViewModel : BaseEntityWrapper<AppraisalItemDetail>
    {
        #region fields

        private string _scaleName;
        private bool _isDescriptionAdded;

        #endregion

        #region Properties Only
        /// <summary>
        /// The changing hook can alter value by ref; the changed hook and the dirty mark run only
        /// on a real change, while PropertyChanged is always raised when an entity exists.
        /// </summary>
        public bool? IsSelected
        {
            get { return Entity?.IsSelected; }
            set
            {

                if (Entity == null) return;
                OnIsSelectedChanging(ref value);
                if (!Equals(Entity.IsSelected, value))
                {
                    Entity.IsSelected = value;
                    AddConditionalIsDirty();
                    OnIsSelectedChanged();
                }
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity == null) return;
                OnIsDeletedChanging(ref value);
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        #endregion

        #region Event handler

        /// <summary>
        /// Marks the wrapper dirty on every description change, even when the text ends up blank.
        /// </summary>
        private void OnScaleDescriptionChanged()
        {
            AddIsDirty();
            // Reset first so that clearing the description sets the flag back to false. For
            // example, "Good" gives true, and a later "  " gives false.
            IsDescriptionAdded = false;
            if (!string.IsNullOrWhiteSpace(ScaleDescription))
            {
                IsDescriptionAdded = true;
            }
        }
        #endregion

        #region Methods


        private void CreateValidations()
        {
            // Whitespace-only text counts as blank.
            AddPropertyValidation(() => ScaleDescription, () => string.IsNullOrWhiteSpace(ScaleDescription) ? "Scale description cannot be blank." : null);
        }
        #endregion
    }
}
