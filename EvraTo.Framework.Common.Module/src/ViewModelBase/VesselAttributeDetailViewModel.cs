/*
 * Exposes the wrapped VesselAttributeDetail's nullable SortOrder for binding. It reads null when
 * there is no Entity and ignores writes in that case.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{   
    public partial class VesselAttributeDetailViewModel : BaseEntityWrapper<VesselAttributeDetail>
    {
        public Nullable<int> SortOrder
        {

            get
            {
                return Entity?.SortOrder;
            }
            set
            {
                if (!(Entity is null))
                {
                    // Null equals null, and equal ints are equal, so only a real change such as 3
                    // to 5 or null to 0 marks the wrapper dirty.
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SortOrder);
                }
            }
        }

    }
}
