/*
 * Exposes two nullable dates of the wrapped SireImportLogLight entity as bindable properties. Each
 * getter yields null while Entity is null, and each setter then does nothing at all. Otherwise a
 * setter writes the entity field, calls AddConditionalIsDirty only when the value really differs,
 * and raises PropertyChanged in both cases.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SireImportLogLightViewModel : BaseEntityWrapper<SireImportLogLight>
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
                    // object.Equals compares the boxed nullable values, so null against null, or
                    // the same date twice, counts as no change and leaves dirty tracking alone.
                    if (!object.Equals(Entity.InspectionDate, value))
                    {
                        Entity.InspectionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InspectionDate);				
                }
            }
        }        
                        

        public Nullable<System.DateTime> UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read
                    // UpdatedOn after every assignment.
                    this.RaisePropertyChanged(() => this.UpdatedOn);				
                }
            }
        }        
                        
        #endregion
    }
}
