/*
 * Wraps a crew compliance document entity so a view can bind to it and tracks edits against it.
 * Every entity-backed property reads through to Entity, which gives a default when there is none.
 * Its setter writes only when the value differs and then calls AddConditionalIsDirty. Two values
 * are held only in the wrapper: DocumentStatus, which SetDocumentStatus derives from
 * CrewDocumentId, ExpiryDate and DocWarningDaysInNumbers, and UpdatedOnDate, the date part of
 * UpdatedOn. Every constructor except the parameterless one ends by calling OnInitialised, which
 * fills both values once, so later edits to their inputs leave them stale until recomputed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class CrewRecruitmentComplianceDocumentDetailViewModel : BaseEntityWrapper<CrewRecruitmentComplianceDocumentDetail>
    {
        /// <summary>
        /// Holds "Valid", "Missing", "Expired" or "Expiring" once SetDocumentStatus has run. It
        /// stays null for an instance made with the parameterless constructor until that method is
        /// called.
        /// </summary>
        private string _documentStatus = null;
        /// <summary>
        /// Time-of-day is dropped from UpdatedOn and the result is cached here by OnInitialised.
        /// Setting UpdatedOn afterwards does not refresh it.
        /// </summary>
        private DateTime? _updatedOnDate = null;

        /// <summary>
        /// Computed, not persisted: assigning it goes through the base Set helper and leaves Entity
        /// unchanged.
        /// </summary>
        public string DocumentStatus
        {
            get
            {
                return this._documentStatus;
            }
            set
            {
                Set(() => DocumentStatus, ref this._documentStatus, value);
            }
        }

        public DateTime? UpdatedOnDate
        {
            get
            {
                return this._updatedOnDate;
            }
            set
            {
                Set(() => UpdatedOnDate, ref this._updatedOnDate, value);
            }
        }

        /// <summary>
        /// Classifies the document against a reference day. With baselineDays null that day is
        /// today; otherwise it is today plus baselineDays plus one. The checks run in order and the
        /// first match wins: no CrewDocumentId gives Missing, an expiry before the reference day
        /// gives Expired, and an expiry inside the warning window gives Expiring. Anything else
        /// stays Valid.
        /// </summary>
        public void SetDocumentStatus(int? baselineDays)
        {
           // Example: with baselineDays 10 the reference day is today + 11, so a document expiring
           // at today + 10 counts as Expired. A baselineDays of -1 gives the same reference day as
           // null.
           DateTime currentDay = (baselineDays == null) ? DateTime.Today : DateTime.Today.AddDays(baselineDays.Value + 1);
           // A null warning period on the entity falls back to 90 days. Zero makes the Expiring
           // window cover only the reference day itself.
           int warningDaysInNumbers = this.DocWarningDaysInNumbers == null ? 90 : this.DocWarningDaysInNumbers.Value;
            
            // Valid is assigned up front so every path that matches none of the branches below
            // still gets a status. That includes a document with an id but a null ExpiryDate,
            // because lifted comparisons against null are false in both branches.
            this.DocumentStatus = "Valid";

            // Missing is checked before the dates, so a blank or whitespace id wins even when
            // ExpiryDate is set.
            if (string.IsNullOrWhiteSpace(this.CrewDocumentId))
            {
                this.DocumentStatus = "Missing";
            }
            else if (this.ExpiryDate < currentDay)
            {
                // Strictly earlier than the reference day. ExpiryDate is compared as a full
                // DateTime, so an expiry of the reference day at any time of day is not Expired
                // and falls through to the next check.
                this.DocumentStatus = "Expired";
            }
            else if (this.ExpiryDate <= currentDay.AddDays(warningDaysInNumbers))
            {
                // Inclusive upper bound. With today as the reference day and the default 90,
                // expiries from today through today + 90 at midnight are Expiring, and today + 91
                // is Valid. A time of day after midnight on the last day pushes it past the bound.
                this.DocumentStatus = "Expiring";
            }
        }

        #region Property
        /// <summary>
        /// Each entity-backed property follows this pattern. When Entity is null, assignments are
        /// dropped silently and no notification is raised. Otherwise an unequal value is written
        /// and AddConditionalIsDirty runs, and PropertyChanged is raised even when the value was
        /// equal.
        /// </summary>
        public string DocumentTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DocumentTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentTypeId, value))
                    {
                        this.Entity.DocumentTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentTypeId);
                }
            }
        }

        public string DocumentName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DocumentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentName, value))
                    {
                        this.Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentName);
                }
            }
        }

        /// <summary>
        /// Value-type properties like this one are boxed into object.Equals, which compares by
        /// value, so assigning the same number does not mark the wrapper dirty.
        /// </summary>
        public int NoOfAttachments
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.NoOfAttachments;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfAttachments, value))
                    {
                        this.Entity.NoOfAttachments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfAttachments);
                }
            }
        }

        /// <summary>
        /// An empty or whitespace value here makes SetDocumentStatus report Missing, but assigning
        /// it does not recompute DocumentStatus. Call SetDocumentStatus again after changing it.
        /// </summary>
        public string CrewDocumentId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewDocumentId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewDocumentId, value))
                    {
                        this.Entity.CrewDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDocumentId);
                }
            }
        }

        public string DocumentNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DocumentNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentNumber, value))
                    {
                        this.Entity.DocumentNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentNumber);
                }
            }
        }

        public string CountryId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CountryId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public string CountryDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CountryDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryDescription, value))
                    {
                        this.Entity.CountryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryDescription);
                }
            }
        }

        public DateTime? IssuedDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.IssuedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IssuedDate, value))
                    {
                        this.Entity.IssuedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IssuedDate);
                }
            }
        }

        /// <summary>
        /// Drives the Expired and Expiring checks. A null getter result, either from the entity or
        /// because Entity is null, leaves a document with an id classed as Valid.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.ExpiryDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpiryDate, value))
                    {
                        this.Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpiryDate);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Source for UpdatedOnDate, which is copied only in OnInitialised.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.UpdatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public bool IsValidPrimary
        {
            get
            {
                return this.Entity == null ? false : this.Entity.IsValidPrimary;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsValidPrimary, value))
                    {
                        this.Entity.IsValidPrimary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsValidPrimary);
                }
            }
        }

        /// <summary>
        /// Warning window length in days used by SetDocumentStatus. Null means the 90-day fallback
        /// there, not zero.
        /// </summary>
        public int? DocWarningDaysInNumbers
        {
            get
            {
                return this.Entity == null ? new int?() : this.Entity.DocWarningDaysInNumbers;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocWarningDaysInNumbers, value))
                    {
                        this.Entity.DocWarningDaysInNumbers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocWarningDaysInNumbers);
                }
            }
        }

        public int TemplateId
        {
            get
            {
                return this.Entity == null ? 0 : this.Entity.TemplateId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TemplateId, value))
                    {
                        this.Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateId);
                }
            }
        }

        public string TemplateName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TemplateName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TemplateName, value))
                    {
                        this.Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateName);
                }
            }
        }

        /// <summary>
        /// Returns false when Entity is null. It is written with &amp;&amp; instead of the ternary
        /// used by IsValidPrimary, with the same result.
        /// </summary>
        public bool IsWaiver
        {
            get
            {
                return this.Entity != null && this.Entity.IsWaiver;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsWaiver, value))
                    {
                        this.Entity.IsWaiver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsWaiver);
                }
            }
        }

        public DateTime? WaiverExpiryDate
        {
            get
            {
                return this.Entity == null ? new DateTime?() : this.Entity.WaiverExpiryDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WaiverExpiryDate, value))
                    {
                        this.Entity.WaiverExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WaiverExpiryDate);
                }
            }
        }
        public bool IsDocumentAllowWaiver
        {
            get
            {
                return this.Entity != null && this.Entity.IsDocumentAllowWaiver;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDocumentAllowWaiver, value))
                    {
                        this.Entity.IsDocumentAllowWaiver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDocumentAllowWaiver);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Overload for an existing entity that passes true for isStartMarkingDirty.
        /// </summary>
        public CrewRecruitmentComplianceDocumentDetailViewModel(CrewRecruitmentComplianceDocumentDetail entity, INavigationContext context)
          : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the context-only constructor passes true
        /// alongside a freshly created entity. It then derives the view-only values from the
        /// supplied entity.
        /// </summary>
        public CrewRecruitmentComplianceDocumentDetailViewModel(CrewRecruitmentComplianceDocumentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();

        }

        /// <summary>
        /// Overload that creates a new entity and passes true for isStartMarkingDirty.
        /// </summary>
        public CrewRecruitmentComplianceDocumentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new empty entity has no CrewDocumentId, so OnInitialised leaves DocumentStatus as
        /// Missing.
        /// </summary>
        public CrewRecruitmentComplianceDocumentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewRecruitmentComplianceDocumentDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so DocumentStatus and UpdatedOnDate stay null. Whatever the base
        /// class sets up by default decides whether Entity is present, and while it is null every
        /// wrapped getter returns its default.
        /// </summary>
        public CrewRecruitmentComplianceDocumentDetailViewModel()
        {
        }

        /// <summary>
        /// Must run after the base constructor has attached the entity, because both steps read
        /// entity-backed properties.
        /// </summary>
        private void OnInitialised()
        {
            // Example: an UpdatedOn of 14:30 on some day becomes midnight of that same day. A null
            // UpdatedOn stays null.
            this.UpdatedOnDate = this.UpdatedOn == null ? null : this.UpdatedOn.Value.Date;
            // Uses today as the reference day. Callers that want a later baseline call
            // SetDocumentStatus again with their own day count.
            this.SetDocumentStatus(null);
        }

        #endregion

    }
}
