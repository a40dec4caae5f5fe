/*
 * Exposes the start date, end date and active flag of a wrapped onboard crew member detail entity
 * as bindable view-model properties. Each getter reads through to Entity and yields null while no
 * entity is wrapped. Each setter writes to the entity, marks the wrapper dirty only when the value
 * actually changes, and raises a property-changed notification.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardCrewMemberDetailViewModel : BaseEntityWrapper<OnboardCrewMemberDetail>
    {
        public Action OnSelected;
        private bool _isSelected;

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the nullable values, so setting the same date again,
                    // or null over null, leaves the dirty state untouched while the notification
                    // below still fires.
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public bool? IsActive
        {
            get => Entity?.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
    }
}
