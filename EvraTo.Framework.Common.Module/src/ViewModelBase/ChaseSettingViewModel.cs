/*
 * Wraps a ChaseSetting record so that its company id and name, active flag, chase buffer, note and
 * nullable per-type flags can be bound and edited. Every setter writes to the entity only while
 * one is wrapped, marks the wrapper dirty only when the value really changes, and raises change
 * notification whenever an entity is present. Saving hands the whole entity to the purchasing data
 * service's chase-setting save and returns that task unchanged.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChaseSettingViewModel : BaseEntityWrapper<ChaseSetting>
    {
        #region Error messages

        /// <summary>
        /// These are user-facing texts for a missing amendment note and a missing company.
        /// </summary>
        private const string errorMessageNote = "Specify a note detailling why record was amended.";
        private const string errorMessageCompany = "Specify a company.";

        #endregion Error messages

        #region Variables

        private List<Lookup> _chasecompanies;



        #endregion Variables

        #region Properties

        public bool ChsActive
        {
            // When no entity is wrapped, a read gives false and a write is dropped without
            // notification.
            get => Entity != null ? Entity.ChsActive : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsActive, value))
                    {
                        // The entity is updated before AddConditionalIsDirty runs, so the dirty
                        // handling already sees the new value.
                        Entity.ChsActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsActive);
                }
            }
        }

        public short ChsChaseBuffer
        {
            // This value is a short and reads 0 when no entity is wrapped.
            get => Entity != null ? Entity.ChsChaseBuffer : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsChaseBuffer, value))
                    {
                        Entity.ChsChaseBuffer = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsChaseBuffer);
                }
            }
        }

        public bool? ChsEnquiry
        {
            // These flags are nullable, so null is a third state distinct from false. Setting null
            // over false counts as a change and marks the wrapper dirty.
            get => Entity != null ? Entity.ChsEnquiry : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsEnquiry, value))
                    {
                        Entity.ChsEnquiry = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsEnquiry);
                }
            }
        }

        public bool? ChsFreight
        {
            get => Entity != null ? Entity.ChsFreight : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsFreight, value))
                    {
                        Entity.ChsFreight = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsFreight);
                }
            }
        }

        public bool? ChsInvoice
        {
            get => Entity != null ? Entity.ChsInvoice : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsInvoice, value))
                    {
                        Entity.ChsInvoice = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsInvoice);
                }
            }
        }

        public string ChsNote
        {
            // A null note and an empty note are different values here, so switching between them
            // marks the wrapper dirty.
            get => Entity != null ? Entity.ChsNote : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsNote, value))
                    {
                        Entity.ChsNote = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsNote);
                }
            }
        }

        public bool? ChsOmnidocs
        {
            get => Entity != null ? Entity.ChsOmnidocs : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsOmnidocs, value))
                    {
                        Entity.ChsOmnidocs = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsOmnidocs);
                }
            }
        }

        public bool? ChsOrder
        {
            get => Entity != null ? Entity.ChsOrder : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsOrder, value))
                    {
                        Entity.ChsOrder = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsOrder);
                }
            }
        }

        public bool? ChsVessel
        {
            get => Entity != null ? Entity.ChsVessel : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChsVessel, value))
                    {
                        Entity.ChsVessel = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ChsVessel);
                }
            }
        }

        /// <summary>
        /// Company id and company name are separate entity fields, and setting one does not update
        /// the other.
        /// </summary>
        public string CmpId
        {
            get => Entity != null ? Entity.CmpId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string CmpName
        {
            get => Entity != null ? Entity.CmpName : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CmpName);
                }
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// The data service task is returned directly rather than awaited. Any fault or
        /// cancellation therefore reaches the caller through that task, with no handling in this
        /// class.
        /// </summary>
        protected override Task<UpdateResponse<ChaseSetting>> ExecuteSave(ChaseSetting entity, CancellationToken token)
        {
            return VMService.DataService.PurchasingDataserviceAPI.SaveChaseSetting(entity, token);
        }
        #endregion Methods
    }
}
