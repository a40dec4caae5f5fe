/*
 * Exposes each field of a CrewInterviewPreviewDetail record as a bindable property, reading and
 * writing straight through to the wrapped Entity from the base class. Every property follows one
 * pattern. The getter returns the field, or a default when no Entity is attached. The setter
 * writes the field only if the new value differs, calls AddConditionalIsDirty only in that case,
 * and then raises a change notification. No property reads or updates another, so values that
 * belong together have to be set one by one by the caller.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every value lives in the Entity supplied through
    /// BaseEntityWrapper, so swapping or clearing that Entity changes what all the getters below
    /// return at once.
    /// </summary>
    public class CrewInterviewPreviewDetailViewModel: BaseEntityWrapper<CrewInterviewPreviewDetail>
    {
        #region To avoid switch

        /// <summary>
        /// Template for every property in this class: a null-safe getter, a compare-before-write
        /// setter, and a notification that fires even when nothing changed.
        /// </summary>
        public string CriId
        {
            // With no Entity attached, the getter yields null instead of throwing, so bindings can
            // read before an entity is loaded.
            get { return Entity == null ? null : Entity.CriId; }
            set
            {
                // When Entity is null the assignment is dropped silently: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning "A" over an existing "A" leaves the entity untouched and skips the
                    // dirty call.
                    if (!object.Equals(Entity.CriId, value))
                    {
                        Entity.CriId = value;
                        // Reached only on a real change, so repeated assignments of the same value
                        // never reach AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so bindings are notified on every
                    // assignment to an attached entity, including one that repeats the current
                    // value. The lambda form ties the notified name to the property symbol, so
                    // renaming the property keeps it in step.
                    RaisePropertyChanged(() => CriId);
                }
            }
        }
        #endregion
        #region To avoid switch

        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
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
        #endregion
        #region To avoid switch

        public string Interviewer
        {
            get { return Entity == null ? null : Entity.Interviewer; }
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
        #endregion
        #region To avoid switch

        /// <summary>
        /// For a nullable DateTime, object.Equals compares boxed values: null against null counts
        /// as unchanged, while null against any date, or two different instants, counts as a
        /// change. The comparison includes Kind and time of day, not just the calendar date.
        /// </summary>
        public Nullable<System.DateTime> InterviewDate
        {
            get { return Entity == null ? null : Entity.InterviewDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewDate, value))
                    {
                        Entity.InterviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterviewDate);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Stored and compared as a raw nullable int; null and 0 are different values here, so
        /// moving from null to 0 marks a change. Nothing keeps it consistent with
        /// OutcomeDescription.
        /// </summary>
        public Nullable<int> InterviewOutcome
        {
            get { return Entity == null ? null : Entity.InterviewOutcome; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InterviewOutcome, value))
                    {
                        Entity.InterviewOutcome = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InterviewOutcome);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Free text with no length or content check; an empty string and null are different
        /// values, so replacing one with the other counts as a change.
        /// </summary>
        public string ReasonsForDecision
        {
            get { return Entity == null ? null : Entity.ReasonsForDecision; }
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
        #endregion
        #region To avoid switch

        public string Remarks
        {
            get { return Entity == null ? null : Entity.Remarks; }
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
        #endregion
        #region To avoid switch

        public bool IsCancelled
        {
            // Falls back to false when no Entity is attached, so "no record" and "not cancelled"
            // read the same to a binding.
            get { return Entity == null ? false : Entity.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares by value, so
                    // setting true over true is a no-op apart from the notification.
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Kept separately from VesselName; changing the id here leaves the name as it was, so a
        /// caller that switches vessels has to set both.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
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
        #endregion
        #region To avoid switch

        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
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
        #region To avoid switch

        /// <summary>
        /// Independent of RankDescription and RankShortCode; none of the three setters touches the
        /// others.
        /// </summary>
        public string RankId
        {
            get { return Entity == null ? null : Entity.RankId; }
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
        #endregion
        #region To avoid switch

        public string InterviewerPosition
        {
            get { return Entity == null ? null : Entity.InterviewerPosition; }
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
        #endregion
        #region To avoid switch

        /// <summary>
        /// Stored as given with no format or uniqueness check at this level.
        /// </summary>
        public string Reference
        {
            get { return Entity == null ? null : Entity.Reference; }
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
        #endregion
        #region To avoid switch

        public string RankDescription
        {
            get { return Entity == null ? null : Entity.RankDescription; }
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
        #endregion
        #region To avoid switch

        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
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
        #endregion
        #region To avoid switch

        /// <summary>
        /// Text held alongside InterviewOutcome without being derived from it; setting
        /// InterviewOutcome does not refresh this description.
        /// </summary>
        public string OutcomeDescription
        {
            get { return Entity == null ? null : Entity.OutcomeDescription; }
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
        #endregion
        #region To avoid switch

        /// <summary>
        /// Any int is accepted unchanged, including negative numbers; nothing here counts
        /// attachments, so the value is only as accurate as whatever assigns it.
        /// </summary>
        public Nullable<int> NoOfAttachment
        {
            get { return Entity == null ? null : Entity.NoOfAttachment; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfAttachment, value))
                    {
                        Entity.NoOfAttachment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachment);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// No setter in this class stamps UpdatedBy or UpdatedOn, so editing other properties
        /// leaves both as they were until they are assigned explicitly.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity == null ? null : Entity.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        #endregion
        #region To avoid switch

        /// <summary>
        /// Compared by boxed DateTime value like InterviewDate; assigning the same instant again
        /// only raises the notification.
        /// </summary>
        public Nullable<System.DateTime> UpdatedOn
        {
            get { return Entity == null ? null : Entity.UpdatedOn; }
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
        #endregion
        #region To avoid switch

        /// <summary>
        /// A separate field from Remarks; writing one leaves the other unchanged.
        /// </summary>
        public string Comments
        {
            get { return Entity == null ? null : Entity.Comments; }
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
        #endregion
    }
}
