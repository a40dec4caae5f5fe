using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Xml.Xsl;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using GalaSoft.MvvmLight.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Generated
{
    /// <summary>
    /// This partial class wraps the entity used in the Add/Edit interface, and provides the validation rules.
    /// Use this partial class to customise any input validation.
    /// </summary>
    public partial class DeliveryAddressDetailsViewModel : BaseEntityWrapper<DeliveryAddressDetails>
    {
        #region "Fields"
        private string _latitude;
        private string _longitude;
        private CompanyTypeEnum? _selectedCompanyType;
        #endregion

        #region "Entity Properties"

        /// <summary>
        /// Gets or sets the value for field DeaDefault in the Entity.
        /// </summary> 
        public bool? DeaDefault
            {
                // DeaDefault reads as null while no entity is wrapped. Setting it has no effect
                // and raises no notification until an entity exists.
                get { return Entity == null ? null : Entity.DeaDefault; }
                set
                {
                    if (Entity != null)
                    {
                    	// The dirty flag is set only on a real change. PropertyChanged is still
                    	// raised every time, so bindings refresh even when the value is unchanged.
                    	if (!object.Equals(Entity.DeaDefault, value))
                    	{
                        	Entity.DeaDefault = value;
                        	AddConditionalIsDirty();
                    	}
                    	RaisePropertyChanged(() => DeaDefault);
                    }
                }
            }
        #endregion
    }
}
