/*
 * Presents a ComponentDetails entity's total counter reading and its reading, landing and received
 * dates as bindable nullable properties. Getters return null when no entity is wrapped. Setters
 * write through to the entity, mark it dirty only on an actual change and then raise notification;
 * without an entity they do nothing at all.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentDetailsViewModel:BaseEntityWrapper<ComponentDetails>
    {
        /// <summary>
        /// Null from the getter can mean either that no entity is wrapped or that the entity's
        /// field is empty.
        /// </summary>
        public int? ComponentCounterTotalReading { 
            get => Entity?.ComponentCounterTotalReading;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentCounterTotalReading, value))
                    {
                        Entity.ComponentCounterTotalReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentCounterTotalReading);
                }
            }
        }
        public DateTime? LastReadingDate
        {
            get => Entity?.LastReadingDate;
            set
            {
                if (Entity != null)
                {
                    // Two dates with equal ticks are equal even if their DateTimeKind differs, so
                    // such a write is not flagged as dirty.
                    if (!Object.Equals(Entity.LastReadingDate, value))
                    {
                        Entity.LastReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastReadingDate);
                }
            }
        }
        public DateTime? ReadingDate
        {
            get => Entity?.ReadingDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReadingDate, value))
                    {
                        Entity.ReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised whenever an entity is wrapped, including on writes that did not
                    // change the value.
                    RaisePropertyChanged(() => ReadingDate);
                }
            }
        }
        public DateTime? LandingDate
        {
            get => Entity?.LandingDate;
            set
            {
                if (Entity != null)
                {
                    // Assigning null over a stored date is a change and marks the entity dirty;
                    // null over null is not.
                    if (!Object.Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get => Entity?.ReceivedDate;
            set
            {
                if (Entity != null)
                {
                    // Only this field is written, and the other dates are not checked against it
                    // here.
                    if (!Object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
    }
}
