/*
 * Wraps a DigitalVerificationDetailForVoyageActivitiesResponse, exposing PosId and the nullable
 * IsPendingVerification flag as change-notifying properties for binding. Both setters run a
 * partial Changing hook, and only on a real change do they write the entity and call
 * AddConditionalIsDirty. They then run the Changed hook and raise a notification regardless; with
 * no entity they do nothing, and the getters return null.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial  class DigitalVerificationDetailForVoyageActivitiesResponseViewModel : BaseEntityWrapper<DigitalVerificationDetailForVoyageActivitiesResponse>
    {					
		#region Properties

		public System.String PosId
        {
            get
            {
               return Entity == null ? null : Entity.PosId;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnPosIdChanging(ref value);
                     if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        this.OnPosIdChanged();
                    }
				    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }


        public Nullable<System.Boolean> IsPendingVerification
        {
            get
            {
               return Entity == null ? null : Entity.IsPendingVerification;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnIsPendingVerificationChanging(ref value);
                     // Nullable booleans compare by value, so false over false skips the write,
                     // while null and false count as different and the write goes ahead.
                     if (!Object.Equals(Entity.IsPendingVerification, value))
                    {
                        Entity.IsPendingVerification = value;
                        AddConditionalIsDirty();
                        this.OnIsPendingVerificationChanged();
                    }
				    // Fires even for an unchanged value.
				    this.RaisePropertyChanged(() => this.IsPendingVerification);
                }
            }
        }

		
		
		#endregion

        #region Constructors

        /// <summary>
        /// Builds its own empty response entity, so callers set PosId and IsPendingVerification
        /// afterward. OnCreated and then OnInitialised run once the base constructor has returned.
        /// </summary>
        public DigitalVerificationDetailForVoyageActivitiesResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new DigitalVerificationDetailForVoyageActivitiesResponse(), context, true, isStartMarkingDirty, true) 
        {
            OnCreated();
			OnInitialised();
        }

        #endregion
        /// <summary>
        /// Declared hooks for the two setters; a Changing hook may alter the value by ref before it
        /// is compared.
        /// </summary>
        partial void OnPosIdChanging(ref System.String value);
        partial void OnPosIdChanged();
        partial void OnIsPendingVerificationChanging(ref Nullable<System.Boolean> value);
        partial void OnIsPendingVerificationChanged();
    }
}
