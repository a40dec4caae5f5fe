/*
 * Adds the nullable Period to the same wrapper. A missing entity reads as null and ignores writes,
 * and only a real change marks the wrapper dirty.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This wraps the postponement setup response and exposes only Period as an editable,
    /// dirty-tracked value.
    /// </summary>
    public partial class PostponementSetupResponseViewModel : BaseEntityWrapper<PostponementSetupResponse>
    {
        #region Public Properties

        public int? Period
        {
            get => Entity?.Period;
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed int? values treats null and null as equal, so clearing an
                    // already empty period is not a change.
                    if (!Equals(Entity.Period, value))
                    {
                        Entity.Period = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Period);
                }
            }
        }

        #endregion Public Properties
    }
}
