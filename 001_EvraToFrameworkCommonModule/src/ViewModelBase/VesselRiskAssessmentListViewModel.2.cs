namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using directives

    using global::EvraTo.Contracts.Custom.Risk_Assessment;
    using global::EvraTo.DataServices.ShipSure.DAL;
    using global::EvraTo.Framework.Common.Model;
    using global::EvraTo.Framework.Common.Services;
    using System;
    using ResourceStrings = Resource.ResourceStrings;
    using KPI = EvraTo.Framework.Common.Model.KPI;
    using global::EvraTo.Framework.Common.ViewModel;
    using global::EvraTo.DataServices.Shared.Contracts.Common;

    #endregion

    /// <summary>
    /// Row of the vessel risk assessment list. Besides the entity fields it holds three display
    /// values, RiskAssessmentNumber, RASortNumber and RiskColor. These are worked out once from the
    /// entity when the row is built.
    /// </summary>
    public class VesselRiskAssessmentListViewModel : BaseEntityWrapper<VesselRiskAssessmentList>
    {
        #region Fields
        private string _riskAssessmentNumber;
        #endregion

        #region Properties
        public string RiskAssessmentVesselId
        {
            get { return Entity != null ? Entity.RiskAssessmentVesselId : null; }
            // Every entity-backed setter here follows this pattern. While Entity is null the value
            // is dropped and nothing is raised. Otherwise the row is marked dirty only on a real
            // change, but PropertyChanged fires even when the value is unchanged.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        public string Originator
        {
            get { return Entity != null ? Entity.Originator : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public int HazardNo
        {
            get { return Entity != null ? Entity.HazardNo : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HazardNo, value))
                    {
                        Entity.HazardNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HazardNo);
                }
            }
        }
        public string WorkActivityDescription
        {
            get { return Entity != null ? Entity.WorkActivityDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkActivityDescription, value))
                    {
                        Entity.WorkActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkActivityDescription);
                }
            }
        }

        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        public DateTime DueDate
        {
            // Without an entity this reads as DateTime.MinValue (0001-01-01).
            get { return Entity != null ? Entity.DueDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public int RiskCount
        {
            get { return Entity != null ? Entity.RiskCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        public int MaxResidualRisk
        {
            get { return Entity != null ? Entity.MaxResidualRisk : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxResidualRisk, value))
                    {
                        Entity.MaxResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxResidualRisk);
                }
            }
        }

        public decimal AverageResidualRisk
        {
            get { return Entity != null ? Entity.AverageResidualRisk : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageResidualRisk, value))
                    {
                        Entity.AverageResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageResidualRisk);
                }
            }
        }
        private UserMenuItem _selectedVessel;

        private decimal _raSortNumber;

        private KPI _riskColor;

        #endregion

        #region Constructors

        public VesselRiskAssessmentListViewModel(VesselRiskAssessmentList entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselRiskAssessmentListViewModel(VesselRiskAssessmentList entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor has stored the entity, so the derived values read
            // the entity's fields. They are not recomputed if Originator, HazardNo or
            // MaxResidualRisk change later.
            OnInitialised();
        }

        public VesselRiskAssessmentListViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselRiskAssessmentListViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselRiskAssessmentList(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so RiskAssessmentNumber stays null, RASortNumber 0 and RiskColor at
        /// the KPI default.
        /// </summary>
        public VesselRiskAssessmentListViewModel()
        {
        }
        #endregion

        /// <summary>
        /// Originator must be non-null here, because ToUpper on a null string throws
        /// NullReferenceException.
        /// </summary>
        private void OnInitialised()
        {
            // For Originator "V" and HazardNo 12 this gives "V \ 12".
            RiskAssessmentNumber = Originator + " \\ " + Convert.ToString(HazardNo);
            // The sort key is the hazard number plus a fraction for the originator, compared
            // case-insensitively: .1 for "O", .2 for "V" and .3 for any other value. Rows with the
            // same number therefore order O, V, then the rest; "v" with 12 gives 12.2. The
            // fraction never reaches the next whole number.
            RASortNumber = HazardNo;

            if (Originator.ToUpper().Equals("O"))
            {
                RASortNumber = RASortNumber + (decimal).1;
            }
            else if (Originator.ToUpper().Equals("V"))
            {
                RASortNumber = RASortNumber + (decimal).2;
            }
            else
            {
                RASortNumber = RASortNumber + (decimal).3;
            }

            // Scores 1-2 are Low, 3-4 Medium and 5-6 High. Anything else falls back to Low,
            // including 0 when there is no entity and any score above 6.
            switch (MaxResidualRisk)
            {
                case 1:
                case 2:
                    RiskColor = KPI.Low;
                    break;
                case 3:
                case 4:
                    RiskColor = KPI.Medium;
                    break;
                case 5:
                case 6:
                    RiskColor = KPI.High;
                    break;
                default:
                    RiskColor = KPI.Low;
                    break;
            }


        }

        /// <summary>
        /// Held in the view model, not the entity, so setting it never marks the row dirty.
        /// </summary>
        public string RiskAssessmentNumber
        {
            get { return _riskAssessmentNumber; }
            set { Set(() => RiskAssessmentNumber, ref _riskAssessmentNumber, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public decimal RASortNumber
        {
            get { return _raSortNumber; }
            set { Set(() => RASortNumber, ref _raSortNumber, value); }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }
    }
}
