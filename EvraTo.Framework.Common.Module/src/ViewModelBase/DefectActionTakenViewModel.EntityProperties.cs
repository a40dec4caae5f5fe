/*
 * Adapts a defect action-taken entity for binding. Six properties read from the wrapped Entity and
 * write back into it, and a nullable SerialNumber is kept on the view model alone. Each entity
 * setter runs a fixed sequence: a Changing hook that receives the value by ref, then an equality
 * check. On a real change it writes the value, calls AddConditionalIsDirty and runs a Changed
 * hook, and it raises PropertyChanged whenever an entity exists. Every hook except OnInitialised
 * has an empty body, so values pass through unchanged. Constructors given a context call
 * OnInitialised, which calls CreateValidation, and the new-entity constructor calls OnCreated
 * first.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region Using Directives

	using System;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Services;

    using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common.ViewModel.Data;

	using EvraTo.DataServices.Shared.Enumerations;

	using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.Framework.Common.Model.Marine.VesselDetails;
    using Ctm = EvraTo.Contracts.Custom.DefectManager;

    #endregion

    #region DefectActionTakenViewModel's Region

    public partial class DefectActionTakenViewModel : BaseEntityWrapper<Ctm.DefectActionTaken>
	{

        #region Fields

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dat id.
        /// </summary>
        /// <value>DatId.</value>
        public String DatId
        {
            // Returns null instead of throwing when no entity is wrapped.
            get { return Entity?.DatId; }

            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison and takes the value by ref, so a hook body could
                    // replace the value that is then compared and stored. The current hook is
                    // empty.
                    OnDatIdChanging(ref value);

                    // String comparison is by value and case-sensitive: "abc" over "abc" skips the
                    // write, while "abc" over "ABC" stores it and marks dirty.
                    if (!Object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;

                        AddConditionalIsDirty();
                        // Runs only on a real change, after the entity already holds the new value
                        // and the dirty call has been made.
                        OnDatIdChanged();
                    }

                    // Sits outside the equality block, so the notification fires even for an
                    // unchanged value, but never when Entity is null.
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dwo id.
        /// </summary>
        /// <value>DwoId.</value>
        public String DwoId
        {
            get { return Entity?.DwoId; }

            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);

                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;

                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>Action.</value>
        public String Action
        {
            get { return Entity?.Action; }

            set
            {
                if (Entity != null)
                {
                    OnActionChanging(ref value);

                    if (!Object.Equals(Entity.Action, value))
                    {
                        Entity.Action = value;

                        AddConditionalIsDirty();
                        OnActionChanged();
                    }

                    RaisePropertyChanged(() => Action);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cleared.
        /// </summary>
        /// <value>Cleared.</value>
        public Boolean Cleared
        {
            // With no entity this reads as false, so an unattached view model reports not cleared.
            get { return Entity?.Cleared ?? false; }

            set
            {
                if (Entity != null)
                {
                    OnClearedChanging(ref value);

                    // Both Boolean values are boxed for Object.Equals; true over true compares
                    // equal and skips the write, the dirty call and OnClearedChanged.
                    if (!Object.Equals(Entity.Cleared, value))
                    {
                        Entity.Cleared = value;

                        AddConditionalIsDirty();
                        OnClearedChanged();
                    }

                    RaisePropertyChanged(() => Cleared);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reported by.
        /// </summary>
        /// <value>ReportedBy.</value>
        public String ReportedBy
        {
            get { return Entity?.ReportedBy; }

            set
            {
                if (Entity != null)
                {
                    OnReportedByChanging(ref value);

                    if (!Object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;

                        AddConditionalIsDirty();
                        OnReportedByChanged();
                    }

                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reported by id.
        /// </summary>
        /// <value>ReportedById.</value>
        public String ReportedById
        {
            get { return Entity?.ReportedById; }

            set
            {
                if (Entity != null)
                {
                    OnReportedByIdChanging(ref value);

                    // The same ordering as DatId: hook, compare, write, dirty call, Changed hook,
                    // then notification.
                    if (!Object.Equals(Entity.ReportedById, value))
                    {
                        Entity.ReportedById = value;

                        AddConditionalIsDirty();
                        OnReportedByIdChanged();
                    }

                    RaisePropertyChanged(() => ReportedById);
                }
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>SerialNumber.</value>
        public Int32? SerialNumber
        {
            // Backed by a view-model field rather than Entity, so it is never written to the
            // wrapped entity and never triggers the dirty call.
            get { return _serialNumber; }

            set
            {
                // MvvmLight's Set assigns and raises PropertyChanged only when the value differs,
                // unlike the entity setters above, which notify on every assignment.
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>Constructor.</summary>
        public DefectActionTakenViewModel(Ctm.DefectActionTaken entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public DefectActionTakenViewModel(Ctm.DefectActionTaken entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once the base constructor has completed with the supplied entity.
            OnInitialised();
        }

        /// <summary>Default constructor.</summary>
        public DefectActionTakenViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public DefectActionTakenViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new Ctm.DefectActionTaken(), context, true, isStartMarkingDirty, true)
        {
            // Called only when a new entity is created, and before OnInitialised, so anything it
            // sets up would already exist when validation is created.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// [For WCF]Default constructor.
        /// </summary>
        public DefectActionTakenViewModel()
        {
        }

        #endregion

        #region Change hooks

        private void OnCreated()
        {
        }

        private void OnInitialised()
        {
            // This is the only hook with a body. It is reached from both context-taking
            // constructors with a body, but not from the parameterless constructor.
            CreateValidation();
        }

        /// <summary>
        /// Empty hooks like this one leave the ref value untouched, so the setter compares and
        /// stores exactly what the caller passed.
        /// </summary>
        private void OnDatIdChanging(ref String value)
        {
        }

        private void OnDatIdChanged()
        {
        }

        private void OnDwoIdChanging(ref String value)
        {
        }

        private void OnDwoIdChanged()
        {
        }

        private void OnActionChanging(ref String value)
        {
        }

        private void OnActionChanged()
        {
        }

        /// <summary>
        /// Receives the Boolean by ref for the same reason as the string hooks; with an empty body,
        /// a false assignment stays false.
        /// </summary>
        private void OnClearedChanging(ref Boolean value)
        {
        }

        private void OnClearedChanged()
        {
        }

        private void OnDateChanging(ref DateTime? value)
        {
        }

        private void OnDateChanged()
        {
        }

        private void OnReportedByChanging(ref String value)
        {
        }

        private void OnReportedByChanged()
        {
        }

        private void OnReportedByIdChanged()
        {
        }

        private void OnReportedByIdChanging(ref String value)
        {
        }


        #endregion
    }

    #endregion
}
