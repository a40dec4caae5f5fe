/*
 * Wraps a CrewGenericAppraisalDetail record so a view can bind to it, edit it and save it through
 * the base entity wrapper. Each property reads through to the wrapped Entity. A setter writes back
 * only when the new value differs, marks the wrapper dirty on a real change and raises a change
 * notification either way. The constructor shown starts from a new, empty record flagged as new.
 * The save hook forwards the record to the crewing data service, the two message hooks supply
 * fixed texts for a completed save or create, and one validation rule requires a report date.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations; 
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
     public partial class CrewGenericAppraisalDetailViewModel : BaseEntityWrapper<CrewGenericAppraisalDetail>
    {
        #region Properties

        /// <summary>
        /// Sets and gets the AppId property.
        /// </summary>
        public string AppId
        {
            // Reads through to the wrapped entity; with no entity the getter yields null instead
            // of throwing, so a binding that is evaluated before an entity exists shows an empty
            // value.
            get { return Entity == null ? default(string) : Entity.AppId; }
            set
            {
                // With no entity the setter does nothing at all, not even a change notification,
                // so the assigned value is dropped.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // re-entering the same text, or clearing a field that is already null, leaves
                    // the entity and the dirty state untouched.
                    if (!object.Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        // Reached only when the stored value really changed, so the dirty marking
                        // follows actual edits rather than every assignment.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a bound control always gets a
                    // refresh back. The same read-through, compare, mark-dirty, notify pattern
                    // repeats in every property below.
                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AppraisalPromoteId property.
        /// </summary>
        public string AppraisalPromoteId
        {
            get { return Entity == null ? default(string) : Entity.AppraisalPromoteId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalPromoteId, value))
                    {
                        Entity.AppraisalPromoteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalPromoteId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AppraisalTemplateId property.
        /// </summary>
        public string AppraisalTemplateId
        {
            get { return Entity == null ? default(string) : Entity.AppraisalTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalTemplateId, value))
                    {
                        Entity.AppraisalTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalTemplateId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AppraiserName property.
        /// </summary>
        public string AppraiserName
        {
            get { return Entity == null ? default(string) : Entity.AppraiserName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserName, value))
                    {
                        Entity.AppraiserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AppType property.
        /// </summary>
        public string AppType
        {
            get { return Entity == null ? default(string) : Entity.AppType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppType, value))
                    {
                        Entity.AppType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Comments property.
        /// </summary>
        public string Comments
        {
            get { return Entity == null ? default(string) : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CompanyName property.
        /// </summary>
        public string CompanyName
        {
            get { return Entity == null ? default(string) : Entity.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewId property.
        /// </summary>
        public string CrewId
        {
            get { return Entity == null ? default(string) : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsCancelled property.
        /// </summary>
        public bool? IsCancelled
        {
            // Nullable bool, so an entity value of null and a missing entity both read as null and
            // cannot be told apart through this property.
            get { return Entity == null ? default(bool?) : Entity.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankDescription property.
        /// </summary>
        public string RankDescription
        {
            get { return Entity == null ? default(string) : Entity.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankId property.
        /// </summary>
        public string RankId
        {
            get { return Entity == null ? default(string) : Entity.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Ratings property.
        /// </summary>
        public string Ratings
        {
            get { return Entity == null ? default(string) : Entity.Ratings; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ratings, value))
                    {
                        Entity.Ratings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ratings);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReportDate property.
        /// </summary>
        public DateTime? ReportDate
        {
            // Stored as supplied, with no change to its Kind or time of day, unlike InterviewDate
            // in the interview view model; two values with the same ticks count as equal whatever
            // their Kind.
            get { return Entity == null ? default(DateTime?) : Entity.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UpdatedByDescription property.
        /// </summary>
        public string UpdatedByDescription
        {
            get { return Entity == null ? default(string) : Entity.UpdatedByDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedByDescription, value))
                    {
                        Entity.UpdatedByDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the UpdatedOn property.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VesselName property.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Passes a fresh CrewGenericAppraisalDetail with isNew true. isStartMarkingDirty is handed
        /// to the base unchanged, and validateOnPropertyChanged is fixed to true.
        /// </summary>
        public CrewGenericAppraisalDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewGenericAppraisalDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor has stored the new entity, so anything it does can
            // already read and write the properties above.
            OnInitialised();
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Inheriting class should call the data service methods with the same inputs.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override Task<UpdateResponse<CrewGenericAppraisalDetail>> ExecuteSave(CrewGenericAppraisalDetail entity, System.Threading.CancellationToken token)
        {
            // Hands the entity and token straight to the crewing data service and returns its task
            // without awaiting it, so any failure or cancellation reaches the base class through
            // that task rather than being handled here.
            return VMService.DataService.CrewingDataserviceAPI.SaveCrewGenericAppraisalDetail(entity, token);
        }

        /// <summary>
        /// Inheriting class should return success message for save.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected override string GetSuccessSaveMessage(CrewGenericAppraisalDetail entity)
        {
            // The entity is not read, so every save yields the same text: "Generic appraisal saved
            // sucessfully."
            return string.Format("{0} saved sucessfully.", "Generic appraisal");
        }

        /// <summary>
        /// Inheriting class should return success message for create.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected override string GetSuccessCreateMessage(CrewGenericAppraisalDetail entity)
        {
            // Likewise independent of the entity; every create yields "Generic appraisal created
            // sucessfully."
            return string.Format("{0} created sucessfully.", "Generic appraisal");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Registers one rule that ties ReportDate to a check returning an error text while the
        /// date is null and null once any date is set. As with the rules in the interview view
        /// model, a null result stands for a passing value.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => ReportDate, () => ReportDate == null ? "Report date cannot be blank." : null);
        }
        #endregion
    }
}
