/*
 * Wraps a ContributionDetailsListResponse entity so its fields can be bound and edited. Each
 * entity property reads through to Entity and returns the type default when Entity is null. On
 * write, it changes the entity and calls AddConditionalIsDirty only when the new value differs.
 * Two selection properties, SelectedNationality and ContributionTypeSelectedItem, copy parts of
 * the chosen item into those same setters, so a selection reaches the entity by the same
 * dirty-tracking path as a direct edit. IsUniqueCombination and PayscaleDescription live only in
 * view-model fields.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    /// <summary>
    /// Forms the view model wrapper of the ContributionDetailsListResponse.
    /// </summary>
    public partial class ContributionDetailsListResponseViewModel : BaseEntityWrapper<ContributionDetailsListResponse>
    {

        /// <summary>
        /// Holds the chosen nationality lookup and spreads its identifier and description onto the
        /// entity.
        /// </summary>
        public Lookup SelectedNationality
        {
            get { return _selectedNationality; }
            set
            {
                // The copy runs only when Set's result is true and the new lookup is not null.
                // Clearing the selection to null leaves NationalityId and NationalityDescription
                // holding the previous lookup's values.
                if (Set(() => SelectedNationality, ref _selectedNationality, value) && value != null)
                {
                    // Assigning through the property setters, not the entity fields, means the
                    // dirty mark and change notification follow the normal rules for each field.
                    NationalityId = SelectedNationality.Identifier;
                    NationalityDescription = SelectedNationality.Description;
                }
            }
        }
        #region Properties

        /// <summary>
        /// Represents the PayScaleItemId property of the ContributionDetailsListResponse
        /// </summary>
        public String PayScaleItemId
        {
            get { return Entity == null ? default(String) : Entity.PayScaleItemId; }
            set
            {
                // With no Entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the text already stored neither writes nor marks the wrapper
                    // dirty.
                    if (!object.Equals(Entity.PayScaleItemId, value))
                    {
                        Entity.PayScaleItemId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification is raised even when nothing changed, so bound views refresh
                    // after an identical assignment.
                    this.RaisePropertyChanged(() => PayScaleItemId);
                }
            }
        }


        /// <summary>
        /// Represents the PayScaleItemName property of the ContributionDetailsListResponse
        /// </summary>
        public String PayScaleItemName
        {
            get { return Entity == null ? default(String) : Entity.PayScaleItemName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleItemName, value))
                    {
                        Entity.PayScaleItemName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PayScaleItemName);
                }
            }
        }


        /// <summary>
        /// Represents the PayScalePayAttribute property of the ContributionDetailsListResponse
        /// </summary>
        public Int32 PayScalePayAttribute
        {
            // Returns 0 when Entity is null, which callers cannot tell apart from a stored
            // attribute of 0.
            get { return Entity == null ? default(Int32) : Entity.PayScalePayAttribute; }
            set
            {
                if (Entity != null)
                {
                    // Both Int32 values are boxed and compared by value, so setting 5 over an
                    // existing 5 is not treated as a change.
                    if (!object.Equals(Entity.PayScalePayAttribute, value))
                    {
                        Entity.PayScalePayAttribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PayScalePayAttribute);
                }
            }
        }


        /// <summary>
        /// Represents the PayScaleFormula property of the ContributionDetailsListResponse
        /// </summary>
        public String PayScaleFormula
        {
            get { return Entity == null ? default(String) : Entity.PayScaleFormula; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleFormula, value))
                    {
                        Entity.PayScaleFormula = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PayScaleFormula);
                }
            }
        }


        /// <summary>
        /// Represents the NationalityId property of the ContributionDetailsListResponse
        /// </summary>
        public String NationalityId
        {
            get { return Entity == null ? default(String) : Entity.NationalityId; }
            set
            {
                // NationalityId is also written from SelectedNationality, so this guard applies to
                // both paths.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NationalityId);
                }
            }
        }


        /// <summary>
        /// Represents the NationalityDescription property of the ContributionDetailsListResponse
        /// </summary>
        public String NationalityDescription
        {
            get { return Entity == null ? default(String) : Entity.NationalityDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NationalityDescription);
                }
            }
        }


        /// <summary>
        /// Represents the PcrId property of the ContributionDetailsListResponse
        /// </summary>
        public String PcrId
        {
            // Like the other entity properties, PcrId goes through AddConditionalIsDirty, whose
            // outcome depends on the isStartMarkingDirty flag given to the base constructor.
            get { return Entity == null ? default(String) : Entity.PcrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PcrId, value))
                    {
                        Entity.PcrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PcrId);
                }
            }
        }
        /// <summary>
        /// IsUniqueCombination For Add Or Update
        /// </summary>
        public bool IsUniqueCombination
        {
            get => _isUniqueCombination;
            // Kept in a view-model field only, so changing it never touches the entity or its
            // dirty state.
            set { Set(() => IsUniqueCombination, ref _isUniqueCombination, value); }
        }
        public String PayscaleDescription
        {
            get { return _payscaleDescription; }

            set
            {
                // Set here only by ContributionTypeSelectedItem in this code, and never copied
                // into the entity.
                Set(() => PayscaleDescription, ref _payscaleDescription, value);
            }
        }
        public ContributionTypeResponse ContributionTypeSelectedItem
        {
            get { return _contributionTypeSelectedItem; }
            set {
                
                    // As with the nationality selection, a null or unchanged selection skips the
                    // copy and leaves PayScaleItemId and PayscaleDescription as they were.
                    if (Set(() => ContributionTypeSelectedItem, ref _contributionTypeSelectedItem, value) && value != null)
                    {

                        // Only the item id is written to the entity; the item name goes into the
                        // display text below.
                        PayScaleItemId = ContributionTypeSelectedItem.PayScaleItemId;
                        // For example, a name of "Basic" and an attribute type of "Fixed" give
                        // "Basic - Fixed". A null part is concatenated as empty text, so a null
                        // attribute type gives "Basic - ".
                        PayscaleDescription = ContributionTypeSelectedItem.PayScaleItemName+ " - "+ContributionTypeSelectedItem.PayscaleAttributeType;
                        
                    }
                    
               }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ContributionDetailsListResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public ContributionDetailsListResponseViewModel(ContributionDetailsListResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContributionDetailsListResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public ContributionDetailsListResponseViewModel(ContributionDetailsListResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContributionDetailsListResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ContributionDetailsListResponseViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContributionDetailsListResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public ContributionDetailsListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ContributionDetailsListResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Constructor

        /// <summary>
        /// Passes no entity or context to the base; the getters and setters above already cope with
        /// Entity being null.
        /// </summary>
        public ContributionDetailsListResponseViewModel() { }

        #endregion

    }
}
