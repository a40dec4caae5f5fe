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
    public class VesselRiskAssessmentResponseViewModel : BaseEntityWrapper<VesselRiskAssessmentResponse>
    {
        #region Fields
        private KPI _riskFactorColor;

        private string _raNumber;

        private decimal _raSortNumber;

        /// <summary>
        /// Null until AddParameters is first called, or until the property is assigned.
        /// </summary>
        private Dictionary<string, object> _paramters;
        #endregion

        #region Properties
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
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

        public DateTime LastReviewDate
        {
            get { return Entity != null ? Entity.LastReviewDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReviewDate, value))
                    {
                        Entity.LastReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReviewDate);
                }
            }
        }

        public DateTime NextReviewDate
        {
            get { return Entity != null ? Entity.NextReviewDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextReviewDate, value))
                    {
                        Entity.NextReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextReviewDate);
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
                Set(() => Paramters, ref _paramters, value);
            }
        }
        #endregion

        #region Constructors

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

        public VesselRiskAssessmentResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselRiskAssessmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentResponse(), context, true, isStartMarkingDirty)
        {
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

        /// <summary>
        /// RiskAssessmentVesselOriginator must be non-null, because ToUpper on a null string throws
        /// NullReferenceException.
        /// </summary>
        private void OnInitialised()
        {
            // Originator "O" with reference 7 gives RANumber "O \ 7" and sort key 7.1.
            RANumber = RiskAssessmentVesselOriginator + " \\ " + Convert.ToString(RiskAssessmentVesseLReference);
            RASortNumber = RiskAssessmentVesseLReference;

            // The fraction orders originators within one reference number, compared
            // case-insensitively: O (.1), V (.2), then any other (.3).
            if (RiskAssessmentVesselOriginator.ToUpper().Equals("O"))
            {
                RASortNumber = RASortNumber + (decimal).1;
            }
            else if (RiskAssessmentVesselOriginator.ToUpper().Equals("V"))
            {
                RASortNumber = RASortNumber + (decimal).2;
            }
            else
            {
                RASortNumber = RASortNumber + (decimal).3;
            }

            // 1-2 is Low, 3-4 Medium and 5-6 High. Zero, negatives and values above 6 all show as
            // Low.
            switch (ResidualRisk)
            {
                case 1:
                case 2:
                    RiskFactorColor = KPI.Low;
                    break;
                case 3:
                case 4:
                    RiskFactorColor = KPI.Medium;
                    break;
                case 5:
                case 6:
                    RiskFactorColor = KPI.High;
                    break;
                default:
                    RiskFactorColor = KPI.Low;
                    break;
            }

        }

        /// <summary>
        /// Adds parameters for this view based on vessel 
        /// </summary>
        /// <param name="vesselId">vessel id</param>
        /// <param name="vesselName">vessel name</param>
        /// <param name="riskAssessmentType">risk assessment type</param>
        public void AddParameters(string vesselId, string vesselName, RiskAssessment riskAssessmentType)
        {
            // Created lazily. Set raises PropertyChanged for Paramters only here, not for the
            // entries added below.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws ArgumentException on an existing key. A second call on the
            // same row therefore throws at "VesselName" before adding anything, so parameters are
            // built once per row.
            Paramters.Add("VesselName", vesselName);
            // The reference key comes from this row's RavId, not from the arguments.
            Paramters.Add("RaNoKey", RavId);
            Paramters.Add("VesselId", vesselId);
            // Always false when set by this method.
            Paramters.Add("IsVesselClickedKey", false);
            Paramters.Add("RAStatusKey", riskAssessmentType);
        }
        #endregion
    }
}
