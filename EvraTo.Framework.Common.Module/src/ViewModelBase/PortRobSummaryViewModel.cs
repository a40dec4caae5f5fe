/*
 * Wraps a PortRobSummary entity for binding, exposing its Rob, consumption, bunkering and capacity
 * figures as nullable decimal properties that read from and write to the entity. Each
 * entity-backed setter writes only when an entity is present, calls AddConditionalIsDirty only
 * when the value actually changes, and raises a change notification either way. OnInitialised
 * derives a second set of display values from those figures: a sign flag and an absolute magnitude
 * for inbound, outbound and port consumption and for the net bunkered quantity. These are held in
 * local fields rather than on the entity. SetNewLine separately rebuilds the Description text with
 * a line break before each opening parenthesis.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortRobSummaryViewModel : BaseEntityWrapper<PortRobSummary>
    {
        /// <summary>
        /// Backing fields for the values OnInitialised derives, plus _descriptionNewLine written by
        /// SetNewLine. None of them are stored on the entity, so setting them never reaches
        /// AddConditionalIsDirty.
        /// </summary>
        private string _descriptionNewLine;
        private decimal? _finalCalculatedPortConsumption;
        private bool _isNegativeCalculatedPortConsumption;
        private decimal? _finalCalculatedOutBoundConsumption;
        private bool _isNegativeCalculatedOutBoundConsumption;
        private decimal? _finalCalculatedInboundConumption;
        private bool _isNegativeCalculatedInboundConumption;
        private decimal? _calculatedBunkeredQty;
        private bool _isCalculatedBunkeredQtyIsNegative;

        /// <summary>
        /// Pattern shared by every entity-backed property down to CalculatedPortConsumption: with
        /// no entity the getter yields null and the setter does nothing, not even notify.
        /// Object.Equals compares the boxed values, so null against null counts as equal, and 1.0
        /// against 1.00 also counts as equal because decimal equality ignores scale.
        /// </summary>
        public decimal? EospRob
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.EospRob;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EospRob, value))
                    {
                        this.Entity.EospRob = value;
                        // Only a real change reaches dirty tracking; assigning the value already
                        // held leaves it untouched.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment while an entity exists.
                    this.RaisePropertyChanged(() => this.EospRob);
                }
            }
        }
        public decimal? InitialRob
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.InitialRob;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InitialRob, value))
                    {
                        this.Entity.InitialRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InitialRob);
                }
            }
        }
        public decimal? FinalRob
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.FinalRob;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FinalRob, value))
                    {
                        this.Entity.FinalRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FinalRob);
                }
            }
        }
        public decimal? FaopRob
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.FaopRob;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FaopRob, value))
                    {
                        this.Entity.FaopRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FaopRob);
                }
            }
        }
        public decimal? InboundConumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.InboundConumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InboundConumption, value))
                    {
                        this.Entity.InboundConumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InboundConumption);
                }
            }
        }
        public decimal? OutBoundConsumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.OutBoundConsumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OutBoundConsumption, value))
                    {
                        this.Entity.OutBoundConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OutBoundConsumption);
                }
            }
        }
        public decimal? PortConsumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.PortConsumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PortConsumption, value))
                    {
                        this.Entity.PortConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortConsumption);
                }
            }
        }
        public decimal? BunkeredQty
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.BunkeredQty;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BunkeredQty, value))
                    {
                        this.Entity.BunkeredQty = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BunkeredQty);
                }
            }
        }
        public decimal? Capacity
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.Capacity;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Capacity, value))
                    {
                        this.Entity.Capacity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Capacity);
                }
            }
        }
        /// <summary>
        /// Subtracted in OnInitialised from both CalculatedPortConsumption and BunkeredQty before
        /// their signs and magnitudes are worked out.
        /// </summary>
        public decimal? DeBunkeredQty
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.DeBunkeredQty;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DeBunkeredQty, value))
                    {
                        this.Entity.DeBunkeredQty = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeBunkeredQty);
                }
            }
        }
        /// <summary>
        /// Used directly by OnInitialised as the source of the inbound sign flag and magnitude;
        /// nothing is subtracted from it, unlike port consumption.
        /// </summary>
        public decimal? CalculatedInboundConumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.CalculatedInboundConumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CalculatedInboundConumption, value))
                    {
                        this.Entity.CalculatedInboundConumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CalculatedInboundConumption);
                }
            }
        }
        public decimal? CalculatedOutBoundConsumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.CalculatedOutBoundConsumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CalculatedOutBoundConsumption, value))
                    {
                        this.Entity.CalculatedOutBoundConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CalculatedOutBoundConsumption);
                }
            }
        }
        /// <summary>
        /// Holds only the entity's raw figure; the displayed port value is this minus
        /// DeBunkeredQty, computed in OnInitialised.
        /// </summary>
        public decimal? CalculatedPortConsumption
        {
            get
            {
                return this.Entity == null ? default(decimal?) : this.Entity.CalculatedPortConsumption;
            }
            set
            {
                if(this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CalculatedPortConsumption, value))
                    {
                        this.Entity.CalculatedPortConsumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CalculatedPortConsumption);
                }
            }
        }
        
        /// <summary>
        /// Derives the display values once from the current entity figures; with no entity every
        /// derived property keeps its default of null or false. The entity setters above do not
        /// call it, so later edits to the source figures leave the derived values as they were
        /// until it runs again.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity != null)
            {
                // Null inputs count as zero, and the result is null only when both are zero or
                // null. For example, CalculatedPortConsumption 12.5 and DeBunkeredQty 2 give 10.5,
                // while null and 3 give -3.
                var portConsumption = CalculatedPortConsumption.GetValueOrDefault() != 0 || DeBunkeredQty.GetValueOrDefault() != 0
                                          ? CalculatedPortConsumption.GetValueOrDefault() - DeBunkeredQty.GetValueOrDefault()
                                          : default(decimal?);
                // Same rule for the net bunkered quantity: BunkeredQty 0 with DeBunkeredQty 5
                // gives -5, while 5 and 5 give 0 rather than null because an input is nonzero.
                var bunkeredQty = BunkeredQty.GetValueOrDefault() != 0 || DeBunkeredQty.GetValueOrDefault() != 0
                                      ? BunkeredQty.GetValueOrDefault() - DeBunkeredQty.GetValueOrDefault()
                                      : default(decimal?);
                // These are lifted comparisons, so a null value compares false and a missing
                // figure never sets a negative flag.
                IsNegativeCalculatedInboundConumption = CalculatedInboundConumption < 0;
                IsNegativeCalculatedOutBoundConsumption = CalculatedOutBoundConsumption < 0;
                IsNegativeCalculatedPortConsumption = portConsumption < 0;
                IsCalculatedBunkeredQtyIsNegative = bunkeredQty < 0;
                // Zero and null both become null, and otherwise the sign is dropped, so the -3
                // from the example shows as 3 with IsNegativeCalculatedPortConsumption true.
                FinalCalculatedPortConsumption = portConsumption.GetValueOrDefault() == 0 ? default(decimal?) : Math.Abs(portConsumption.GetValueOrDefault());
                FinalCalculatedInboundConumption = CalculatedInboundConumption.GetValueOrDefault() == 0 ? default(decimal?) : Math.Abs(CalculatedInboundConumption.GetValueOrDefault());
                FinalCalculatedOutBoundConsumption = CalculatedOutBoundConsumption.GetValueOrDefault() == 0 ? default(decimal?) : Math.Abs(CalculatedOutBoundConsumption.GetValueOrDefault());
                // Unlike the three lines above, a zero here stays 0 and only a null net quantity
                // maps to null: BunkeredQty 5 with DeBunkeredQty 5 shows 0, while -5 shows 5 with
                // the negative flag set.
                CalculatedBunkeredQty = bunkeredQty == null ? default(decimal?) : Math.Abs(bunkeredQty.Value);
            }
        }

        /// <summary>
        /// Rebuilds _descriptionNewLine from Description, inserting a line break before every '('
        /// and dropping the single character just before it. For example "Fuel Oil (HFO)" becomes
        /// "Fuel Oil", a newline, then "(HFO)". An empty Description gives an empty result, and no
        /// change notification is raised.
        /// </summary>
        public void SetNewLine()
        {
            // Reset first so repeated calls rebuild from scratch instead of appending to the
            // previous result.
            _descriptionNewLine = "";
            for (int i = 0; i < Description.Length; i++)
            {
                // The bounds check stops the lookahead at the last character. Whatever precedes a
                // '(' is skipped, including another '(', so "((" keeps only the second one,
                // preceded by a newline.
                if (i < Description.Length - 1 && Description[i + 1] == '(')
                {
                    continue;
                }
                if (Description[i] == '(')
                {
                    // The break goes in before the parenthesis, which the next statement then
                    // appends.
                    _descriptionNewLine += "\n";
                }
                _descriptionNewLine += Description[i];
            }            
        }


        /// <summary>
        /// Derived display properties from here down: their setters always notify, with no equality
        /// check, and touch neither the entity nor dirty tracking.
        /// </summary>
        public decimal? FinalCalculatedPortConsumption
        {
            get { return _finalCalculatedPortConsumption; }
            set
            {
                _finalCalculatedPortConsumption = value;
                RaisePropertyChanged(() => FinalCalculatedPortConsumption);
            }
        }

        /// <summary>
        /// Set by OnInitialised from CalculatedPortConsumption minus DeBunkeredQty, not from the
        /// raw entity figure alone.
        /// </summary>
        public bool IsNegativeCalculatedPortConsumption
        {
            get { return _isNegativeCalculatedPortConsumption; }
            set
            {
                _isNegativeCalculatedPortConsumption = value;
                RaisePropertyChanged(() => IsNegativeCalculatedPortConsumption);
            }
        }

        /// <summary>
        /// Absolute outbound figure, or null when the entity figure was zero or null; the sign is
        /// carried by IsNegativeCalculatedOutBoundConsumption.
        /// </summary>
        public decimal? FinalCalculatedOutBoundConsumption
        {
            get { return _finalCalculatedOutBoundConsumption; }
            set
            {
                _finalCalculatedOutBoundConsumption = value;
                RaisePropertyChanged(() => FinalCalculatedOutBoundConsumption);
            }
        }

        public bool IsNegativeCalculatedOutBoundConsumption
        {
            get { return _isNegativeCalculatedOutBoundConsumption; }
            set
            {
                _isNegativeCalculatedOutBoundConsumption = value;
                RaisePropertyChanged(() => IsNegativeCalculatedOutBoundConsumption);
            }
        }

        /// <summary>
        /// Absolute inbound figure, or null when the entity figure was zero or null; the sign is
        /// carried by IsNegativeCalculatedInboundConumption.
        /// </summary>
        public decimal? FinalCalculatedInboundConumption
        {
            get { return _finalCalculatedInboundConumption; }
            set
            {
                _finalCalculatedInboundConumption = value;
                RaisePropertyChanged(() => FinalCalculatedInboundConumption);
            }
        }

        public bool IsNegativeCalculatedInboundConumption
        {
            get { return _isNegativeCalculatedInboundConumption; }
            set
            {
                _isNegativeCalculatedInboundConumption = value;
                RaisePropertyChanged(() => IsNegativeCalculatedInboundConumption);
            }
        }

        /// <summary>
        /// Magnitude of BunkeredQty minus DeBunkeredQty, paired with
        /// IsCalculatedBunkeredQtyIsNegative for the sign; it can hold 0, unlike the other derived
        /// magnitudes.
        /// </summary>
        public decimal? CalculatedBunkeredQty
        {
            get { return _calculatedBunkeredQty; }
            set
            {
                _calculatedBunkeredQty = value;
                RaisePropertyChanged(() => CalculatedBunkeredQty);
            }
        }

        /// <summary>
        /// True only when the net bunkered quantity computed in OnInitialised was below zero.
        /// </summary>
        public bool IsCalculatedBunkeredQtyIsNegative
        {
            get { return _isCalculatedBunkeredQtyIsNegative; }
            set
            {
                _isCalculatedBunkeredQtyIsNegative = value;
                RaisePropertyChanged(() => IsCalculatedBunkeredQtyIsNegative);
            }
        }
    }
}
