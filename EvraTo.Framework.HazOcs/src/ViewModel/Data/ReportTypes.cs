/*
 * Holds one report type as four strings. The description and class id are optional and default to
 * empty strings, and all four stay publicly settable after construction.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class ReportTypes
    {
        public string TypeId { get; set; }

        public string TypeName { get; set; }

        public string TypeDesc { get; set; }

        public string ClassId { get; set; }

        public ReportTypes(string typeId, string typeName, string typeDesc = "", string classId =  "" )
        {
            TypeId = typeId;
            TypeName = typeName;
            TypeDesc = typeDesc;
            ClassId = classId;
        }

    }
}
