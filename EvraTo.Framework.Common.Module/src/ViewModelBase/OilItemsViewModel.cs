/*
 * Wraps an oil item record for editing. EnoItemNo and IsLatLongApplicable read and write the
 * record directly and mark it dirty only when the value changes. On initialisation a display label
 * is built from the item number and the description.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class OilItemsViewModel : BaseEntityWrapper<OilItems>
    {
        #region Private fields
        private string _enoItemDesciption;
        #endregion

        #region Own properties
        public decimal? EnoItemNo
        {
            get { return Entity?.EnoItemNo; }
            set
            {
                if (Entity != null)
                {
                    // An unchanged value skips the dirty mark, but the notification still fires;
                    // with no Entity the setter does nothing.
                    if (!Equals(Entity.EnoItemNo, value))
                    {
                        Entity.EnoItemNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnoItemNo);
                }
            }
        }

        #region bool IsLatLongApplicable
        public bool? IsLatLongApplicable
        {
            get { return Entity?.IsLatLongApplicable; }
            set
            {
                if (Entity != null)
                {
                    // Same pattern as EnoItemNo: the record is marked dirty only on a real change.
                    if (!Equals(Entity.IsLatLongApplicable, value))
                    {
                        Entity.IsLatLongApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLatLongApplicable);
                }
            }
        }
        #endregion
        #endregion ownProperty

        private void OnInitialised()
        {
            // A null EnoItemNo gives an empty string, so the label is built only when both parts
            // are present; for example, 12 and "Sludge" give "12 - Sludge".
            if (!string.IsNullOrWhiteSpace(EnoItemNo.ToString()) && !string.IsNullOrWhiteSpace(EnoDescription))
            {
                this.EnoItemDescription = this.EnoItemNo + " - " + this.EnoDescription;
            }

        }
    }
}
