/*
 * Wraps an OnboardSeniorOfficer so its identity, contact and name fields can be bound. Every
 * editable property writes to the entity, calls AddConditionalIsDirty only when the string
 * actually changes, and then raises a change notification. FullName is exposed read-only from the
 * entity and is never set through this class. With no entity wrapped, getters return null and
 * setters are ignored. The constructors choose between wrapping a given officer and creating a new
 * one, and pass that choice and the dirty-marking flag to BaseEntityWrapper.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardSeniorOfficerViewModel : BaseEntityWrapper<OnboardSeniorOfficer>
    {
        public String CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    // A null-aware comparison: stored null with value "" counts as a change, so an
                    // empty string replaces null and marks dirty, while null over null is skipped.
                    if (!(Entity.CrewId?.Equals(value) ?? value == default(string)))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public String PCNNumber
        {
            get => Entity?.PCNNumber;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.PCNNumber?.Equals(value) ?? value == default(string)))
                    {
                        Entity.PCNNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PCNNumber);
                }
            }
        }

        public String Email
        {
            get => Entity?.Email;
            set
            {
                if (Entity != null)
                {
                    // The address is stored exactly as given; the comparison is case-sensitive, so
                    // a change in letter case alone still writes and marks dirty.
                    if (!(Entity.Email?.Equals(value) ?? value == default(string)))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Email);
                }
            }
        }

        public String Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.Rank?.Equals(value) ?? value == default(string)))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public String RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.RankDescription?.Equals(value) ?? value == default(string)))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public String ForeName
        {
            get => Entity?.ForeName;
            set
            {
                if (Entity != null)
                {
                    // ForeName, MiddleName and SurName are separate entity fields, and each setter
                    // raises a notification only for its own property.
                    if (!(Entity.ForeName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.ForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ForeName);
                }
            }
        }

        public String SurName
        {
            get => Entity?.SurName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.SurName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.SurName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SurName);
                }
            }
        }

        public String MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!(Entity.MiddleName?.Equals(value) ?? value == default(string)))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        /// <summary>
        /// A read-only pass-through of the entity's FullName that returns null without an entity;
        /// none of the setters in this class raise a notification for it.
        /// </summary>
        public String FullName
        {
            get => Entity?.FullName;
        }

        /// <summary>
        /// Wraps an existing officer; this two-argument form forwards true for isStartMarkingDirty.
        /// </summary>
        public OnboardSeniorOfficerViewModel(OnboardSeniorOfficer entity, INavigationContext context) : this(entity, context, true)
        {

        }

        public OnboardSeniorOfficerViewModel(OnboardSeniorOfficer entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public OnboardSeniorOfficerViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Creates a new OnboardSeniorOfficer and passes true as the base's third argument, whereas
        /// the entity-taking constructors pass false.
        /// </summary>
        public OnboardSeniorOfficerViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OnboardSeniorOfficer(), context, true, isStartMarkingDirty)
        {

        }

        /// <summary>
        /// Assigns no entity here, so the properties above return null and ignore writes until the
        /// base holds one.
        /// </summary>
        public OnboardSeniorOfficerViewModel()
        {
        }
    }
}
