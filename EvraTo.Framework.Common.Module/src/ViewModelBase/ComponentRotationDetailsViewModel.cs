/*
 * Exposes a ComponentRotationDetails entity's rotation date and the running hours of the parent,
 * dismounted and mounted components for binding. Every setter writes through to the entity and
 * calls AddConditionalIsDirty only when the new value differs. It raises notification whenever an
 * entity is present. The hour values are stored as given, with no cross-check between them.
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
    public partial class ComponentRotationDetailsViewModel:BaseEntityWrapper<ComponentRotationDetails>
    {
        /// <summary>
        /// The three running-hour properties are independent: setting one never adjusts the others
        /// here, so keeping mounted and dismounted hours consistent is up to the caller.
        /// </summary>
        public int? ParentComponentRunningHours { 
            get => Entity?.ParentComponentRunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentComponentRunningHours, value))
                    {
                        Entity.ParentComponentRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentComponentRunningHours);
                }
            }
        }
        public DateTime? RotationDate { 
            get => Entity?.RotationDate;
            set
            {
                if (Entity != null)
                {
                    // A date equal in ticks to the stored one is not a change, whatever its
                    // DateTimeKind.
                    if (!Object.Equals(Entity.RotationDate, value))
                    {
                        Entity.RotationDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RotationDate);
                }
            }
        }
        public int? DismountedComponentRunningHours { 
            get => Entity?.DismountedComponentRunningHours;
            set
            {
                if (Entity != null)
                {
                    // Writing 0 over null marks the entity dirty, since null and 0 are not equal.
                    if (!Object.Equals(Entity.DismountedComponentRunningHours, value))
                    {
                        Entity.DismountedComponentRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DismountedComponentRunningHours);
                }
            }
        }
        public int? MountedComponentRunningHours { 
            get => Entity?.MountedComponentRunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MountedComponentRunningHours, value))
                    {
                        Entity.MountedComponentRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    // The notification fires after the entity already holds the new value.
                    RaisePropertyChanged(() => MountedComponentRunningHours);
                }
            }
        }
    }
}
