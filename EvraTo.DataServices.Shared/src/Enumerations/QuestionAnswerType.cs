/*
 * Answer types a question can take; members stay distinct even where names are alike, such as
 * YesNo and YesNoType, numbering 0 for Date to 18 for Dropdown.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum QuestionAnswerType
    {
        Date,
        UserDefined,
        YesNoType,
        Boolean,
        BoolenControl,
        YesNo,
        DateTimeControl,
        DrodownType,
        DropDownControl,
        Number,
        NumericControl,
        NumericType,
        Text,
        TextType,
        TextboxControl,
        UserDefinedList,
        UserDefinedListAnswer,
        UserDefinedListType,
        Dropdown,
    }
}
