/*
 * Wraps a CrewTrainingNeedMain record so a view can bind to it, edit it, validate it and save it.
 * The entity-backed properties read straight from Entity and write back through one setter shape,
 * which marks the wrapper dirty on a real change and raises PropertyChanged. The constructor
 * always starts from a new, empty entity and then runs OnInitialised, which picks VesselName and
 * registers the validation rules. Those rules read IsCourseFound to decide whether CourseId or
 * DocId is the required course field. The AppraisalId and CahId setters also re-announce the
 * computed HasLinkedAppraisal, and ExecuteSave sends the whole entity to the crewing data service.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewTrainingNeedMainViewModel : BaseEntityWrapper<CrewTrainingNeedMain>
    {
        /// <summary>
        /// Public field rather than an event, so a single assignment replaces any earlier handler.
        /// Cleanup sets it to null so the view model does not keep a subscriber alive after it is
        /// torn down.
        /// </summary>
        public Action OnCourseFoundChanged;

        /// <summary>
        /// Setter pattern shared by every property here. It does nothing while Entity is null.
        /// Dirty tracking fires only on a real change, but PropertyChanged is raised even when the
        /// value is equal, so bindings still refresh.
        /// </summary>
        public DateTime? ActualTrainDate
        {
            // With no Entity the getter returns null, so a binding shows an empty date instead of
            // throwing.
            get => Entity?.ActualTrainDate;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both nullable dates, so two nulls are equal and nothing
                    // happens. Clearing a set date to null, or setting one where there was none,
                    // counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.ActualTrainDate, value))
                    {
                        Entity.ActualTrainDate = value;
                        // The entity is updated first, so AddConditionalIsDirty runs after the new
                        // value is already stored.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActualTrainDate);
                }
            }
        }

        public string AppraisalId
        {
            get => Entity?.AppraisalId;
            set
            {
                if (Entity != null)
                {
                    // Strings compare with ordinal, case-sensitive equality, so changing "abc" to
                    // "ABC" is a change, and so is replacing null with an empty string.
                    if (!object.Equals(Entity.AppraisalId, value))
                    {
                        Entity.AppraisalId = value;
                        AddConditionalIsDirty();
                        // AppraisalId is one of the two inputs to HasLinkedAppraisal, so that
                        // computed property must be re-announced whenever this one changes.
                        OnAppraisalIdChanged();
                    }

                    RaisePropertyChanged(() => AppraisalId);
                }
            }
        }

        /// <summary>
        /// Non-nullable wrapper: with no Entity the getter yields DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime AppraisalReportDate
        {
            get => Entity?.AppraisalReportDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Assigning the same instant with a
                    // different DateTimeKind is therefore not a change: the entity keeps its old
                    // value and Kind, and nothing is marked dirty.
                    if (!object.Equals(Entity.AppraisalReportDate, value))
                    {
                        Entity.AppraisalReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalReportDate);
                }
            }
        }

        public string AppraisalVesselId
        {
            get => Entity?.AppraisalVesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalVesselId, value))
                    {
                        Entity.AppraisalVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalVesselId);
                }
            }
        }

        public string AppraisalVesselName
        {
            get => Entity?.AppraisalVesselName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalVesselName, value))
                    {
                        Entity.AppraisalVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalVesselName);
                }
            }
        }

        public string CahId
        {
            get => Entity?.CahId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CahId, value))
                    {
                        Entity.CahId = value;
                        AddConditionalIsDirty();
                        // CahId is the other input to HasLinkedAppraisal and needs the same
                        // notification.
                        OnCahIdChanged();
                    }

                    RaisePropertyChanged(() => CahId);
                }
            }
        }

        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public int? CouDeliveryMode
        {
            // For a nullable int, null and 0 are different values here, so setting 0 over null
            // marks the record dirty.
            get => Entity?.CouDeliveryMode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CouDeliveryMode, value))
                    {
                        Entity.CouDeliveryMode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CouDeliveryMode);
                }
            }
        }

        public string CourseId
        {
            get => Entity?.CourseId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CourseId, value))
                    {
                        Entity.CourseId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CourseId);
                }
            }
        }

        public string CourseRecommended
        {
            get => Entity?.CourseRecommended;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CourseRecommended, value))
                    {
                        Entity.CourseRecommended = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CourseRecommended);
                }
            }
        }

        public int? CouValidationStatus
        {
            get => Entity?.CouValidationStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CouValidationStatus, value))
                    {
                        Entity.CouValidationStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CouValidationStatus);
                }
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;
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

        public string CrewManagerUserId
        {
            get => Entity?.CrewManagerUserId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewManagerUserId, value))
                    {
                        Entity.CrewManagerUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewManagerUserId);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string DocId
        {
            get => Entity?.DocId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        public bool? IsCancelled
        {
            get => Entity?.IsCancelled;
            set
            {
                if (Entity != null)
                {
                    // null, false and true are three distinct states, so moving from null to false
                    // counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public bool? IsMandatoryRequirement
        {
            get => Entity?.IsMandatoryRequirement;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsMandatoryRequirement, value))
                    {
                        Entity.IsMandatoryRequirement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMandatoryRequirement);
                }
            }
        }

        public DateTime? OnboardReportDate
        {
            get => Entity?.OnboardReportDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardReportDate, value))
                    {
                        Entity.OnboardReportDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardReportDate);
                }
            }
        }

        public string OnboardVesselId
        {
            get => Entity?.OnboardVesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardVesselId, value))
                    {
                        Entity.OnboardVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardVesselId);
                }
            }
        }

        public string OnboardVesselName
        {
            get => Entity?.OnboardVesselName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardVesselName, value))
                    {
                        Entity.OnboardVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardVesselName);
                }
            }
        }

        public string RaisedBy
        {
            get => Entity?.RaisedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RaisedBy, value))
                    {
                        Entity.RaisedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RaisedBy);
                }
            }
        }

        /// <summary>
        /// Non-nullable, like AppraisalReportDate; reads as DateTime.MinValue when Entity is null.
        /// </summary>
        public DateTime RaisedOn
        {
            get => Entity?.RaisedOn ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    // With no Entity, assigning DateTime.MinValue is ignored. On a loaded record
                    // it is stored and then fails the RaisedOn rule, which treats that value as
                    // blank.
                    if (!object.Equals(Entity.RaisedOn, value))
                    {
                        Entity.RaisedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RaisedOn);
                }
            }
        }

        public DateTime? SchTrainDate
        {
            get => Entity?.SchTrainDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SchTrainDate, value))
                    {
                        Entity.SchTrainDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SchTrainDate);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get => Entity?.ServiceEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public DateTime? ServiceStartDate
        {
            get => Entity?.ServiceStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public string ServiceVesselId
        {
            get => Entity?.ServiceVesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceVesselId, value))
                    {
                        Entity.ServiceVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceVesselId);
                }
            }
        }

        public string ServiceVesselName
        {
            get => Entity?.ServiceVesselName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceVesselName, value))
                    {
                        Entity.ServiceVesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceVesselName);
                }
            }
        }

        public string TrainingComments
        {
            get => Entity?.TrainingComments;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrainingComments, value))
                    {
                        Entity.TrainingComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrainingComments);
                }
            }
        }

        public string TrainingNeedId
        {
            get => Entity?.TrainingNeedId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrainingNeedId, value))
                    {
                        Entity.TrainingNeedId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrainingNeedId);
                }
            }
        }

        public string TrainingStatusId
        {
            get => Entity?.TrainingStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrainingStatusId, value))
                    {
                        Entity.TrainingStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrainingStatusId);
                }
            }
        }

        public string CrewManagerUserName
        {
            get => Entity?.CrewManagerUserName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewManagerUserName, value))
                    {
                        Entity.CrewManagerUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewManagerUserName);
                }
            }
        }

        public string ValidationStatusDescription
        {
            get => Entity?.ValidationStatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidationStatusDescription, value))
                    {
                        Entity.ValidationStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationStatusDescription);
                }
            }
        }

        public string ValidationStatusShortCode
        {
            get => Entity?.ValidationStatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidationStatusShortCode, value))
                    {
                        Entity.ValidationStatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationStatusShortCode);
                }
            }
        }

        public string ValidationStatusColorCode
        {
            get => Entity?.ValidationStatusColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValidationStatusColorCode, value))
                    {
                        Entity.ValidationStatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValidationStatusColorCode);
                }
            }
        }

        public string DocumentDescription
        {
            get => Entity?.DocumentDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentDescription);
                }
            }
        }


        /// <summary>
        /// Always starts from a fresh CrewTrainingNeedMain. With createCopy set, edits go to a
        /// working copy, and isCancellable lets them be discarded.
        /// </summary>
        public CrewTrainingNeedMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewTrainingNeedMain(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true) 
        {
            // Runs after the base constructor, so Entity is already assigned when the vessel name
            // and validations read it.
            OnInitialised();
        }
        
        /// <summary>
        /// The ?? operator skips only null, so an empty AppraisalVesselName still wins over a set
        /// OnboardVesselName; for example, "" and "Vessel A" give "", not "Vessel A".
        /// </summary>
        private void OnInitialised()
        {
            // The appraisal vessel takes priority, with the onboard vessel as the fallback. This
            // is computed once here, so later changes to either name do not update VesselName.
            VesselName = AppraisalVesselName ?? OnboardVesselName;
            // Validation rules are registered once per instance; calling AddValidations again
            // would register them a second time.
            AddValidations();
        }        


        private DateTime? _reportDate;
        /// <summary>
        /// Starts false, so a new record requires CourseId and leaves DocId unchecked until
        /// IsCourseFound is set to true.
        /// </summary>
        private bool _isCourseFound;
        /// <summary>
        /// VesselName is held only here and not on Entity. It is therefore not part of the entity
        /// ExecuteSave sends, and changing it never marks the record dirty.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Both id handlers raise the same notification, so setting both ids in turn announces
        /// HasLinkedAppraisal twice. An assignment that leaves an id unchanged announces nothing
        /// for it.
        /// </summary>
        private void OnAppraisalIdChanged() => RaisePropertyChanged(() => HasLinkedAppraisal);

        private void OnCahIdChanged() => RaisePropertyChanged(() => HasLinkedAppraisal);

        /// <summary>
        /// Identity is TrainingNeedId only, so two records that have not yet been given an id (both
        /// null) compare equal. vm must not be null, because its members are read directly.
        /// </summary>
        public bool Equals(CrewTrainingNeedMainViewModel vm)
        {
            // The id uses ordinal, case-sensitive string equality, so "tn1" and "TN1" count as
            // different records.
            return object.Equals(vm.TrainingNeedId, TrainingNeedId);
        }

        /// <summary>
        /// An id that is empty or only whitespace counts as no link. Either an appraisal id or a
        /// CahId is enough.
        /// </summary>
        public bool HasLinkedAppraisal => !string.IsNullOrWhiteSpace(AppraisalId) || !string.IsNullOrWhiteSpace(CahId);

        /// <summary>
        /// Registers seven rules, each of which returns an error message, or null when the value is
        /// valid. The rules are lambdas that read the current property values when they run, so a
        /// later change to IsCourseFound switches the course check without registering anything
        /// again.
        /// </summary>
        public void AddValidations()
        {
            // Only null is rejected here, so an empty string passes this check.
            AddPropertyValidation(() => CrewId, () =>
            {
                if (CrewId == null)
                {
                    return "Crew cannot be blank.";
                }

                return null;
            });

            // Same null-only check as CrewId, so an empty TrainingStatusId passes.
            AddPropertyValidation(() => TrainingStatusId, () =>
            {
                if (TrainingStatusId == null)
                {
                    return "Status cannot be blank.";
                }

                return null;
            });

            // CourseId is required only while IsCourseFound is false. When it is true, DocId
            // becomes the required field instead, so exactly one of the two is checked at a time.
            AddPropertyValidation(() => CourseId, () =>
            {
                if(!IsCourseFound)
                {
                    // Unlike the other id checks, empty and whitespace-only values are rejected as
                    // well as null.
                    if (string.IsNullOrWhiteSpace(CourseId))
                    {
                        return "Course cannot be blank.";
                    }
                }


                return null;
            });

            AddPropertyValidation(() => RaisedOn, () =>
            {
                // The getter turns a missing Entity into DateTime.MinValue, so this check compares
                // with that value rather than with null, and a record with no Entity fails the
                // rule.
                if (RaisedOn == default(DateTime))
                {
                    return "Raised on cannot be blank.";
                }

                return null;
            });

            // SchTrainDate is nullable, so this is a real required-field check for the estimated
            // close-out date.
            AddPropertyValidation(() => SchTrainDate, () =>
            {
                if (SchTrainDate == null)
                {
                    return "Estimated close out date cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => CompanyId, () =>
            {
                // Rejects null only, so an empty or whitespace CompanyId passes, unlike the
                // CourseId and DocId checks.
                if (CompanyId == null)
                {
                    return "Mobilication Office cannot be blank.";
                }

                return null;
            });

            // This is the counterpart of the CourseId rule: DocId is required only when
            // IsCourseFound is true.
            AddPropertyValidation(() => DocId, () =>
            {
                // For example, IsCourseFound true with a DocId of "  " fails, while IsCourseFound
                // false accepts any DocId, null included.
                if (IsCourseFound && string.IsNullOrWhiteSpace(DocId))
                {
                    return "Alternate course cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// The whole entity is sent to the crewing data service in one call.
        /// </summary>
        protected override async Task<UpdateResponse<CrewTrainingNeedMain>> ExecuteSave(CrewTrainingNeedMain entity, CancellationToken token)
        {
            // An exception from the service call leaves this method through the returned task;
            // only a response that reports failure is turned into null.
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewTrainingNeedDetail(entity, token);
            // Only a successful response is handed back. Any failure becomes null, so the
            // response's own details are not passed to the caller.
            return result.OperationSuccess ? result : null;
        }

        protected override async Task<UpdateResponse<CrewTrainingNeedMain>> ExecuteDelete(CrewTrainingNeedMain entity, CancellationToken token)
        {
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewTrainingNeedDetail(entity, token);
            if (result.OperationSuccess)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// The callback is dropped before base cleanup runs, so no handler can fire during
        /// teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (OnCourseFoundChanged != null)
            {
                OnCourseFoundChanged = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Kept in a field of the view model rather than on Entity, so it is not saved and does not
        /// mark the record dirty. The setter has no equality check and raises IsCourseFound on
        /// every assignment. The CourseId and DocId rules read the flag the next time they run.
        /// </summary>
        public bool IsCourseFound
        {
            get { return _isCourseFound; }
            set
            {
                _isCourseFound = value;
                RaisePropertyChanged(() => IsCourseFound);
            }
        }

        /// <summary>
        /// Like IsCourseFound, this raises on every assignment with no equality check.
        /// OnInitialised sets it once, and any caller can replace it later.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }
    }
}
