/*
 * Wraps a checklist maintainer response entity for data binding and saving. Most properties read
 * from and write through to the entity; each setter runs a Changing hook that can rewrite the
 * value by ref, writes only on a real change, then calls the Changed hook. IsPermitRequired and
 * RiskColor live only on the view model. The constructor wraps a new empty entity and then runs
 * OnInitialised, which sets defaults from the entity's contents, reads RiskColor from the
 * RiskDetails JSON and registers the description rule. ExecuteSave hands the entity to the
 * maintainer service.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Marine.COWDocumentManagement;

using Newtonsoft.Json;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWChecklistMaintainerResponseViewModel : BaseEntityWrapper<COWChecklistMaintainerResponse>
    {
        /// <summary>
        /// Every entity-backed property below follows the same pattern. When Entity is null, the
        /// getter returns the type's default and the setter does nothing.
        /// </summary>
        public string QudId
        {
            // With no entity the getter yields null, so a bound control shows an empty value
            // instead of failing on a null reference.
            get { return Entity != null ? Entity.QudId : null; }
            set
            {
                // Without an entity the whole assignment is dropped: no hook runs, nothing is
                // stored and no change notification is raised.
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref, so a partial implementation can
                    // rewrite it before it is compared and stored.
                    OnQudIdChanging(ref value);
                    // The entity is written and dirty-marked only when the value really differs.
                    // Assigning the same value again leaves dirty state alone.
                    if (!Equals(Entity.QudId, value))
                    {
                        // The entity is written before AddConditionalIsDirty and OnQudIdChanged
                        // run, so the Changed hook already sees the new value on Entity.
                        Entity.QudId = value;
                        // This sits inside the changed branch, so assigning an equal value never
                        // reaches it.
                        AddConditionalIsDirty();
                        OnQudIdChanged();
                    }
                    // This is raised even when the value did not change, so a bound control
                    // re-reads the value the Changing hook may have rewritten.
                    RaisePropertyChanged(() => QudId);
                }
            }
        }
        /// <summary>
        /// The validation rule registered in CreateValidations is tied to this property and rejects
        /// a blank value.
        /// </summary>
        public string QuestionDescription
        {
            get { return Entity != null ? Entity.QuestionDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnQuestionDescriptionChanging(ref value);
                    // Object.Equals on strings compares ordinally and is case-sensitive, so "abc"
                    // to "ABC" counts as a change, and null to "" does too.
                    if (!Equals(Entity.QuestionDescription, value))
                    {
                        Entity.QuestionDescription = value;
                        AddConditionalIsDirty();
                        OnQuestionDescriptionChanged();
                    }
                    RaisePropertyChanged(() => QuestionDescription);
                }
            }
        }
        public string RefNo
        {
            get { return Entity != null ? Entity.RefNo : null; }
            set
            {
                if (Entity != null)
                {
                    OnRefNoChanging(ref value);
                    if (!Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                        OnRefNoChanged();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }
        /// <summary>
        /// The setter stores any string as given; nothing here parses or checks the links text.
        /// </summary>
        public string RequiredLinks
        {
            get { return Entity != null ? Entity.RequiredLinks : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequiredLinksChanging(ref value);
                    if (!Equals(Entity.RequiredLinks, value))
                    {
                        Entity.RequiredLinks = value;
                        AddConditionalIsDirty();
                        OnRequiredLinksChanged();
                    }
                    RaisePropertyChanged(() => RequiredLinks);
                }
            }
        }
        public string QuestionHint
        {
            get { return Entity != null ? Entity.QuestionHint : null; }
            set
            {
                if (Entity != null)
                {
                    OnQuestionHintChanging(ref value);
                    if (!Equals(Entity.QuestionHint, value))
                    {
                        Entity.QuestionHint = value;
                        AddConditionalIsDirty();
                        OnQuestionHintChanged();
                    }
                    RaisePropertyChanged(() => QuestionHint);
                }
            }
        }
        public bool IsJsaRequired
        {
            // Without an entity this returns false, which a caller cannot tell apart from a stored
            // false.
            get { return Entity != null ? Entity.IsJsaRequired : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsJsaRequiredChanging(ref value);
                    // The two bools are compared by value, so setting true over true skips the
                    // write and the Changed hook.
                    if (!Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();
                        OnIsJsaRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }
        public bool IsHseRequired
        {
            get { return Entity != null ? Entity.IsHseRequired : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsHseRequiredChanging(ref value);
                    if (!Equals(Entity.IsHseRequired, value))
                    {
                        Entity.IsHseRequired = value;
                        AddConditionalIsDirty();
                        OnIsHseRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsHseRequired);
                }
            }
        }
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Stored as free text; IsPermitRequired is not derived from this property but from the
        /// entity's linked permit list.
        /// </summary>
        public string RequiredPermits
        {
            get { return Entity != null ? Entity.RequiredPermits : null; }
            set
            {
                if (Entity != null)
                {
                    OnRequiredPermitsChanging(ref value);
                    if (!Equals(Entity.RequiredPermits, value))
                    {
                        Entity.RequiredPermits = value;
                        AddConditionalIsDirty();
                        OnRequiredPermitsChanged();
                    }
                    RaisePropertyChanged(() => RequiredPermits);
                }
            }
        }
        public string VlkIdAttribute
        {
            get { return Entity != null ? Entity.VlkIdAttribute : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdAttributeChanging(ref value);
                    if (!Equals(Entity.VlkIdAttribute, value))
                    {
                        Entity.VlkIdAttribute = value;
                        AddConditionalIsDirty();
                        OnVlkIdAttributeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdAttribute);
                }
            }
        }
        public int MappedVesselTypeCount
        {
            // Without an entity the count reads as 0, the same as an entity with no mapped vessel
            // types.
            get { return Entity != null ? Entity.MappedVesselTypeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnMappedVesselTypeCountChanging(ref value);
                    if (!Equals(Entity.MappedVesselTypeCount, value))
                    {
                        Entity.MappedVesselTypeCount = value;
                        AddConditionalIsDirty();
                        OnMappedVesselTypeCountChanged();
                    }
                    RaisePropertyChanged(() => MappedVesselTypeCount);
                }
            }
        }
        public DateTime? CreatedDate
        {
            // Null here means either no entity or an entity with no created date.
            get { return Entity != null ? Entity.CreatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnCreatedDateChanging(ref value);
                    // Null to a date, or a date to null, counts as a change. Two DateTime values
                    // with equal ticks count as equal even when their Kind differs, so no dirty
                    // marking happens.
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        OnCreatedDateChanged();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnCreatedByChanging(ref value);
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                        OnCreatedByChanged();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        /// <summary>
        /// RiskColor is derived from this only inside OnInitialised, so setting it later leaves
        /// RiskColor as it was unless a Changed hook updates it.
        /// </summary>
        public string RiskFactor
        {
            get { return Entity != null ? Entity.RiskFactor : null; }
            set
            {
                if (Entity != null)
                {
                    OnRiskFactorChanging(ref value);
                    if (!Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                        OnRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        public string RiskDescription
        {
            get { return Entity != null ? Entity.RiskDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnRiskDescriptionChanging(ref value);
                    if (!Equals(Entity.RiskDescription, value))
                    {
                        Entity.RiskDescription = value;
                        AddConditionalIsDirty();
                        OnRiskDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RiskDescription);
                }
            }
        }
        /// <summary>
        /// Expected to hold JSON for WorkPlanningRiskFactorDetails, but the setter stores any
        /// string; parsing happens only in OnInitialised.
        /// </summary>
        public string RiskDetails
        {
            get { return Entity != null ? Entity.RiskDetails : null; }
            set
            {
                if (Entity != null)
                {
                    OnRiskDetailsChanging(ref value);
                    if (!Equals(Entity.RiskDetails, value))
                    {
                        Entity.RiskDetails = value;
                        AddConditionalIsDirty();
                        OnRiskDetailsChanged();
                    }
                    RaisePropertyChanged(() => RiskDetails);
                }
            }
        }
        public bool IsOfficeApprovalRequired
        {
            get { return Entity != null ? Entity.IsOfficeApprovalRequired : false; }
            set
            {
                if (Entity != null)
                {
                    OnIsOfficeApprovalRequiredChanging(ref value);
                    if (!Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                        OnIsOfficeApprovalRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }

        /// <summary>
        /// This is kept only on the view model and never written to Entity, so it does not travel
        /// with the entity passed to ExecuteSave.
        /// </summary>
        private bool _isPermitRequired;
        public bool IsPermitRequired
        {
            get { return _isPermitRequired; }
            set
            {
                // This setter never touches Entity or calls AddConditionalIsDirty, so toggling the
                // flag does not change what ExecuteSave sends.
                Set(() => IsPermitRequired, ref _isPermitRequired, value);
            }
        }
        /// <summary>
        /// This is derived from the RiskDetails JSON during initialisation and is not stored on the
        /// entity.
        /// </summary>
        private string _riskColor;
        public string RiskColor
        {
            get { return _riskColor; }
            set
            {
                // Like IsPermitRequired, this goes through Set and not through the entity, so it
                // stays out of dirty tracking.
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// OnCreated runs before OnInitialised, so anything the partial OnCreated sets up is
        /// already in place when the defaults and validations are applied.
        /// </summary>
        public COWChecklistMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new COWChecklistMaintainerResponse(), context, true, isStartMarkingDirty, true)
        {
            // The base receives a new empty entity, so when OnInitialised runs here QudId is null
            // and IsActive will be defaulted to true.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This applies defaults derived from the entity's current contents and then registers
        /// validations. It must run after the entity is in place.
        /// </summary>
        public void OnInitialised()
        {
            // A blank or whitespace QudId is treated as a record not yet saved, and it defaults to
            // active. This goes through the setter, so it can mark the wrapper dirty when dirty
            // tracking is already on.
            if (String.IsNullOrWhiteSpace(QudId))
            {
                // Example: a wrapper built by the constructor has a null QudId, so IsActive
                // becomes true; an entity with QudId "A1" keeps its stored IsActive.
                IsActive = true;
            }
            // This only ever turns the flag on. With no linked permits it keeps its current value
            // rather than being cleared.
            if (Entity.LinkedPermitDetail != null && Entity.LinkedPermitDetail.Any())
            {
                // Example: an entity with one linked permit sets the flag to true; a null or empty
                // list leaves it unchanged.
                IsPermitRequired = true;
            }
            // Both RiskFactor and RiskDetails must be non-blank. If RiskDetails is present but
            // RiskFactor is blank, RiskColor is left unset.
            if (!String.IsNullOrWhiteSpace(RiskFactor) && !String.IsNullOrWhiteSpace(RiskDetails))
            {
                // Newtonsoft throws on malformed JSON, so a bad RiskDetails string makes
                // initialisation fail before validations are created.
                WorkPlanningRiskFactorDetails workPlanningRiskFactorDetails = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(RiskDetails);
                // The color is copied as parsed; a JSON object without a color field leaves
                // RiskColor at that property's default.
                RiskColor = workPlanningRiskFactorDetails.RiskColor;
            }
            // Validations are registered last, so the default values set above are in place before
            // any rule is evaluated.
            CreateValidations();
        }

        /// <summary>
        /// Only the wrapped entity is sent. View-model-only state such as IsPermitRequired and
        /// RiskColor is not part of the save.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<COWChecklistMaintainerResponse>> ExecuteSave(COWChecklistMaintainerResponse entity, CancellationToken token)
        {
            // The service result is returned unchanged and the cancellation token is passed
            // through, so exceptions and cancellation reach the caller.
            return await VMService.DataService.MaintainerService.SaveCOWChecklistMaintainerDetail(entity, token);
        }

        #region Restore & Delete
        #endregion

        #region Custom Methods
        #endregion

        #region Validation
        /// <summary>
        /// Only QuestionDescription is checked; other fields, including the risk values, have no
        /// rule here.
        /// </summary>
        private void CreateValidations()
        {
            // A null, empty or whitespace description fails this rule.
            AddPropertyValidation(() => QuestionDescription, () =>
            {
                // Example: "   " fails because it is whitespace only, while " a " passes because
                // it has a non-space character.
                if (String.IsNullOrWhiteSpace(QuestionDescription))
                {
                    // The message is a literal string, not a shared message resource.
                    return "Question description cannot be blank.";
                }
                // An empty string means the rule passed and no error is shown for the property.
                return String.Empty;
            });
        }

        #endregion

        /// <summary>
        /// A partial method with no implementing declaration is removed together with every call to
        /// it, so these hooks do nothing until a partial part implements them.
        /// </summary>
        partial void OnQudIdChanging(ref string value);
        partial void OnQudIdChanged();
        /// <summary>
        /// As with the QudId hook, an implementation may trim or replace the incoming description
        /// before the equality check and the validation see it.
        /// </summary>
        partial void OnQuestionDescriptionChanging(ref string value);
        partial void OnQuestionDescriptionChanged();
        partial void OnRefNoChanging(ref string value);
        partial void OnRefNoChanged();
        partial void OnRequiredLinksChanging(ref string value);
        partial void OnRequiredLinksChanged();
        partial void OnQuestionHintChanging(ref string value);
        partial void OnQuestionHintChanged();
        /// <summary>
        /// Bool Changing hooks also take the value by ref, so an implementation can force a flag
        /// back to its stored value and make the setter skip the write.
        /// </summary>
        partial void OnIsJsaRequiredChanging(ref bool value);
        partial void OnIsJsaRequiredChanged();
        partial void OnIsHseRequiredChanging(ref bool value);
        partial void OnIsHseRequiredChanged();
        /// <summary>
        /// OnInitialised defaults IsActive through the setter, so these hooks also run during
        /// initialisation for a record with a blank QudId.
        /// </summary>
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
        partial void OnRequiredPermitsChanging(ref string value);
        partial void OnRequiredPermitsChanged();
        partial void OnVlkIdAttributeChanging(ref string value);
        partial void OnVlkIdAttributeChanged();
        /// <summary>
        /// The count is passed by ref as an int, so an implementation could adjust it before the
        /// comparison.
        /// </summary>
        partial void OnMappedVesselTypeCountChanging(ref int value);
        partial void OnMappedVesselTypeCountChanged();
        /// <summary>
        /// The nullable date is passed by ref, so an implementation may replace it with null or
        /// another date before storing.
        /// </summary>
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        /// <summary>
        /// These hooks also run for assignments made after initialisation; they are the only place
        /// here where RiskColor could be kept in step with RiskFactor.
        /// </summary>
        partial void OnRiskFactorChanging(ref string value);
        partial void OnRiskFactorChanged();
        partial void OnRiskDescriptionChanging(ref string value);
        partial void OnRiskDescriptionChanged();
        /// <summary>
        /// The incoming JSON text arrives here before it is stored; OnInitialised is the only shown
        /// code that deserialises it.
        /// </summary>
        partial void OnRiskDetailsChanging(ref string value);
        partial void OnRiskDetailsChanged();
        partial void OnIsOfficeApprovalRequiredChanging(ref bool value);
        /// <summary>
        /// The Changed hook runs only after a real change has been written to the entity, never for
        /// an equal value.
        /// </summary>
        partial void OnIsOfficeApprovalRequiredChanged();
    }
}
