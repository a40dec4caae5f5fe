/*
 * Wraps a change-over detail so that its two nullable flags and its entry date can be bound and
 * edited. While an entity exists, each setter pushes a differing value into Entity, calls
 * AddConditionalIsDirty and raises a notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RENTEVIAChangeOverDetailViewModel : BaseEntityWrapper<RENTEVIAChangeOverDetail>
    {
        public bool? IsAnotherChangeOverRequired
        {
            get { return Entity?.IsAnotherChangeOverRequired; }
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal here, so clearing an already empty flag leaves the
                    // entity untouched and skips the dirty call; null against false is a change.
                    if (!Equals(Entity.IsAnotherChangeOverRequired, value))
                    {
                        Entity.IsAnotherChangeOverRequired = value;
                        AddConditionalIsDirty();
                    }

                    // Notification follows even when nothing changed, so a bound control re-reads
                    // the value.
                    RaisePropertyChanged(() => IsAnotherChangeOverRequired);
                }
            }
        }
        public bool? IsFromChangeOver
        {
            get { return Entity?.IsFromChangeOver; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFromChangeOver, value))
                    {
                        Entity.IsFromChangeOver = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFromChangeOver);
                }
            }
        }
        public DateTime? RenteviaEntyDate
        {
            get { return Entity?.RenteviaEntyDate; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is on ticks only, so a date equal in ticks but with another Kind
                    // is not written back.
                    if (!Equals(Entity.RenteviaEntyDate, value))
                    {
                        Entity.RenteviaEntyDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RenteviaEntyDate);
                }
            }
        }
    }
}
