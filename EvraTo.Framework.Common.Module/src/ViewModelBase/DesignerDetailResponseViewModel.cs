/*
 * Wraps a DesignerDetailResponse for an editing screen, passing each property through to Entity
 * and marking the wrapper dirty when a value really changes. MakerId is kept outside the entity
 * and is combined with the designer fields when the usage dialog opens. The dialog command is
 * enabled only while UsageCount is above zero. Saving goes through the maintainer data service.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts.Custom.DesignerMaintainer;
    using EvraTo.Contracts.Custom.MakerMaintainer;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    #endregion Using Directives

    /// <summary>
    /// Represents Designer Detail Response View Model.
    /// </summary>
    public partial class DesignerDetailResponseViewModel : BaseEntityWrapper<DesignerDetailResponse>
    {
        #region Variables

        /// <summary>
        /// Not part of the DesignerDetailResponse; set from outside and only carried into the
        /// MakerDesignerDetail built by GetDesigner.
        /// </summary>
        private string _makerId;

        #endregion Variables

        #region Properties

        #region EdtId

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public string EdtId
        {
            // Same pass-through pattern for every entity property here: type default while Entity
            // is null, setter ignored then, dirty marking only on a changed value, notification on
            // every accepted assignment.
            get { return this.Entity != null ? this.Entity.EdtId : null; }

            set
            {
                if (this.Entity != null)
                {
                    // Two nulls count as equal, and strings are compared ordinally, so a change of
                    // letter case does mark the wrapper dirty.
                    if (!Object.Equals(this.Entity.EdtId, value))
                    {
                        this.Entity.EdtId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => EdtId);
                }
            }
        }

        #endregion EdtId

        #region DesignerName

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public string DesignerName
        {
            get { return this.Entity != null ? this.Entity.DesignerName : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DesignerName, value))
                    {
                        this.Entity.DesignerName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DesignerName);
                }
            }
        }

        #endregion DesignerName

        #region IsActive

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public bool IsActive
        {
            // Returns false while no entity is attached.
            get { return this.Entity != null ? this.Entity.IsActive : false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }

        #endregion IsActive

        #region UpdatedBy

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public string UpdatedBy
        {
            get { return this.Entity != null ? this.Entity.UpdatedBy : null; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        #endregion UpdatedBy

        #region UpdatedOn

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public DateTime? UpdatedOn
        {
            // Object.Equals on DateTime? compares the values, and two nulls count as equal.
            get { return this.Entity != null ? this.Entity.UpdatedOn : default(DateTime?); }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        #endregion UpdatedOn

        #region UsageCount

        /// <summary>
        /// Gets / sets a custom property.
        /// </summary>
        public Int32 UsageCount
        {
            // Zero while no entity is attached, which also keeps the usage dialog disabled through
            // CanOpenUsageDialog.
            get { return this.Entity != null ? this.Entity.UsageCount : 0; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.UsageCount, value))
                    {
                        this.Entity.UsageCount = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => UsageCount);
                }
            }
        }

        #endregion UsageCount

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Starts from an empty DesignerDetailResponse and then runs OnInitialised.
        /// </summary>
        public DesignerDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DesignerDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion Constructors

        #region Command Properties

        #region OpenUsageDialogCommand

        private RelayCommand _openUsageDialogCommand;

        /// <summary>
        /// Gets the OpenUsageDialogCommand command.
        /// </summary>
        public RelayCommand OpenUsageDialogCommand
        {
            // Created on first access and reused afterwards; the command can execute only when
            // CanOpenUsageDialog returns true.
            get { return _openUsageDialogCommand ?? (_openUsageDialogCommand = new RelayCommand(this.OpenUsageDialog, this.CanOpenUsageDialog)); }
        }
        #endregion OpenUsageDialogCommand

        #endregion Command Properties

        #region Execute Methods
        /// <summary>
        /// Forwards the caller's cancellation token and asks the service to update low-level
        /// properties as well.
        /// </summary>
        protected override Task<UpdateResponse<DesignerDetailResponse>> ExecuteSave(DesignerDetailResponse entity, CancellationToken token)
        {
            return this.VMService.DataService.MaintainerService.SaveDesignerDetail(entity, updateLowLevelProperties: true, token: token);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Only the designer name is required; this rule returns null rather than an empty string
        /// when the name is filled in.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(
                () => DesignerName,
                () => string.IsNullOrWhiteSpace(DesignerName) ? "Designer name cannot be blank." : null);
        }

        #region OpenUsageDialogCommand
        /// <summary>
        /// The usage dialog opens only for a designer that is in use.
        /// </summary>
        private bool CanOpenUsageDialog()
        {
            // A count of zero or below keeps the command disabled.
            return UsageCount > 0;
        }

        /// <summary>
        /// Opens the usage dialog for a new detail view model built from the current values, not
        /// for this wrapper itself.
        /// </summary>
        private void OpenUsageDialog()
        {
            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToMakerModelUsageDialog(this.NavigationContext, this.GetDesigner());
        }
        #endregion OpenUsageDialogCommand

        #endregion Private Methods

        /// <summary>
        /// Copies the current values into a new MakerDesignerDetail, with EdtId mapped to
        /// DesignerId and MakerId taken from the local field; edits made here afterwards do not
        /// reach that copy.
        /// </summary>
        private MakerDesignerDetailViewModel GetDesigner()
        {
            return new MakerDesignerDetailViewModel(new MakerDesignerDetail()
            {
                IsActive = this.IsActive,
                MakerId = this.MakerId,
                DesignerId = this.EdtId,
                DesignerName = this.DesignerName,
                UsageCount = this.UsageCount
            },
            this.NavigationContext);

        }

        /// <summary>
        /// Raises a change notification on every set, even for the same value, and never marks the
        /// wrapper dirty.
        /// </summary>
        public string MakerId
        {
            get { return _makerId; }
            set
            {
                _makerId = value;
                RaisePropertyChanged(() => MakerId);
            }
        }
    }
}
