/*
 * Wraps a CompanyPorts entity so that its identifiers, port name and port country fields can be
 * bound and edited. Each property reads from the wrapped Entity and returns null when there is
 * none. On set, a property writes through, marks the wrapper dirty only when the stored value
 * changes, and raises PropertyChanged. The constructors either wrap a given entity or create a new
 * CompanyPorts; the parameterless one passes no entity of its own.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CompanyPortsViewModel : BaseEntityWrapper<CompanyPorts>, IDragData
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyPortsViewModel(CompanyPorts entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyPortsViewModel(CompanyPorts entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyPortsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyPortsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyPorts(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CompanyPortsViewModel()
        {
        }

        /// <summary>
        /// Every property below uses the same setter. It returns without storing or notifying when
        /// there is no entity, writes and marks dirty only when object.Equals finds a difference,
        /// and then raises PropertyChanged even for an unchanged value. Example: setting CmpId to
        /// the value it already holds raises a notification but leaves the dirty state alone.
        /// </summary>
        public string CmpId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CmpId, value))
                {
                    this.Entity.CmpId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CmpId));
            }
        }

        public string CpoId
        {
            get
            {
                return this.Entity != null ? this.Entity.CpoId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.CpoId, value))
                {
                    this.Entity.CpoId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.CpoId));
            }
        }

        /// <summary>
        /// PortCountryDesc and PortCountryId are separate entity fields; setting one here leaves
        /// the other unchanged.
        /// </summary>
        public string PortCountryDesc
        {
            get
            {
                return this.Entity != null ? this.Entity.PortCountryDesc : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PortCountryDesc, value))
                {
                    this.Entity.PortCountryDesc = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PortCountryDesc));
            }
        }

        public string PortCountryId
        {
            get
            {
                return this.Entity != null ? this.Entity.PortCountryId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PortCountryId, value))
                {
                    this.Entity.PortCountryId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PortCountryId));
            }
        }

        public string PortName
        {
            get
            {
                return this.Entity != null ? this.Entity.PortName : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PortName, value))
                {
                    this.Entity.PortName = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PortName));
            }
        }

        /// <summary>
        /// object.Equals on strings is ordinal and case-sensitive, so changing only letter case,
        /// such as from ab to AB, counts as a change and marks the wrapper dirty.
        /// </summary>
        public string PrtId
        {
            get
            {
                return this.Entity != null ? this.Entity.PrtId : null;
            }
            set
            {
                if (this.Entity == null)
                    return;
                if (!object.Equals(this.Entity.PrtId, value))
                {
                    this.Entity.PrtId = value;
                    this.AddConditionalIsDirty();
                }
                this.RaisePropertyChanged<string>((() => this.PrtId));
            }
        }
    }
}
