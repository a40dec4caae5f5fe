/*
 * Binds the optional question-fetch flag of a report rating request to the wrapped entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionReportRatingRequestViewModel : BaseEntityWrapper<InspectionReportRatingRequest>
    {
        public bool? FetchQuestions
        {
            get { return Entity == null ? new bool?() : Entity.FetchQuestions; }
            set
            {
                if (Entity != null)
                {
                    // A null entity reads as null and drops writes; otherwise only a differing
                    // value marks the wrapper dirty.
                    if (!Equals(Entity.FetchQuestions, value))
                    {
                        Entity.FetchQuestions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FetchQuestions);
                }
            }
        }
    }
}
