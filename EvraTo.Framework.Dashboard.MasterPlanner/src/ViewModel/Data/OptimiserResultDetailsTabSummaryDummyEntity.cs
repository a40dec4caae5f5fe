/*
 * Holds the nineteen figures of an optimiser result summary as a bindable view model. There are
 * three problem-statement counts, four cost-factor values, and three groups (reliever, recruitment
 * and manning factor), each split into SO, JO, Rating and Total. Every property is a plain double
 * whose setter passes its backing field and a lambda naming the property to the base class's Set.
 * No member reads another, so the class does no arithmetic and keeps no rule tying the figures
 * together; whoever fills it decides every value, including each Total.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class OptimiserResultDetailsTabSummaryDummyEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Propeties

        /// <summary>
        /// All fields are doubles and start at 0.0, so a figure that was never assigned cannot be
        /// told apart from a real zero, and the type accepts fractional values as well as whole
        /// counts.
        /// </summary>
        private double _problemStatementVesselCount;
        private double _problemStatementBerthCount;
        private double _problemStatementCrewCount;

        /// <summary>
        /// The four cost-factor figures are separate values; nothing here sums them or relates them
        /// to the problem-statement counts above.
        /// </summary>
        private double _costFactorWagesCount;
        private double _costFactorTravelCount;
        private double _costFactorRecruitmentCount;
        private double _costFactorEscalationCount;

        private double _resultRelieverSOCount;
        private double _resultRelieverJOCount;
        private double _resultRelieverRatingCount;
        /// <summary>
        /// Total is stored, not derived: setting SO to 2, JO to 3 and Rating to 5 leaves
        /// ResultRelieverTotalCount at 0 until a caller also sets it to 10.
        /// </summary>
        private double _resultRelieverTotalCount;

        /// <summary>
        /// The recruitment group repeats the reliever pattern of three parts plus an independent
        /// total, so the same care applies when filling it.
        /// </summary>
        private double _resultRecruitmentSOCount;
        private double _resultRecruitmentJOCount;
        private double _resultRecruitmentRatingCount;
        private double _resultRecruitmentTotalCount;

        /// <summary>
        /// The manning-factor figures follow the same four-way split; like the others they have no
        /// lower bound, so negative values are accepted as given.
        /// </summary>
        private double _resultManningFactorSOCount;
        private double _resultManningFactorJOCount;
        private double _resultManningFactorRatingCount;
        private double _resultManningFactorTotalCount;

        /// <summary>
        /// Each getter returns the backing field directly, and each setter routes through Set with
        /// a lambda instead of a string, so renaming a property with a refactoring tool also
        /// updates the name passed along with it.
        /// </summary>
        public double ProblemStatementVesselCount
        {
            get
            {
                return _problemStatementVesselCount;
            }
            set
            {
                Set<double>(() => ProblemStatementVesselCount, ref _problemStatementVesselCount, value);
            }
        }

        public double ProblemStatementBerthCount
        {
            get
            {
                return _problemStatementBerthCount;
            }
            set
            {
                Set<double>(() => ProblemStatementBerthCount, ref _problemStatementBerthCount, value);
            }
        }

        public double ProblemStatementCrewCount
        {
            get
            {
                return _problemStatementCrewCount;
            }
            set
            {
                Set<double>(() => ProblemStatementCrewCount, ref _problemStatementCrewCount, value);
            }
        }

        public double CostFactorWagesCount
        {
            get
            {
                return _costFactorWagesCount;
            }
            set
            {
                Set<double>(() => CostFactorWagesCount, ref _costFactorWagesCount, value);
            }
        }

        public double CostFactorTravelCount
        {
            get
            {
                return _costFactorTravelCount;
            }
            set
            {
                Set<double>(() => CostFactorTravelCount, ref _costFactorTravelCount, value);
            }
        }

        public double CostFactorRecruitmentCount
        {
            get
            {
                return _costFactorRecruitmentCount;
            }
            set
            {
                Set<double>(() => CostFactorRecruitmentCount, ref _costFactorRecruitmentCount, value);
            }
        }

        public double CostFactorEscalationCount
        {
            get
            {
                return _costFactorEscalationCount;
            }
            set
            {
                Set<double>(() => CostFactorEscalationCount, ref _costFactorEscalationCount, value);
            }
        }

        public double ResultRelieverSOCount
        {
            get
            {
                return _resultRelieverSOCount;
            }
            set
            {
                Set<double>(() => ResultRelieverSOCount, ref _resultRelieverSOCount, value);
            }
        }

        public double ResultRelieverJOCount
        {
            get
            {
                return _resultRelieverJOCount;
            }
            set
            {
                Set<double>(() => ResultRelieverJOCount, ref _resultRelieverJOCount, value);
            }
        }

        public double ResultRelieverRatingCount
        {
            get
            {
                return _resultRelieverRatingCount;
            }
            set
            {
                Set<double>(() => ResultRelieverRatingCount, ref _resultRelieverRatingCount, value);
            }
        }

        /// <summary>
        /// Returns only what was last assigned; it is not recomputed when ResultRelieverSOCount,
        /// ResultRelieverJOCount or ResultRelieverRatingCount change.
        /// </summary>
        public double ResultRelieverTotalCount
        {
            get
            {
                return _resultRelieverTotalCount;
            }
            set
            {
                Set<double>(() => ResultRelieverTotalCount, ref _resultRelieverTotalCount, value);
            }
        }

        public double ResultRecruitmentSOCount
        {
            get
            {
                return _resultRecruitmentSOCount;
            }
            set
            {
                Set<double>(() => ResultRecruitmentSOCount, ref _resultRecruitmentSOCount, value);
            }
        }

        public double ResultRecruitmentJOCount
        {
            get
            {
                return _resultRecruitmentJOCount;
            }
            set
            {
                Set<double>(() => ResultRecruitmentJOCount, ref _resultRecruitmentJOCount, value);
            }
        }

        public double ResultRecruitmentRatingCount
        {
            get
            {
                return _resultRecruitmentRatingCount;
            }
            set
            {
                Set<double>(() => ResultRecruitmentRatingCount, ref _resultRecruitmentRatingCount, value);
            }
        }

        /// <summary>
        /// Like the reliever total, this is independent of the three recruitment parts, so a caller
        /// that updates a part must update this too if the figures are to agree.
        /// </summary>
        public double ResultRecruitmentTotalCount
        {
            get
            {
                return _resultRecruitmentTotalCount;
            }
            set
            {
                Set<double>(() => ResultRecruitmentTotalCount, ref _resultRecruitmentTotalCount, value);
            }
        }

        public double ResultManningFactorSOCount
        {
            get
            {
                return _resultManningFactorSOCount;
            }
            set
            {
                Set<double>(() => ResultManningFactorSOCount, ref _resultManningFactorSOCount, value);
            }
        }

        public double ResultManningFactorJOCount
        {
            get
            {
                return _resultManningFactorJOCount;
            }
            set
            {
                Set<double>(() => ResultManningFactorJOCount, ref _resultManningFactorJOCount, value);
            }
        }

        public double ResultManningFactorRatingCount
        {
            get
            {
                return _resultManningFactorRatingCount;
            }
            set
            {
                Set<double>(() => ResultManningFactorRatingCount, ref _resultManningFactorRatingCount, value);
            }
        }

        /// <summary>
        /// Independent of the three manning-factor parts: with SO 1.5, JO 2 and Rating 4, the total
        /// stays at whatever was last set unless a caller assigns 7.5.
        /// </summary>
        public double ResultManningFactorTotalCount
        {
            get
            {
                return _resultManningFactorTotalCount;
            }
            set
            {
                Set<double>(() => ResultManningFactorTotalCount, ref _resultManningFactorTotalCount, value);
            }
        }
        #endregion

    }

}
