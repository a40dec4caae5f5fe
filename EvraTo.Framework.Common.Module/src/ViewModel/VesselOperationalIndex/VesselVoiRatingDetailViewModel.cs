/*
 * Wraps a VesselVoiRatingDetail entity so a rating row can be bound and edited, and lets the user
 * open the defect behind a rating. Every entity property reads straight from the entity. On write
 * it runs its changing hook, stores only a changed value, marks the record dirty and runs its
 * changed hook before notifying. VesselId lives outside the entity and is only handed on to
 * navigation. Both commands act only for defect manager ratings. The details command first fetches
 * the defect work order by SourceId and opens the rating details dialog with it, while the record
 * command opens the defect dialog in view mode without any fetch.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.StringResources;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public partial class VesselVoiRatingDetailViewModel : BaseEntityWrapper<VesselVoiRatingDetail>
    {
        /// <summary>
        /// Wraps an entity the caller already holds and passes isStartMarkingDirty to the base
        /// unchanged; unlike the new-entity constructor below, OnCreated and OnInitialised are not
        /// called on this path.
        /// </summary>
        public VesselVoiRatingDetailViewModel(VesselVoiRatingDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand for the constructor above with isStartMarkingDirty set to true.
        /// </summary>
        public VesselVoiRatingDetailViewModel(VesselVoiRatingDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Fields

        /// <summary>
        /// Backing field for VesselId; ViewRecord reads this field directly, while the details path
        /// reads the property, which returns the same value.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Both command fields start null and are filled on first access of their properties;
        /// Cleanup resets them to null.
        /// </summary>
        private RelayCommand _viewVOIRatingDetailsCommand;
        private RelayCommand _viewRecordCommand;
       

        #endregion

        #region Entity Properties
        /// <summary>
        /// Both commands compare this value against the defect manager key, so it decides whether
        /// either of them does anything.
        /// </summary>
        public System.String VoiModuleId
        {
            // Reads are null-safe: with no entity the property returns null instead of throwing,
            // and the setter below ignores writes in that case.
            get { return this.Entity != null ? this.Entity.VoiModuleId : null; }
            set
            {
                // Writes are dropped silently while no entity is attached, so binding a value
                // before the entity is set has no effect.
                if (this.Entity != null)
                {
                    // The changing hook receives the value by ref, so it can adjust or replace it
                    // before the comparison and assignment below.
                    OnVoiModuleIdChanging(ref value);
                    // Writing an equal value skips the dirty mark and the changed hook, so
                    // re-binding the same value does not flag the record as edited.
                    if (!Equals(this.Entity.VoiModuleId, value))
                    {
                        // The entity is updated before the dirty mark and the changed hook, so the
                        // hook already sees the new value on the entity.
                        this.Entity.VoiModuleId = value;
                        AddConditionalIsDirty();
                        OnVoiModuleIdChanged();
                    }
                    // Change notification is raised even when the value is unchanged, so bindings
                    // always refresh after a set.
                    RaisePropertyChanged(() => VoiModuleId);
                }
            }
        }

        /// <summary>
        /// Same pattern as VoiModuleId: every entity property below has its own changing and
        /// changed hook pair and behaves the same way on a missing entity, an unchanged value and a
        /// new value.
        /// </summary>
        public System.String VoiModuleName
        {
            get { return this.Entity != null ? this.Entity.VoiModuleName : null; }
            set
            {
                // The entity check comes before the changing hook, so no hook runs while the
                // entity is missing.
                if (this.Entity != null)
                {
                    OnVoiModuleNameChanging(ref value);
                    if (!Equals(this.Entity.VoiModuleName, value))
                    {
                        this.Entity.VoiModuleName = value;
                        AddConditionalIsDirty();
                        OnVoiModuleNameChanged();
                    }
                    RaisePropertyChanged(() => VoiModuleName);
                }
            }
        }

        /// <summary>
        /// Holds the defect work order id when the rating comes from the defect manager: the
        /// details command fetches that work order with it and the record command opens it.
        /// </summary>
        public System.String SourceId
        {
            get { return this.Entity != null ? this.Entity.SourceId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!Equals(this.Entity.SourceId, value))
                    {
                        this.Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// RatingId is only carried for binding here; neither command reads it.
        /// </summary>
        public System.String RatingId
        {
            get { return this.Entity != null ? this.Entity.RatingId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingIdChanging(ref value);
                    if (!Equals(this.Entity.RatingId, value))
                    {
                        this.Entity.RatingId = value;
                        AddConditionalIsDirty();
                        OnRatingIdChanged();
                    }
                    RaisePropertyChanged(() => RatingId);
                }
            }
        }

        /// <summary>
        /// RatingColor is stored as a plain string; this wrapper does no parsing or checking of it.
        /// </summary>
        public System.String RatingColor
        {
            get { return this.Entity != null ? this.Entity.RatingColor : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingColorChanging(ref value);
                    if (!Equals(this.Entity.RatingColor, value))
                    {
                        this.Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => RatingColor);
                }
            }
        }

        public System.Int32 RatingValue
        {
            // Without an entity this reads as zero, which cannot be told apart from a real rating
            // value of zero.
            get { return this.Entity != null ? this.Entity.RatingValue : default(int); }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingValueChanging(ref value);
                    // For example, setting 3 when the entity already holds 3 only raises
                    // notification; setting 4 stores it, marks the record dirty and runs
                    // OnRatingValueChanged.
                    if (!Equals(this.Entity.RatingValue, value))
                    {
                        this.Entity.RatingValue = value;
                        AddConditionalIsDirty();
                        OnRatingValueChanged();
                    }
                    RaisePropertyChanged(() => RatingValue);
                }
            }
        }

        /// <summary>
        /// RatingComments accepts any string, including null or empty, and a change from null to an
        /// empty string counts as a change and marks the record dirty.
        /// </summary>
        public System.String RatingComments
        {
            get { return this.Entity != null ? this.Entity.RatingComments : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRatingCommentsChanging(ref value);
                    if (!Equals(this.Entity.RatingComments, value))
                    {
                        this.Entity.RatingComments = value;
                        AddConditionalIsDirty();
                        OnRatingCommentsChanged();
                    }
                    RaisePropertyChanged(() => RatingComments);
                }
            }
        }

        public Nullable<System.Boolean> IsComponentCritical
        {
            // Without an entity this reads as null, the same as an entity with no criticality
            // recorded.
            get { return this.Entity != null ? this.Entity.IsComponentCritical : default(Nullable<bool>); }
            set
            {
                if (this.Entity != null)
                {
                    OnIsComponentCriticalChanging(ref value);
                    // Clearing the flag to null when it is already null counts as unchanged, so
                    // the record is not marked dirty.
                    if (!Equals(this.Entity.IsComponentCritical, value))
                    {
                        this.Entity.IsComponentCritical = value;
                        AddConditionalIsDirty();
                        OnIsComponentCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsComponentCritical);
                }
            }
        }

        public Nullable<System.DateTime> DueDate
        {
            // default(Nullable<DateTime>) is null, so a view model without an entity shows no due
            // date.
            get { return this.Entity != null ? this.Entity.DueDate : default(Nullable<System.DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// RecordNumber and RecordTitle describe the linked source record but neither command uses
        /// them; ViewRecord identifies the record by SourceId.
        /// </summary>
        public System.String RecordNumber
        {
            get { return this.Entity != null ? this.Entity.RecordNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRecordNumberChanging(ref value);
                    if (!Equals(this.Entity.RecordNumber, value))
                    {
                        this.Entity.RecordNumber = value;
                        AddConditionalIsDirty();
                        OnRecordNumberChanged();
                    }
                    RaisePropertyChanged(() => RecordNumber);
                }
            }
        }

        public System.String RecordTitle
        {
            get { return this.Entity != null ? this.Entity.RecordTitle : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRecordTitleChanging(ref value);
                    if (!Equals(this.Entity.RecordTitle, value))
                    {
                        this.Entity.RecordTitle = value;
                        AddConditionalIsDirty();
                        OnRecordTitleChanged();
                    }
                    RaisePropertyChanged(() => RecordTitle);
                }
            }
        }

        /// <summary>
        /// RecordStatusId, RecordStatusShortCode and RecordStatusDescription have independent
        /// setters; changing one does not update the others.
        /// </summary>
        public System.String RecordStatusId
        {
            get { return this.Entity != null ? this.Entity.RecordStatusId : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRecordStatusIdChanging(ref value);
                    if (!Equals(this.Entity.RecordStatusId, value))
                    {
                        this.Entity.RecordStatusId = value;
                        AddConditionalIsDirty();
                        OnRecordStatusIdChanged();
                    }
                    RaisePropertyChanged(() => RecordStatusId);
                }
            }
        }

        public System.String RecordStatusShortCode
        {
            get { return this.Entity != null ? this.Entity.RecordStatusShortCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRecordStatusShortCodeChanging(ref value);
                    if (!Equals(this.Entity.RecordStatusShortCode, value))
                    {
                        this.Entity.RecordStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnRecordStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => RecordStatusShortCode);
                }
            }
        }

        public System.String RecordStatusDescription
        {
            get { return this.Entity != null ? this.Entity.RecordStatusDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    OnRecordStatusDescriptionChanging(ref value);
                    if (!Equals(this.Entity.RecordStatusDescription, value))
                    {
                        this.Entity.RecordStatusDescription = value;
                        AddConditionalIsDirty();
                        OnRecordStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RecordStatusDescription);
                }
            }
        }


        #endregion

        #region Properties

        public string VesselId
        {
            get { return _vesselId; }
            // Kept outside the entity, so setting it never marks the record dirty; it is only
            // passed on when navigating.
            set { Set(() => VesselId, ref _vesselId, value); }
        }


        /// <summary>
        /// The command is created on first access and cached; Cleanup clears it so it is rebuilt if
        /// accessed again.
        /// </summary>
        public RelayCommand ViewVOIRatingDetailsCommand => _viewVOIRatingDetailsCommand ?? (_viewVOIRatingDetailsCommand = new RelayCommand(ViewVOIRatingDetails));

        /// <summary>
        /// Created with no can-execute predicate, so the command is always enabled; for a rating
        /// outside the defect manager, executing it simply does nothing.
        /// </summary>
        public RelayCommand ViewRecordCommand => _viewRecordCommand ?? (_viewRecordCommand = new RelayCommand(ViewRecord));

        #endregion

        #region Constructor
        /// <summary>
        /// A new empty entity is always created here, so the entity-backed properties are usable
        /// before any data is loaded.
        /// </summary>
        public VesselVoiRatingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselVoiRatingDetail(), context, true, isStartMarkingDirty)
        {
            // Only this constructor makes these two calls, in this order; the constructors that
            // wrap an existing entity skip them.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The module check uses ==, an exact case-sensitive string match, so a null VoiModuleId or
        /// a differently cased key leaves the command inert.
        /// </summary>
        private void ViewVOIRatingDetails()
        {
            // Only defect manager records can open the detail dialog; a rating from any other
            // module makes this command do nothing.
            if (VoiModuleId == EnumsHelper.GetKeyValue(VOISource.DefectManager))
            {
                // Fire and forget: the task is discarded, so any exception other than cancellation
                // is not observed here.
                _ = ViewDefectVOIRatingDetailsAsync();
            }
        }

        private async Task ViewDefectVOIRatingDetailsAsync()
        {
            // Starts as null so that a cancelled fetch falls through to the null check below and
            // opens nothing.
            DefectWorkOrder defectDetails = null;
            // Releasing the previous token first means a second click cancels a load still running
            // from the first click.
            ReleaseCurrentCancelationToken();
            // Taken after the release, so this fetch is tied to the new token and is cancelled
            // only by a later release.
            CancellationToken token = GetCurrentCancellationToken();
            // The busy mark is paired with the removal in finally, so it is cleared on success,
            // cancellation and failure alike.
            AddIsBusy();
            try
            {
                // Only cancellation is caught; any other exception leaves the method after the
                // finally block clears the busy mark, and the dialog is not opened.
                defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(SourceId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, whether cancelled or not found, means no dialog is opened.
            if (defectDetails != null)
            {
                // RatingId is left unset, and with a source id present the details dialog skips
                // its rating-id lookup and loads the rating by source, vessel and module id.
                CommonViewNavigationParameter param = new CommonViewNavigationParameter
                {
                    VesselId = VesselId,
                    SourcePrimaryKeyId = SourceId,
                    ModuleId = EnumsHelper.GetKeyValue(VOISource.DefectManager),
                    TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext,false)
                };
                // The dialog takes the DefectWorkOrderViewModel as its TemplateViewModel and
                // cleans it up in its own Cleanup, and the header template selector picks the
                // defect template for it.
                VMService.ModuleNavigationService.Common.NavigateViewVOIRatingDetailsDialogView(NavigationContext, param);
            }
        }

        /// <summary>
        /// Opens the defect dialog in view mode straight away, without fetching the work order
        /// first as the details command does.
        /// </summary>
        private void ViewRecord()
        {
            // Like the details command, this only acts for defect manager records.
            if (VoiModuleId == EnumsHelper.GetKeyValue(VOISource.DefectManager))
            {
                // ParentId is this wrapper's own ID, and SourceId is passed as DefectWorkOrderId.
                AddDefectNavigationViewParameters navigationParam = new AddDefectNavigationViewParameters
                {
                    ParentId = ID,
                    VesselId = _vesselId,
                    DefectWorkOrderId = SourceId,
                    IsViewMode = true
                };
                // Unlike the details command this call is synchronous and needs no busy mark or
                // cancellation token.
                VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, navigationParam);
            }
        }


        public override void Cleanup()
        {
            // Dropping the cached commands releases their delegates, which hold a reference back
            // to this view model.
            _viewVOIRatingDetailsCommand = null;
            _viewRecordCommand = null;

            // The base cleanup runs last, after this class has released its own command fields.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Optional hooks for each entity property: if no other part of this partial class
        /// implements one, its calls in the setters do nothing and a changing hook leaves the value
        /// as passed.
        /// </summary>
        partial void OnVoiModuleIdChanging(ref System.String value);
        partial void OnVoiModuleIdChanged();
        partial void OnVoiModuleNameChanging(ref System.String value);
        partial void OnVoiModuleNameChanged();
        partial void OnSourceIdChanging(ref System.String value);
        partial void OnSourceIdChanged();
        partial void OnRatingIdChanging(ref System.String value);
        partial void OnRatingIdChanged();
        partial void OnRatingColorChanging(ref System.String value);
        partial void OnRatingColorChanged();
        partial void OnRatingValueChanging(ref System.Int32 value);
        partial void OnRatingValueChanged();
        partial void OnRatingCommentsChanging(ref System.String value);
        partial void OnRatingCommentsChanged();
        /// <summary>
        /// The nullable hooks can set the value to null as well as to a concrete flag or date.
        /// </summary>
        partial void OnIsComponentCriticalChanging(ref Nullable<System.Boolean> value);
        partial void OnIsComponentCriticalChanged();
        partial void OnDueDateChanging(ref Nullable<System.DateTime> value);
        partial void OnDueDateChanged();
        partial void OnRecordNumberChanging(ref System.String value);
        partial void OnRecordNumberChanged();
        partial void OnRecordTitleChanging(ref System.String value);
        partial void OnRecordTitleChanged();
        partial void OnRecordStatusIdChanging(ref System.String value);
        partial void OnRecordStatusIdChanged();
        partial void OnRecordStatusShortCodeChanging(ref System.String value);
        partial void OnRecordStatusShortCodeChanged();
        partial void OnRecordStatusDescriptionChanging(ref System.String value);
        partial void OnRecordStatusDescriptionChanged();
    }
}
