/*
 * Wraps a mapped CII vessel row for a list: each property reads and writes the underlying entity,
 * and the OpenMappedActivities command opens that vessel's CII correction setup when it has mapped
 * activities. The command's enabled state depends on MappedActivitiesCount and is refreshed when a
 * new entity is assigned.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.ObjectBuilder2;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.Common.Module.ViewModel.CIIMaintainer
{
	[Initialiser(nameof(OnInitiated), InitType.OnEntityAssignment)]
    public partial class MappedCIIVesselsResponseViewModel : BaseEntityWrapper<MappedCIIVesselsResponse>
    {

        #region Wrapped Property

        /// <summary>
        /// Every property here follows one pattern: a setter without an entity is ignored, the
        /// entity is written and marked dirty only on a real change by object.Equals, and the
        /// change notice is raised every time.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VesName
        {
            get { return Entity == null ? default(string) : Entity.VesName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesName);
                }
            }
        }

        public string VesTypeID
        {
            get { return Entity == null ? default(string) : Entity.VesTypeID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesTypeID, value))
                    {
                        Entity.VesTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesTypeID);
                }
            }
        }

        public string VesTypeDescription
        {
            get { return Entity == null ? default(string) : Entity.VesTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesTypeDescription, value))
                    {
                        Entity.VesTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesTypeDescription);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so setting 1.00 when the entity holds 1.0 marks nothing
        /// dirty but still raises the notice.
        /// </summary>
        public decimal RequiredCII
        {
            get { return Entity == null ? default(decimal) : Entity.RequiredCII; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredCII, value))
                    {
                        Entity.RequiredCII = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequiredCII);
                }
            }
        }

        /// <summary>
        /// Setting the count here does not make the command query CanExecute again; only entity
        /// assignment through OnInitiated does.
        /// </summary>
        public int MappedActivitiesCount
        {
            get { return Entity == null ? default(int) : Entity.MappedActivitiesCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedActivitiesCount, value))
                    {
                        Entity.MappedActivitiesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MappedActivitiesCount);
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first read; until then OnInitiated has no command to notify.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _openMappedActivities;

        public GalaSoft.MvvmLight.Command.RelayCommand OpenMappedActivities
        {
            get
            {
                return _openMappedActivities ?? (_openMappedActivities =
                    new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToMappedActivities, CanNavigateToMappedActivities));
            }
        }
        #endregion
        #region Private Method

        /// <summary>
        /// A negative count would still enable navigation, because only zero disables it. The
        /// command's CanExecute state is re-evaluated only when the framework queries it again.
        /// </summary>
        /// <summary>
        /// Runs each time the row is given an entity (see the class's Initialiser): the mapped activities count
        /// may have changed, so the command is told to query CanExecute again.
        /// </summary>
        private void OnInitiated()
        {
            _openMappedActivities?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Opens the vessel's CII correction setup, where its mapped activities are listed, read-only.
        /// </summary>
        private void NavigateToMappedActivities()
        {
            // Only the vessel id and name are passed, with IsInViewMode fixed to true.
            MarineMaintenanceParameter param = new MarineMaintenanceParameter()
            {
                VesselId = VesId,
                VesselName = VesName,
                IsInViewMode = true
            };
            // The dialog is opened through the module navigation service using this row's
            // navigation context.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditCIICorrectionSetupDialogView(NavigationContext, param);
        }

        private bool CanNavigateToMappedActivities()
        {
            // For example, a count of 3 enables the command and a count of 0 disables it.
            return this.MappedActivitiesCount != 0;
        }
        #endregion
        /// <summary>
        /// Only wraps an existing entity; unlike the setup view model, this class has no
        /// constructor that creates one.
        /// </summary>
        public MappedCIIVesselsResponseViewModel(MappedCIIVesselsResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
