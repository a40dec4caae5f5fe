/*
 * Holds the filter criteria for a support-remark search and exposes them for binding. Company,
 * site, issue, issue type, category, resolved state and the date range read through to the wrapped
 * SupportRemarksSearchRequest. Each of these is nullable, so each reads null when there is no
 * entity, the same as when the filter is unset. Their setters compare the old and new value with
 * object.Equals, and they write and mark the wrapper dirty only when the two differ. They raise a
 * notification whenever an entity exists. The three Lookup selections are separate view-model
 * state, and nothing in this file copies them into the entity. A real change to FromDate also runs
 * the OnFromDateChanged hook after the write.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupportRemarksSearchRequestViewModel : BaseEntityWrapper<SupportRemarksSearchRequest>
    {
        /// <summary>
        /// These selections live in fields on the view model, not in the request entity. Setting
        /// one leaves the dirty state alone, and the id filters below are not updated from them.
        /// </summary>
        private Lookup _selectedCategoryType;
        private Lookup _selectedIssueType;
        private Lookup _selectedResolveStatus;

        /// <summary>
        /// The setter stores the value and notifies on every assignment, with no equality check, so
        /// assigning the same Lookup again still raises a notification.
        /// </summary>
        public Lookup SelectedCategoryType
        {
            get { return _selectedCategoryType; }
            set
            {
                _selectedCategoryType = value;
                RaisePropertyChanged(() => SelectedCategoryType);
            }
        }

        public Lookup SelectedIssueType
        {
            get { return _selectedIssueType; }
            set
            {
                _selectedIssueType = value;
                RaisePropertyChanged(() => SelectedIssueType);
            }
        }

        public Lookup SelectedResolveStatus
        {
            get { return _selectedResolveStatus; }
            set
            {
                _selectedResolveStatus = value;
                RaisePropertyChanged(() => SelectedResolveStatus);
            }
        }

        /// <summary>
        /// Held as a string, so it is compared as text.
        /// </summary>
        public string CompanyId
        {
            // Reads null both when there is no entity and when the entity holds null, so the two
            // cannot be told apart here.
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares their characters ordinally and
                    // case-sensitively, so changing "abc" to "ABC" marks the wrapper dirty, and
                    // null equals only null.
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// Nullable, so an unset filter reads null and is kept apart from a real id.
        /// </summary>
        public int? SiteId
        {
            get { return Entity != null ? Entity.SiteId : null; }
            set
            {
                if (Entity != null)
                {
                    // For int? values, two nulls are equal and null differs from 0. Clearing the
                    // filter from 0 to null is therefore a change that writes and marks dirty,
                    // while setting null again over null is not.
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        public int? SupportIssueId
        {
            get { return Entity != null ? Entity.SupportIssueId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueId, value))
                    {
                        Entity.SupportIssueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueId);
                }
            }
        }

        public int? SupportIssueTypeId
        {
            get { return Entity != null ? Entity.SupportIssueTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupportIssueTypeId, value))
                    {
                        Entity.SupportIssueTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueTypeId);
                }
            }
        }

        public int? IssueCategoryId
        {
            get { return Entity != null ? Entity.IssueCategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssueCategoryId, value))
                    {
                        Entity.IssueCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueCategoryId);
                }
            }
        }

        /// <summary>
        /// Three-state filter: null, true and false are all distinct values.
        /// </summary>
        public bool? IsResolved
        {
            get { return Entity != null ? Entity.IsResolved : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsResolved, value))
                    {
                        Entity.IsResolved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsResolved);
                }
            }
        }

        /// <summary>
        /// Nullable. null means no start date is set.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity != null ? Entity.FromDate : null; }
            set
            {
                if (Entity != null)
                {
                    // OnFromDateChanged runs only on a real change, after the entity holds the new
                    // date and the wrapper is marked dirty, and before the notification. Code in
                    // that hook therefore already sees the new FromDate.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        /// <summary>
        /// Unlike FromDate, a change here calls no hook, and nothing in this file orders ToDate
        /// against FromDate.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Hook called by the FromDate setter after a real change. It has no body here, and another
        /// part of this partial class may supply one. If no part gives it a body, the language
        /// drops the call in FromDate entirely.
        /// </summary>
        partial void OnFromDateChanged();

        #region Constructors

        /// <summary>
        /// Same as the three-argument form with isStartMarkingDirty passed as true.
        /// </summary>
        public SupportRemarksSearchRequestViewModel(SupportRemarksSearchRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SupportRemarksSearchRequestViewModel(SupportRemarksSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SupportRemarksSearchRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh SupportRemarksSearchRequest to wrap, and passes true as the third base
        /// argument where the entity-taking form passes false.
        /// </summary>
        public SupportRemarksSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SupportRemarksSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity here. Whenever the base leaves Entity null, the entity-backed getters
        /// fall back to null and their setters do nothing.
        /// </summary>
        public SupportRemarksSearchRequestViewModel()
        {
        }

        #endregion
    }
}
