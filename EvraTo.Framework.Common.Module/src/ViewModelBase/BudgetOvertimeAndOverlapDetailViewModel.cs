/*
 * Wraps an overtime and overlap detail object held in Entity as four nullable decimal properties
 * that read and write straight through to it. Reads return null while no entity is attached, and
 * writes are dropped then. A set that changes the numeric value updates Entity and calls
 * AddConditionalIsDirty, and every set made with an entity raises a notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetOvertimeAndOverlapDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetOvertimeAndOverlapDetail>
    {
        /// <summary>
        /// No range is enforced on the hour values; negatives and null are stored as given.
        /// </summary>
        public decimal? AdditionalCateringHours
        {
            get
            {
                return Entity != null ? Entity.AdditionalCateringHours : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AdditionalCateringHours, value))
                    {
                        Entity.AdditionalCateringHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalCateringHours);
                }
            }
        }

        public decimal? AdditionalRatingHours
        {
            get
            {
                return Entity != null ? Entity.AdditionalRatingHours : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AdditionalRatingHours, value))
                    {
                        Entity.AdditionalRatingHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdditionalRatingHours);
                }
            }
        }

        /// <summary>
        /// Percentages are stored exactly as supplied, with no 0 to 100 check and no scaling
        /// between a fraction and a percent.
        /// </summary>
        public decimal? OverlapPercentageOfficers
        {
            get
            {
                return Entity != null ? Entity.OverlapPercentageOfficers : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverlapPercentageOfficers, value))
                    {
                        Entity.OverlapPercentageOfficers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapPercentageOfficers);
                }
            }
        }

        public decimal? OverlapPercentageRatings
        {
            get
            {
                return Entity != null ? Entity.OverlapPercentageRatings : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 10 with 10.0 counts as
                    // unchanged: Entity keeps 10 and only the notification fires.
                    if (!Object.Equals(Entity.OverlapPercentageRatings, value))
                    {
                        Entity.OverlapPercentageRatings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapPercentageRatings);
                }
            }
        }
    }
}
