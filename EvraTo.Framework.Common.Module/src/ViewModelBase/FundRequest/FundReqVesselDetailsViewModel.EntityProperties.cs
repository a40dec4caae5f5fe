/*
 * Presents one vessel's fund-request figures to bound views. Five string properties read through
 * to the wrapped FundReqVesselDetails and write back to it, while TotalPendingAmt is kept in the
 * _totalPendingAmt field on the view model itself. The four constructors that take a context
 * differ in two ways: whether they wrap a supplied entity or a new FundReqVesselDetails, and
 * whether isStartMarkingDirty is passed through or defaulted to true. None of them runs any
 * initialisation step after the base constructor.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps one vessel's fund totals. Entity-backed setters mark dirty only on a real change but
    /// always raise change notification. With no entity, getters return null and setters do
    /// nothing.
    /// </summary>
    public partial class FundReqVesselDetailsViewModel : BaseEntityWrapper<FundReqVesselDetails>
    {
        #region Properties
        public string VesselName
        {
            get 
            {
                return Entity == null ? null : Entity.VesselName; 
            }
            set 
            {
                if (Entity != null)
                {
                    // object.Equals compares strings ordinally and case-sensitively, so "ABC"
                    // written over "abc" marks the wrapper dirty, while writing the same text
                    // again does not.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        // Reached only after the entity already holds the new value, so whatever
                        // AddConditionalIsDirty inspects sees the updated record.
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CoyId
        {
            get 
            {
                return Entity == null ? null : Entity.CoyId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// TypeOfClient, MgmtOffice and MgmtType follow the same rule as VesselName: any string,
        /// including an empty one, is stored as given, and null and empty count as different
        /// values.
        /// </summary>
        public string TypeOfClient
        {
            get 
            {
                return Entity == null ? null : Entity.TypeOfClient; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeOfClient, value))
                    {
                        Entity.TypeOfClient = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => TypeOfClient);
                }
            }
        }
        public string MgmtOffice
        {
            get 
            {
                return Entity == null ? null : Entity.MgmtOffice; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MgmtOffice, value))
                    {
                        Entity.MgmtOffice = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => MgmtOffice);
                }
            }
        }
        public string MgmtType
        {
            get 
            {
                return Entity == null ? null : Entity.MgmtType; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MgmtType, value))
                    {
                        Entity.MgmtType = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => MgmtType);
                }
            }
        }
        /// <summary>
        /// Held on the view model only. It is not written to the entity and never marks the wrapper
        /// dirty.
        /// </summary>
        public decimal? TotalPendingAmt
        {
            get => _totalPendingAmt;
            set
            {
                // Set compares old and new with the default equality for decimal?, so 5.0
                // replacing 5.00 counts as equal and raises nothing, while null replacing a number
                // does raise.
                Set(() => TotalPendingAmt, ref _totalPendingAmt, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public FundReqVesselDetailsViewModel(FundReqVesselDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }
        /// <summary>
        /// Takes the supplied entity with no null check here, and passes false in the slot where
        /// the fresh-entity constructor passes true.
        /// </summary>
        public FundReqVesselDetailsViewModel(FundReqVesselDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        { }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and ends up wrapping a new, empty
        /// FundReqVesselDetails.
        /// </summary>
        public FundReqVesselDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Wraps a new, empty entity instead of an existing one.
        /// </summary>
        public FundReqVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundReqVesselDetails(), context, true, isStartMarkingDirty)
        { }

        /// <summary>
        /// If the entity stays unset, getters fall back to null and setters change nothing.
        /// </summary>
        public FundReqVesselDetailsViewModel()
        {

        }
        #endregion
    }
}
