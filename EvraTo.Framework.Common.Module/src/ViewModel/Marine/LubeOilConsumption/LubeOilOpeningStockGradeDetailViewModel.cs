/*
 * Extends the vessel grade detail wrapper with an editable current ROB, kept alongside a list of
 * consumption and ROB detail records for this grade. The constructor seeds an opening-ROB and a
 * current-ROB record and registers a rule against negative values. Each real change to CurrentRob
 * then copies its value and the grade's UnitId into every ROB record of this grade, and Cleanup
 * empties and releases that list.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class LubeOilOpeningStockGradeDetailViewModel : VesselLubeOilGradeDetailViewModel
    {
        /// <summary>
        /// This value is kept in this class, not on the wrapped entity, so it starts null on every
        /// new instance.
        /// </summary>
        private decimal? _currentRob;

        private List<LubeOilGradeConsumptionRobDetail> _consumptionAndRobData;

        public LubeOilOpeningStockGradeDetailViewModel(VesselLubeOilGradeDetail entity, INavigationContext context)
            : base(entity, context)
        {
            //Add an opening rob and a current rob record for this grade with the rob attribute and its unit. They are updated when this grade's current rob changes.
            if (ConsumptionAndRobData == null)
            {
                ConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetail>();
            }
            ConsumptionAndRobData.Add(new LubeOilGradeConsumptionRobDetail { GrdId = GrdId, MlaIdSourceType = EnumsHelper.GetKeyValue(LubeOilConsumptionSourceType.OpeningRob), MlaIdAttribute = EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob), AttributeNumericValue = CurrentRob, UnitId = UnitId });
            ConsumptionAndRobData.Add(new LubeOilGradeConsumptionRobDetail { GrdId = GrdId, MlaIdSourceType = EnumsHelper.GetKeyValue(LubeOilConsumptionSourceType.CurrentRob), MlaIdAttribute = EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob), AttributeNumericValue = CurrentRob, UnitId = UnitId });

            AddValidation();
        }

        public decimal? CurrentRob
        {
            get { return _currentRob; }
            set
            {
                // Set is used as a change test: dirtiness and the record update happen only when
                // the value differs, so reassigning the same number does nothing further.
                if (Set(() => CurrentRob, ref _currentRob, value))
                {
                    AddConditionalIsDirty();
                    OnCurrentRobChanged();
                }
            }
        }

        public List<LubeOilGradeConsumptionRobDetail> ConsumptionAndRobData
        {
            get { return _consumptionAndRobData; }
            set { Set(() => ConsumptionAndRobData, ref _consumptionAndRobData, value); }
        }

        private void OnCurrentRobChanged()
        {
            if (ConsumptionAndRobData == null)
            {
                ConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetail>();
            }
            // The filter matches on grade and attribute only, so both the opening-ROB and
            // current-ROB records are caught; setting CurrentRob to 12.5 writes 12.5 and the
            // current UnitId into both.
            var rob = ConsumptionAndRobData.Where(x => x.GrdId == GrdId && x.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob));
            if (rob != null && rob.Any())
            {
                rob.ToList().ForEach(x =>
                {
                    x.AttributeNumericValue = CurrentRob;
                    x.UnitId = UnitId;
                });
            }
            else
            {
                // This branch runs when the list holds no ROB record for the current GrdId, for
                // instance after the list was replaced or GrdId changed since construction. The
                // pair is then recreated, and records under an earlier GrdId stay in the list.
                ConsumptionAndRobData.Add(new LubeOilGradeConsumptionRobDetail { GrdId = GrdId, MlaIdSourceType = EnumsHelper.GetKeyValue(LubeOilConsumptionSourceType.OpeningRob), MlaIdAttribute = EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob), AttributeNumericValue = CurrentRob, UnitId = UnitId });
                ConsumptionAndRobData.Add(new LubeOilGradeConsumptionRobDetail { GrdId = GrdId, MlaIdSourceType = EnumsHelper.GetKeyValue(LubeOilConsumptionSourceType.CurrentRob), MlaIdAttribute = EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob), AttributeNumericValue = CurrentRob, UnitId = UnitId });
            }
        }

        private void AddValidation()
        {
            // A null CurrentRob compares false against 0 and so passes this check, while a value
            // such as -0.5 produces the message.
            AddPropertyValidation(() => CurrentRob, () => { if (CurrentRob < 0) { return "Please enter current ROB greater than or equal to 0."; } return string.Empty; });
        }

        public override void Cleanup()
        {
            if (_consumptionAndRobData != null)
            {
                // Clear empties the list object itself, so any other holder of the reference
                // returned by ConsumptionAndRobData sees it emptied too.
                _consumptionAndRobData.Clear();
                _consumptionAndRobData = null;
            }
            base.Cleanup();
        }
    }
}
