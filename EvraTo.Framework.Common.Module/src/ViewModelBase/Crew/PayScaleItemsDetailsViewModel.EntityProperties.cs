/*
 * Lets a view read and edit one pay scale row. The seniority fields go straight through to the
 * wrapped entity, while the wage cell grid and the rank lookup are held in fields of the view
 * model itself. Every entity setter follows the pattern described at PswId. The constructors
 * either wrap a given entity or create a new one, and then call OnInitialised.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Crew;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps one pay scale row. The rank is chosen through RankLookup, which writes both
    /// SeniorityRankId and SeniorityRank back. Payscales holds one wage element cell per grid
    /// column, keyed by column ID.
    /// </summary>
    public partial class PayScaleItemsDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails>
    {
        #region Configuration

        public string PswId
        {
            // Reads null while no entity is wrapped, so a binding that evaluates early gets null
            // rather than an exception.
            get { return Entity == null ? default(string) : Entity.PswId; }
            // The same setter pattern is used throughout. With no Entity the value is dropped and
            // nothing is raised. An equal value skips the dirty mark but still raises
            // PropertyChanged.
            set
            {
                if (Entity != null)
                {
                    // Equals here is the static object.Equals. Two nulls count as equal, and a
                    // null on either side does not throw.
                    if (!Equals(Entity.PswId, value))
                    {
                        Entity.PswId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PswId);
                }
            }
        }

        public string SeniorityRankId
        {
            // This setter and the SeniorityRank setter are independent. Assigning one by hand
            // leaves the other unchanged, so code outside the lookup has to set both to keep them
            // matched.
            get { return Entity == null ? default(string) : Entity.SeniorityRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityRankId, value))
                    {
                        Entity.SeniorityRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityRankId);
                }
            }
        }

        public string SeniorityRank
        {
            get { return Entity == null ? default(string) : Entity.SeniorityRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityRank, value))
                    {
                        Entity.SeniorityRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityRank);
                }
            }
        }

        public string SeniorityEquivalentRank
        {
            // SeniorityEquivalentRank has no partner field and is not touched by the rank pair.
            get { return Entity == null ? default(string) : Entity.SeniorityEquivalentRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityEquivalentRank, value))
                    {
                        Entity.SeniorityEquivalentRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityEquivalentRank);
                }
            }
        }
        
        #endregion

        #region Construction
        /// <summary>
        /// Dirty marking starts enabled unless the caller passes false.
        /// </summary>
        public PayScaleItemsDetailsViewModel(EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity reaches the base with false as the third argument. OnInitialised runs
        /// only after the base constructor has taken the entity.
        /// </summary>
        public PayScaleItemsDetailsViewModel(EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PayScaleItemsDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A freshly created entity reaches the base with true as the third argument.
        /// </summary>
        public PayScaleItemsDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so RankLookup stays null and no validation rules
        /// are registered.
        /// </summary>
        public PayScaleItemsDetailsViewModel()
        {
        }

        #endregion
        #region Functions
        /// <summary>
        /// The grid lives in a view model field, not on the entity. Neither replacing it nor
        /// editing its cells goes through AddConditionalIsDirty here.
        /// </summary>
        public RowCellValuesCollection<WageElementsAndContributionsViewModel> Payscales
        {
            get { return _payscales; }
            set { Set(() => Payscales, ref _payscales, value); }
        }
        /// <summary>
        /// Like Payscales, it is held on the view model, so swapping it does not mark the record
        /// dirty.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        #endregion
    }
}
