/*
 * Wraps a purchase order line's equipment record for binding, exposing its text, flag and date
 * fields as properties that write through to the entity. Each setter first hands the value to a
 * partial Changing hook that can alter it by reference, then compares it with the stored value.
 * Only on a difference does it store the value, call AddConditionalIsDirty and run the matching
 * Changed hook; PropertyChanged is raised either way while an entity exists. GetMakerDetailCommand
 * starts an asynchronous lookup whose result is held in MakerDetail, and Cleanup drops both the
 * cached details and the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderLineEquipmentDetailViewModel : BaseEntityWrapper<EntityOrderLineEquipmentDetail>
    {
        #region Private Variable
        /// <summary>
        /// Cached maker details from the data service; once set, GetMakerDetailById makes no
        /// further request.
        /// </summary>
        private PpmMakerDetails _makerDetail;
        #endregion

        #region Constructors        

        #endregion

        #region Properties
        #region EntityOrderLineEquipmentDetail Properties

        /// <summary>
        /// Sets and gets the EppId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string EppId
        {
            get
            {
                // Null when no entity is wrapped.
                return Entity?.EppId;
            }
            set
            {
                // With no entity the assignment is ignored entirely: no hooks, no dirty tracking,
                // no notification.
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison and may replace the value, so
                    // both the equality check and the stored value use the hook's result. Example:
                    // a hook that trims ' A1 ' to 'A1' turns an assignment of ' A1 ' into no
                    // change when EppId is already 'A1'.
                    OnEppIdChanging(ref value);
                    if (!object.Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                        // Runs only after a real change has been stored and dirty tracking
                        // applied.
                        OnEppIdChanged();
                    }
                    // Raised on every assignment, changed or not.
                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        /// <summary>
        /// Sets and gets the ComponentName property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the MakerId property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string MakerId
        {
            get
            {
                return Entity?.MakerId;
            }
            set
            {
                if (Entity != null)
                {
                    OnMakerIdChanging(ref value);
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                        OnMakerIdChanged();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }



        /// <summary>
        /// Sets and gets the MakerName property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string MakerName
        {
            get
            {
                return Entity?.MakerName;
            }
            set
            {
                if (Entity != null)
                {
                    OnMakerNameChanging(ref value);
                    if (!object.Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                        OnMakerNameChanged();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }





        /// <summary>
        /// Sets and gets the Type property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Type
        {
            get
            {
                return Entity?.Type;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Designer property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Designer
        {
            get
            {
                return Entity?.Designer;
            }
            set
            {
                if (Entity != null)
                {
                    OnDesignerChanging(ref value);
                    if (!object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                        OnDesignerChanged();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SerialNumber property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return Entity?.SerialNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnSerialNumberChanging(ref value);
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                        OnSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsCritical property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsCritical
        {
            get
            {
                // Reads false when no entity is wrapped.
                return Entity != null ? Entity.IsCritical : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    // object.Equals on two bools compares their values, so setting true over true
                    // is not a change.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Sets and gets the WarrentyEndDate property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? WarrentyEndDate
        {
            get
            {
                // Null both when no entity is wrapped and when the entity has no end date.
                return Entity == null? null : Entity.WarrentyEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnWarrentyEndDateChanging(ref value);
                    // Nullable dates compare by value here, and null against null counts as no
                    // change.
                    if (!object.Equals(Entity.WarrentyEndDate, value))
                    {
                        Entity.WarrentyEndDate = value;
                        AddConditionalIsDirty();
                        OnWarrentyEndDateChanged();
                    }
                    RaisePropertyChanged(() => WarrentyEndDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ComponentNotes property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ComponentNotes
        {
            get
            {
                return Entity?.ComponentNotes;
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNotesChanging(ref value);
                    if (!object.Equals(Entity.ComponentNotes, value))
                    {
                        Entity.ComponentNotes = value;
                        AddConditionalIsDirty();
                        OnComponentNotesChanged();
                    }
                    RaisePropertyChanged(() => ComponentNotes);
                }
            }
        }
        #endregion

        #endregion

        #region Commands

        private RelayCommand<string> _getMakerDetailCommand;
        /// <summary>
        /// Gets the Get Maker Detail Command.
        /// </summary>
        public RelayCommand<string> GetMakerDetailCommand
        {
            get
            {
                // Created on first access and then reused; Cleanup resets the field, so a later
                // access would build a new command.
                return _getMakerDetailCommand ?? (_getMakerDetailCommand = new RelayCommand<string>
                    (GetMakerDetail));
            }
        }
        #endregion

        #region Methods

        #region Public Method
        /// <summary>
        /// Command handler: starts the lookup and returns at once without awaiting it.
        /// </summary>
        private void GetMakerDetail(string makerId)
        {
            var task = GetMakerDetailById(makerId);
        }

        private async Task GetMakerDetailById(string makerId)
        {
            // Fetches only while no details are cached; after the first successful load, calls
            // with any makerId return without a request.
            if (MakerDetail == null)
            {
                // Paired with RemoveIsBusy in the finally block, so the busy state is undone on
                // success, failure and cancellation alike.
                AddIsBusy();
                try
                {
                    // Releases the previous cancellation token and creates a new one, which is the
                    // token passed to the service.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Assigning through the property raises PropertyChanged for MakerDetail once
                    // the service returns.
                    MakerDetail = await VMService.DataService.PurchasingDataserviceAPI.GetMakerDetailById(makerId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // Nothing to do here, operation has been cancelled, we don't need to talk about it
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {            
            // Clears the field directly, so no PropertyChanged is raised for MakerDetail here.
            if (_makerDetail != null)
            {
                _makerDetail = null;
            }
            // Dropping the command means the next access to GetMakerDetailCommand creates a fresh
            // instance.
            _getMakerDetailCommand = null;
            base.Cleanup();
        }

        #endregion

        #endregion
        /// <summary>
        /// Hooks for each property: the Changing hook gets the incoming value by reference before
        /// comparison, and the Changed hook runs only after a stored change. A partial void method
        /// with no implementation in any part of the class has no effect when called.
        /// </summary>
        partial void OnEppIdChanging(ref string value);
        partial void OnEppIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnMakerIdChanging(ref string value);
        partial void OnMakerIdChanged();
        partial void OnMakerNameChanging(ref string value);
        partial void OnMakerNameChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnDesignerChanging(ref string value);
        partial void OnDesignerChanged();
        partial void OnSerialNumberChanging(ref string value);
        partial void OnSerialNumberChanged();
        partial void OnIsCriticalChanging(ref bool value);
        partial void OnIsCriticalChanged();
        partial void OnWarrentyEndDateChanging(ref DateTime? value);
        partial void OnWarrentyEndDateChanged();
        partial void OnComponentNotesChanging(ref string value);
        partial void OnComponentNotesChanged();

        public PpmMakerDetails MakerDetail
        {
            get { return _makerDetail; }
            set
            {
                // No equality check: every assignment, even of the same object, raises
                // PropertyChanged.
                _makerDetail = value;
                RaisePropertyChanged(() => MakerDetail);
            }
        }
    }
}
