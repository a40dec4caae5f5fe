/*
 * Wraps a SireInspectionDetails entity and exposes its nullable InspectionDate for binding. The
 * property returns null and ignores writes while no entity is attached.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SireInspectionDetailsViewModel : BaseEntityWrapper<SireInspectionDetails>
    {
        #region Property 

        public Nullable<System.DateTime> InspectionDate
        {
            get
            {
                return Entity != null ? Entity.InspectionDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change calls AddConditionalIsDirty. For example, setting the
                    // same date again skips it but still raises PropertyChanged on the next line.
                    if (!object.Equals(Entity.InspectionDate, value))
                    {
                        Entity.InspectionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionDate);				
                }
            }
        }        
                        
        #endregion
    }
}
