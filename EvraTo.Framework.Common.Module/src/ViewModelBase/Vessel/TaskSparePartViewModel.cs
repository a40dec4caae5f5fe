using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for TaskSparePart with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class TaskSparePartViewModel : BaseEntityWrapper<TaskSparePart>
    {
        /// <summary>
        /// Represents the RaiseExternalChanges Action with in TaskSparePartViewModel class.
        /// </summary>
        public Action RaiseExternalChanges;

        #region Property Fields

        /// <summary>
        /// A flag for a delete selection kept only on the view model.
        /// </summary>
        private bool _isSelectedForDelete;


        #endregion

        /// <summary>
        /// Represents the PtsId property of the entity.
        /// </summary>     
        public string PtsId => Entity != null ? Entity.PtsId : string.Empty;
        /// <summary>
        /// Represents the VivId
        /// </summary>
        public string VivId => Entity != null ? Entity.VivId : string.Empty;
        
        /// <summary>
        /// Represents the PartId property of the entity.
        /// </summary>     
        public string PartId => Entity != null ? Entity.PartId : string.Empty;


        /// <summary>
        /// Represents the Ship Part Name
        /// </summary>
        public string PartName => Entity != null ? Entity.PartName : string.Empty;

        /// <summary>
        /// Represents Maker Reference No
        /// </summary>
        public string MakerReferenceNo => Entity != null ? Entity.MakerReferenceNo : string.Empty;

        /// <summary>
        /// Represents the PartNo property of the entity.
        /// </summary>     
        public string PartNo => Entity != null ? Entity.PartNo : string.Empty;


        /// <summary>
        /// Represents the MeasurUnit property of the entity.
        /// </summary>     
        public string MeasurUnit => Entity != null ? Entity.MeasurUnit : string.Empty;


        /// <summary>
        /// Represents the NumberFitted property of the entity.
        /// </summary>      
        public int? NumberFitted => Entity?.NumberFitted;

        /// <summary>
        /// Raise external changes
        /// </summary>
        private void RaiseExternalCommandChanges()
        {
            // Invoked only when a handler is set.
            RaiseExternalChanges?.Invoke();
        }

        /// <summary>
        /// Perform cleanup of references
        /// </summary>
        public override void Cleanup()
        {
            // The handler is released so the parent view model can be collected.
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges = null;
            }

            base.Cleanup();
        }
    }
}
