/*
 * Wraps a CrewTrainingNeedDetail entity so a view can bind to its fields. Every property reads and
 * writes the same-named member of the wrapped Entity. Getters fall back to null, false or an empty
 * nullable while Entity is null, and setters do nothing then. A setter stores the value and calls
 * AddConditionalIsDirty only when the value actually differs, but it raises a change notification
 * for any assignment. The two appraisal ids also drive the computed HasLinkedAppraisal flag, which
 * gets its own notification whenever either id changes.
 */
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase {

    /// <summary>
    /// Holds no state of its own: all values live on the Entity supplied through the base class, so
    /// swapping or clearing that entity changes everything these properties report.
    /// </summary>
    public class CrewTrainingNeedDetailViewModel : BaseEntityWrapper<CrewTrainingNeedDetail> {

        public string TrainingNeedId {
            get { return this.Entity != null ? this.Entity.TrainingNeedId : null; }
            // With no Entity, the assignment is dropped and no notification is raised, so a bound
            // control keeps showing its old text.
            set {
                if (this.Entity != null) {
                    // object.Equals compares nulls safely, so setting null over null marks nothing
                    // dirty; assigning "A" over null stores it and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.TrainingNeedId, value)) { this.Entity.TrainingNeedId = value; this.AddConditionalIsDirty(); }
                    // Raised even when the value was unchanged, so listeners may receive a
                    // notification without any edit having happened.
                    this.RaisePropertyChanged(() => TrainingNeedId);
                }
            }
        }

        public string TrainingStatusId {
            // Status id and description are separate entity fields; changing one here does not
            // update the other.
            get { return this.Entity != null ? this.Entity.TrainingStatusId : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TrainingStatusId, value)) { this.Entity.TrainingStatusId = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => TrainingStatusId);
                }
            }
        }

        public string TrainingStatusDescription {
            get { return this.Entity != null ? this.Entity.TrainingStatusDescription : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.TrainingStatusDescription, value)) { this.Entity.TrainingStatusDescription = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => TrainingStatusDescription);
                }
            }
        }

        public string Description {
            get { return this.Entity != null ? this.Entity.Description : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Description, value)) { this.Entity.Description = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        public DateTime? RaisedOnDate {
            // default(DateTime?) is an empty nullable, so a missing entity reads the same as a
            // date that was never set.
            get { return this.Entity != null ? this.Entity.RaisedOnDate : default(DateTime?); }
            set {
                if (this.Entity != null) {
                    // The boxed nullable dates are compared by value, so assigning the same date
                    // and time again does not call AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.RaisedOnDate, value)) { this.Entity.RaisedOnDate = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => RaisedOnDate);
                }
            }
        }

        public string RaisedBy {
            get { return this.Entity != null ? this.Entity.RaisedBy : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.RaisedBy, value)) { this.Entity.RaisedBy = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => RaisedBy);
                }
            }
        }

        public string ServiceRecordId {
            get { return this.Entity != null ? this.Entity.ServiceRecordId : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ServiceRecordId, value)) { this.Entity.ServiceRecordId = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => ServiceRecordId);
                }
            }
        }

        public string AppraisalRecordId {
            get { return this.Entity != null ? this.Entity.AppraisalRecordId : null; }
            set {
                if (this.Entity != null) {
                    // The change hook runs after the entity is updated, so HasLinkedAppraisal is
                    // already recalculated when its notification fires, before the one for
                    // AppraisalRecordId itself.
                    if (!object.Equals(this.Entity.AppraisalRecordId, value)) { this.Entity.AppraisalRecordId = value; this.AddConditionalIsDirty(); this.OnAppraisalRecordIdChanged(); }
                    this.RaisePropertyChanged(() => AppraisalRecordId);
                }
            }
        }

        public string OnboardAppraisalId {
            get { return this.Entity != null ? this.Entity.OnboardAppraisalId : null; }
            set {
                if (this.Entity != null) {
                    // Mirrors AppraisalRecordId: either id changing may flip HasLinkedAppraisal,
                    // so both setters call a hook that notifies about it.
                    if (!object.Equals(this.Entity.OnboardAppraisalId, value)) { this.Entity.OnboardAppraisalId = value; this.AddConditionalIsDirty(); this.OnOnboardAppraisalIdChanged(); }
                    this.RaisePropertyChanged(() => OnboardAppraisalId);
                }
            }
        }

        public bool IsMandatory {
            // Returns false without an entity, so a bound checkbox shows unticked rather than
            // failing.
            get { return this.Entity != null ? this.Entity.IsMandatory : false; }
            set {
                if (this.Entity != null) {
                    // The bools are boxed before comparing; setting true over true skips
                    // AddConditionalIsDirty but still raises the notification below.
                    if (!object.Equals(this.Entity.IsMandatory, value)) { this.Entity.IsMandatory = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => IsMandatory);
                }
            }
        }

        public string Comments {
            get { return this.Entity != null ? this.Entity.Comments : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Comments, value)) { this.Entity.Comments = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// Stored apart from CourseId; nothing here keeps the two consistent when either changes.
        /// </summary>
        public string CourseDescription {
            get { return this.Entity != null ? this.Entity.CourseDescription : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.CourseDescription, value)) { this.Entity.CourseDescription = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => CourseDescription);
                }
            }
        }

        public string DocumentDescription {
            get { return this.Entity != null ? this.Entity.DocumentDescription : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DocumentDescription, value)) { this.Entity.DocumentDescription = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => DocumentDescription);
                }
            }
        }

        public string CourseId {
            get { return this.Entity != null ? this.Entity.CourseId : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.CourseId, value)) { this.Entity.CourseId = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => CourseId);
                }
            }
        }

        public DateTime? EstimatedCloseDate {
            get { return this.Entity != null ? this.Entity.EstimatedCloseDate : default(DateTime?); }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.EstimatedCloseDate, value)) { this.Entity.EstimatedCloseDate = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => EstimatedCloseDate);
                }
            }
        }

        /// <summary>
        /// Unlike the string ids, this id is a nullable int, and null is what a missing entity
        /// reads as.
        /// </summary>
        public int? ValidationStatusId {
            get { return this.Entity != null ? this.Entity.ValidationStatusId : default(int?); }
            set {
                if (this.Entity != null) {
                    // Value comparison of boxed ints: 3 over 3 changes nothing, while 3 over null
                    // stores the value and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.ValidationStatusId, value)) { this.Entity.ValidationStatusId = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => ValidationStatusId);
                }
            }
        }

        public string ValidationStatusDescription {
            get { return this.Entity != null ? this.Entity.ValidationStatusDescription : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ValidationStatusDescription, value)) { this.Entity.ValidationStatusDescription = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => ValidationStatusDescription);
                }
            }
        }

        /// <summary>
        /// Short code and color code are plain strings held alongside ValidationStatusId, and none
        /// of them is derived from another here.
        /// </summary>
        public string ValidationStatusShortCode {
            get { return this.Entity != null ? this.Entity.ValidationStatusShortCode : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ValidationStatusShortCode, value)) { this.Entity.ValidationStatusShortCode = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => ValidationStatusShortCode);
                }
            }
        }

        public string ValidationStatusColorCode {
            get { return this.Entity != null ? this.Entity.ValidationStatusColorCode : null; }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.ValidationStatusColorCode, value)) { this.Entity.ValidationStatusColorCode = value; this.AddConditionalIsDirty(); }
                    this.RaisePropertyChanged(() => ValidationStatusColorCode);
                }
            }
        }

        /// <summary>
        /// Only notifies; the flag has no backing field, so its getter re-evaluates both ids
        /// whenever the view asks for it again.
        /// </summary>
        private void OnAppraisalRecordIdChanged() {
            this.RaisePropertyChanged(() => HasLinkedAppraisal);
        }

        /// <summary>
        /// Kept separate from the other hook so each setter names its own follow-up, though both
        /// currently do the same thing.
        /// </summary>
        private void OnOnboardAppraisalIdChanged() {
            this.RaisePropertyChanged(() => HasLinkedAppraisal);
        }

        /// <summary>
        /// Read-only and computed, with no setter and no dirty marking; its change notifications
        /// come only from the two appraisal-id hooks.
        /// </summary>
        public bool HasLinkedAppraisal {
            // True when either id has non-whitespace text; for example AppraisalRecordId "  " with
            // OnboardAppraisalId null gives false, while OnboardAppraisalId "X" gives true. A
            // missing entity makes both getters return null, so the result is false.
            get { return !string.IsNullOrWhiteSpace(AppraisalRecordId) || !string.IsNullOrWhiteSpace(OnboardAppraisalId); }
        }

        /// <summary>
        /// The entity and context are handed to the base wrapper, together with isStartMarkingDirty
        /// and two fixed flags that the base class interprets; this constructor adds no setup of
        /// its own.
        /// </summary>
        public CrewTrainingNeedDetailViewModel(CrewTrainingNeedDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
