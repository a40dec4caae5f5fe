/*
 * Binds the optional agreed standard scale of an inspection rating header to the wrapped entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionRatingHeaderDetailViewModel : BaseEntityWrapper<InspectionRatingHeaderDetail>
    {
        public decimal? AgreedStandardScale
        {
            get { return Entity == null ? new decimal?() : Entity.AgreedStandardScale; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so replacing 1.0 with 1.00 is not a change
                    // and adds no dirty mark, though the notification still fires.
                    if (!Equals(Entity.AgreedStandardScale, value))
                    {
                        Entity.AgreedStandardScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreedStandardScale);
                }
            }
        }
    }
}
