/*
 * Wraps a ModelDetailResponse so a model's name, active flag and usage data can be bound, edited,
 * validated and saved. The entity-backed properties read through to the entity. Their setters
 * write only on a real change, mark the wrapper dirty, and raise PropertyChanged. Saving goes to
 * the maintainer data service. The usage command, enabled only when UsageCount is positive, sends
 * the usage dialog a separate MakerModelDetailViewModel built from the current values together
 * with MakerId, which this wrapper holds outside the entity.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// wrapper class for ModelDetail response class
    /// </summary>
    public partial class ModelDetailResponseViewModel : BaseEntityWrapper<ModelDetailResponse>
    {
        #region Fields
        /// <summary>
        /// Kept outside the entity, so changing it never marks the wrapper dirty and is not part of
        /// what ExecuteSave sends.
        /// </summary>
        private string _makerId;
        /// <summary>
        /// Created on first access of OpenUsageDialogCommand.
        /// </summary>
        private RelayCommand _openUsageDialogCommand = null;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets/sets the PPTId property
        /// </summary>
        public string PPTId
        {
            // Copied into the dialog model as ModelId by GetModel. As with every entity-backed
            // property here, a set without an entity is dropped, and an unchanged set only raises
            // PropertyChanged.
            get => Entity?.PPTId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PPTId, value))
                    {
                        Entity.PPTId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPTId);
                }
            }
        }

        /// <summary>
        /// Gets/sets the ModelName property
        /// </summary>
        public string ModelName
        {
            get => Entity?.ModelName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModelName, value))
                    {
                        Entity.ModelName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelName);
                }
            }
        }

        /// <summary>
        /// Gets/sets the IsActive property
        /// </summary>
        public bool IsActive
        {
            // Reads false when no entity is wrapped.
            get => Entity != null ? Entity.IsActive : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Gets/sets the UpdatedBy property
        /// </summary>
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets/sets the UpdatedOn property
        /// </summary>
        public DateTime? UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets/sets the UsageCount property
        /// </summary>
        public int UsageCount
        {
            // Reads 0 when no entity is wrapped, which also disables OpenUsageDialogCommand.
            get => Entity != null ? Entity.UsageCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsageCount, value))
                    {
                        Entity.UsageCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsageCount);
                }
            }
        }
        #endregion Properties
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of ModelDetailResponseViewModel class.
        /// </summary>
        public ModelDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModelDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion Constructors

        #region Commands
        public RelayCommand OpenUsageDialogCommand
        {
            get
            {
                // CanOpenUsageDialog is re-evaluated each time CanExecute is queried, so the
                // enabled state follows the current UsageCount.
                return _openUsageDialogCommand ?? (_openUsageDialogCommand = new RelayCommand(
                           () => OpenUsageDialog(), () => CanOpenUsageDialog()));
            }
        }

        #endregion Commands
        #region methods
        protected override Task<UpdateResponse<ModelDetailResponse>> ExecuteSave(ModelDetailResponse entity, CancellationToken token)
        {
            // Passes the entity being saved and the caller's cancellation token straight through
            // to the maintainer service, together with a fixed true flag.
            return VMService.DataService.MaintainerService.SaveModelDetail(entity,
                                         true,
                                         token);
        }

        private void CreateValidations()
        {
            // Returns null when valid. A null, empty or whitespace ModelName yields the message.
            AddPropertyValidation(() => ModelName, () =>
            {
                return string.IsNullOrWhiteSpace(this.ModelName) ? "Model name cannot be blank." : null;
            });
        }

        /// <summary>
        /// The usage list opens for a model that is in use somewhere.
        /// </summary>
        private bool CanOpenUsageDialog()
        {
            // For example, a count of 0 disables the command, while a count of 1 or more enables
            // it.
            return UsageCount > 0;
        }

        private void OpenUsageDialog()
        {
            // The dialog receives the snapshot from GetModel rather than this wrapper.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMakerModelUsageDialog(NavigationContext, GetModel());
        }

        private MakerModelDetailViewModel GetModel()
        {
            // The snapshot is a new MakerModelDetail, separate from the wrapped entity. PPTId maps
            // to ModelId, and the values are taken at the moment the command runs.
            return new MakerModelDetailViewModel(new MakerModelDetail
            {
                IsActive = IsActive,
                MakerId = MakerId,
                ModelId = PPTId,
                ModelName = ModelName,
                UsageCount = UsageCount,
            }, NavigationContext);
        }
        #endregion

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
