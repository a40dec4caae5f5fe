/*
 * Wraps a FindSpareResponse and derives two things from its Source: an Action value and a flag for
 * the vessel-store case. Source and RemainingOnBoard follow the usual pattern: each setter writes
 * into the entity, calls AddConditionalIsDirty only on a change, and notifies while an entity
 * exists. OnInitialised maps Source to one of three CommonModuleConstants actions.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;


    /// <summary>
    /// Defines the <see cref="FindSpareResponseViewModel" />
    /// </summary>
    public partial class FindSpareResponseViewModel : BaseEntityWrapper<FindSpareResponse>
    {
        #region Variables
        private bool _isLoadFormVesselInventory = false;
        private string _unit;
        private string _action;
        #endregion Variables

        #region Property
        #region Public Property

        /// <summary>
        /// Gets or sets the Source
        /// </summary>
        public SpareSource? Source
        {
            get
            {
                return Entity?.Source;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Source, value))
                    {
                        this.Entity.Source = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Source);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RemainingOnBoard
        /// </summary>
        public int? RemainingOnBoard
        {
            get
            {
                return Entity?.RemainingOnBoard;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Null and 0 compare as different here, so switching RemainingOnBoard between
                    // them marks the wrapper dirty.
                    if (!object.Equals(this.Entity.RemainingOnBoard, value))
                    {
                        this.Entity.RemainingOnBoard = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RemainingOnBoard);
                }
            }
        }
        #endregion Public Property
        #endregion Property

        #region Helpers
        private void OnInitialised()
        {
            // A null Source, or one outside the three listed cases, matches no branch and leaves
            // Action as it was. With no entity, Source is null, so nothing is set.
            switch (this.Source)
            {
                case SpareSource.Catalog:
                    this.Action = CommonModuleConstants.CopyFromCatalogAction;
                    break;

                case SpareSource.PartsInventory:
                    this.Action = CommonModuleConstants.CopyFromPartsInventoryAction;
                    break;

                case SpareSource.VesselStore:
                    this.Action = CommonModuleConstants.CopyFromVesselInventoryAction;
                    break;
            }
        }
        /// <summary>
        /// Recomputed from Source on every read and stored in the backing field as a side effect.
        /// It is true only for VesselStore and false when Source is null. Changing Source raises no
        /// notification for this property.
        /// </summary>
        public bool IsLoadFormVesselInventory => _isLoadFormVesselInventory = Source == SpareSource.VesselStore;
        #endregion
    }
}
