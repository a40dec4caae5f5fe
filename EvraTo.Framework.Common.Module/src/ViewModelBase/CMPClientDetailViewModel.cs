/*
 * Exposes a CMPClientDetail entity to data binding as five properties that read and write straight
 * through to it. Every getter returns a default (null or false) when no entity is wrapped. Every
 * setter does nothing without an entity; otherwise it writes the value only when it differs,
 * reports the change through AddConditionalIsDirty, and then raises property change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Contracts.Custom.CMPDashboard;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CMPClientDetailViewModel : BaseEntityWrapper<CMPClientDetail>
    {
        public String ClientId
        {
            get
            {
                // A missing entity yields null, so a bound control shows an empty value instead of
                // failing.
                return (base.Entity == null) ? null : base.Entity.ClientId;
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals accepts nulls on either side, so null over null counts as no
                    // change and does not mark the wrapper dirty.
                    if (!(object.Equals(base.Entity.ClientId, value)))
                    {
                        base.Entity.ClientId = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, but skipped when no entity is
                    // wrapped, so an assignment to an empty wrapper is dropped silently.
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public String ClientName
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.ClientName;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.ClientName, value)))
                    {
                        base.Entity.ClientName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        public String VesselId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.VesselId;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.VesselId, value)))
                    {
                        base.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public String FleetId
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.FleetId;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.FleetId, value)))
                    {
                        base.Entity.FleetId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public Boolean IsSelected
        {
            get
            {
                // With no entity the item reads as not selected.
                return (base.Entity == null) ? false : base.Entity.IsSelected;
            }
            set
            {
                if (base.Entity != null)
                {
                    // The booleans are compared by value, so setting true over true skips the
                    // dirty marking.
                    if (!(object.Equals(base.Entity.IsSelected, value)))
                    {
                        base.Entity.IsSelected = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Only isStartMarkingDirty is chosen by the caller; the entity and context go to the base
        /// unchanged alongside fixed flags.
        /// </summary>
        public CMPClientDetailViewModel(CMPClientDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
