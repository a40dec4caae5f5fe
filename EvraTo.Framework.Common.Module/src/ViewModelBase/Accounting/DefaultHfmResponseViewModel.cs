/*
 * Wraps a default HFM response entity and builds read-only display strings that join each code
 * with its description, for the C1 and C3 pairs.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class DefaultHfmResponseViewModel : BaseEntityWrapper<DefaultHfmResponse>
    {
        #region Public Properties
        public string CodeDesHFMC1
        {
            // The result has the form code, space, hyphen, space, description; code "A1" with
            // description "Cash" gives "A1 - Cash". It is null if either part is null, but empty
            // strings still pass and produce a partial text.
            get
            {
                if (Entity != null && Entity.DhmHfmC1 != null && Entity.DhmHfmC1Desc != null)
                    return Entity.DhmHfmC1 + " - " + Entity.DhmHfmC1Desc;
                else
                    return null;
            }
        }

        public string CodeDesHFMC3
        {
            // This uses the same joining rule as CodeDesHFMC1, applied to the C3 code and its
            // description.
            get
            {
                if (Entity != null && Entity.DhmHfmC3 != null && Entity.DhmHfmC3Desc != null)
                    return Entity.DhmHfmC3 + " - " + Entity.DhmHfmC3Desc;
                else
                    return null;
            }
        }

        #endregion
    }
}
