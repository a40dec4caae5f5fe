using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editable wrapper for a subclass request; each setter writes through to the entity and marks
    /// it dirty only on a real change.
    /// </summary>
    public class FixedAssetSubclassRequestViewModel : BaseEntityWrapper<FixedAssetSubclassRequest>
    {
        #region Model Contracts - Properties

        /// <summary>
        /// Sets and gets the FixedAssetSubclassRequest.FaClassId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string FaClassId
        {
            get
            {
                return Entity?.FaClassId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaClassId, value))
                    {
                        Entity.FaClassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FaClassId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetSubclassRequest.FaSubclassName property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string FaSubclassName
        {
            get
            {
                return Entity?.FaSubclassName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaSubclassName, value))
                    {
                        Entity.FaSubclassName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FaSubclassName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetSubclassRequest.Active property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool Active
        {
            get
            {
                // With no entity the flag reads as false, and writes are ignored until an entity
                // is set.
                return Entity?.Active ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares by value, so
                    // setting the same value does not mark the entity dirty.
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Active);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAssetSubclassRequest.IsForVessel property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsForVessel
        {
            get
            {
                // Reads false with no entity, so the view cannot tell an unset flag from a false
                // one.
                return Entity?.IsForVessel ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsForVessel, value))
                    {
                        Entity.IsForVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForVessel);
                }
            }
        }

        #endregion
    }
}
