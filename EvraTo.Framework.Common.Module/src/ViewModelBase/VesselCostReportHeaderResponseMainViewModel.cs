/*
 * Wraps a VesselCostReportHeaderResponseMain entity so its fields can be bound in a view. Each
 * field is exposed as a property that reads from and writes to the wrapped Entity. Every property
 * follows one pattern: the getter returns null or the type's default when no entity is attached,
 * and the setter writes through to the entity, calls AddConditionalIsDirty only when the value
 * actually differs, and then raises PropertyChanged. All members share the single Entity held by
 * BaseEntityWrapper, so if that entity is replaced, each property reflects the new one at once.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; every value lives on the wrapped Entity, so two view models
    /// wrapping the same entity object see each other's writes.
    /// </summary>
    public class VesselCostReportHeaderResponseMainViewModel : BaseEntityWrapper<VesselCostReportHeaderResponseMain>
    {
        public string RdhId
        {
            get
            {
                // With no entity attached the getter returns null instead of throwing, so a
                // binding can read the property before an entity is wrapped.
                return this.Entity == null ? null : this.Entity.RdhId;
            }
            set
            {
                // When Entity is null the setter discards the value silently and raises no
                // notification, so a binding that writes before an entity exists loses that write.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // setting "A" over an existing "A" leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.RdhId, value))
                    {
                        this.Entity.RdhId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bound
                    // controls refresh on every assignment while dirty marking stays tied to a
                    // real change.
                    this.RaisePropertyChanged(() => this.RdhId);
                }
            }
        }
        public string RdmId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdmId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdmId, value))
                    {
                        this.Entity.RdmId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdmId);
                }
            }
        }
        public string RdhDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdhDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdhDescription, value))
                    {
                        this.Entity.RdhDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdhDescription);
                }
            }
        }
        public string RdhReportType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdhReportType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdhReportType, value))
                    {
                        this.Entity.RdhReportType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdhReportType);
                }
            }
        }
        public string RdhReportTitle
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdhReportTitle;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdhReportTitle, value))
                    {
                        this.Entity.RdhReportTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdhReportTitle);
                }
            }
        }
        /// <summary>
        /// ChartType holds a ReportDefinitionType enum value rather than a string; with no entity
        /// it reads as the enum's default, whose underlying value is zero.
        /// </summary>
        public ReportDefinitionType ChartType
        {
            get
            {
                return this.Entity == null ? default(ReportDefinitionType) : this.Entity.ChartType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The enum is boxed for object.Equals, which still compares by underlying
                    // value, so assigning the current member again does not mark the view model
                    // dirty.
                    if (!object.Equals(this.Entity.ChartType, value))
                    {
                        this.Entity.ChartType = value;
                        this.AddConditionalIsDirty();
                    }
                    // nameof yields the same "ChartType" string that the lambda form used by the
                    // other properties resolves to, so listeners see an identical property name
                    // either way.
                    this.RaisePropertyChanged(nameof(ChartType));
                }
            }
        }
        public string RdmDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdmDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdmDescription, value))
                    {
                        this.Entity.RdmDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdmDescription);
                }
            }
        }
        public string RdhChartId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdhChartId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdhChartId, value))
                    {
                        this.Entity.RdhChartId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdhChartId);
                }
            }
        }
        public DateTime UpdatedOn
        {
            get
            {
                // Without an entity UpdatedOn reads as default(DateTime), the minimum DateTime
                // value rather than null, so a view cannot tell a missing entity from a stored
                // minimum value.
                return this.Entity == null ? default(DateTime) : this.Entity.UpdatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only, so an equal timestamp leaves
                    // dirty state alone, even when the two values differ in Kind.
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        public string UpdatedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public string RdmReportType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RdmReportType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdmReportType, value))
                    {
                        this.Entity.RdmReportType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdmReportType);
                }
            }
        }
        public int RdfMappedFleets
        {
            get
            {
                // The mapped counts read as 0 when no entity is attached, which is the same value
                // as an entity that really has no mapped fleets.
                return this.Entity == null ? default(int) : this.Entity.RdfMappedFleets;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdfMappedFleets, value))
                    {
                        this.Entity.RdfMappedFleets = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdfMappedFleets);
                }
            }
        }
        public int RdfMappedVessels
        {
            get
            {
                // Like RdfMappedFleets, this count is stored as given with no range check, so a
                // negative number written from a binding reaches the entity and marks it dirty if
                // it differs.
                return this.Entity == null ? default(int) : this.Entity.RdfMappedVessels;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RdfMappedVessels, value))
                    {
                        this.Entity.RdfMappedVessels = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RdfMappedVessels);
                }
            }
        }
    }
}
