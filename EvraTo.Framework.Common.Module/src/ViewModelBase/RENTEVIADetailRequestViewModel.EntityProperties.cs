/*
 * Exposes four fields of an RENTEVIADetailRequest, three strings and an active flag, as bindable
 * properties that read and write through the entity held by BaseEntityWrapper. Setters report
 * edits through the base's AddConditionalIsDirty and RaisePropertyChanged, and the constructors
 * choose whether the caller supplies the entity or a new one is created here.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an RENTEVIADetailRequest for binding. Once an entity is present, setters write and mark
    /// dirty only when the value changes, and notify the screen on every set.
    /// </summary>
    public partial class RENTEVIADetailRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailRequest>
    {
        public string VesselId
        {
            get
            {
                // Returns null when no entity is attached, so bindings can resolve before an
                // entity exists.
                return Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // retyping the same vessel ID does not mark the view model dirty.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string PortName
        {
            get
            {
                return Entity != null ? this.Entity.PortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }
        public string CharterName
        {
            get
            {
                return Entity != null ? this.Entity.CharterName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterName, value))
                    {
                        this.Entity.CharterName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterName);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                // A missing entity reads as false, so an unattached view model looks inactive.
                return Entity != null ? this.Entity.IsActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: with IsActive false, setting false only notifies; setting true
                    // writes, marks dirty and notifies.
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        /// <summary>
        /// Wraps a caller-supplied entity, with isStartMarkingDirty defaulting to true through the
        /// three-argument overload.
        /// </summary>
        public RENTEVIADetailRequestViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Hands the caller's entity and isStartMarkingDirty to the base with false as the third
        /// base argument.
        /// </summary>
        public RENTEVIADetailRequestViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains to the overload below, which builds the new entity.
        /// </summary>
        public RENTEVIADetailRequestViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new RENTEVIADetailRequest. The one-argument overload reaches this with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public RENTEVIADetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes no entity or context, so setup rests on the base's parameterless constructor.
        /// </summary>
        public RENTEVIADetailRequestViewModel()
        {
        }
    }
}
