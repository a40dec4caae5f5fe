/*
 * Presents a wrapped ClientChartHeaderRequest's description, used-by type and status as bindable
 * properties that write straight through to the entity. Every setter does nothing without an
 * entity. It marks the wrapper dirty only when the new value differs from the stored one, and then
 * raises PropertyChanged regardless.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartHeaderRequestViewModel : BaseEntityWrapper<ClientChartHeaderRequest>
    {
        /// <summary>
        /// Property ChartDescription
        /// </summary>
        public string ChartDescription
        {
            get
            {
                return Entity?.ChartDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDescription);
                }

            }
        }

        /// <summary>
        /// Property CoyType
        /// </summary>
        public AccountUsedBy CoyType
        {
            get
            {
                // With no entity the enum's default (its zero value) is returned, so a binding
                // never sees null for this non-nullable property.
                return Entity != null ? Entity.CoyType : default(AccountUsedBy);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed enum values, so reassigning the same member never
                    // calls AddConditionalIsDirty.
                    if (!Equals(Entity.CoyType, value))
                    {
                        Entity.CoyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyType);
                }

            }
        }

        /// <summary>
        /// Property Status
        /// </summary>
        public ChartHeaderStatus Status
        {
            get
            {
                // Same fallback as CoyType: the zero-valued ChartHeaderStatus is returned when
                // nothing is wrapped.
                return Entity != null ? Entity.Status : default(ChartHeaderStatus);
            }
            set
            {
                if (Entity != null )
                {
                    if ( !Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
                
            }
        }
    }
}
