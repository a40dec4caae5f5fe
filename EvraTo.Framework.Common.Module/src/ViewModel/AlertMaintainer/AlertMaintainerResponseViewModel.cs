/*
 * Wraps an AlertMaintainerResponse entity and exposes its fields as properties that write through
 * to it, mark the wrapper dirty only on a real change, and raise change notification, with a pair
 * of partial hooks around every write. Construction always wraps a new empty entity, then copies
 * the entity's country/port, rank and question lists into the wrapper's own list properties, sets
 * IsActive from StatusId and registers the title, start date, priority and description rules. The
 * review date and review comment rules are registered only when a caller invokes
 * AddValidationForReviewDate. Saving hands the entity to the maintainer data service through
 * ExecuteSave.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer
{
    public partial class AlertMaintainerResponseViewModel : BaseEntityWrapper<AlertMaintainerResponse>
    {
        private int _seqNo;

        private bool _isActive;
        /// <summary>
        /// Backing field for MappedCountryPortList; OnInitialised fills it from the entity, and the
        /// property setter never writes it back to the entity.
        /// </summary>
        private List<CountryPortResponse> _mappedCountryPortList;

        private List<AlertAcknowledgementRankResponse> _mappedRanksList;
        private List<QuestionDetailsResponse> _mappedQuestionList;
        private string _vesselId;
        private bool _isInReviewMode;
        private bool _isReviewed;

        #region Properties

        /// <summary>
        /// Every entity-backed property below works this way: while Entity is null the getter
        /// returns null or the type's default, and the setter does nothing at all, not even raising
        /// notification.
        /// </summary>
        public string AldId
        {
            get 
            {
                return base.Entity != null ? base.Entity.AldId : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    // The hook gets the value by ref, so an implementation can replace it, and the
                    // comparison and the write both use the replaced value.
                    OnAldIdChanging(ref value);
                    // Writing, dirty marking and the Changed hook all happen only on a real
                    // change; assigning the current value skips all three.
                    if (!object.Equals(base.Entity.AldId, value))
                    {
                        base.Entity.AldId = value;
                        this.AddConditionalIsDirty();
                        OnAldIdChanged();
                    }
                    // Raised even when nothing changed, so bound controls re-read the property
                    // after every assignment made while Entity exists.
                    this.RaisePropertyChanged(() => AldId);
                }
            }
        }

        public string Title
        {
            get 
            {
                return base.Entity != null ? base.Entity.Title : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnTitleChanging(ref value);
                    if (!object.Equals(base.Entity.Title, value))
                    {
                        base.Entity.Title = value;
                        this.AddConditionalIsDirty();
                        OnTitleChanged();
                    }
                    this.RaisePropertyChanged(() => Title);
                }
            }
        }

        public DateTime? StartDate
        {
            get 
            {
                return base.Entity != null ? base.Entity.StartDate : default(DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStartDateChanging(ref value);
                    // object.Equals compares the boxed nullables, so assigning null to a date that
                    // is already null counts as no change and marks nothing dirty.
                    if (!object.Equals(base.Entity.StartDate, value))
                    {
                        base.Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get 
            {
                return base.Entity != null ? base.Entity.EndDate : default(DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!object.Equals(base.Entity.EndDate, value))
                    {
                        base.Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public DateTime? ReviewDate
        {
            get 
            {
                return base.Entity != null ? base.Entity.ReviewDate : default(DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnReviewDateChanging(ref value);
                    if (!object.Equals(base.Entity.ReviewDate, value))
                    {
                        base.Entity.ReviewDate = value;
                        this.AddConditionalIsDirty();
                        OnReviewDateChanged();
                    }
                    this.RaisePropertyChanged(() => ReviewDate);
                }
            }
        }

        public string Description
        {
            get 
            {
                return base.Entity != null ? base.Entity.Description : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.Description, value))
                    {
                        base.Entity.Description = value;
                        this.AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// IsActive is derived from this value in OnInitialised; this setter does not itself update
        /// IsActive.
        /// </summary>
        public string StatusId
        {
            get 
            {
                return base.Entity != null ? base.Entity.StatusId : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(base.Entity.StatusId, value))
                    {
                        base.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get
            {
                return base.Entity != null ? base.Entity.Status : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(base.Entity.Status, value))
                    {
                        base.Entity.Status = value;
                        this.AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    this.RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// The Priority rule and GetKPIForPriority read this id; the Priority text property is a
        /// separate entity field and this setter does not update it.
        /// </summary>
        public string PriorityId
        {
            get 
            {
                return base.Entity != null ? base.Entity.PriorityId : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPriorityIdChanging(ref value);
                    if (!object.Equals(base.Entity.PriorityId, value))
                    {
                        base.Entity.PriorityId = value;
                        this.AddConditionalIsDirty();
                        OnPriorityIdChanged();
                    }
                    this.RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        public string Priority
        {
            get 
            {
                return base.Entity != null ? base.Entity.Priority : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!object.Equals(base.Entity.Priority, value))
                    {
                        base.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    this.RaisePropertyChanged(() => Priority);
                }
            }
        }

        public bool? IsVesAckRequired
        {
            get 
            {
                return base.Entity != null ? base.Entity.IsVesAckRequired : default(bool?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnIsVesAckRequiredChanging(ref value);
                    if (!object.Equals(base.Entity.IsVesAckRequired, value))
                    {
                        base.Entity.IsVesAckRequired = value;
                        this.AddConditionalIsDirty();
                        OnIsVesAckRequiredChanged();
                    }
                    this.RaisePropertyChanged(() => IsVesAckRequired);
                }
            }
        }

        /// <summary>
        /// A count stored on the entity; it is not computed from MappedCountryPortList, and setting
        /// either one leaves the other unchanged.
        /// </summary>
        public int MappedPorts
        {
            get 
            {
                return base.Entity != null ? base.Entity.MappedPorts : default(int); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMappedPortsChanging(ref value);
                    if (!object.Equals(base.Entity.MappedPorts, value))
                    {
                        base.Entity.MappedPorts = value;
                        this.AddConditionalIsDirty();
                        OnMappedPortsChanged();
                    }
                    this.RaisePropertyChanged(() => MappedPorts);
                }
            }
        }

        public int MappedCountries
        {
            get 
            {
                return base.Entity != null ? base.Entity.MappedCountries : default(int); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMappedCountriesChanging(ref value);
                    if (!object.Equals(base.Entity.MappedCountries, value))
                    {
                        base.Entity.MappedCountries = value;
                        this.AddConditionalIsDirty();
                        OnMappedCountriesChanged();
                    }
                    this.RaisePropertyChanged(() => MappedCountries);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get 
            {
                return base.Entity != null ? base.Entity.CreatedOn : default(DateTime?); 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCreatedOnChanging(ref value);
                    if (!object.Equals(base.Entity.CreatedOn, value))
                    {
                        base.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                        OnCreatedOnChanged();
                    }
                    this.RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public string CreatedBy
        {
            get 
            {
                return base.Entity != null ? base.Entity.CreatedBy : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCreatedByChanging(ref value);
                    if (!object.Equals(base.Entity.CreatedBy, value))
                    {
                        base.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                        OnCreatedByChanged();
                    }
                    this.RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public string ReviewComment
        {
            get 
            {
                return base.Entity != null ? base.Entity.ReviewComment : null; 
            }
            set
            {
                if (base.Entity != null)
                {
                    OnReviewCommentChanging(ref value);
                    if (!object.Equals(base.Entity.ReviewComment, value))
                    {
                        base.Entity.ReviewComment = value;
                        this.AddConditionalIsDirty();
                        OnReviewCommentChanged();
                    }
                    this.RaisePropertyChanged(() => ReviewComment);
                }
            }
        }
        #endregion

        /// <summary>
        /// Always wraps a new AlertMaintainerResponse, so OnInitialised copies that new entity's
        /// lists; OnCreated runs first, and the validation rules are registered last.
        /// </summary>
        public AlertMaintainerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AlertMaintainerResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        protected override async Task<UpdateResponse<AlertMaintainerResponse>> ExecuteSave(AlertMaintainerResponse entity, CancellationToken token)
        {
            {
                // Passes the entity and cancellation token straight to SaveAlertDetails and
                // returns its UpdateResponse unchanged.
                return await base.VMService.DataService.MaintainerService.SaveAlertDetails(entity, token);
            }
        }        

        private void OnInitialised()
        {
            if (Entity != null)
            {
                // Each assignment goes through the wrapper's list setters, so every list raises
                // its own change notification here.
                this.MappedCountryPortList = Entity.MappedCountryPortList;
                this.MappedRanksList = Entity.MappedRank;
                this.MappedQuestionList = Entity.MappedQuestionList;                
            }

            IsActive = this.StatusId == EnumsHelper.GetKeyValue(AlertStatus.Active);
            // Runs even when Entity is null, so every construction registers the four base rules
            // exactly once.
            CreateValidations();
        }

        private void CreateValidations()
        {
            // Each rule is a function returning an error message, or string.Empty when the value
            // passes.
            base.AddPropertyValidation(() => Title,
                () => string.IsNullOrWhiteSpace(this.Title) ? "Title cannot be blank." : string.Empty);

            base.AddPropertyValidation(() => StartDate,                
                () =>
                {
                    // A missing start date is reported first, because the range check below needs
                    // both dates.
                    if (!this.StartDate.HasValue)
                        return "Start Date cannot be blank";
                    // The range error belongs to StartDate only: a start date three days after the
                    // end date fails here, and EndDate has no rule of its own.
                    if (this.StartDate.HasValue && this.EndDate.HasValue && this.StartDate.Value > this.EndDate.Value)
                        return "End date cannot be less than start date. ";
                    return string.Empty;
                });

            base.AddPropertyValidation(() => PriorityId,
                () => string.IsNullOrWhiteSpace(this.PriorityId) ? "Priority cannot be blank." : string.Empty);

            // Uses the markup-aware check below, so a description with tags but no text is
            // rejected.
            base.AddPropertyValidation(() => Description,
                () => this.IsDescriptionBlank() ? "Description cannot be blank." : string.Empty);
        }

        /// <summary>
        /// The constructor never calls this, so the review date and review comment are unchecked
        /// until a caller invokes it.
        /// </summary>
        public void AddValidationForReviewDate()
        {
            base.AddPropertyValidation(() => ReviewDate,
                () =>
                {
                    // Checks run in order and the first failure wins: a review date that is both
                    // before the start date and before today reports only the start-date message.
                    if (this.ReviewDate == null)
                    {
                        return Messages.ReviewDateBlankMessage;
                    }
                    else if (this.StartDate != null && this.ReviewDate != null && this.ReviewDate < this.StartDate)
                    {
                        return Messages.ReviewDateCannotLessMessage;
                    }
                    else if (this.ReviewDate != null && this.ReviewDate < DateTime.Today)
                    {
                        // Compared with DateTime.Today, so any time on the current day passes
                        // while any earlier day fails.
                        return Messages.ReviewDateCannotLessByTodayMessage;
                    }
                    return string.Empty;
                });

            // Whitespace-only comments fail just like empty ones.
            base.AddPropertyValidation(() => ReviewComment,
                () => string.IsNullOrWhiteSpace(this.ReviewComment) ? "Comment is mandatory." : string.Empty);
        }

        /// <summary>
        /// Reads Description as HTML: plain null, empty or whitespace text is blank at once, and
        /// anything else is loaded by Telerik's HtmlFormatProvider and exported as plain text by
        /// TxtFormatProvider, so markup with no visible text, such as an empty paragraph, also
        /// counts as blank.
        /// </summary>
        private bool IsDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(this.Description))
            {
                return true;
            }
            else
            {
                ITextBasedDocumentFormatProvider txtProvider = new TxtFormatProvider();
                HtmlFormatProvider htmProvider = new HtmlFormatProvider();
                // The plain-text export strips the tags, so only the readable text is tested for
                // whitespace.
                var content = txtProvider.Export(htmProvider.Import(this.Description));
                return string.IsNullOrWhiteSpace(content);
            }
        }

        /// <summary>
        /// Maps the priority to a KPI: High and Normal give DDA_VESSEL_PRIORITY_NCN_HIGH, Low and
        /// Note give DDA_VESSEL_PRIORITY_NCN_LOW, and a blank PriorityId leaves priority null,
        /// which falls through to KPI.NONE.
        /// </summary>
        private KPI GetKPIForPriority()
        {
            AlertPriority? priority = null;
            if(!string.IsNullOrWhiteSpace(PriorityId))
            {
                // Parsed only when non-blank, so GetEnumById is never given a null or whitespace
                // id.
                priority = this.PriorityId.GetEnumById<AlertPriority>();
            }

            switch (priority)
            {
                case AlertPriority.High:
                case AlertPriority.Normal:
                    return KPI.DDA_VESSEL_PRIORITY_NCN_HIGH;
                case AlertPriority.Low:
                case AlertPriority.Note:
                    return KPI.DDA_VESSEL_PRIORITY_NCN_LOW;
                default:
                    return KPI.NONE;
            }
        }
        /// <summary>
        /// Hooks called by the property setters above; under C# partial method rules, a hook that
        /// has no body in any part of the class is removed along with every call to it.
        /// </summary>
        partial void OnAldIdChanging(ref string value);
        partial void OnAldIdChanged();
        partial void OnTitleChanging(ref string value);
        partial void OnTitleChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnReviewDateChanging(ref DateTime? value);
        partial void OnReviewDateChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnPriorityIdChanging(ref string value);
        partial void OnPriorityIdChanged();
        partial void OnPriorityChanging(ref string value);
        partial void OnPriorityChanged();
        partial void OnIsVesAckRequiredChanging(ref bool? value);
        partial void OnIsVesAckRequiredChanged();
        partial void OnMappedPortsChanging(ref int value);
        partial void OnMappedPortsChanged();
        partial void OnMappedCountriesChanging(ref int value);
        partial void OnMappedCountriesChanged();
        partial void OnCreatedOnChanging(ref DateTime? value);
        partial void OnCreatedOnChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnReviewCommentChanging(ref string value);
        partial void OnReviewCommentChanged();

        /// <summary>
        /// Kept on the wrapper, not the entity: every assignment raises notification, with no
        /// equality check and no dirty marking.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                RaisePropertyChanged(() => IsActive);
            }
        }

        /// <summary>
        /// The setter only stores the field, so replacing the list here neither changes the
        /// entity's list nor marks the wrapper dirty.
        /// </summary>
        public List<CountryPortResponse> MappedCountryPortList
        {
            get { return _mappedCountryPortList; }
            set
            {
                _mappedCountryPortList = value;
                RaisePropertyChanged(() => MappedCountryPortList);
            }
        }

        /// <summary>
        /// Filled from Entity.MappedRank in OnInitialised, with the same field-only storage.
        /// </summary>
        public List<AlertAcknowledgementRankResponse> MappedRanksList
        {
            get { return _mappedRanksList; }
            set
            {
                _mappedRanksList = value;
                RaisePropertyChanged(() => MappedRanksList);
            }
        }

        /// <summary>
        /// Filled from Entity.MappedQuestionList in OnInitialised, with the same field-only
        /// storage.
        /// </summary>
        public List<QuestionDetailsResponse> MappedQuestionList
        {
            get { return _mappedQuestionList; }
            set
            {
                _mappedQuestionList = value;
                RaisePropertyChanged(() => MappedQuestionList);
            }
        }
    }
}
