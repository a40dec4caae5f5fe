/*
 * Stores regular expression patterns in the KeyValue of EnumValueData, with Name repeating the
 * member identifier. The last three members carry no attribute and so no pattern.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum RegexType
    {
        [EnumValueData(Name = "EmailRegex", KeyValue = @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])?@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$")]
        EmailRegex,

        [EnumValueData(Name = "CoyIdRegex", KeyValue = @"^[A-Za-z0-9][A-Za-z0-9]*$")]
        CoyIdRegex,

        /// <summary>
        /// This accepts any non-empty text unless it consists only of digits and non-word
        /// characters. "a1" matches, while "123" and "--" do not.
        /// </summary>
        [EnumValueData(Name = "SingleCharacterRegex", KeyValue = @"^(?![\d\W]+$).+")]
        SingleCharacterRegex,

        [EnumValueData(Name = "NumberRegex", KeyValue = @"^\d+$")]
        NumberRegex,

        [EnumValueData(Name = "AlphanumericWithoutSpecialCharacters", KeyValue = @"^[A-Za-z0-9-\S][^\`|\~|\!|\@|\#|\$|\%|\^|\&|\*|\(|\)|\+|\=|\[|\{|\]|\}|\||\\|\'|\<|\,|\.|\>|\?|\/|\"" |\;|\:|\s]*$")]
        AlphanumericWithoutSpecialCharacters,

        /// <summary>
        /// This allows an optional leading minus, then digits, then an optional fraction. "-12.5"
        /// matches, while ".5" and "12." do not.
        /// </summary>
        [EnumValueData(Name = "RealNumberRegex", KeyValue = @"^-?[0-9]\d*(\.\d+)?$")]
        RealNumberRegex,

        [EnumValueData(Name = "AlphabetsRegex", KeyValue = @"^[\p{L}a-zA-Z()'-.\s]+$")]
        AlphabetsRegex,

        /// <summary>
        /// The * quantifier lets an empty string match, as well as any mix of letters, digits,
        /// whitespace and commas.
        /// </summary>
        [EnumValueData(Name = "AlphanumericRegex", KeyValue = @"^[a-zA-Z0-9\s,]*$")]
        AlphanumericRegex,

        /// <summary>
        /// This is a plain string, not a verbatim one, but it holds no backslashes, so it reads the
        /// same. "(01) 234-567" matches.
        /// </summary>
        [EnumValueData(Name = "ContactNumberRegex", KeyValue = "^[0-9*#+() -]+$")]
        ContactNumberRegex,
        /// <summary>
        /// Email, EmailPattern and EmailId take the values 9, 10 and 11, straight after
        /// ContactNumberRegex at 8, and none of them has an attribute.
        /// </summary>
        Email = 9,
        EmailPattern = 10,
        EmailId = 11,
    }
}
