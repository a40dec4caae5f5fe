/*
 * Wraps a VesselRiskAssessmentResponse entity so that a review row can be bound and edited.
 * Entity-backed properties read through Entity and fall back to the type default when none is
 * wrapped. Their setters write through only when Entity exists, call AddConditionalIsDirty only on
 * a real change, and raise PropertyChanged either way. RiskFactorColor, RANumber, RASortNumber and
 * Paramters live on the view model through Set, so they never touch the entity. Every constructor
 * that takes a context ends in one of the four-argument forms, and those forms call OnInitialised
 * after the base has received the entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using directives

    using global::EvraTo.Contracts.Custom.Risk_Assessment;
    using global::EvraTo.DataServices.ShipSure.DAL;
    using global::EvraTo.Framework.Common.Services;
    using System;
    using System.Collections.Generic;
    using ResourceStrings = Resource.ResourceStrings;
    using System.Reflection;
    using KPI = EvraTo.Framework.Common.Model.KPI;
    using RiskAssessment = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment;
    using global::EvraTo.Framework.Common.ViewModel;
    using global::EvraTo.Framework.Common.Model;

    #endregion

    /// <summary>
    /// One review row: entity fields plus a display number, a sort key and a colour, all derived
    /// once at construction. It also carries a parameter dictionary used when navigating from the
    /// row.
    /// </summary>
    public partial class VesselRiskAssessmentResponseViewModel : BaseEntityWrapper<VesselRiskAssessmentResponse>
    {

        #region Fields
        #endregion

        #region Properties
        public string VesselId
        {
            // With no entity this reads null, so a missing entity cannot be told apart from a
            // stored null id.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                // A write made while Entity is null is dropped without notification, so a value
                // bound before the entity is assigned is lost.
                if (Entity != null)
                {
                    // The static Equals accepts null on either side and compares strings by value,
                    // so clearing an already null id is not treated as a change.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a bound control re-reads the
                    // current value after any write.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string RavId
        {
            get { return Entity != null ? Entity.RavId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public int RiskAssessmentVesseLReference
        {
            // Reads 0 without an entity, the same as a stored reference of 0.
            get { return Entity != null ? Entity.RiskAssessmentVesseLReference : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentVesseLReference, value))
                    {
                        Entity.RiskAssessmentVesseLReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesseLReference);
                }
            }
        }

        public string RiskAssessmentVesselOriginator
        {
            get { return Entity != null ? Entity.RiskAssessmentVesselOriginator : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentVesselOriginator, value))
                    {
                        // Setting the originator after construction does not run OnInitialised
                        // again, so RANumber and RASortNumber keep the values worked out from the
                        // old originator.
                        Entity.RiskAssessmentVesselOriginator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesselOriginator);
                }
            }
        }

        public int ResidualRisk
        {
            get { return Entity != null ? Entity.ResidualRisk : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResidualRisk, value))
                    {
                        // As with the originator, a later change here does not recompute
                        // RiskFactorColor.
                        Entity.ResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResidualRisk);
                }
            }
        }

        public string RiskFactor
        {
            get { return Entity != null ? Entity.RiskFactor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }

        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string MainWorkActivity
        {
            get { return Entity != null ? Entity.MainWorkActivity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MainWorkActivity, value))
                    {
                        Entity.MainWorkActivity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MainWorkActivity);
                }
            }
        }

        /// <summary>
        /// Gets or sets risk factor color.
        /// </summary>
        public KPI RiskFactorColor
        {
            get
            {
                return _riskFactorColor;
            }

            set
            {
                // Unlike the entity setters, this calls no AddConditionalIsDirty, so changing the
                // colour never marks the row for save.
                Set(() => RiskFactorColor, ref _riskFactorColor, value);
            }
        }


        /// <summary>
        /// Evaluated on every read against the local clock. No PropertyChanged is raised for it
        /// when NextReviewDate changes or time passes, so bindings keep the old value until they
        /// re-read it. A review due exactly now is not overdue. With no entity the date is
        /// 0001-01-01, which counts as overdue.
        /// </summary>
        public bool IsOverDued
        {
            get
            {
                // DateTime comparison ignores Kind and compares ticks only, so a NextReviewDate
                // stored in UTC is compared as if it were local time.
                return this.NextReviewDate < DateTime.Now;
            }
        }

        /// <summary>
        /// Gets or sets RA number.
        /// </summary>
        public string RANumber
        {
            get
            {
                return _raNumber;
            }

            set
            {
                // Display text only. Because it is held outside the entity, editing it changes
                // nothing that is saved.
                Set(() => RANumber, ref _raNumber, value);
            }
        }

        /// <summary>
        /// Gets or sets sort number.
        /// </summary>
        public decimal RASortNumber
        {
            get
            {
                return _raSortNumber;
            }

            set
            {
                // Decimal keeps fractional sort offsets exact, so two rows with the same reference
                // still order consistently.
                Set(() => RASortNumber, ref _raSortNumber, value);
            }
        }


        /// <summary>
        /// Gets or sets parameters for View 
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                // Dictionary raises no change events of its own. Adding or editing entries in
                // place notifies no binding, and only assigning a new dictionary goes through Set.
                Set(() => Paramters, ref _paramters, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and hands the caller's entity to the base with
        /// false as its third argument.
        /// </summary>
        public VesselRiskAssessmentResponseViewModel(VesselRiskAssessmentResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselRiskAssessmentResponseViewModel(VesselRiskAssessmentResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Same derivation as the list row, using RiskAssessmentVesselOriginator,
            // RiskAssessmentVesseLReference and ResidualRisk.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a row built without an existing entity.
        /// </summary>
        public VesselRiskAssessmentResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly constructed entity and passes true as the base's third argument, where
        /// the entity-taking constructor passes false.
        /// </summary>
        public VesselRiskAssessmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentResponse(), context, true, isStartMarkingDirty)
        {
            // Runs against the new entity, so the derived values come from whatever defaults the
            // entity starts with, typically null strings and zero numbers.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, leaving RANumber null, RASortNumber 0, RiskFactorColor at its
        /// default and Paramters null.
        /// </summary>
        public VesselRiskAssessmentResponseViewModel()
        {
        }

        #endregion
        #region PrivateMethods
        #endregion
    }
}
