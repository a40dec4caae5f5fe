/*
 * Wraps a CrewInterviewDetail record so a view can bind to it, edit it and save it, using the same
 * read-through properties as the appraisal wrapper. A setter writes to the entity only on a real
 * change, marks the wrapper dirty and notifies. Two setters add side effects. InterviewDate first
 * passes its value through OnInterviewDateChanging, which can strip the time and Kind. After a
 * real change, InterviewOutcome calls OnInterviewOutcomeChanged, which sets IsOutcomeUnsuccessfull
 * and, for any other outcome, clears the reject reason. The save hook forwards the entity to the
 * crewing data service, and the message hooks build their text from AssetNotificationModel.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using DS = EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the view model for CrewInterviewDetail.
    /// </summary>
    public partial class CrewInterviewDetailViewModel : BaseEntityWrapper<CrewInterviewDetail>
    {
        #region Fields

        /// <summary>
        /// Backing store for IsOutcomeUnsuccessfull. It starts false and, within this class, is
        /// updated from OnInterviewOutcomeChanged when the InterviewOutcome setter sees a changed
        /// value.
        /// </summary>
        private bool _isOutcomeUnsuccessfull;
        private DS.TableAttribute _selectedCandidateType;
        /// <summary>
        /// Backing store for SelectedRejectReason; OnInterviewOutcomeChanged resets it to null
        /// together with RejectReason.
        /// </summary>
        private DS.TableAttribute _selectedRejectReason;
        /// <summary>
        /// Created with AssetName "Interview", which is the word the success messages use unless
        /// another model is assigned.
        /// </summary>
        private AssetNotificationModel _assetNotificationModel = new AssetNotificationModel { AssetName = "Interview" };

        #endregion

        #region Properties

        /// <summary>
        /// The record the save and create messages name.
        /// </summary>
        public AssetNotificationModel AssetNotificationModel
        {
            get { return _assetNotificationModel; }
            // Assigns through the base Set helper. The message hooks read AssetName from this
            // model when they run, so it must not be null when a save or create finishes.
            set { Set(() => AssetNotificationModel, ref _assetNotificationModel, value); }
        }

        /// <summary>
        /// Sets and gets the CriId property.
        /// </summary>
        public string CriId
        {
            get { return Entity == null ? default(string) : Entity.CriId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CriId, value))
                    {
                        Entity.CriId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriId);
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
        /// Sets and gets the Interviewer property.
        /// </summary>
        public string Interviewer
        {
            get { return Entity == null ? default(string) : Entity.Interviewer; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Interviewer, value))
                    {
                        Entity.Interviewer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interviewer);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InterviewDate property.
        /// </summary>
        public DateTime? InterviewDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InterviewDate; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison and may rewrite value through ref, so the
                    // normalized date is what gets compared and stored. A Local or Utc value on
                    // the same day as a stored Unspecified midnight therefore compares equal and
                    // leaves the record clean.
                    OnInterviewDateChanging(ref value);
                    if (!object.Equals(Entity.InterviewDate, value))
                    {
                        Entity.InterviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterviewDate);
                }
            }
        } 

        /// <summary>
        /// Sets and gets the InterviewOutcome property.
        /// </summary>
        public int? InterviewOutcome
        {
            get { return Entity == null ? default(int?) : Entity.InterviewOutcome; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewOutcome, value))
                    {
                        Entity.InterviewOutcome = value;
                        AddConditionalIsDirty();
                        // Called after the entity already holds the new outcome, because
                        // OnInterviewOutcomeChanged reads InterviewOutcome back. Since it runs
                        // only on a real change, re-selecting the same outcome leaves RejectReason
                        // alone.
                        OnInterviewOutcomeChanged();
                    }
                    RaisePropertyChanged(() => InterviewOutcome);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ReasonsForDecision property.
        /// </summary>
        public string ReasonsForDecision
        {
            get { return Entity == null ? default(string) : Entity.ReasonsForDecision; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonsForDecision, value))
                    {
                        Entity.ReasonsForDecision = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonsForDecision);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Remarks property.
        /// </summary>
        public string Remarks
        {
            get { return Entity == null ? default(string) : Entity.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsCancelled property.
        /// </summary>
        public bool IsCancelled
        {
            // Non-nullable here, unlike IsCancelled in the appraisal view model, so a missing
            // entity reads as false.
            get { return Entity == null ? default(bool) : Entity.IsCancelled; }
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
        /// Sets and gets the VesselId property.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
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
        /// Sets and gets the InterviewerPosition property.
        /// </summary>
        public string InterviewerPosition
        {
            get { return Entity == null ? default(string) : Entity.InterviewerPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewerPosition, value))
                    {
                        Entity.InterviewerPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterviewerPosition);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Reference property.
        /// </summary>
        public string Reference
        {
            get { return Entity == null ? default(string) : Entity.Reference; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reference);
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
        /// Sets and gets the RankShortCode property.
        /// </summary>
        public string RankShortCode
        {
            get { return Entity == null ? default(string) : Entity.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OutcomeDescription property.
        /// </summary>
        public string OutcomeDescription
        {
            get { return Entity == null ? default(string) : Entity.OutcomeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OutcomeDescription, value))
                    {
                        Entity.OutcomeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutcomeDescription);
                }
            }
        }

        public int? CandidateType
        {
            get { return Entity == null ? default(int?) : Entity.CandidateType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CandidateType, value))
                    {
                        Entity.CandidateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CandidateType);
                }
            }
        }

        /// <summary>
        /// Cleared to null by OnInterviewOutcomeChanged whenever the outcome becomes anything other
        /// than unsuccessful. Because that clear goes through this setter, removing a non-null
        /// reason marks the record dirty and notifies.
        /// </summary>
        public int? RejectReason
        {
            get { return Entity == null ? default(int?) : Entity.RejectReason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RejectReason, value))
                    {
                        Entity.RejectReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectReason);
                }
            }
        }


        public string Comments
        {
            get { return Entity == null ? default(string) : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments =  value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Creates a new instance of CrewInterviewDetailViewModel.
        /// </summary>
        /// <param name="context">Navigation context.</param>
        public CrewInterviewDetailViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new CrewInterviewDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor has stored the new CrewInterviewDetail, so it can
            // already use the properties above.
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turns a non-null Local or Utc value into a bare calendar date. The value is cut to
        /// midnight of its own date and given Kind Unspecified, with no conversion between Utc and
        /// local time, so a Utc value keeps its Utc day. For example, a Local value at 14:30
        /// becomes the same day at 00:00 with Kind Unspecified. A value that is already Unspecified
        /// keeps its time of day, and null passes through unchanged.
        /// </summary>
        private void OnInterviewDateChanging(ref DateTime? value)
        {
            if (value != null && value.Value.Kind != DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        private void OnInterviewOutcomeChanged()
        {
            // A null outcome fails the first test and takes the else branch. Otherwise the outcome
            // is compared with the integer that Convert.ToInt32 makes from EnumsHelper.GetKeyValue
            // for CrewInterviewOutcomeType.UnsuccessFull.
            if (InterviewOutcome != null 
                && InterviewOutcome == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewInterviewOutcomeType.UnsuccessFull)))
            {
                // Only the flag is raised here; any reject reason already present is kept.
                IsOutcomeUnsuccessfull = true;
            }
            else
            {
                IsOutcomeUnsuccessfull = false;
                // Cleared through the RejectReason setter rather than on the entity, so a reason
                // that was set gets marked dirty and notified. The selected item is cleared right
                // after it.
                RejectReason = null;
                SelectedRejectReason = null;
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Each rule pairs a property with a check that returns an error text when it fails and
        /// null when it passes. String fields use IsNullOrWhiteSpace, so a value made only of
        /// spaces counts as blank. The date and the outcome only have to be non-null, so any
        /// outcome code passes.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => InterviewDate, () => InterviewDate == null ? "Interview date cannot be blank." : null);
            AddPropertyValidation(() => Interviewer, () => string.IsNullOrWhiteSpace(Interviewer) ? "Interviewer name cannot be blank." : null);
            AddPropertyValidation(() => InterviewOutcome, () => InterviewOutcome == null ? "Interview outcome cannot be blank." : null);
            AddPropertyValidation(() => VesselName, () => string.IsNullOrWhiteSpace(VesselName) ? "Vessel or fleet name cannot be blank." : null);
            // Checks the id, not RankDescription or RankShortCode, and reports a blank id as an
            // invalid rank.
            AddPropertyValidation(() => RankId, () => string.IsNullOrWhiteSpace(RankId) ? "Rank is invalid." : null);
            AddPropertyValidation(() => InterviewerPosition, () => string.IsNullOrWhiteSpace(InterviewerPosition) ? "Interviewer position cannot be blank." : null);
            AddPropertyValidation(() => ReasonsForDecision, () => string.IsNullOrWhiteSpace(ReasonsForDecision) ? "Interview reasons for decision cannot be blank." : null);
            // Remarks is the field this message calls interview feedback.
            AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(Remarks) ? "Interview feedback cannot be blank." : null);
        }

        /// <summary>
        /// Inheriting class should call the data service methods with the same inputs.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        protected override Task<UpdateResponse<CrewInterviewDetail>> ExecuteSave(CrewInterviewDetail entity, CancellationToken token)
        {
            // Forwards the entity and token unchanged to SaveCrewInterviewDetail and returns the
            // service's task unawaited, so errors and cancellation surface to the base class
            // through that task.
            return VMService.DataService.CrewingDataserviceAPI.SaveCrewInterviewDetail(entity, token);
        }

        /// <summary>
        /// Inheriting class should return success message for save.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected override string GetSuccessSaveMessage(CrewInterviewDetail entity)
        {
            // Reads AssetName when called and ignores the entity; with the default model the text
            // is "Interview saved sucessfully."
            return string.Format("{0} saved sucessfully.", AssetNotificationModel.AssetName);
        }

        /// <summary>
        /// Inheriting class should return success message for create.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected override string GetSuccessCreateMessage(CrewInterviewDetail entity)
        {
            // Same as the save message but with "created", for example "Interview created
            // sucessfully." with the default model.
            return string.Format("{0} created sucessfully.", AssetNotificationModel.AssetName);
        }

        #endregion

        /// <summary>
        /// Derived from InterviewOutcome by OnInterviewOutcomeChanged. Unlike the entity
        /// properties, its setter has no equality check and no dirty marking, so it notifies on
        /// every assignment and never marks the record as edited.
        /// </summary>
        public bool IsOutcomeUnsuccessfull
        {
            get { return _isOutcomeUnsuccessfull; }
            set
            {
                _isOutcomeUnsuccessfull = value;
                RaisePropertyChanged(() => IsOutcomeUnsuccessfull);
            }
        }

        /// <summary>
        /// Another view-side value with no equality check and no dirty marking. Setting it does not
        /// change RejectReason, while OnInterviewOutcomeChanged clears both.
        /// </summary>
        public DS.TableAttribute SelectedRejectReason
        {
            get { return _selectedRejectReason; }
            set
            {
                _selectedRejectReason = value;
                RaisePropertyChanged(() => SelectedRejectReason);
            }
        }
    }
}
