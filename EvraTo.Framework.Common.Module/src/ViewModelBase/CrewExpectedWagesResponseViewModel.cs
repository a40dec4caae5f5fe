/*
 * Binds one expected wage entry to the UI by passing each property straight through to the wrapped
 * response entity. One constructor wraps a caller-supplied entity and context; the other calls the
 * base parameterless constructor, so no entity is supplied through it.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one expected wage entry, keyed by rank and nationality; every setter marks the record
    /// dirty only on a real change and ignores assignments when no entity is wrapped.
    /// </summary>
    public class CrewExpectedWagesResponseViewModel : BaseEntityWrapper<CrewExpectedWagesResponse>
    {
        #region Properties

        public string CEWId
        {
            get
            {
                return Entity?.CEWId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CEWId, value))
                    {
                        Entity.CEWId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CEWId);
                }
            }
        }

        /// <summary>
        /// RankId and RankDescription are set independently; changing the id does not refresh the
        /// description.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity?.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Compared with ordinal string equality, so a change of case alone counts as a change.
        /// </summary>
        public string NatId
        {
            get
            {
                return Entity?.NatId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// Any finite change, however small, marks the record dirty, since Equals compares the
        /// exact double values; 0.0 and -0.0 count as equal.
        /// </summary>
        public double ExpectedWages
        {
            get
            {
                // Returns 0 with no wrapped entity, the same as a stored wage of zero.
                return Entity != null ? Entity.ExpectedWages : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares boxed doubles, so two NaN values count as equal and the
                    // record is not marked dirty.
                    if (!Equals(Entity.ExpectedWages, value))
                    {
                        Entity.ExpectedWages = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedWages);
                }
            }
        }
        #endregion

        /// <summary>
        /// Passes the caller's entity through, with the third base argument false where the other
        /// wrappers pass true, and does not call OnInitialised.
        /// </summary>
        public CrewExpectedWagesResponseViewModel(CrewExpectedWagesResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Leaves Entity to whatever the base parameterless constructor sets. If no entity is
        /// wrapped, every setter here does nothing and the getters return null or 0.
        /// </summary>
        public CrewExpectedWagesResponseViewModel()
        {
        }
    }
}
