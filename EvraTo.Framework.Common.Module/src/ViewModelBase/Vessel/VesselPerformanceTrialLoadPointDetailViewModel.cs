using EvraTo.Framework.Common.ViewModel;
using VesselPerformanceTrialLoadPointDetail = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialLoadPointDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for VesselPerformanceTrialLoadPointDetail with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class VesselPerformanceTrialLoadPointDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialLoadPointDetail>
    {
        #region Accessible Properties

        /// <summary>
        /// Represents the Deleted property of the entity.
        /// </summary>       
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity == null) return;
                // Writes of an equal value leave the dirty state untouched but still notify.
                if (!Equals(Entity.Deleted, value))
                {
                    Entity.Deleted = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => Deleted);
            }
        }

        /// <summary>
        /// Represents the LoadNumber property of the entity.
        /// </summary>       
        public int? LoadNumber
        {
            get => Entity?.LoadNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LoadNumber, value))
                {
                    Entity.LoadNumber = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => LoadNumber);
            }
        }

        /// <summary>
        /// Represents the LoadPercentage property of the entity.
        /// </summary>       
        public int? LoadPercentage
        {
            get => Entity?.LoadPercentage;
            set
            {
                if (Entity == null) return;
                // No range check is made here, so any int or null is stored.
                if (!Equals(Entity.LoadPercentage, value))
                {
                    Entity.LoadPercentage = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => LoadPercentage);
            }
        }

        /// <summary>
        /// Represents the RunNo property of the entity.
        /// </summary>       
        public int? RunNo
        {
            get => Entity?.RunNo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RunNo, value))
                {
                    Entity.RunNo = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => RunNo);
            }
        }

        #endregion




        #region Validations


        #endregion

        #region Commands



        #endregion

        #region Entity Events



        #endregion


    }
}
