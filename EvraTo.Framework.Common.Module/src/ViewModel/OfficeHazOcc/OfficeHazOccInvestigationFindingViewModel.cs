/*
 * Wraps a new investigation-finding record for editing, exposing ImrId, analysis and risk text as
 * bindable properties. The constructor creates the entity, and setters write straight into it. A
 * setter marks the wrapper dirty only when the stored value actually changes, and always raises a
 * change notification. Saving hands the entity to the investigation-finding save call.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using OfficeHazOccModel = EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccInvestigationFindingViewModel : BaseEntityWrapper<OfficeHazOccInvestigationFinding>
    {
        /// <summary>
        /// The base receives a new empty entity, after which OnCreated runs before OnInitialised.
        /// </summary>
        public OfficeHazOccInvestigationFindingViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeHazOccInvestigationFinding(), context, true,
            isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }
        #region Properties

        /// <summary>
        /// Reads fall back to null and writes do nothing when there is no entity. The Changing hook
        /// can alter the value by ref before it is compared with object.Equals; an equal value is
        /// not stored and does not mark the wrapper dirty or fire the Changed hook, but the
        /// notification is still raised. Analysis and Risk work the same way.
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnImrIdChanging(ref value);
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                        OnImrIdChanged();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string Analysis
        {
            get { return Entity != null ? Entity.Analysis : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAnalysisChanging(ref value);
                    if (!object.Equals(Entity.Analysis, value))
                    {
                        Entity.Analysis = value;
                        AddConditionalIsDirty();
                        OnAnalysisChanged();
                    }
                    RaisePropertyChanged(() => Analysis);
                }
            }
        }

        public string Risk
        {
            get { return Entity != null ? Entity.Risk : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnRiskChanging(ref value);
                    if (!object.Equals(Entity.Risk, value))
                    {
                        Entity.Risk = value;
                        AddConditionalIsDirty();
                        OnRiskChanged();
                    }
                    RaisePropertyChanged(() => Risk);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the response of the investigation-finding save call as is; the base class acts
        /// on it.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeHazOccInvestigationFinding>> ExecuteSave(OfficeHazOccInvestigationFinding entity, CancellationToken token)
        {
            var result = await VMService.DataService.VesselHazoccService.SaveOfficeHazOccInvestigationFinding(entity, token);
            return result;
        }
        /// <summary>
        /// Partial hooks that do nothing unless defined elsewhere in the class, because calls to an
        /// unimplemented partial method are removed; Changing hooks may replace the value by ref.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnAnalysisChanging(ref string value);
        partial void OnAnalysisChanged();
        partial void OnRiskChanging(ref string value);
        partial void OnRiskChanged();
    }
}
