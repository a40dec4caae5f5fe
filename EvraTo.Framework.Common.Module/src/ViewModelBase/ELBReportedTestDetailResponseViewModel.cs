/*
 * Wraps an engine-logbook reported test detail so a view can bind to and edit it. Each
 * entity-backed property reads through to the wrapped entity. On a real change it writes the
 * value, marks the wrapper dirty and raises a change notification. Construction runs
 * OnInitialised, which registers the required-field validations and then builds the rank lookup,
 * seeding it from the responsibility fields already on the entity. Picking a rank copies its id,
 * description and short code into those fields, and the view command opens the test dialog
 * read-only on the same entity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ELBReportedTestDetailResponseViewModel : BaseEntityWrapper<ELBReportedTestDetailResponse>
    {
        #region Member

        /// <summary>
        /// Lookup used to choose the rank that reported the test; it is created in InitLookups and
        /// released in Cleanup.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        /// <summary>
        /// Chosen result type, kept on the wrapper rather than on the entity; the Result validation
        /// reads it.
        /// </summary>
        private Lookup _selectedResultType;
        /// <summary>
        /// Built on the first read of NavigateViewTestCommand and cleared in Cleanup.
        /// </summary>
        private RelayCommand _navigateViewTestCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter yields null (false for
        /// IsDeleted) when no entity is wrapped. The setter does nothing without an entity, marks
        /// the wrapper dirty only when the value differs, and raises the notification even when the
        /// value is unchanged.
        /// </summary>
        public string EctId
        {
            get { return this.Entity == null ? null : this.Entity.EctId; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so writing null over an
                    // already-null id does not mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.EctId, value))
                    {
                        this.Entity.EctId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EctId);
                }
            }
        }

        public string ElbId
        {
            get { return this.Entity == null ? null : this.Entity.ElbId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ElbId, value))
                    {
                        this.Entity.ElbId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ElbId);
                }
            }
        }

        public string VesId
        {
            get { return this.Entity == null ? null : this.Entity.VesId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string EctTitle
        {
            get { return this.Entity == null ? null : this.Entity.EctTitle; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EctTitle, value))
                    {
                        this.Entity.EctTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EctTitle);
                }
            }
        }

        /// <summary>
        /// A null date fails the Conducted On validation, which only checks HasValue.
        /// </summary>
        public DateTime? EctConductedOn
        {
            get { return this.Entity == null ? null : this.Entity.EctConductedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EctConductedOn, value))
                    {
                        this.Entity.EctConductedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EctConductedOn);
                }
            }
        }

        public string PtrId
        {
            get { return this.Entity == null ? null : this.Entity.PtrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string PtrName
        {
            get { return this.Entity == null ? null : this.Entity.PtrName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PtrName, value))
                    {
                        this.Entity.PtrName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrName);
                }
            }
        }

        public string ResultId
        {
            get { return this.Entity == null ? null : this.Entity.ResultId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResultId, value))
                    {
                        this.Entity.ResultId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResultId);
                }
            }
        }

        public string ResultDescription
        {
            get { return this.Entity == null ? null : this.Entity.ResultDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResultDescription, value))
                    {
                        this.Entity.ResultDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResultDescription);
                }
            }
        }

        /// <summary>
        /// Normally written by OnSelectedRankChanged together with the short code and description,
        /// which copy the selected rank's fields.
        /// </summary>
        public string ResponsibilityId
        {
            get { return this.Entity == null ? null : this.Entity.ResponsibilityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibilityId, value))
                    {
                        this.Entity.ResponsibilityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityId);
                }
            }
        }

        public string ResponsibilityShortCode
        {
            get { return this.Entity == null ? null : this.Entity.ResponsibilityShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibilityShortCode, value))
                    {
                        this.Entity.ResponsibilityShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityShortCode);
                }
            }
        }

        public string ResponsibilityDescription
        {
            get { return this.Entity == null ? null : this.Entity.ResponsibilityDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibilityDescription, value))
                    {
                        this.Entity.ResponsibilityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibilityDescription);
                }
            }
        }

        public string EctRemark
        {
            get { return this.Entity == null ? null : this.Entity.EctRemark; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EctRemark, value))
                    {
                        this.Entity.EctRemark = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EctRemark);
                }
            }
        }

        /// <summary>
        /// Both bools are boxed for Object.Equals, which compares their values, so writing the same
        /// flag again does not mark the wrapper dirty.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity == null ? false : this.Entity.IsDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity with dirty marking started.
        /// </summary>
        public ELBReportedTestDetailResponseViewModel(ELBReportedTestDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity.
        /// </summary>
        public ELBReportedTestDetailResponseViewModel(ELBReportedTestDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, so the lookup seeding can
            // read the wrapped entity's responsibility fields.
            OnInitialised();
        }

        /// <summary>
        /// Creates a wrapper around a new empty entity; it differs from the wrapping constructor in
        /// the entity it supplies and in the third base argument, true here and false there.
        /// </summary>
        public ELBReportedTestDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ELBReportedTestDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Base set-up comes first, then the validations, then the lookup, so every rule exists
            // before InitLookups seeds the rank selection.
            AddValidations();
            InitLookups();
        }

        #endregion

        #region Command

        public RelayCommand NavigateViewTestCommand
        {
            // After Cleanup clears the field, the next read builds a fresh command.
            get { return _navigateViewTestCommand ?? (_navigateViewTestCommand = new RelayCommand(NavigateViewTest)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Registers one rule per required field; each rule returns a message when the field is
        /// missing and null when it passes. Whitespace-only text counts as blank, so a title of "
        /// " yields "Title cannot be blank".
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => this.EctTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(this.EctTitle))
                {
                    return $"{"Title"} cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => this.EctConductedOn, () =>
            {
                if (!this.EctConductedOn.HasValue)
                {
                    return $"{"Conducted On"} cannot be blank";
                }
                return null;
            });

            // Checks the wrapper's SelectedResultType, not ResultId or ResultDescription on the
            // entity.
            AddPropertyValidation(() => this.SelectedResultType, () =>
            {
                if (this.SelectedResultType == null)
                {
                    return $"{"Result"} cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => this.EctRemark, () =>
            {
                if (string.IsNullOrWhiteSpace(this.EctRemark))
                {
                    return $"{"Remarks"} cannot be blank";
                }
                return null;
            });

            // Reported By is the rank chosen in RankLookup, so this rule fails until a rank is
            // picked or the entity already carries a responsibility id.
            AddPropertyValidation(() => this.ResponsibilityId, () =>
            {
                if (string.IsNullOrWhiteSpace(ResponsibilityId))
                {
                    return $"{"Reported By"} cannot be blank";
                }
                return null;
            });
        }

        private void InitLookups()
        {
            // The lookup receives OnSelectedRankChanged as its callback for later selections.
            this.RankLookup = new RankLookupControlViewModel(base.NavigationContext, OnSelectedRankChanged);
            // Only an entity that already has a responsibility id gets a preselected rank; a new
            // or unassigned entity leaves the lookup empty.
            if (!string.IsNullOrWhiteSpace(ResponsibilityId))
            {
                // The selection is rebuilt from the three stored responsibility fields rather than
                // fetched, so the lookup shows exactly what the entity holds. If the lookup
                // reports this selection back through the callback, the same values are written
                // and the setters' equality checks leave the wrapper clean.
                this.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = ResponsibilityId,
                    RankDescription = ResponsibilityDescription,
                    RankShortCode = ResponsibilityShortCode
                }, NavigationContext);
            }
        }

        /// <summary>
        /// A null selection, or one with no entity, sets all three responsibility fields to null.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // The id, description and short code of the selected rank are all written back here.
            ResponsibilityDescription = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.RankDescription;
            ResponsibilityShortCode = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.RankShortCode;
            // The id is written last, so when its notification is raised the description and short
            // code already belong to the new rank.
            ResponsibilityId = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.RankId;
        }

        private void NavigateViewTest()
        {
            // Both mode flags are set so the dialog opens for viewing only, and the wrapped entity
            // itself is passed rather than a copy made here.
            var data = new Dictionary<string, object>
            {
                { "IsEditMode", false },
                { "IsViewMode", true },
                { "Entity", this.Entity}
            };

            VMService.ModuleNavigationService.EngineLogBook.NavigateToAddEditTestDialog(base.NavigationContext, data);
        }

        /// <summary>
        /// Cleans up the lookup before nulling it, then drops the command, and only then runs the
        /// base cleanup; the null check makes a second call skip the lookup.
        /// </summary>
        public override void Cleanup()
        {
            if(this.RankLookup != null)
            {
                this.RankLookup.Cleanup();
                this.RankLookup = null;
            }
            _navigateViewTestCommand = null; 
            base.Cleanup();
        }
        #endregion

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter neither compares values nor marks the
        /// wrapper dirty.
        /// </summary>
        public Lookup SelectedResultType
        {
            get { return _selectedResultType; }
            set
            {
                _selectedResultType = value;
                RaisePropertyChanged(() => SelectedResultType);
            }
        }
    }
}
