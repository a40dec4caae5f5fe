/*
 * Wraps a risk type detail row for binding, passing each RAT_ field through to the entity and
 * deriving a severity colour and a two-letter short code from it. Every constructor ends in
 * OnInitialised, which reads RAT_Risk and RAT_Type and fills RiskTypeColor and RAShortCode once.
 * The colour is kept only in this wrapper, while the short code is written back into the entity
 * through RAShortCode and so takes part in change tracking. With no Entity, the pass-through
 * getters return null or 0 and the setters do nothing.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Resource.Properties;
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskTypeDetailViewModel : BaseEntityWrapper<RiskTypeDetail>
    {
        /// <summary>
        /// Set through RiskTypeColor, whose setter never calls AddConditionalIsDirty, so a new
        /// colour does not mark the row dirty.
        /// </summary>
        KPI _riskTypeColor;
        string _raShortCode;
        /// <summary>
        /// Builds a two-letter code from the consequence type and a risk level that is expected in
        /// the range 1 to 6. Any other level, or a type outside the three handled, gives an empty
        /// string.
        /// </summary>
        string SetRiskShort(int riskType, int risk)
        {

            // Each type block returns inside its switch; a level outside 1 to 6 drops out of the
            // block and reaches the empty-string return at the end.
            if (riskType == (int)ConsequenceType.Potential)
            {
                // Example: type Potential with level 4 returns "OC" here, while level 7 matches no
                // case and leaves the switch.
                switch (risk)
                {
                    case 1:
                        return "VU";
                    case 2:
                        return "UL";
                    case 3:
                        return "RE";
                    case 4:
                        return "OC";
                    case 5:
                        return "LK";
                    case 6:
                        return "HL";
                }
            }
            // Reached only when the Potential block did not return, that is for another type or
            // for a Potential level outside 1 to 6.
            if (riskType == (int)ConsequenceType.Manageability)
            {
                switch (risk)
                {
                    case 1:
                        return "MR";
                    case 2:
                        return "MD";
                    case 3:
                        return "SV";
                    case 4:
                        return "MJ";
                    case 5:
                        return "CR";
                    case 6:
                        return "DS";
                }
            }
            // The same code "MR" also appears under Manageability at level 1, so a code alone does
            // not identify the type; compare the type as well.
            if (riskType == (int)ConsequenceType.Potential_likelihood)
            {
                switch (risk)
                {
                    case 1:
                        return "VL";
                    case 2:
                        return "LR";
                    case 3:
                        return "MR";
                    case 4:
                        return "SR";
                    case 5:
                        return "HR";
                    case 6:
                        return "VH";
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Severity colour by risk level: levels 1 and 2 are white, 3 and 4 yellow, 5 and 6 red.
        /// Anything else, such as 0 when there is no Entity, falls back to white.
        /// </summary>
        KPI GetColorBrush(int count)
        {
            // Example: RAT_Risk 4 gives Yellow, while a level of 7 or -1 hits the default and is
            // shown like levels 1 and 2.
            switch (count)
            {
                case 1:
                    return KPI.White;
                case 2:
                    return KPI.White;
                case 3: return KPI.Yellow;
                case 4: return KPI.Yellow;
                case 5: return KPI.Red;
                case 6: return KPI.Red;
                default: return KPI.White;
            }
        }
        #region entity prop
        /// <summary>
        /// Each pass-through property writes to Entity only when the value differs and then calls
        /// AddConditionalIsDirty, but raises PropertyChanged on every assignment while an Entity
        /// exists.
        /// </summary>
        public string RAT_ID
        {
            get { return Entity != null ? Entity.RAT_ID : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_ID, value)) { Entity.RAT_ID = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_ID); } }
        }
        public string RAT_Description
        {
            get { return Entity != null ? Entity.RAT_Description : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_Description, value)) { Entity.RAT_Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_Description); } }
        }
        public string RAT_ShortCode
        {
            get { return Entity != null ? Entity.RAT_ShortCode : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_ShortCode, value)) { Entity.RAT_ShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_ShortCode); } }
        }
        /// <summary>
        /// object.Equals compares the two boxed ints by value, so setting the same level again
        /// leaves the dirty state alone.
        /// </summary>
        public int RAT_Risk
        {
            get { return Entity != null ? Entity.RAT_Risk : 0; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_Risk, value)) { Entity.RAT_Risk = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_Risk); } }
        }
        public int RAT_Type
        {
            get { return Entity != null ? Entity.RAT_Type : 0; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_Type, value)) { Entity.RAT_Type = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_Type); } }
        }
        public string RAT_Definition
        {
            get { return Entity != null ? Entity.RAT_Definition : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_Definition, value)) { Entity.RAT_Definition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_Definition); } }
        }

        public string RAT_StatusForegroundColorCode
        {
            get { return Entity != null ? Entity.RAT_StatusForegroundColorCode : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_StatusForegroundColorCode, value)) { Entity.RAT_StatusForegroundColorCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_StatusForegroundColorCode); } }
        }
        public string RAT_StatusBackgroundColorCode
        {
            get { return Entity != null ? Entity.RAT_StatusBackgroundColorCode : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_StatusBackgroundColorCode, value)) { Entity.RAT_StatusBackgroundColorCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_StatusBackgroundColorCode); } }
        }
        public string RAT_StatusShortCode
        {
            get { return Entity != null ? Entity.RAT_StatusShortCode : null; }
            set { if (Entity != null) { if (!object.Equals(Entity.RAT_StatusShortCode, value)) { Entity.RAT_StatusShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RAT_StatusShortCode); } }
        }

        #endregion
        /// <summary>
        /// Both derived values are computed from RAT_Risk and RAT_Type at this point only; changing
        /// either property later does not recompute the colour or the short code.
        /// </summary>
        void OnInitialised()
        {
            // Example: RAT_Type Manageability with RAT_Risk 5 gives Red here and "CR" on the next
            // line.
            RiskTypeColor = GetColorBrush(RAT_Risk);
            // Written through the setter, so a code that differs from the one already in the
            // entity goes through AddConditionalIsDirty while the object is still being built.
            RAShortCode = SetRiskShort(RAT_Type, RAT_Risk);
        }

        /// <summary>
        /// Passes true as the isStartMarkingDirty position, the same as calling the next
        /// constructor with true.
        /// </summary>
        public RiskTypeDetailViewModel(RiskTypeDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Lets the caller choose isStartMarkingDirty; the other base arguments match the
        /// constructor above.
        /// </summary>
        public RiskTypeDetailViewModel(RiskTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true, so this path also ends in OnInitialised.
        /// </summary>
        public RiskTypeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new RiskTypeDetail and passes true as the third base argument, unlike the
        /// constructors that take an existing entity. If the new entity's RAT_Risk is 0, the colour
        /// comes from the default case as White and the code is empty, since no switch has a level
        /// 0.
        /// </summary>
        public RiskTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RiskTypeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public KPI RiskTypeColor
        {
            get { return _riskTypeColor; }
            set
            {
                _riskTypeColor = value;
                RaisePropertyChanged(() => RiskTypeColor);
            }
        }

        /// <summary>
        /// Unlike RiskTypeColor, this value is read from and written to the entity, so a changed
        /// code is stored with the row.
        /// </summary>
        public string RAShortCode
        {
            get { return Entity != null ? Entity.RAShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RAShortCode, value))
                    {
                        Entity.RAShortCode = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, but only when an Entity exists; with no
                    // Entity the assignment is dropped without notice.
                    RaisePropertyChanged(() => this.RAShortCode);
                }
            }
        }
    }
}
