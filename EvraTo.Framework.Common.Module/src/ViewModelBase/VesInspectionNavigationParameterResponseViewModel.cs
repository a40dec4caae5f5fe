/*
 * Exposes the date fields of an inspection navigation parameter response for binding. Each getter
 * returns null when there is no entity. Each setter writes to the entity, marks it dirty only when
 * the new value differs, and raises the change notification whenever an entity is present.
 */
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesInspectionNavigationParameterResponseViewModel : BaseEntityWrapper<VesInspectionNavigationParameterResponse>
    {
        #region Public Properties and Variables

        /// <summary>
        /// The wrapper itself applies no ordering rule between FromDate and ToDate; any combination
        /// is stored as given.
        /// </summary>
        public System.DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public System.DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ToDate);
                }
            }
        }
        /// <summary>
        /// Setting null clears the closed date on the entity and counts as a change when a date was
        /// set before.
        /// </summary>
        public System.DateTime? InspectionClosedDate
        {
            get => Entity?.InspectionClosedDate;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.InspectionClosedDate, value))
                    {
                        Entity.InspectionClosedDate = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionClosedDate);
                }
            }
        }
        #endregion
    }
}
