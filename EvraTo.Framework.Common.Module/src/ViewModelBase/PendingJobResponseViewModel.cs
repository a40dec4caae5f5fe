/*
 * Wraps a pending job request entity as a list-row view model, exposing each entity field as a
 * property that notifies on every set and marks the wrapper dirty only when the value really
 * changes. OnInitialised derives display state: the request mode, whether this is a
 * delete-work-order request, and the old and new job name, type and interval. These come from XML
 * or JSON change details, or from the entity's own interval list when there are none. The review
 * flags choose both the status key that is sent and the alert wording, and ResetReviewSelection
 * clears them when the comment dialog closes. Save routes the comment to an add-job,
 * delete-work-order or edit-request call, and each call sets the busy state, shows an alert and
 * invokes RefreshAfterSave. Two rights methods fetch the allowed action keys, set IsUserHaveRights
 * and notify the owner through ExternalRaiseCommandChangeAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingJobResponseViewModel : BaseEntityWrapper<PendingJobResponse>
    {
        /// <summary>
        /// Builds a row with no entity passed in. Every entity-backed setter checks Entity for
        /// null, and with none the getters return null, false or default values.
        /// </summary>
        public PendingJobResponseViewModel()
        {
        }

        /// <summary>
        /// Hands the wrapped entity and the navigation context to BaseEntityWrapper. No derived
        /// state is built here, so RequestMode, IsDeleteWorkOrder and the interval texts stay unset
        /// until OnInitialised runs.
        /// </summary>
        public PendingJobResponseViewModel(PendingJobResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Backs NewInterval. OnInitialised fills it only when an approved interval change carries
        /// at least one new interval entry.
        /// </summary>
        private string _newInterval;
        /// <summary>
        /// Backs CanView. It is changed only through its own setter.
        /// </summary>
        private bool _canView;
        #region Public Properties

        /// <summary>
        /// Invoked at the end of every process method, after success and failure alike. Cleanup
        /// sets it to null, so a process task that finishes afterwards finds nothing to call.
        /// </summary>
        public Action RefreshAfterSave;
        /// <summary>
        /// Invoked by both rights methods once IsUserHaveRights has been recomputed. A null value
        /// is skipped by the null-conditional call.
        /// </summary>
        public Action ExternalRaiseCommandChangeAction;

        #endregion

        #region Filed

        /// <summary>
        /// Holds the action keys from whichever rights method ran last. Both methods share this
        /// list, so each one clears the previous result before fetching again.
        /// </summary>
        List<string> _availableActionRights;
        /// <summary>
        /// Backs RequestMode. SetRequestMode sets it to "Add Job" when RequestId is blank and to
        /// the entity's RequestType otherwise.
        /// </summary>
        string _requestMode;
        /// <summary>
        /// A review choice. Together with _isApproveMarkDistribution and _isReject it picks the
        /// alert wording in SetMsgString, and ResetReviewSelection clears all three.
        /// </summary>
        bool _isApproveSelectedVessel;
        /// <summary>
        /// The approve-and-shortlist choice. Both ProcessRequestAsync and ProcessAddJobAsync copy
        /// it into IsShortlisted, so false means the job is not shortlisted.
        /// </summary>
        bool _isApproveMarkDistribution;
        /// <summary>
        /// The only flag that turns the status key into Reject in SetStatusId. Every other choice
        /// sends the Approved key.
        /// </summary>
        bool _isReject;
        /// <summary>
        /// Read only by SetMsgString, for the "Delete" wording. ResetReviewSelection leaves it
        /// untouched.
        /// </summary>
        bool _isDeleted;
        /// <summary>
        /// Set once by SetRequestMode from SourceTypeId. Save reads it to choose the close-delete
        /// service when a RequestId exists.
        /// </summary>
        bool _isDeleteWorkOrder;
        /// <summary>
        /// Text of the first old interval as "value type", for example "500 Hours". It is filled
        /// whatever the interval change status is.
        /// </summary>
        string _oldInterval;
        string _newInterVal;
        /// <summary>
        /// The new job name. It is filled only when the job name change status equals the Approved
        /// key.
        /// </summary>
        string _newJobName;
        /// <summary>
        /// The new job type. It is filled only when the job type change status equals the Approved
        /// key.
        /// </summary>
        string _newJobType;
        /// <summary>
        /// The rights methods write this field directly and then raise IsUserHaveRights themselves.
        /// The public setter is not used for that.
        /// </summary>
        bool _isUserHaveRights;
        /// <summary>
        /// Computed once, at the end of OnInitialised. ShowCommentVcallout has no setter, so
        /// nothing else changes it.
        /// </summary>
        bool _showCommentVCallout;
        #endregion

        #region Properties

        public string VesselId
        {
            // The null-conditional read returns null while there is no wrapped entity.
            get => Entity?.VesselId;
            set
            {
                // With no Entity the assignment is dropped silently: no dirty mark and no change
                // notification.
                if (Entity != null)
                {
                    // The static Equals handles null on either side and compares strings by
                    // content. Setting "V1" over "V1" therefore skips the dirty mark.
                    if (!Equals(Entity.VesselId, value))
                    {
                        {
                            Entity.VesselId = value;
                            // Runs only on a real change, so repeated identical sets from bindings
                            // do not make the row dirty.
                            AddConditionalIsDirty();
                        }
                    }

                    // Raised even when the value was equal, so bindings refresh on every set while
                    // an Entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Passed as the first argument to NavigateAddEditJob when View opens the job.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        {
                            Entity.VesselName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Read by View, GetRequestParameter, ProcessAddJobAsync and the technical-approval rights
        /// check. A blank value makes View do nothing and leaves the technical rights empty.
        /// </summary>
        public string JobId
        {
            get => Entity?.JobId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        {
                            Entity.JobId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        /// The current job name. NewJobName holds the approved replacement, if there is one.
        /// </summary>
        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        {
                            Entity.JobName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// The current job type. NewJobType holds the approved replacement, if there is one.
        /// </summary>
        public string JobType
        {
            get => Entity?.JobType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        {
                            Entity.JobType = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string RequstedBy
        {
            get => Entity?.RequstedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequstedBy, value))
                    {
                        {
                            Entity.RequstedBy = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequstedBy);
                }
            }
        }

        /// <summary>
        /// Equals boxes both nullable dates, so two nulls compare equal and setting null over null
        /// marks nothing dirty.
        /// </summary>
        public DateTime? RequestedOn
        {
            get => Entity?.RequestedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedOn, value))
                    {
                        {
                            Entity.RequestedOn = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequestedOn);
                }
            }
        }

        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        {
                            Entity.Status = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Together with RequestorComment, decides ShowCommentVcallout. That flag is computed only
        /// in OnInitialised, so a later set here does not update the callout.
        /// </summary>
        public string ApproverComment
        {
            get => Entity?.ApproverComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverComment, value))
                    {
                        {
                            Entity.ApproverComment = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ApproverComment);
                }
            }
        }

        /// <summary>
        /// The requestor side of the callout test. Whitespace-only text counts as no comment.
        /// </summary>
        public string RequestorComment
        {
            get => Entity?.RequestorComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestorComment, value))
                    {
                        {
                            Entity.RequestorComment = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequestorComment);
                }
            }
        }

        public string ClosedBy
        {
            get => Entity?.ClosedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedBy, value))
                    {
                        {
                            Entity.ClosedBy = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ClosedBy);
                }
            }
        }

        public DateTime? ClosedOn
        {
            get => Entity?.ClosedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedOn, value))
                    {
                        {
                            Entity.ClosedOn = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ClosedOn);
                }
            }
        }

        /// <summary>
        /// Sent as PwoId in the delete-work-order call and as WorkOrderId in the edit-request
        /// lookup.
        /// </summary>
        public string SourceId
        {
            get => Entity?.SourceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        {
                            Entity.SourceId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// A blank value means an add-job request in both SetRequestMode and Save, and it also
        /// makes the request-rights fetch skip its service call.
        /// </summary>
        public string RequestId
        {
            get => Entity?.RequestId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestId, value))
                    {
                        {
                            Entity.RequestId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequestId);
                }
            }
        }

        /// <summary>
        /// Becomes RequestMode through SetRequestMode whenever RequestId is not blank.
        /// </summary>
        public string RequestType
        {
            get => Entity?.RequestType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestType, value))
                    {
                        {
                            Entity.RequestType = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequestType);
                }
            }
        }

        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        {
                            Entity.ComponentId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string RequestNumber
        {
            get => Entity?.RequestNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestNumber, value))
                    {
                        {
                            Entity.RequestNumber = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RequestNumber);
                }
            }
        }

        public decimal? SortIndex
        {
            get => Entity?.SortIndex;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortIndex, value))
                    {
                        {
                            Entity.SortIndex = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        {
                            Entity.StatusId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Reads false with no entity. For bool values, Equals compares the boxed values, so only a
        /// real flip marks the row dirty.
        /// </summary>
        public bool IsCritical
        {
            get => Entity != null && Entity.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        {
                            Entity.IsCritical = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Compared with the DeleteWorkOrder key in SetRequestMode. A later change here does not
        /// update IsDeleteWorkOrder until SetRequestMode runs again.
        /// </summary>
        public string SourceTypeId
        {
            get => Entity?.SourceTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceTypeId, value))
                    {
                        {
                            Entity.SourceTypeId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        {
                            Entity.ComponentName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string TechOfficeName
        {
            get => Entity?.TechOfficeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechOfficeName, value))
                    {
                        {
                            Entity.TechOfficeName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechOfficeName);
                }
            }
        }

        public string TechFleetName
        {
            get => Entity?.TechFleetName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechFleetName, value))
                    {
                        {
                            Entity.TechFleetName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechFleetName);
                }
            }
        }

        /// <summary>
        /// OnInitialised overwrites the entity's value directly with a "value type" text, so this
        /// setter and its dirty mark are bypassed during initialisation.
        /// </summary>
        public string JobInterval
        {
            get => Entity?.JobInterval;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobInterval, value))
                    {
                        {
                            Entity.JobInterval = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => JobInterval);
                }
            }
        }

        public string JobDescription
        {
            get => Entity?.JobDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        {
                            Entity.JobDescription = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// OnInitialised parses this text as XML when it starts with '&lt;', or as JSON when it
        /// starts with '{' or '['. A null or whitespace-only value selects the entity's interval
        /// list instead.
        /// </summary>
        public string ChangedJobDetails
        {
            get => Entity?.ChangedJobDetails;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChangedJobDetails, value))
                    {
                        {
                            Entity.ChangedJobDetails = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ChangedJobDetails);
                }
            }
        }

        public string ApprovedBy
        {
            get => Entity?.ApprovedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedBy, value))
                    {
                        {
                            Entity.ApprovedBy = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ApprovedBy);
                }
            }
        }

        public DateTime? ApprovedOn
        {
            get => Entity?.ApprovedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedOn, value))
                    {
                        {
                            Entity.ApprovedOn = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ApprovedOn);
                }
            }
        }

        public string RoleName
        {
            get => Entity?.RoleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleName, value))
                    {
                        {
                            Entity.RoleName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// Pre-filled into the review comment dialog. Save overwrites it with the dialog's text
        /// before any service call, and every process method then sends it.
        /// </summary>
        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        {
                            Entity.Comment = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public string NewJobDescription
        {
            get => Entity?.NewJobDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewJobDescription, value))
                    {
                        {
                            Entity.NewJobDescription = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => NewJobDescription);
                }
            }
        }

        public string ApproverRoleName
        {
            get => Entity?.ApproverRoleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRoleName, value))
                    {
                        {
                            Entity.ApproverRoleName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ApproverRoleName);
                }
            }
        }

        public string IntervalType
        {
            get => Entity?.IntervalType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalType, value))
                    {
                        {
                            Entity.IntervalType = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        public string IntervalTypeId
        {
            get => Entity?.IntervalTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeId, value))
                    {
                        {
                            Entity.IntervalTypeId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }

        /// <summary>
        /// Equals on lists compares references. Assigning a new list with the same entries still
        /// marks the row dirty, while changing the same list in place raises nothing.
        /// </summary>
        public List<TaskIntervalValue> Interval
        {
            get => Entity?.Interval;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Interval, value))
                    {
                        {
                            Entity.Interval = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        public string TechnicalApprovedBy
        {
            get => Entity?.TechnicalApprovedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalApprovedBy, value))
                    {
                        {
                            Entity.TechnicalApprovedBy = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechnicalApprovedBy);
                }
            }
        }

        public string TechApproverRoleName
        {
            get => Entity?.TechApproverRoleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechApproverRoleName, value))
                    {
                        {
                            Entity.TechApproverRoleName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechApproverRoleName);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads default(DateTime), which is DateTime.MinValue, rather than
        /// null.
        /// </summary>
        public DateTime TechApprovedOn
        {
            get => Entity?.TechApprovedOn ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechApprovedOn, value))
                    {
                        {
                            Entity.TechApprovedOn = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechApprovedOn);
                }
            }
        }

        /// <summary>
        /// Both CanViewLinkedJob and ViewLinkedJob require this to be non-blank.
        /// </summary>
        public string LinkedJobId
        {
            get => Entity?.LinkedJobId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedJobId, value))
                    {
                        {
                            Entity.LinkedJobId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => LinkedJobId);
                }
            }
        }

        public string Lvd_Id
        {
            get => Entity?.Lvd_Id;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Lvd_Id, value))
                    {
                        {
                            Entity.Lvd_Id = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => Lvd_Id);
                }
            }
        }
            

        public string LibraryUpdateStatusId
        {
            get => Entity?.LibraryUpdateStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LibraryUpdateStatusId, value))
                    {
                        {
                            Entity.LibraryUpdateStatusId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => LibraryUpdateStatusId);
                }
            }
        }

        public string LibraryUpdateStatus
        {
            get => Entity?.LibraryUpdateStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LibraryUpdateStatus, value))
                    {
                        {
                            Entity.LibraryUpdateStatus = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => LibraryUpdateStatus);
                }
            }
        }

        /// <summary>
        /// Passed alongside LinkedJobId when ViewLinkedJob opens the maintainer view.
        /// </summary>
        public string PgrId
        {
            get => Entity?.PgrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        {
                            Entity.PgrId = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string TechApproverCommet
        {
            get => Entity?.TechApproverCommet;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechApproverCommet, value))
                    {
                        {
                            Entity.TechApproverCommet = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => TechApproverCommet);
                } 
            }
        }

        public string CompletedBy
        {
            get => Entity?.CompletedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedBy, value))
                    {
                        {
                            Entity.CompletedBy = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => CompletedBy);
                }
            }
        }

        public DateTime? CompletedOn
        {
            get => Entity?.CompletedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedOn, value))
                    {
                        {
                            Entity.CompletedOn = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        public string CompletedRoleName
        {
            get => Entity?.CompletedRoleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedRoleName, value))
                    {
                        {
                            Entity.CompletedRoleName = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => CompletedRoleName);
                }
            }
        }

        public string ClosureRemarks
        {
            get => Entity?.ClosureRemarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosureRemarks, value))
                    {
                        {
                            Entity.ClosureRemarks = value;
                            AddConditionalIsDirty();
                        }
                    }

                    RaisePropertyChanged(() => ClosureRemarks);
                }
            }
        }
        #endregion

        #region Override Functions

        /// <summary>
        /// Initializes the view model.
        /// </summary>

        void OnInitialised()
        {
            // Runs first so that RequestMode and IsDeleteWorkOrder are ready before anything reads
            // them.
            SetRequestMode();
            // Stays null when the details start with neither '<' nor '{' or '['. In that case no
            // old or new values are shown, and because the details are not blank, the
            // entity-interval fallback below is not used either.
            EditWorkOrderRequest editRequest = null;

            //Handling Interval
            if (!string.IsNullOrWhiteSpace(ChangedJobDetails))
            {
                // The test only looks at the first character after trimming, so any text that
                // starts with '<' takes the XML path.
                if (IsXml(ChangedJobDetails))
                {
                    // DeserializeXml is called outside the try block, so malformed XML, or a root
                    // without an EditWorkOrderRequest child, throws out of OnInitialised.
                    editRequest = DeserializeXml(ChangedJobDetails);
                }
                else if (IsJson(ChangedJobDetails))
                {
                    // JSON parse errors are also raised outside the try block. A JSON array ("[")
                    // passes IsJson but cannot deserialize into a single EditWorkOrderRequest.
                    editRequest=JsonConvert.DeserializeObject<EditWorkOrderRequest>(ChangedJobDetails);
                }
                

                // Null here means the text matched neither format. OldInterval, NewInterval and
                // the other new values then stay unset, and JobInterval keeps its stored text.
                if (editRequest != null)
                {
                    // Any exception while reading the change details leaves the remaining fields
                    // unset. OldInterval may already be set while NewInterval and JobInterval are
                    // not.
                    try
                    {
                        // New name and type are shown only when that particular change was
                        // approved. Otherwise they keep their previous value.
                        if (editRequest.JobNameChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved))
                        {
                            // The status is compared as a string with the Approved key, using
                            // case-sensitive ordinal equality.
                            NewJobName = editRequest.NewJobName;
                        }

                        if (editRequest.JobTypeChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved))
                        {
                            NewJobType = editRequest.NewJobType;
                        }




                        // Unlike the new values, the old interval is shown whatever
                        // IntervalChangedStatus says. It only needs a non-empty list.
                        if (editRequest.OldInterval != null && editRequest.OldInterval.Any())
                        {
                            // Any further entries in the list are ignored.
                            var firstOldInterval = editRequest.OldInterval.First();
                            // Only the first interval entry is shown. For example, value 500 with
                            // type "Hours" gives "500 Hours".
                            OldInterval = $"{firstOldInterval.IntervalValue} {firstOldInterval.IntervalType}";
                        }

                        // All three conditions must hold. For an approved change with an empty
                        // NewInterval list, both NewInterval and JobInterval stay as they were.
                        if (editRequest.IntervalChangedStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved) && editRequest.NewInterval != null && editRequest.NewInterval.Any())
                        {
                            var firstNewInterval = editRequest.NewInterval.First();
                            // Built the same way as the old interval text. For example, value 6
                            // and type "Months" give "6 Months".
                            NewInterval = $"{firstNewInterval.IntervalValue} {firstNewInterval.IntervalType}";

                            // The job interval follows the new interval only when that change was
                            // approved and a new interval is present.
                            Entity.JobInterval = $"{firstNewInterval.IntervalValue} {firstNewInterval.IntervalType}";
                            // Raised by hand because the assignment above goes straight to Entity
                            // and skips the property setter.
                            RaisePropertyChanged(() => JobInterval);
                        }

                    }
                    catch (Exception e)
                    {

                    }
                }
                
            }
            else
            {
                // With no change details, the displayed interval comes from the entity's own
                // interval list. If that list is empty or null, JobInterval is left as it was.
                if (Entity.Interval != null&&Entity.Interval.Any())
                {
                    // Only the first interval entry is used. For example, value 250 and type
                    // "Hours" give "250 Hours".
                    var firstJobInterval = Entity.Interval.First();
                    Entity.JobInterval = $"{firstJobInterval.IntervalValue} {firstJobInterval.IntervalType}";
                    // Raised by hand because the write goes to Entity directly, which also means
                    // this display text does not mark the row dirty.
                    RaisePropertyChanged(()=>JobInterval);
                }

            }

            // The comment callout is shown when either the requestor or the approver has left a
            // non-blank comment.
            _showCommentVCallout = !string.IsNullOrWhiteSpace(RequestorComment) ||
                                   !string.IsNullOrWhiteSpace(ApproverComment);
            // ShowCommentVcallout has no setter, so its change notification is raised here after
            // the field is written.
            RaisePropertyChanged(() => ShowCommentVcallout);
        }

        #endregion

        #region Command

        RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            // Created on first access and then reused. Cleanup clears the field, so a later access
            // builds a new command.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView)); }
        }

        RelayCommand<string> _viewJobDescriptionCommand;
        public RelayCommand<string> ViewJobDescriptionCommand
        {
            // The command parameter is the text to show. It is passed unchanged to the job
            // description dialog.
            get { return _viewJobDescriptionCommand ?? (_viewJobDescriptionCommand = new RelayCommand<string>(ViewJobDescription)); }
        }

        RelayCommand<string> _viewRemarkCommand;
        public RelayCommand<string> ViewRemarkCommand
        {
            // Uses the same dialog as the job description command and differs only in its title.
            get { return _viewRemarkCommand ?? (_viewRemarkCommand = new RelayCommand<string>(ViewRemark)); }
        }

        RelayCommand _ViewLinkedJobCommand;
        public RelayCommand ViewLinkedJobCommand
        {
            // Availability comes from CanViewLinkedJob, which checks both the linked job id and a
            // security permission.
            get { return _ViewLinkedJobCommand ?? (_ViewLinkedJobCommand = new RelayCommand(ViewLinkedJob, CanViewLinkedJob)); }
        }

        #endregion

        #region Functions
        /// <summary>
        /// For example, "  &lt;Root/&gt;" trims to "&lt;Root/&gt;" and counts as XML, while null or
        /// "" gives false.
        /// </summary>
        bool IsXml(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return false;

            input = input.Trim();

            // No parsing happens here. Well-formedness is only discovered when DeserializeXml
            // parses the text.
            return input.StartsWith("<");
        }

        /// <summary>
        /// Both an object "{...}" and an array "[...]" pass this test. Whitespace before the
        /// bracket is ignored.
        /// </summary>
        bool IsJson(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return false;

            input = input.Trim();

            return input.StartsWith("{") || input.StartsWith("[");

        }

        /// <summary>
        /// Expects a document whose root element has a child named EditWorkOrderRequest. Only the
        /// first such child is read, and any other content under the root is ignored.
        /// </summary>
        public static EditWorkOrderRequest DeserializeXml(string xml)
        {

            XDocument doc = XDocument.Parse(xml);

            // The deserializer needs the EditWorkOrderRequest element, not the document root. If
            // that element is missing, Element returns null and ToString throws.
            string editWorkOrderRequest = doc.Root.Element("EditWorkOrderRequest").ToString();

            // A serializer is built on each call for the EditWorkOrderRequest type.
            XmlSerializer serializer = new XmlSerializer(typeof(EditWorkOrderRequest));

            // The reader is disposed when the block ends, whether deserialization returns or
            // throws.
            using (StringReader reader = new StringReader(editWorkOrderRequest))
            {
                return (EditWorkOrderRequest)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// With no Entity, RequestId reads null, so the mode becomes "Add Job" and
        /// Entity.RequestType is never reached.
        /// </summary>
        void SetRequestMode()
        {
            // Delete-work-order requests are marked once here. Save uses the flag to call the
            // close-delete service instead of the edit-request service.
            IsDeleteWorkOrder = SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.DeleteWorkOrder);
            // A request without a RequestId is an add-job request. Save checks the same condition
            // to route to ProcessAddJobAsync.
            RequestMode = string.IsNullOrWhiteSpace(RequestId) ? "Add Job" : Entity.RequestType;
        }

        void View()
        {
            // Nothing happens for a null or empty JobId. A whitespace-only id still passes this
            // test.
            if (!string.IsNullOrEmpty(JobId))
            {
                // Opens the job editor in the planned-maintenance module with this row's vessel,
                // job and ID, plus two fixed flags.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(VesselName, VesselId, JobId, null, ID, false, true, NavigationContext);
            }
        }

        /// <summary>
        /// Save runs when the dialog confirms. ResetReviewSelection runs when the dialog is closed
        /// or cancelled, so the chosen action flags can be cleared.
        /// </summary>
        void NavigateToComment(string title, bool isCommentMandatory, string saveButtonContent,string dialogQuestion)
        {
            // The dialog is pre-filled with the current Comment. Its title, button text, question
            // and mandatory-comment flag come from the caller.
            var naviParameter=new PMSNavigationParameter
            {  OnSaveAction = Save, 
                Title = title,
                IsCommentMandatory = isCommentMandatory,
                SaveButtonContent = saveButtonContent,
                Comment = Comment,
                DialogQuestion = dialogQuestion,
                OnCloseOrCancelAction = ResetReviewSelection
            };

            if (naviParameter != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewCommentDialogView(NavigationContext, naviParameter);
        }

        void ViewJobDescription(string jobDescription)
        {
            // Only the text and a fixed "Job Description" title are set. No save or close
            // callbacks are attached.
            var naviParameter = new PMSNavigationParameter
            {
                JobDescription= jobDescription,
                Title= "Job Description"
            };

            if (naviParameter != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalJobDescriptionDialogView(NavigationContext, naviParameter);
        }

        void ViewRemark(string jobDescription)
        {
            // The remark text travels in the JobDescription field of the parameter, and only the
            // title shows that it is a remark.
            var naviParameter = new PMSNavigationParameter
            {
                JobDescription = jobDescription,
                Title = "Remark"
            };

            if (naviParameter != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalJobDescriptionDialogView(NavigationContext, naviParameter);
        }

        /// <summary>
        /// The comment dialog was closed without saving: the chosen review action is cleared.
        /// </summary>
        void ResetReviewSelection(object parameter)
        {
            // Only the three review choices are cleared. IsDeleted and IsDeleteWorkOrder keep
            // their values.
            IsApproveSelectedVessel = false;
            IsApproveMarkDistribution = false;
            IsReject = false;
        }

        /// <summary>
        /// The dialog's comment is stored first so each process method sends it. Routing order
        /// matters: a missing RequestId means add job, then delete work order, then edit request.
        /// The tasks are not awaited, so their exceptions (other than cancellation) are not
        /// observed here.
        /// </summary>
        void Save(string comments)
        {
            // Going through the setter marks the row dirty when the dialog text differs from the
            // previous comment.
            Comment = comments;

            // The same blank-RequestId test that SetRequestMode uses for "Add Job", so RequestMode
            // and this routing agree.
            if (string.IsNullOrWhiteSpace(RequestId))
            {
                // The task is discarded, so Save returns at once. The busy state, alert and
                // refresh all happen later, inside the task.
                _ = ProcessAddJobAsync();
            }
            else
            {
                // Valid only after SetRequestMode has run. Until then the flag is false, and a
                // delete request would take the edit-request path.
                if (IsDeleteWorkOrder)
                {
                    _ = ProcessDeleteRequestAsync();
                }
                else
                {
                    // Covers every request that has a RequestId and is not a delete-work-order
                    // request.
                    _ = ProcessRequestAsync(); 
                }
            }
            
        }

        async Task ProcessDeleteRequestAsync()
        {
            // Stays null when the call is cancelled, and that null leads to the failure alert.
            UpdateResponse<bool> response = null;

            // Paired with RemoveIsBusy in the finally block, so the busy count drops even on
            // cancellation or another exception.
            AddIsBusy();

            // Read once, so the single service call in this method uses this token.
            var token = GetCurrentCancellationToken();

            try
            {
                // SetStatusId is evaluated twice, and both status fields get the same key. For
                // example, with IsReject set both fields carry the Reject key.
                response = await VMService.DataService.VesselServiceCoreAPI.CloseDeleteWorkOrderRequest(
                    new DeleteWorkOrderRequest
                    {
                        VesselId = VesselId,
                        TechApproverComment = Comment,
                        RequestId = RequestId,
                        PwoId = SourceId,
                        TechStatusId = SetStatusId(),
                        StatusId = SetStatusId()
                    }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Success needs a response object and its OperationSuccess flag. A missing response
            // and a reported failure give the same alert.
            if (response != null && response.OperationSuccess)
            {
                // For example, with IsReject set the text reads "Awaiting job Reject
                // successfully.".
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Awaiting job {SetMsgString()} successfully.");
            }
            else
            {
                // The message is built with the same SetMsgString wording as the success alert,
                // only ending in "failed.".
                VMService.DialogService.AlertOnUI(MessageType.Failed, $"Awaiting job {SetMsgString()} failed.");
            }

            // The list is refreshed after success and after failure alike.
            RefreshAfterSave?.Invoke();
        }

        PendingWorkOrderRequest GetRequestParameter()
        {
            // The source type is always the IntervalChange key, whatever this row's own
            // SourceTypeId is.
            return new PendingWorkOrderRequest
            {
                JobId = JobId,
                RequestId = RequestId,
                VesselId = VesselId,
                WorkOrderId = SourceId,
                SourceTypeId = EnumsHelper.GetKeyValue(PMSRequestType.IntervalChange)
            };
        }


        async Task ProcessRequestAsync()
        {
            // Set before the token is taken and before any await, so the view shows busy for both
            // service calls.
            AddIsBusy();

            // Both the lookup and the process call use this one token.
            var token = GetCurrentCancellationToken();

            UpdateResponse<bool> response = null;

            try
            {
                // Built from this row's JobId, RequestId, VesselId and SourceId.
                var requestParameter = GetRequestParameter();
                PMSRequest request = await VMService.DataService.VesselServiceCoreAPI.GetEditWorkOrderRequest(requestParameter, token);

                // If the back end returns no request, nothing is sent and the failure alert is
                // shown.
                if (request != null)
                {
                    // The fetched request is stamped with this row's RequestId and the dialog
                    // comment before it is sent back.
                    request.RequestId = RequestId;
                    request.Comments = Comment;
                    // Shortlisting is tied to the approve-and-mark-distribution choice. Any other
                    // action sends false.
                    request.IsShortlisted = IsApproveMarkDistribution;
                    // The Approved key unless IsReject is set.
                    request.TechnicalApprovalStatusId = SetStatusId();

                    // Reached only when the lookup returned a request, so a null lookup leaves the
                    // response null.
                    response = await VMService.DataService.VesselServiceCoreAPI.ProcessEditWorkRequest(request, token);
                }

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Awaiting job {SetMsgString()} successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failed, $"Awaiting job {SetMsgString()} failed.");
            }

            RefreshAfterSave?.Invoke();
        }

        async Task ProcessAddJobAsync()
        {
            // The busy state covers both the job fetch and the save.
            AddIsBusy();

            var token = GetCurrentCancellationToken();

            UpdateResponse<MaintenanceJob> response = null;

            try
            {
                // The job is loaded by vessel and job id. A null result skips the save and leads
                // to the failure alert.
                MaintenanceJob request = await VMService.DataService.VesselPMSService.GetJobDetailForEdit(VesselId, JobId, token);
                if (request != null)
                {
                    // The job is marked not deleted before saving. The approval status and
                    // shortlist flag are carried on the job itself.
                    request.IsDeleted = false;
                    // The status, shortlist flag and comment follow the same rules as in
                    // ProcessRequestAsync, but they are written onto the job itself.
                    request.TechnicalApprovalStatusId = SetStatusId();
                    request.IsShortlisted = IsApproveMarkDistribution;
                    request.Comments = Comment;
                    // Saves the edited job with the second argument fixed to true. The response
                    // type carries the saved job.
                    response = await VMService.DataService.VesselPMSService.SaveJobDetail(request, true, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Uses the same success test and alert wording as the other two process methods.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Awaiting job {SetMsgString()} successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failed, $"Awaiting job {SetMsgString()} failed.");
            }

            RefreshAfterSave?.Invoke();
        }

        public async Task GetJobRequestControlRightsAsync(PMSRequestStatus status)
        {
            // Set before the old list is cleared, so the busy state covers the whole rights
            // refresh.
            AddIsBusy();

            // Old rights are cleared before the fetch. If RequestId is blank or the call is
            // cancelled, the list stays empty and the user is treated as having no rights.
            if (_availableActionRights != null)
            {
                // Empties the list returned by the previous fetch rather than replacing it, so
                // with a blank RequestId the emptied list stays and gives no rights.
                _availableActionRights.Clear();
            }
            try
            {
                if (!string.IsNullOrWhiteSpace(RequestId))
                {
                    // The token is read at the moment of the call. If the service returns null,
                    // the list becomes null and the rights test below gives false.
                    _availableActionRights = await VMService.DataService.VesselPMSService.GetJobRequestControlRights(RequestId,GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The user has rights only when the returned list contains the key for the requested
            // status.
            _isUserHaveRights = _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(status));
            // Raised by hand because the backing field was written directly. For example, with
            // status Approved and a returned list that holds the Approved key, the value is true.
            RaisePropertyChanged(() => IsUserHaveRights);

            // The owning view is told to re-evaluate command availability, because the rights have
            // changed.
            ExternalRaiseCommandChange();
        }


        public async Task GetJobTechnicalApprovalControlRightsAsync(PMSRequestStatus status)
        {
            // Same busy handling as the request-rights method. Both methods share
            // _availableActionRights, so the later call replaces the earlier result.
            AddIsBusy();

            if (_availableActionRights != null)
            {
                _availableActionRights.Clear();
            }
            try
            {
                // This checks rights per job rather than per request, so JobId must be set. The
                // earlier clear-and-deny behaviour applies here as well.
                if (!string.IsNullOrWhiteSpace(JobId))
                {
                    // Keyed by JobId instead of RequestId. The returned list replaces any previous
                    // one, including one filled by the request-rights method.
                    _availableActionRights = await VMService.DataService.VesselPMSService.GetJobTechnicalApprovalControlRights(JobId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty list, a null list or a list without the status key all give false.
            _isUserHaveRights = _availableActionRights != null && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(status));
            RaisePropertyChanged(() => IsUserHaveRights);

            // Lets the owner re-evaluate command availability only after the new rights value is
            // in place.
            ExternalRaiseCommandChange();

        }

        void ExternalRaiseCommandChange()
        {
            // Does nothing when no callback is attached, for example after Cleanup.
            ExternalRaiseCommandChangeAction?.Invoke();
        }
      
        /// <summary>
        /// The checks run in a fixed order, and the first true flag wins. If no flag is set, the
        /// result is null and the alert message shows an empty word.
        /// </summary>
        object SetMsgString()
        {
            // Checked first, so it wins when several flags are set. With both
            // IsApproveSelectedVessel and IsReject set, the result is "Approved".
            if (IsApproveSelectedVessel)
            {
                return "Approved";
            }
            if (IsApproveMarkDistribution)
            {
                return "Approved and shortlist";
            }
            if (IsReject)
            {
                return "Reject";
            }
            if (IsDeleted)
            {
                return "Delete";
            }
            // Reached when no flag is set. The interpolated alert then has an empty gap where the
            // action word would be.
            return null;
        }
        /// <summary>
        /// Any action other than reject, including delete, sends the Approved key.
        /// </summary>
        string SetStatusId()
        {
            // For example, IsReject set gives the Reject key, and IsDeleted alone gives the
            // Approved key.
            return IsReject ? EnumsHelper.GetKeyValue(PMSRequestStatus.Reject) : EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
        }
        #endregion

        #region Can Functions

        /// <summary>
        /// The linked-job view needs both a linked job id and the permission returned for that
        /// security key.
        /// </summary>
        bool CanViewLinkedJob()
        {
            // The && stops early, so the security lookup runs only when LinkedJobId is non-blank.
            // GetSecurityKey is called with null and a fixed key string, and its Permission
            // decides the result.
            return !string.IsNullOrWhiteSpace(LinkedJobId) && VMService.ModuleService.GetSecurityKey(null, "E926EDFA-A12D-474F-A487-A2F758329CB8").Permission;
        }


        void ViewLinkedJob()
        {
            // The same non-blank test as CanViewLinkedJob, repeated so that a direct call cannot
            // navigate without an id.
            if (!string.IsNullOrWhiteSpace(LinkedJobId))
            {
                // Opens the marine-maintenance job maintainer, not the planned-maintenance editor
                // that View uses, passing the linked job, PgrId and this row's ID.
                VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditJobsMaintainer(LinkedJobId, PgrId, ID, false, true, NavigationContext);
            }
        }
        #endregion

        #region clean up object
        /// <summary>
        /// Commands and callbacks are released so the owning list no longer holds references
        /// through this row. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field means a later access to ViewCommand builds a new command instead
            // of reusing a released one.
            _viewCommand = null;
            // Dropped early, so a process task that completes after cleanup skips the refresh
            // through its null-conditional call.
            RefreshAfterSave = null;

            if (_availableActionRights != null)
            {
                // The list is emptied before it is dropped. A rights test after cleanup would then
                // see null and give false.
                _availableActionRights.Clear();
                _availableActionRights = null;
            }

            if(_viewJobDescriptionCommand!=null)
                _viewJobDescriptionCommand = null;

            if (_viewRemarkCommand != null)
                _viewRemarkCommand = null;

            if(_ViewLinkedJobCommand!=null)
                _ViewLinkedJobCommand = null;

            // After this, both rights methods still run but notify no one.
            if (ExternalRaiseCommandChangeAction != null)
                ExternalRaiseCommandChangeAction = null;

            // Runs after this class has released its own commands, callbacks and list.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Unlike the entity-backed properties, this raises on every set and never marks the row
        /// dirty.
        /// </summary>
        public string NewJobName
        {
            get { return _newJobName; }
            set
            {
                _newJobName = value;
                RaisePropertyChanged(() => NewJobName);
            }
        }

        /// <summary>
        /// Filled only from an approved job type change. Setting it does not touch Entity.JobType.
        /// </summary>
        public string NewJobType
        {
            get { return _newJobType; }
            set
            {
                _newJobType = value;
                RaisePropertyChanged(() => NewJobType);
            }
        }

        /// <summary>
        /// Written by OnInitialised from the first old interval entry. It stays null when there are
        /// no change details or no old entries.
        /// </summary>
        public string OldInterval
        {
            get { return _oldInterval; }
            set
            {
                _oldInterval = value;
                RaisePropertyChanged(() => OldInterval);
            }
        }

        /// <summary>
        /// Settable from outside, but SetRequestMode overwrites it from SourceTypeId whenever it
        /// runs.
        /// </summary>
        public bool IsDeleteWorkOrder
        {
            get { return _isDeleteWorkOrder; }
            set
            {
                _isDeleteWorkOrder = value;
                RaisePropertyChanged(() => IsDeleteWorkOrder);
            }
        }

        /// <summary>
        /// Holds either "Add Job" or the entity's RequestType, as chosen by SetRequestMode.
        /// </summary>
        public string RequestMode
        {
            get { return _requestMode; }
            set
            {
                _requestMode = value;
                RaisePropertyChanged(() => RequestMode);
            }
        }

        /// <summary>
        /// Gets whether the requestor or the approver left a comment to show in the callout.
        /// </summary>
        public bool ShowCommentVcallout
        {
            // Read-only. OnInitialised sets the field and raises the notification.
            get { return _showCommentVCallout; }
        }

        /// <summary>
        /// Drives both the IsShortlisted value that is sent and the "Approved and shortlist" alert
        /// wording.
        /// </summary>
        public bool IsApproveMarkDistribution
        {
            get { return _isApproveMarkDistribution; }
            set
            {
                _isApproveMarkDistribution = value;
                RaisePropertyChanged(() => IsApproveMarkDistribution);
            }
        }

        /// <summary>
        /// The rights methods bypass this setter, so anything set here lasts only until the next
        /// rights fetch.
        /// </summary>
        public bool IsUserHaveRights
        {
            get { return _isUserHaveRights; }
            set
            {
                _isUserHaveRights = value;
                RaisePropertyChanged(() => IsUserHaveRights);
            }
        }

        /// <summary>
        /// Takes priority over every other flag in SetMsgString. On its own it sends the Approved
        /// status key.
        /// </summary>
        public bool IsApproveSelectedVessel
        {
            get { return _isApproveSelectedVessel; }
            set
            {
                _isApproveSelectedVessel = value;
                RaisePropertyChanged(() => IsApproveSelectedVessel);
            }
        }

        /// <summary>
        /// The only flag that changes the status key sent by the process methods.
        /// </summary>
        public bool IsReject
        {
            get { return _isReject; }
            set
            {
                _isReject = value;
                RaisePropertyChanged(() => IsReject);
            }
        }

        /// <summary>
        /// Affects only the alert wording, and only when none of the three review choices is set.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Holds the "value type" text of the first new interval after an approved change.
        /// Otherwise it stays unset.
        /// </summary>
        public string NewInterval
        {
            get { return _newInterval; }
            set
            {
                _newInterval = value;
                RaisePropertyChanged(() => NewInterval);
            }
        }

        /// <summary>
        /// A plain notifying flag. Nothing in this class changes it apart from its own setter.
        /// </summary>
        public bool CanView
        {
            get { return _canView; }
            set
            {
                _canView = value;
                RaisePropertyChanged(() => CanView);
            }
        }
    }


}
