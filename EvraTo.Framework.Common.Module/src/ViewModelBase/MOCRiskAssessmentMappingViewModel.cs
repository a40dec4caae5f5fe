/*
 * Exposes a mapping entity's ModId for binding, with the same write-through and dirty-tracking
 * pattern as the other wrappers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOCRiskAssessmentMappingViewModel : BaseEntityWrapper<MOCRiskAssessmentMapping>
    {
        #region Props

        /// <summary>
        /// Reads null with no entity and drops writes then; otherwise only a changed value adds
        /// dirtiness, while notification is raised on every set.
        /// </summary>
        public string ModId
        {
            get => Entity?.ModId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

       
        #endregion
    }
}
