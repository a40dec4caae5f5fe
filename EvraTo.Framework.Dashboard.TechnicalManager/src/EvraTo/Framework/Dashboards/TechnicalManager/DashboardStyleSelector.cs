/*
 * Picks a status icon template for a dashboard cell from its numeric value and column property
 * name. GetValue converts the value to double, stores it in the shared static convertedValue, then
 * switches on the name. RAG columns go to a threshold method that returns the green circle, amber
 * up arrow or red diamond template. Trend columns go to GetTrendTemplate. Each template is a
 * single static object, so every caller receiving it holds the same instance.
 */
using System;

namespace EvraTo.Framework.Dashboards.TechnicalManager
{
    public static class DashboardStyleSelector
    {
        /// <summary>
        /// Brush names copied into the templates below; a field's name need not match its string,
        /// as BrushAmber holds BrushOrange.
        /// </summary>
        private static string BrushRed = "BrushRed";
        private static string BrushGreen = "BrushGreen";
        private static string BrushYellow = "BrushYellow";
        private static string BrushAmber = "BrushOrange";

        /// <summary>
        /// These strings and the brush fields come before the templates because static initializers
        /// run in textual order; placed after them, the templates would capture null. Reassigning a
        /// public geometry field later leaves templates already built unchanged.
        /// </summary>
        public static string CrossGeometry = "CrossGeometry";
        public static string DiamondWithCircleGeometry = "DiamondWithCircleGeometry";
        public static string DiamondGeometry = "DiamondGeometry";
        public static string RightGeometry = "FullArrowGeometry";
        public static string CheckGeometry = "CheckGeometry";
        public static string CircleGeometry = "FilledCirleGeometry";
        public static string UpTriangleGeometry = "UpGeometry";

        /// <summary>
        /// Shared by all callers: GetValue overwrites it on every numeric call, and the
        /// three-argument Check reads it when no valueToCheck is passed.
        /// </summary>
        private static double convertedValue = 0;

        /// <summary>
        /// Changing a member of one of these shared objects changes what every later result using
        /// it shows.
        /// </summary>
        public static ReturnTemplateForPathButton redCross = new ReturnTemplateForPathButton()
        {
            Brush = BrushRed,
            Geometry = CrossGeometry,
            Height = 10,
            Width = 11
        };
        public static ReturnTemplateForPathButton redDiamond = new ReturnTemplateForPathButton()
        {
            Brush = BrushRed,
            Geometry = DiamondGeometry,
            Height = 14,
            Width = 9
        };
        public static ReturnTemplateForPathButton greenCircle = new ReturnTemplateForPathButton()
        {
            Brush = BrushGreen,
            Geometry = CircleGeometry,
            Height = 10,
            Width = 10
        };
        public static ReturnTemplateForPathButton greenTick = new ReturnTemplateForPathButton()
        {
            Brush = BrushGreen,
            Geometry = CheckGeometry,
            Height = 10,
            Width = 13
        };
        public static ReturnTemplateForPathButton yellowArrow = new ReturnTemplateForPathButton()
        {
            Brush = BrushYellow,
            Geometry = RightGeometry,
            Height = 9,
            Width = 14
        };
        public static ReturnTemplateForPathButton amberUpArrow = new ReturnTemplateForPathButton()
        {
            Brush = BrushAmber,
            Geometry = UpTriangleGeometry,
            Height = 10,
            Width = 12
        };

        /// <summary>
        /// Lower is better: with lowerValue 1 and upperValue 2, a value of 0.8 gives green, 1.5
        /// amber and 2.5 red. A null upperValue makes the lifted comparison false, so anything
        /// above lowerValue is red.
        /// </summary>
        private static ReturnTemplateForPathButton Check(double lowerValue, double? upperValue, double? valueToCheck = null)
        {
            if (!valueToCheck.HasValue)
                valueToCheck = convertedValue;

            if (valueToCheck <= lowerValue)
                return greenCircle;

            if (valueToCheck > lowerValue && valueToCheck <= upperValue)
                return amberUpArrow;

            return redDiamond;
        }

        /// <summary>
        /// Three-state flag mapping: -1 gives red, exactly 0 amber, and every other value, such as
        /// 1 or -2, green.
        /// </summary>
        private static ReturnTemplateForPathButton Check(double value, double? valueToCheck = null)
        {
            if (value == -1)
                return redDiamond;

            if (value == 0)
                return amberUpArrow;

            return greenCircle;
        }

