/*
 * Wraps a sales order general detail entity for data binding. Five properties pass through to the
 * entity using the same setter: null-guarded, change-checked, marking dirty only on a real change
 * and notifying on every set. ProjectDesc and IsNotesPresent are stored on the view model and
 * never written to the entity. None of the constructors here do any work beyond choosing what to
 * hand to the base constructor.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class SalesOrderGeneralDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.SalesOrder.SalesOrderGeneralDetail>
    {

        #region PROPERTIES

        public string SloId
        {
            get { return Entity != null ? Entity.SloId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SloId, value))
                    {
                        Entity.SloId = value;
                        AddConditionalIsDirty();
                    }


                    // Notification fires for every set that has an entity, even when the value is
                    // equal; only a real change reaches AddConditionalIsDirty.
                    RaisePropertyChanged(() => SloId);
                }
            }
        }
        public string OrderName
        {
            get { return Entity != null ? Entity.OrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        public string CurId
        {
            get { return Entity != null ? Entity.CurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public string ProjectId
        {
            get { return Entity != null ? Entity.ProjectId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProjectId, value))
                    {
                        Entity.ProjectId = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => ProjectId);
                }
            }
        }

        public string Note
        {
            get { return Entity != null ? Entity.Note : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Note, value))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => Note);
                }
            }
        }

        /// <summary>
        /// Not part of the wrapped entity, so setting it never calls AddConditionalIsDirty.
        /// </summary>
        public string ProjectDesc
        {
            get { return _projectDesc; }
            set { Set(() => ProjectDesc, ref _projectDesc, value); }
        }

        /// <summary>
        /// Also view-model-only state; nothing in this file keeps it in step with Note, so it must
        /// be set separately.
        /// </summary>
        public bool IsNotesPresent
        {
            get { return _isNotesPresent; }
            set { Set(() => IsNotesPresent, ref _isNotesPresent, value); }
        }
        #endregion

        #region CTORS


        /// <summary>
        /// Wraps an existing entity with false as the third base argument; there is no two-argument
        /// overload here, so callers must always pass isStartMarkingDirty.
        /// </summary>
        public SalesOrderGeneralDetailViewModel(EvraTo.Framework.Common.Model.SalesOrder.SalesOrderGeneralDetail entity, Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }
        #endregion

        public SalesOrderGeneralDetailViewModel(Services.INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Creates a new empty entity and passes true as the third base argument; the one-argument
        /// overload above chains here with isStartMarkingDirty set to true.
        /// </summary>
        public SalesOrderGeneralDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
           : base(new EvraTo.Framework.Common.Model.SalesOrder.SalesOrderGeneralDetail(), context, true, isStartMarkingDirty)
        {

        }

        /// <summary>
        /// No code here assigns Entity, so the pass-through properties return null and ignore
        /// assignments while Entity is null.
        /// </summary>
        public SalesOrderGeneralDetailViewModel()
        {
        }
    }
}
