/*
 * Presents one vessel's summary record (identity, flag, owner, crew count, crew pool and planning
 * fleet names) as bindable properties over the Entity held by BaseEntityWrapper. Every property
 * takes the same path: the getter reads straight from Entity, and the setter compares with
 * object.Equals, writes the entity, calls AddConditionalIsDirty, then raises PropertyChanged. No
 * property reads or writes another, so there is no call order to respect and no state beyond
 * Entity itself.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper over a VesselMasterDetail summary entity. Each setter writes through and marks the
    /// record dirty only on a real change. Each one raises PropertyChanged even for an equal value.
    /// Without an entity, setters are ignored and getters return null.
    /// </summary>
    public class VesselMasterDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Common.VesselMasterDetail>
    {
        #region properties

        /// <summary>
        /// Reads null when no entity is attached.
        /// </summary>
        public string VesselId
        {
            // The getter keeps no cache, so a value written to Entity by other code shows on the
            // next read, though this wrapper raises no PropertyChanged for such a write.
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                // When Entity is null the assigned value is dropped with no exception and no
                // notification, so a binding keeps showing null.
                if (this.Entity != null)
                {
                    // object.Equals on two strings is an ordinal, case-sensitive comparison:
                    // "Ocean Star" replaced by "ocean star" counts as a change, while null
                    // replaced by null does not.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Entity is written first and the notification comes last, so a listener
                    // reacting to PropertyChanged reads the new value back through the getter.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        public string VesselType
        {
            get { return this.Entity != null ? this.Entity.VesselType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        // Stored as free text; this setter checks the value against no list of
                        // vessel types.
                        this.Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }
        /// <summary>
        /// Kept as a string, so values are stored and compared as text with no numeric handling.
        /// </summary>
        public string IMONumber
        {
            get { return this.Entity != null ? this.Entity.IMONumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IMONumber, value))
                    {
                        // Because the comparison is textual, "9123456" and " 9123456" differ, so
                        // stray whitespace from input marks the record dirty and is stored exactly
                        // as entered.
                        this.Entity.IMONumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IMONumber);
                }
            }
        }
        /// <summary>
        /// Held apart from VesselFlagDescription; setting one does not update the other.
        /// </summary>
        public string VesselFlagId
        {
            get { return this.Entity != null ? this.Entity.VesselFlagId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlagId, value))
                    {
                        // Only the id changes here; VesselFlagDescription keeps its old text until
                        // it is set too, so the two can disagree in the meantime.
                        this.Entity.VesselFlagId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselFlagId);
                }
            }
        }
        public string VesselOwnerName
        {
            get { return this.Entity != null ? this.Entity.VesselOwnerName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselOwnerName, value))
                    {
                        // An empty string and null are different values here, so clearing the
                        // field from "" to null marks the record dirty.
                        this.Entity.VesselOwnerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselOwnerName);
                }
            }
        }
        /// <summary>
        /// Nullable, so an unknown count reads null rather than zero. Changing null to 0 counts as
        /// a change and marks the record dirty.
        /// </summary>
        public int? OnboardCrewCount
        {
            get { return this.Entity != null ? this.Entity.OnboardCrewCount : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so null to null stays clean.
                    if (!object.Equals(this.Entity.OnboardCrewCount, value))
                    {
                        // Two boxed nullable ints compare by value, so 12 replaced by 12 never
                        // reaches this line and only a real count change calls
                        // AddConditionalIsDirty.
                        this.Entity.OnboardCrewCount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the count is unchanged, so a binding that pushes 12 over 12
                    // is still refreshed.
                    this.RaisePropertyChanged(() => this.OnboardCrewCount);
                }
            }
        }
        /// <summary>
        /// Not derived from VesselFlagId here; each is set on its own.
        /// </summary>
        public string VesselFlagDescription
        {
            get { return this.Entity != null ? this.Entity.VesselFlagDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselFlagDescription, value))
                    {
                        this.Entity.VesselFlagDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselFlagDescription);
                }
            }
        }
        /// <summary>
        /// The crew pool and planning fleet fields are stored as given, with no lookup or check.
        /// </summary>
        public string CrewPoolDescription
        {
            get { return this.Entity != null ? this.Entity.CrewPoolDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Long or blank descriptions pass unchanged; the only test before storing is
                    // equality with the current value.
                    if (!object.Equals(this.Entity.CrewPoolDescription, value))
                    {
                        this.Entity.CrewPoolDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewPoolDescription);
                }
            }
        }
        public string CrewPoolManager
        {
            get { return this.Entity != null ? this.Entity.CrewPoolManager : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPoolManager, value))
                    {
                        this.Entity.CrewPoolManager = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewPoolManager);
                }
            }
        }
        /// <summary>
        /// A new property added to this class needs the same getter, null check, equality check,
        /// dirty call and notification, or the new field will neither refresh the screen nor mark
        /// the record dirty.
        /// </summary>
        public string PlanningFleetDescription
        {
            get { return this.Entity != null ? this.Entity.PlanningFleetDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningFleetDescription, value))
                    {
                        this.Entity.PlanningFleetDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PlanningFleetDescription);
                }
            }
        }

        #endregion
    }
}