        /// <summary>
        /// 3 and below is green, anything strictly between 3 and 4 (for example 3.5) amber, and 4
        /// or more red.
        /// </summary>
        private static ReturnTemplateForPathButton CheckOffHireDaysRAG(double value, double? valueToCheck = null)
        {
            if (value <= 3)
                return greenCircle;

            if (value > 3 && value < 4)
                return amberUpArrow;

            return redDiamond;
        }
        /// <summary>
        /// Fleet and vessel levels use different limits: 1.5 is amber at vessel level (1 to 2
        /// inclusive) but red at fleet level, where amber stops at 1.08.
        /// </summary>
        private static ReturnTemplateForPathButton CheckDefeciences(double value, bool isForVesselLevel)
        {
            if (!isForVesselLevel)
            {
                if (value <= 0.97)
                    return greenCircle;

                if (value > 0.97 && value <= 1.08)
                    return amberUpArrow;

                return redDiamond;
            }
            else
            {
                if (value < 1)
                    return greenCircle;

                if (value >= 1 && value <= 2)
                    return amberUpArrow;

                return redDiamond;
            }            
        }
        /// <summary>
        /// Green covers zero and below and amber starts above 0.01, so a value such as 0.005
        /// matches neither band and returns red.
        /// </summary>
        private static ReturnTemplateForPathButton CheckFuelEfficiency(double value)
        {
            if (value <= 0)
                return greenCircle;

            if (value > 0.01 && value <= 5)
                return amberUpArrow;

            return redDiamond;
        }

        /// <summary>
        /// Unlike CheckDefeciences, the true branch here is the vessel level; 3.5 is amber for a
        /// vessel but red otherwise, where amber ends at 3.03.
        /// </summary>
        private static ReturnTemplateForPathButton CheckOMVFindings(double value, bool isForVesselLevel)
        {
            if (isForVesselLevel)
            {
                if (value <= 3)
                    return greenCircle;

                if (value > 3 && value <= 4)
                    return amberUpArrow;

                return redDiamond;
            }
            else
            {
                if (value <= 2.9)
                    return greenCircle;

                if (value > 2.9 && value <= 3.03)
                    return amberUpArrow;

                return redDiamond;
            }
        }    

        /// <summary>
        /// At vessel level any positive value is amber and only a negative value reaches red;
        /// otherwise 0.24 is amber and 0.3 red.
        /// </summary>
        private static ReturnTemplateForPathButton CheckLTIF(double value, bool isForVesselLevel)
        {
            if (isForVesselLevel)
            {
                if (value == 0)
                    return greenCircle;

                if (value > 0)
                    return amberUpArrow;

                return redDiamond;
            }
            else
            {
                if (value <= 0.23)
                    return greenCircle;

                if (value > 0.23 && value <= 0.25)
                    return amberUpArrow;

                return redDiamond;
            }
        }

        /// <summary>
        /// Exactly 0 and anything from 91 up fall outside both bands and return green.
        /// </summary>
        private static ReturnTemplateForPathButton CheckCrewRetention(double value)
        {
            // Higher is better: 50 is red and 85 amber; negative values also miss both checks and
            // come back green.
            if (value > 0 && value < 80)
                return redDiamond;

            if (value >= 80 && value < 91)
                return amberUpArrow;

            return greenCircle;
        }      

        /// <summary>
        /// Higher is better: 2.5 gives red, 3.5 amber, and 4 or more green.
        /// </summary>
        private static ReturnTemplateForPathButton CheckRightShip(double value)
        {
            if (value < 3)
                return redDiamond;

            else if (value >= 3 && value < 4)
                return amberUpArrow;
            else
                return greenCircle;
        }

        /// <summary>
        /// -12 gives red, -5 amber, and 0 or more green.
        /// </summary>
        private static ReturnTemplateForPathButton CheckOpex(double value)
        {
            if (value < -10)
                return redDiamond;

            if (value >= -10 && value < 0)
                return amberUpArrow;

            return greenCircle;
        }

        /// <summary>
        /// A value between 0.002 and 0.003, such as 0.0025, is in neither the green nor the amber
        /// band and returns red.
        /// </summary>
        private static ReturnTemplateForPathButton CheckCrewOverdue(double value)
        {
            if (value <= 0.002)
                return greenCircle;

            if (value > 0.003 && value <= 0.006)
                return amberUpArrow;

            return redDiamond;
        }       

