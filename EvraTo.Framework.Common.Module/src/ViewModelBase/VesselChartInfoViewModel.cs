/*
 * Exposes the eight fields of a supplied VesselChartInfo entity as bindable properties, each
 * reading and writing the wrapped Entity held by BaseEntityWrapper. Every setter follows the same
 * order: check that an entity is attached, compare the stored and incoming values with
 * object.Equals, store the value and call AddConditionalIsDirty only when they differ, then raise
 * PropertyChanged. No constructor here creates an entity, so while Entity is null every property
 * reads as null and every write is ignored.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a vessel's chart assignment. Every setter requires an attached entity, marks the
    /// record dirty only on a real change, and always notifies the screen.
    /// </summary>
    public class VesselChartInfoViewModel : BaseEntityWrapper<VesselChartInfo>
    {
        /// <summary>
        /// Takes an existing entity rather than creating one and forwards isStartMarkingDirty,
        /// while the literal false and true passed to the base are fixed for every instance of this
        /// wrapper.
        /// </summary>
        public VesselChartInfoViewModel(VesselChartInfo entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand that passes true for isStartMarkingDirty.
        /// </summary>
        public VesselChartInfoViewModel(VesselChartInfo entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region temporary fields
        /// <summary>
        /// Declared but not read by any shown member.
        /// </summary>
        private bool _isSelected;
        #endregion

        #region properties
        public string VesselName
        {
            get
            {
                // A missing entity reads as null, so a blank binding may mean either "no entity"
                // or "no vessel name".
                return Entity == null ? null : this.Entity.VesselName;
            }
            set
            {
                // With a null entity the whole setter does nothing, so a value typed into a bound
                // control is dropped without an error or a notification.
                if (Entity != null)
                {
                    // Reassigning an equal string, including null over null, does not mark the
                    // record dirty.
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so anything
                        // that call reads from the entity already sees the new value.
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even for an unchanged value, but only while an entity
                    // is attached.
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string ChartName
        {
            get
            {
                return Entity == null ? null : this.Entity.ChartName;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing only letter
                    // case, for example "abc" to "ABC", counts as a change and marks the record
                    // dirty.
                    if (!object.Equals(this.Entity.ChartName, value))
                    {
                        this.Entity.ChartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartName);
                }
            }
        }
        public string ClientChartName
        {
            get
            {
                return Entity == null ? null : this.Entity.ClientChartName;
            }
            set
            {
                if (Entity != null)
                {
            	    // An empty string and null are not equal, so clearing a field that held null
            	    // to "" still marks the record dirty.
            	    if (!object.Equals(this.Entity.ClientChartName, value))
                    {
                        this.Entity.ClientChartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientChartName);
                }
            }
        }
        public string ChartId
        {
            get
            {
                return Entity == null ? null : this.Entity.ChartId;
            }
            set
            {
                if (Entity != null)
                {
                    // No trimming is applied, so " A1" and "A1" are different values and replacing
                    // one with the other is a change.
                    if (!object.Equals(this.Entity.ChartId, value))
                    {
                        this.Entity.ChartId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartId);
                }
            }
        }
        public string ClientChartId
        {
            get
            {
                return Entity == null ? null : this.Entity.ClientChartId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientChartId, value))
                    {
                        this.Entity.ClientChartId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientChartId);
                }
            }
        }
        public string CoyId
        {
            get
            {
                return Entity == null ? null : this.Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    // A reassignment that makes no change still reaches the RaisePropertyChanged
                    // call below, so bound views refresh without the record becoming dirty.
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        /// <summary>
        /// Nullable, so unlike non-nullable dates a missing entity and an unset start both read as
        /// null.
        /// </summary>
        public DateTime? CoyFinancialYearStart
        {
            get
            {
                return Entity == null ? null : this.Entity.CoyFinancialYearStart;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime equality: null equals null, and otherwise values are
                    // compared by Ticks.
                    if (!object.Equals(this.Entity.CoyFinancialYearStart, value))
                    {
                        // Because values compare by Ticks, a date that differs only in time of
                        // day, such as 00:00 versus 12:00 on the same day, is a change and marks
                        // the record dirty.
                        this.Entity.CoyFinancialYearStart = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyFinancialYearStart);
                }
            }
        }
        public string ChartHeaderId
        {
            get
            {
                return Entity == null ? null : this.Entity.ChartHeaderId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartHeaderId, value))
                    {
                        this.Entity.ChartHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after the entity has been written, so a PropertyChanged handler that
                    // reads ChartHeaderId gets the new value.
                    this.RaisePropertyChanged(() => this.ChartHeaderId);
                }
            }
        }
        #endregion
    }
}
