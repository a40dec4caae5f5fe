/*
 * Wraps an InsuranceMaintainerPreview entity for data binding, exposing its identifiers, InsuredBy
 * value, broker and two pairs of cover dates (HM and PI) as properties that read and write the
 * entity directly. Every setter follows one rule: with no entity it does nothing; with an entity
 * it raises a change notification, and it calls AddConditionalIsDirty only when the value really
 * changes. On top of the stored dates the class computes, separately for the HM pair and the PI
 * pair, a KPI colour, a one-letter code, a text label and a visibility flag. These are worked out
 * afresh on each read against today's local date.
 */
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The derived status properties hold no state of their own, so they always reflect the current
    /// entity dates as of the moment they are read.
    /// </summary>
    public class InsuranceMaintainerPreviewViewModel : BaseEntityWrapper<InsuranceMaintainerPreview>
    {
        /// <summary>
        /// Leaves the entity to the base class; every getter below guards against a missing entity
        /// and returns null or an empty date.
        /// </summary>
        public InsuranceMaintainerPreviewViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and navigation context to the base wrapper with three fixed flags; no
        /// other setup happens here.
        /// </summary>
        public InsuranceMaintainerPreviewViewModel(InsuranceMaintainerPreview entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        #region Properties

        /// <summary>
        /// With no entity, a set is silently dropped and raises no notification. With an entity,
        /// assigning the same value skips AddConditionalIsDirty but still raises PropertyChanged,
        /// so bindings refresh without the record becoming dirty.
        /// </summary>
        public string PviId
        {
            get { return Entity != null ? Entity.PviId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PviId, value))
                    {
                        Entity.PviId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PviId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string InsuredBy
        {
            get { return Entity != null ? Entity.InsuredBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InsuredBy, value))
                    {
                        Entity.InsuredBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InsuredBy);
                }
            }
        }
        public string CmpIdBroker
        {
            get { return Entity != null ? Entity.CmpIdBroker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpIdBroker, value))
                    {
                        Entity.CmpIdBroker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpIdBroker);
                }
            }
        }
        public string BrokerName
        {
            get { return Entity != null ? Entity.BrokerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BrokerName, value))
                    {
                        Entity.BrokerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => BrokerName);
                }
            }
        }
        /// <summary>
        /// object.Equals on two nullable dates compares their values, and two nulls count as equal,
        /// so clearing an already empty date does not mark the record dirty.
        /// </summary>
        public DateTime? HMStartDate
        {
            get { return Entity != null ? Entity.HMStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HMStartDate, value))
                    {
                        Entity.HMStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HMStartDate);
                }
            }
        }
        public DateTime? HMEndDate
        {
            get { return Entity != null ? Entity.HMEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HMEndDate, value))
                    {
                        Entity.HMEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HMEndDate);
                }
            }
        }
        public DateTime? PIStartDate
        {
            get { return Entity != null ? Entity.PIStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PIStartDate, value))
                    {
                        Entity.PIStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PIStartDate);
                }
            }
        }
        public DateTime? PIEndDate
        {
            get { return Entity != null ? Entity.PIEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PIEndDate, value))
                    {
                        Entity.PIEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PIEndDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps the stored InsuredBy key to a readable text by comparing it with the key value of
        /// each of the two VesselInsurancePlacedBy members. Any value that matches neither key
        /// gives an empty string rather than null.
        /// </summary>
        public string InsuredByDescription
        {
            get
            {
                if (InsuredBy == VesselInsurancePlacedBy.HullMachinery.GetKeyValue())
                {
                    return VesselInsurancePlacedBy.HullMachinery.GetDescription();
                }
                else if (InsuredBy == VesselInsurancePlacedBy.ProtectAndIndemnity.GetKeyValue())
                {
                    return VesselInsurancePlacedBy.ProtectAndIndemnity.GetDescription();
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Branch order decides the outcome. First, both dates set and today inside the range gives
        /// Yellow. Otherwise a start after today gives Minor, then an end before today gives Red,
        /// and anything else gives None. For example, a start of yesterday with an end of tomorrow
        /// gives Yellow, and a start of tomorrow with no end gives Minor.
        /// </summary>
        public KPI HMStatus
        {
            get
            {
                // Both ends are inclusive and the time of day is ignored through .Date, so cover
                // that starts or ends today still counts as current.
                if ((HMStartDate.HasValue == true && HMEndDate.HasValue == true) && (HMStartDate.Value.Date <= DateTime.Now.Date && HMEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return KPI.Yellow;
                }
                else if (HMStartDate.HasValue == true && HMStartDate.Value.Date > DateTime.Now.Date)
                {
                    return KPI.Minor;
                }
                else if (HMEndDate.HasValue == true && HMEndDate.Value.Date < DateTime.Now.Date)
                {
                    return KPI.Red;
                }
                else
                {
                    return KPI.None;
                }
            }
        }
        /// <summary>
        /// When this is true, one of the first three branches of HMStatus always matches. With both
        /// dates set, failing the range test means either the start is after today or the end is
        /// before today, so the status is never None while visible.
        /// </summary>
        public bool HMStatusVisible
        {
            get
            {
                return HMStartDate.HasValue == true && HMEndDate.HasValue == true;
            }
        }
        /// <summary>
        /// Uses the same conditions in the same order as HMStatus, so "A", "F" and "H" line up with
        /// Yellow, Minor and Red, and the empty string lines up with None.
        /// </summary>
        public string HMStatusCode
        {
            get
            {
                if ((HMStartDate.HasValue == true && HMEndDate.HasValue == true) && (HMStartDate.Value.Date <= DateTime.Now.Date && HMEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return "A";
                }
                else if (HMStartDate.HasValue == true && HMStartDate.Value.Date > DateTime.Now.Date)
                {
                    return "F";
                }
                else if (HMEndDate.HasValue == true && HMEndDate.Value.Date < DateTime.Now.Date)
                {
                    return "H";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Same branch order again, giving the text labels that match HMStatusCode.
        /// </summary>
        public string HMStatusDescription
        {
            get
            {
                if ((HMStartDate.HasValue == true && HMEndDate.HasValue == true) && (HMStartDate.Value.Date <= DateTime.Now.Date && HMEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return "Active";
                }
                else if (HMStartDate.HasValue == true && HMStartDate.Value.Date > DateTime.Now.Date)
                {
                    return "Future";
                }
                else if (HMEndDate.HasValue == true && HMEndDate.Value.Date < DateTime.Now.Date)
                {
                    return "Historical";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Applies the HMStatus rules unchanged to PIStartDate and PIEndDate. A start of tomorrow
        /// with an end of last month matches the second branch first and gives Minor.
        /// </summary>
        public KPI PIStatus
        {
            get
            {
                if ((PIStartDate.HasValue == true && PIEndDate.HasValue == true) && (PIStartDate.Value.Date <= DateTime.Now.Date && PIEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return KPI.Yellow;
                }
                else if (PIStartDate.HasValue == true && PIStartDate.Value.Date > DateTime.Now.Date)
                {
                    return KPI.Minor;
                }
                else if (PIEndDate.HasValue == true && PIEndDate.Value.Date < DateTime.Now.Date)
                {
                    return KPI.Red;
                }
                else
                {
                    return KPI.None;
                }
            }
        }
        /// <summary>
        /// As with the HM pair, a true value here guarantees PIStatus is one of Yellow, Minor or
        /// Red.
        /// </summary>
        public bool PIStatusVisible
        {
            get
            {
                return PIStartDate.HasValue == true && PIEndDate.HasValue == true;
            }
        }
        /// <summary>
        /// Same branch order as PIStatus, so each code matches its colour.
        /// </summary>
        public string PIStatusCode
        {
            get
            {
                if ((PIStartDate.HasValue == true && PIEndDate.HasValue == true) && (PIStartDate.Value.Date <= DateTime.Now.Date && PIEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return "A";
                }
                else if (PIStartDate.HasValue == true && PIStartDate.Value.Date > DateTime.Now.Date)
                {
                    return "F";
                }
                else if (PIEndDate.HasValue == true && PIEndDate.Value.Date < DateTime.Now.Date)
                {
                    return "H";
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Same conditions again, giving the labels that pair with PIStatusCode.
        /// </summary>
        public string PIStatusDescription
        {
            get
            {
                if ((PIStartDate.HasValue == true && PIEndDate.HasValue == true) && (PIStartDate.Value.Date <= DateTime.Now.Date && PIEndDate.Value.Date >= DateTime.Now.Date))
                {
                    return "Active";
                }
                else if (PIStartDate.HasValue == true && PIStartDate.Value.Date > DateTime.Now.Date)
                {
                    return "Future";
                }
                else if (PIEndDate.HasValue == true && PIEndDate.Value.Date < DateTime.Now.Date)
                {
                    return "Historical";
                }
                else
                {
                    return string.Empty;
                }
            }
        }


    }
}
