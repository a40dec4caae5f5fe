/*
 * Wraps a ReopenReportRequest entity so a form can bind to it. Each property forwards reads and
 * writes to the entity and marks it dirty on a real change. Both constructors call OnInitialised
 * right after the base constructor, and that registers the one validation rule on ReopenComments.
 * No other setup runs, so the request is usable as soon as it is constructed.
 */
using System;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds a request to reopen a closed report. Only ReopenComments is checked, and the other
    /// fields are shown as they are.
    /// </summary>
    public class ReopenReportRequestViewModel : BaseEntityWrapper<ReopenReportRequest>
    {
        #region Constructor

        /// <summary>
        /// Starts from a new, empty request. ReopenComments is therefore empty, and its rule fails
        /// until text is entered.
        /// </summary>
        public ReopenReportRequestViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new ReopenReportRequest(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing request with the same validation, so a loaded request with blank
        /// comments is invalid from the start.
        /// </summary>
        public ReopenReportRequestViewModel(ReopenReportRequest entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        #region Validation

        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Validation is registered here, when the record is assigned.
        /// </summary>
        void CreateValidation()
        {
            // A reopen request must give a reason. Null, empty or whitespace-only comments fail
            // with the shared blank-comment message.
            AddPropertyValidation(() => ReopenComments, () =>
            {
                // For example, "  " fails, while " Needed again " passes. The value is only tested
                // here, not trimmed, so its spaces are kept.
                if (string.IsNullOrWhiteSpace(ReopenComments))
                {
                    // The message text comes from the shared Messages constants, so wording
                    // changes there also apply here.
                    return Messages.CommentBlankMessage;
                }
                else
                    return string.Empty;
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Same wrapper pattern as the other properties: a null Entity ignores writes, only real
        /// changes mark the request dirty, and PropertyChanged always fires.
        /// </summary>
        public string ReportId
        {
            get { return Entity?.ReportId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportId, value))
                    {
                        Entity.ReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportId);
                }
            }
        }

        public string Category
        {
            get { return Entity?.Category; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public string ReportType
        {
            get { return Entity?.ReportType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportType, value))
                    {
                        Entity.ReportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportType);
                }
            }
        }

        public string ShipReferenceNumber
        {
            get { return Entity?.ShipReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipReferenceNumber, value))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }

        public DateTime? IncidentDate
        {
            get { return Entity?.IncidentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        // The nullable date compares by value, so entering the same date again
                        // does not mark the request dirty.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }

        public string ReopenedBy
        {
            get { return Entity?.ReopenedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReopenedBy, value))
                    {
                        Entity.ReopenedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenedBy);
                }
            }
        }

        /// <summary>
        /// The only validated field. Raising PropertyChanged on every set lets the blank-comment
        /// error clear as soon as text is typed.
        /// </summary>
        public string ReopenComments
        {
            get { return Entity?.ReopenComments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReopenComments, value))
                    {
                        Entity.ReopenComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenComments);
                }
            }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        // StatusId is forwarded like any other string, and nothing in this view
                        // model checks it against report status values.
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        #endregion
    }
}
