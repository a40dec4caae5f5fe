/*
 * Wraps a part cost history entity so a view can bind to it and can load the detail of a vessel
 * part. Each property reads from the wrapped entity. With no entity, a getter returns null or the
 * type's default and a setter does nothing. On set, the value is written through and
 * AddConditionalIsDirty is called only when the value really differs, but the change notification
 * is raised either way. A lazily created command fetches the part detail from the purchasing data
 * service, bracketed by busy and cancellation-token calls, and stores the result as a child
 * PartDetailViewModel. Cleanup releases that child and the command before handing off to the base
 * cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PartCostHistoryEntityViewModel : BaseEntityWrapper<PartCostHistoryEntity>
    {
        #region Properties

        #region CoyId

        /// <summary>
        /// All of the entity-backed properties below follow this shape: read through to Entity, and
        /// on write compare, store, mark dirty on a real change, then notify; only the value type
        /// and default differ between them.
        /// </summary>
        public string CoyId
        {
            // A missing Entity is read as null rather than throwing, so bindings can be evaluated
            // before an entity is attached.
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                // With no entity attached, the incoming value is dropped and no PropertyChanged is
                // raised, so a bound control keeps showing its own text.
                if (Entity != null)
                {
                    // For strings, object.Equals compares content case-sensitively and treats two
                    // nulls as equal. "abc" to "ABC" counts as a change, and null to "" also
                    // counts as a change.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        // Runs only for an actual change, so retyping the same value does not
                        // reach the dirty handling.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, which makes bound controls re-read
                    // the property after every set while an entity exists.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        #endregion

        #region CurId

        public string CurId
        {
            get { return Entity != null ? Entity.CurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        #endregion

        #region EquipmentModel

        public string EquipmentModel
        {
            get { return Entity != null ? Entity.EquipmentModel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentModel, value))
                    {
                        Entity.EquipmentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentModel);
                }
            }
        }

        #endregion

        #region EquipmentName

        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        #endregion

        #region EquipmentSerNo

        public string EquipmentSerNo
        {
            get { return Entity != null ? Entity.EquipmentSerNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentSerNo, value))
                    {
                        Entity.EquipmentSerNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentSerNo);
                }
            }
        }

        #endregion

        #region EquipmentType

        public string EquipmentType
        {
            get { return Entity != null ? Entity.EquipmentType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentType, value))
                    {
                        Entity.EquipmentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentType);
                }
            }
        }

        #endregion

        #region MakerName

        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        #endregion

        #region OrderDate

        /// <summary>
        /// A nullable date compares through boxing: null against null is equal, and two DateTime
        /// values are equal when their ticks match, whatever their Kind.
        /// </summary>
        public DateTime? OrderDate
        {
            // default(DateTime?) is null, so callers cannot tell a missing entity from an entity
            // with no order date.
            get { return Entity != null ? Entity.OrderDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        #endregion

        #region OrderName

        public string OrderName
        {
            get { return Entity != null ? Entity.OrderName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        #endregion

        #region OrderNo

        public string OrderNo
        {
            get { return Entity != null ? Entity.OrderNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        #endregion

        #region PartDrawingPos

        public string PartDrawingPos
        {
            get { return Entity != null ? Entity.PartDrawingPos : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartDrawingPos, value))
                    {
                        Entity.PartDrawingPos = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartDrawingPos);
                }
            }
        }

        #endregion

        #region PartId

        public string PartId
        {
            get { return Entity != null ? Entity.PartId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        #endregion

        #region PartMakersRef

        public string PartMakersRef
        {
            get { return Entity != null ? Entity.PartMakersRef : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartMakersRef, value))
                    {
                        Entity.PartMakersRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartMakersRef);
                }
            }
        }

        #endregion

        #region PartName

        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        #endregion

        #region PchId

        public string PchId
        {
            get { return Entity != null ? Entity.PchId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PchId, value))
                    {
                        Entity.PchId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PchId);
                }
            }
        }

        #endregion

        #region PortId

        public string PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        #endregion

        #region PortName

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Setting 5 over 5 is no change. Setting 0 over null is a change, because a boxed null
        /// never equals a boxed 0.
        /// </summary>
        public int? Quantity
        {
            get { return Entity != null ? Entity.Quantity : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Quantity);
                }
            }
        }

        #endregion

        #region Rowguid

        /// <summary>
        /// Unlike the nullable members, this returns default(Guid) when no entity is attached, not
        /// null.
        /// </summary>
        public Guid Rowguid
        {
            get { return Entity != null ? Entity.Rowguid : default(Guid); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        #endregion

        #region SupplierName

        public string SupplierName
        {
            get { return Entity != null ? Entity.SupplierName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        #endregion

        #region UnitDiscount

        /// <summary>
        /// Decimal equality ignores scale: writing 10.50m over 10.5m is judged unchanged, so the
        /// entity keeps its old value and the old scale, and no dirty call happens.
        /// </summary>
        public decimal? UnitDiscount
        {
            get { return Entity != null ? Entity.UnitDiscount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitDiscount, value))
                    {
                        Entity.UnitDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitDiscount);
                }
            }
        }

        #endregion

        #region UnitPrice

        /// <summary>
        /// Stored on its own: changing UnitPrice here does not recompute UnitDiscount or UnitTotal,
        /// so any relation between them is kept elsewhere.
        /// </summary>
        public decimal? UnitPrice
        {
            get { return Entity != null ? Entity.UnitPrice : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        #endregion

        #region UnitTotal

        /// <summary>
        /// Written independently of UnitPrice, Quantity and UnitDiscount. Whatever value is set is
        /// stored as given, without a consistency check.
        /// </summary>
        public decimal? UnitTotal
        {
            get { return Entity != null ? Entity.UnitTotal : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitTotal, value))
                    {
                        Entity.UnitTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitTotal);
                }
            }
        }

        #endregion

        #region UnitType

        public string UnitType
        {
            get { return Entity != null ? Entity.UnitType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitType, value))
                    {
                        Entity.UnitType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitType);
                }
            }
        }

        #endregion

        #region VesName

        public string VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }

        #endregion

        #region ByPassAutoAuditing

        /// <summary>
        /// Reads false when no entity is attached. A change still goes through the same dirty path
        /// as the data fields.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get { return Entity != null ? Entity.ByPassAutoAuditing : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }

        #endregion

        #region GetVesselPartDetailCommand

        /// <summary>
        /// Stays null until the getter is first read. Cleanup sets it back to null so a later read
        /// builds a fresh command.
        /// </summary>
        private RelayCommand<string> _getVesselPartDetailCommand;
        public RelayCommand<string> GetVesselPartDetailCommand
        {
            get
            {
                // Created once on first access and reused after that. It is built without a
                // canExecute delegate, so MvvmLight reports it as always executable.
                return _getVesselPartDetailCommand
                    ?? (_getVesselPartDetailCommand = new RelayCommand<string>(GetVesselPartDetail));
            }
        }

        /// <summary>
        /// Loads the detail of the vessel part the command names.
        /// </summary>
        private async void GetVesselPartDetail(string vesselPartId)
        {
            // Bridges the command's synchronous Action<string> to the Task-returning method below,
            // so the command can start the load without blocking the caller.
            await GetVesselPartDetailAsync(vesselPartId);
        }

        /// <summary>
        /// Flow: mark busy, swap in a new cancellation token, call the service, unmark busy in
        /// finally, then publish whatever came back as a new PartDetail view model.
        /// </summary>
        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            // Each AddIsBusy here is paired with the RemoveIsBusy in the finally block below. Both
            // must stay on the same path to keep the busy count balanced.
            AddIsBusy();

            // Release runs before create, so the token handed to the service call is the one
            // produced for this call and not one left from an earlier load.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Starts as null so that a cancelled call, which assigns nothing, leaves it null for
            // the step after the try.
            PartDetail partdetails = null;

            try
            {
                // The id is passed on unchanged, including null or empty. The token is the one
                // created just above, so this call can end with OperationCanceledException.
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest { VesselPartId = vesselPartId }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs however the service call ends, so the busy count stays balanced.
                RemoveIsBusy();
            }

            // Runs after the finally block, also after a cancellation, in which case the new view
            // model wraps null. Any other exception leaves this method after RemoveIsBusy has run,
            // so this line is skipped and the previous PartDetail stays in place.
            PartDetail = new PartDetailViewModel(partdetails, NavigationContext);
        }

        #endregion

        /// <summary>
        /// Backing field for PartDetail. Set only through that property, so every change raises a
        /// notification.
        /// </summary>
        private PartDetailViewModel _partDetail;


        #endregion

        #region Cleanup

        /// <summary>
        /// The order matters here: the child view model is cleaned up and detached first, then the
        /// command reference is dropped, and only then does the base class clean up its own state.
        /// </summary>
        public override void Cleanup()
        {
            // A second Cleanup call finds PartDetail already null and skips this block.
            if (PartDetail != null)
            {
                PartDetail.Cleanup();
                // Goes through the property setter, so bound views receive a PropertyChanged for
                // PartDetail as it becomes null.
                PartDetail = null;
            }
            // After this, reading GetVesselPartDetailCommand again builds a new command rather
            // than returning the old instance.
            if (_getVesselPartDetailCommand != null)
            {
                _getVesselPartDetailCommand = null;
            }
            // Called last, so the base cleanup runs only after this class has released its own
            // child and command.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Holds the child view model built from the latest part detail load. It is separate from
        /// the entity, so changing it never marks the wrapper dirty.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                // No equality check: assigning the same instance still raises PropertyChanged, and
                // the previous value is replaced without a Cleanup call from this setter.
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }
    }
}
