/*
 * Exposes the fields of a SeaPassageDetail record as change-notifying properties for a view. Each
 * getter reads straight from the wrapped Entity and falls back to null or false when none is
 * attached. Each setter writes into Entity, calls AddConditionalIsDirty only when the new value
 * differs, then raises a change notification for that property. Constructors either wrap a
 * supplied record or create an empty one. The two success-message overrides return fixed text for
 * the create and save outcomes.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
using System.Threading;
using EvraTo.Contracts.DtoClasses;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaPassageDetailViewModel : BaseEntityWrapper<SeaPassageDetail>
    {
        #region PosSeaPassageEntity (DtoClasses.FaopDetail)
        /// <summary>
        /// Sets and gets the PosSeaPassageEntity property.
        /// </summary>
        public FaopDetail PosSeaPassageEntity
        {
            // Returns null instead of dereferencing a missing Entity, so reads made before an
            // entity is attached do not throw.
            get { return base.Entity == null ? null : Entity.PosSeaPassageEntity; }
            set
            {
                // With no Entity the assignment is dropped entirely: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (base.Entity != null)
                {
                    // Skips the write and the dirty mark when object.Equals finds the stored and
                    // new values equal, including when both are null.
                    if (!object.Equals(Entity.PosSeaPassageEntity, value))
                    {
                        Entity.PosSeaPassageEntity = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment made while an entity is attached, not only real changes.
                    base.RaisePropertyChanged(() => PosSeaPassageEntity);
                }
            }
        }
        #endregion
        #region EventDetails (EvraTo.Contracts.Custom.VoyageReporting.EventXMLDetails)
        /// <summary>
        /// Sets and gets the EventDetails property.
        /// </summary>
        public EventXMLDetails EventDetails
        {
            get { return base.Entity == null ? null : Entity.EventDetails; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.EventDetails, value))
                    {
                        Entity.EventDetails = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => EventDetails);
                }
            }
        }
        #endregion
        #region IsAcknowledged (bool)
        /// <summary>
        /// Sets and gets the IsAcknowledged property.
        /// </summary>
        public bool IsAcknowledged
        {
            // Without an entity this reads as false, which looks the same as an attached record
            // whose flag is false.
            get { return base.Entity == null ? false : Entity.IsAcknowledged; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsAcknowledged);
                }
            }
        }
        #endregion
        #region IsDataCorrected (bool)
        /// <summary>
        /// Sets and gets the IsDataCorrected property.
        /// </summary>
        public bool IsDataCorrected
        {
            get { return base.Entity == null ? false : Entity.IsDataCorrected; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.IsDataCorrected, value))
                    {
                        Entity.IsDataCorrected = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsDataCorrected);
                }
            }
        }
        #endregion
        #region ReasonForDataCorrection (string)
        /// <summary>
        /// Sets and gets the ReasonForDataCorrection property.
        /// </summary>
        public string ReasonForDataCorrection
        {
            get { return base.Entity == null ? null : Entity.ReasonForDataCorrection; }
            set
            {
                if (base.Entity != null)
                {
                    // Strings compare by content and case, so writing "x" over "x" is no change,
                    // but "x" over "X", or "" over null, stores the value and marks dirty.
                    if (!object.Equals(Entity.ReasonForDataCorrection, value))
                    {
                        Entity.ReasonForDataCorrection = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ReasonForDataCorrection);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty defaulted to true.
        /// </summary>
        public SeaPassageDetailViewModel(EvraTo.Contracts.Custom.VoyageReporting.SeaPassageDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SeaPassageDetailViewModel(EvraTo.Contracts.Custom.VoyageReporting.SeaPassageDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SeaPassageDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

      

        /// <summary>
        /// Builds a fresh, default SeaPassageDetail for each instance and passes true as the third
        /// base argument, where the constructor taking a supplied record passes false.
        /// </summary>
        public SeaPassageDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.VoyageReporting.SeaPassageDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no record or context at this level; while Entity is null the properties above
        /// return defaults and ignore writes.
        /// </summary>
        public SeaPassageDetailViewModel()
        {
        }

        #endregion

        
     
        /// <summary>
        /// The entity argument is not used: the result is always "Full Away On Passage Report
        /// created successfully".
        /// </summary>
        protected override string GetSuccessCreateMessage(SeaPassageDetail entity)
        {
            return string.Format("{0} created successfully", "Full Away On Passage Report");
        }

        /// <summary>
        /// Same fixed report name with "updated" in place of "created", whatever entity is passed.
        /// </summary>
        protected override string GetSuccessSaveMessage(SeaPassageDetail entity)
        {
            return string.Format("{0} updated successfully", "Full Away On Passage Report");           
        }
    }
}
