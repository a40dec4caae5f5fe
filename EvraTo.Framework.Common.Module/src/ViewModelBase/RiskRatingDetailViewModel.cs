/*
 * Wraps a risk rating detail entity so a view can bind to it. Each bound property reads from and
 * writes to the wrapped entity, and it falls back to a default when there is no entity. The
 * constructor calls OnInitialised after the base constructor, and OnInitialised may fill the one
 * value held only in this class, a combined label for ratings of type "RiskRating". That label is
 * built once, so later edits to the range or description leave it unchanged.
 */
using System;
using EvraTo.Contracts.Custom.Inspections;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.DataServices.Shared.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskRatingDetailViewModel : BaseEntityWrapper<RiskRatingDetail>
    {
        /// <summary>
        /// Backing field for the combined label; it is not stored on the entity, so setting it
        /// never marks the wrapper dirty.
        /// </summary>
        private string _riskRatingFullDescription;

        public string RitId
        {
            get
            {
                // With no entity the getter returns null, and the other getters return their
                // type's default, such as 0 for the ranges.
                return Entity != null ? Entity.RitId : default(string);
            }

            set
            {
                // When no entity is wrapped, the setter ignores the value and raises no
                // notification.
                if (Entity != null)
                {
                    // Only a real change is written through and marked dirty, so assigning the
                    // current value again leaves the dirty state alone.
                    if (!Equals(Entity.RitId, value))
                    {
                        Entity.RitId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, as long as an
                    // entity is present.
                    RaisePropertyChanged(() => this.RitId);
                }
            }
        }

        public Int32 StartRange
        {
            get
            {
                return Entity != null ? Entity.StartRange : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartRange, value))
                    {
                        Entity.StartRange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartRange);
                }
            }
        }

        public Int32 EndRange
        {
            get
            {
                return Entity != null ? Entity.EndRange : default(Int32);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndRange, value))
                    {
                        Entity.EndRange = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndRange);
                }
            }
        }

        public string RiskRatingDescription
        {
            get
            {
                return Entity != null ? Entity.RiskRatingDescription : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskRatingDescription, value))
                    {
                        Entity.RiskRatingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskRatingDescription);
                }
            }
        }

        public string Action
        {
            get
            {
                return Entity != null ? Entity.Action : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Action, value))
                    {
                        Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Action);
                }
            }
        }

        public string Adjustment
        {
            get
            {
                return Entity != null ? Entity.Adjustment : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Adjustment, value))
                    {
                        Entity.Adjustment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Adjustment);
                }
            }
        }

        public string RiskRatingType
        {
            get
            {
                return Entity != null ? Entity.RiskRatingType : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskRatingType, value))
                    {
                        Entity.RiskRatingType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskRatingType);
                }
            }
        }

        /// <summary>
        /// The declaration and the implementation sit side by side, so the constructor's call
        /// always runs the body below.
        /// </summary>
        partial void OnInitialised();
        partial void OnInitialised()
        {
           // This uses string ==, so the match is ordinal and case-sensitive; any other type,
           // including null, leaves the label null.
           if (RiskRatingType == "RiskRating")
            {
                // The label is the start of the range and the description, for example StartRange
                // 5 and "Low" give "5 - Low". EndRange is not part of it, and a null description
                // yields "5 - ".
                RiskRatingFullDescription = StartRange.ToString() + " - " + RiskRatingDescription;
            }
        }

        public string RiskRatingFullDescription
        {
            get { return _riskRatingFullDescription; }
            // Unlike the entity properties, this setter has no equality check, so every assignment
            // raises a notification.
            set
            {
                _riskRatingFullDescription = value;
                RaisePropertyChanged(() => RiskRatingFullDescription);
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="RiskRatingDetailViewModel"/> over an existing entity.
        /// </summary>
        public RiskRatingDetailViewModel(RiskRatingDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has stored the entity, so the label reads the
            // entity's values as they were passed in.
            OnInitialised();
        }
}
}