        /// <summary>
        /// Only exactly 0 is green; 0.005, any negative value and anything over 1 all return red.
        /// </summary>
        private static ReturnTemplateForPathButton CheckCriticalPms(double value)
        {
            if (value == 0)
                return greenCircle;

            if (value > 0.01 && value <= 1)
                return amberUpArrow;

            return redDiamond;
        }
        /// <summary>
        /// Two states only: 3.3 and below is green, everything above is red, with no amber result.
        /// </summary>
        private static ReturnTemplateForPathButton CheckMedicalIllness(double value)
        {
            if (value <= 3.3)
                return greenCircle;

            else
                return redDiamond;
        }
        

        /// <summary>
        /// Zero gives the yellow arrow whichever way the flag is set. With the flag true, 2 gives
        /// the red cross and -2 the green tick; with it false, the result is reversed.
        /// </summary>
        public static ReturnTemplateForPathButton GetTrendTemplate(double trendValue, bool isPositiveNegativeTrend)
        {
            if (trendValue == 0)
                return yellowArrow;
            else if (isPositiveNegativeTrend)
            {
                //if greater then 0 then bad
                return trendValue > 0 ? redCross : greenTick;
            }

            else
            {
                //less then 0 is bad
                return trendValue > 0 ? greenTick : redCross;
            }
        }

        public static ReturnTemplateForPathButton GetValue(object value, string propertyName , bool isForVesselLevel)
        {
            ReturnTemplateForPathButton returnTemplateForPath = null;

            // Strings are skipped before conversion, so numeric text such as "5" yields null
            // rather than a template.
            if (value != null && !(value is string))
            {
                convertedValue = Convert.ToDouble(value);

                switch (propertyName)
                {
                    // These five columns share the -1, 0, other flag rule.
                    case "PscDetentionsRAG":
                    case "SeriousIncidentsRAG":
                    case "OmvRejectionsRAG":
                    case "OverdueTechnicalInspectionRAG":
                    case "EmissionsRAG":
                        return Check(convertedValue,null);
                    case "OffHireDays":
                    case "OffHireDaysKPI":
                        return CheckOffHireDaysRAG(convertedValue);
                    case "PSCDeficienciesRAG":
                        return CheckDefeciences(convertedValue, isForVesselLevel);                        
                    case "LTIFRAG":
                        return CheckLTIF(convertedValue, isForVesselLevel);
                    case "RightShipRAG":
                        return CheckRightShip(convertedValue);
                    case "OmvFindingsRAG":
                        return CheckOMVFindings(convertedValue, isForVesselLevel);
                    case "OpexRAG":
                        return CheckOpex(convertedValue);
                    case "CrewRetentionRAG":
                        return CheckCrewRetention(convertedValue);
                    case "CrewOverdueRAG":
                        return CheckCrewOverdue(convertedValue);
                    case "MedicalIllnessRAG":
                        return CheckMedicalIllness(convertedValue);
                    case "CriticalPmsRAG":
                        return CheckCriticalPms(convertedValue);
                    case "FuelEfficiencyRAG":
                        return CheckFuelEfficiency(convertedValue);
                    // Trend columns where a rise counts as bad, so a positive value gets the red
                    // cross.
                    case "SeriousIncidentsTrend":
                    case "PSCDetentionsTrend":
                    case "PSCDeficienciesTrend":
                    case "LTIFTrend":
                    case "OffHireDaysTrend":
                    case "OmvFindingsTrend":
                    case "OmvRejectionsTrend":
                    case "OverdueTechnicalInspectionTrend":
                    case "CrewOverdueTrend":
                    case "MedicalIllnessTrend":
                    case "EmissionsTrend":
                        return GetTrendTemplate(convertedValue, true);

                    // Trend columns where a rise counts as good, so a positive value gets the
                    // green tick.
                    case "RightShipTrend":
                    case "OpexTrend":
                    case "CrewRetentionTrend":
                    case "FuelEfficiencyTrend":
                    case "CriticalPmsTrend":
                        return GetTrendTemplate(convertedValue, false);
                }
            }

            // Still null here when the value was null or a string, or when no case matched the
            // name.
            return returnTemplateForPath;
        }
    }

    /// <summary>
    /// Mutable holder for one icon's brush name, geometry name and size; the instances
    /// DashboardStyleSelector hands out are shared.
    /// </summary>
    public class ReturnTemplateForPathButton
    {
        public string Brush;
        public string Geometry;
        public double Height { get; set; }
        public double Width { get; set; }        
    }
}
