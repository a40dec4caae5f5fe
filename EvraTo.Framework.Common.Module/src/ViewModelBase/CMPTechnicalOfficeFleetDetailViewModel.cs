/*
 * Wraps a fleet-detail record for binding, exposing its four string fields as properties that read
 * and write straight through to the wrapped entity. Each setter stores the value, marks the
 * wrapper dirty only when the value differs, then raises a change notification. While no entity is
 * attached, getters return null and setters do nothing.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CMPTechnicalOfficeFleetDetailViewModel : BaseEntityWrapper<CMPTechnicalOfficeFleetDetail>
    {
        private bool _isSelected;

        public string CompanyId
        {
            get => Entity != null ? Entity.CompanyId : null;
            // object.Equals copes with null on either side without throwing. For example, setting
            // "C1" over an existing "C1" skips the dirty mark, but the notification below still
            // fires.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This sits outside the inequality check, so bindings refresh on every
                    // assignment while an entity is present. The lambda names the property without
                    // a hard-coded string.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        public string CompanyName
        {
            get => Entity != null ? Entity.CompanyName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        public string FleetId
        {
            get => Entity != null ? Entity.FleetId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public string FleetDescription
        {
            get => Entity != null ? Entity.FleetDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetDescription, value))
                    {
                        Entity.FleetDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetDescription);
                }
            }
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper with three fixed flags and
        /// sets no state of its own.
        /// </summary>
        public CMPTechnicalOfficeFleetDetailViewModel(CMPTechnicalOfficeFleetDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
