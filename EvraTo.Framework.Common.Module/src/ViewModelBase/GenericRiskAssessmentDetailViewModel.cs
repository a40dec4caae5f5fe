/*
 * A partial view model over a risk assessment detail entity. The date property passes reads and
 * writes through to the wrapped entity. After initialisation, the entity's risk count is mapped to
 * a traffic-light colour, a serial-number prefix is chosen from the reference number, and the
 * all-vessel flag is copied onto each vessel-type flag.
 */
#region USING DIRECTIVES

using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

using EvraTo.Contracts;
using EvraTo.DataServices.Shared;


using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom.Risk_Assessment;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model wrapping <see cref="GenericRiskAssessmentDetail"/>.
    /// </summary>
    public partial class GenericRiskAssessmentDetailViewModel : BaseEntityWrapper<GenericRiskAssessmentDetail>
    {
        private KPI _riskColor;
        public DateTime RagLastUpdatedOn
        {
            // With no entity, reads return DateTime.MinValue.
            get { return Entity == null ? default(DateTime) : this.Entity.RagLastUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // The object is marked dirty only when the value actually changes.
                    if (!object.Equals(this.Entity.RagLastUpdatedOn, value))
                    {
                        this.Entity.RagLastUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    // The change notification is raised even when the value is unchanged, as long
                    // as an entity exists.
                    this.RaisePropertyChanged(() => this.RagLastUpdatedOn);
                }
            }
        }
        private string _genericSerialNo;
        /// <summary>
        /// Called when all the the child view models are initianlised.
        /// Use this property for setting property depency and make any changes on enitity properties.
        /// </summary>
        private void OnInitialised()
        {
            if (this.Entity != null)
            {
                // Counts run in bands of two: for example, 4 gives Amber. A count of 0, 7 or below
                // zero falls to Green.
                switch (RiskCount)
                {
                    case 1:
                    case 2:
                        RiskColor = KPI.Green;
                        break;
                    case 3:
                    case 4:
                        RiskColor = KPI.Amber;
                        break;
                    case 5:
                    case 6:
                        RiskColor = KPI.Red;
                        break;
                    default:
                        RiskColor = KPI.Green;
                        break;
                }
                // Single-digit references get a zero after the backslash, so 7 yields "G\0" and 12
                // yields "G\".
                GenericSerialNo = RagRef < 10 ? "G\\0" : "G\\";
                if (RagIsAllVessel)
                {
                    // The flags are only ever set to true here, so clearing the all-vessel flag
                    // leaves them as they were.
                    this.Entity.RagIsLeisureVessel = this.Entity.RagIsOffshore = this.Entity.RagIsCargoVessel = RagIsAllVessel;
                }
            }
        }
    }
}
