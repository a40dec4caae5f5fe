/*
 * Presents the joining date and relief due date of a wrapped senior officer record as bindable
 * properties that read from and write to the entity, reporting each change through
 * AddConditionalIsDirty and a property-changed notification.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardSeniorOfficerViewModel : BaseEntityWrapper<OnboardSeniorOfficer>
    {
        public DateTime? JoiningDate
        {
            get => Entity?.JoiningDate;
            set
            {
                if (Entity != null)
                {
                    // A value equal to the stored one skips the dirty marking, so rebinding the
                    // same date does not flag the record as edited.
                    if (!Object.Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }

        public DateTime? ReliefDueDate
        {
            get => Entity?.ReliefDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReliefDueDate, value))
                    {
                        Entity.ReliefDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReliefDueDate);
                }
            }
        }
    }
}
