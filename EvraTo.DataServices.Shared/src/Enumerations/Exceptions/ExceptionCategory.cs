/*
 * Lists the error categories, each tagged through EnumExceptionData with a user-facing message and
 * a string code. The codes step by 1000 in member order, from "1000" for the first member to
 * "10000" for the last.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Exceptions
{
    public enum ExceptionCategory
    {
        /// <summary>
        /// Declared first, so it takes the value 0. It is therefore what
        /// default(ExceptionCategory), or an unset field of this type, reads as.
        /// </summary>
        [EnumExceptionData(Message = "An unexpected error has occurred.", Code = "1000")]
        UnexpectedError,
        [EnumExceptionData(Message = "A security error was detected.", Code = "2000")]
        SecurityError,
        [EnumExceptionData(Message = "An input format error was detected.", Code = "3000")]
        InputFormatError,
        [EnumExceptionData(Message = "A database exception has occurred.", Code = "4000")]
        DatabaseError,
        [EnumExceptionData(Message = "A ORM validation exception was detected.", Code = "5000")]
        ValidationError,
        [EnumExceptionData(Message = "A Business Level error was detected.", Code = "6000")]
        BusinessError,
        [EnumExceptionData(Message = "Cloud storage error was detected.", Code = "7000")]
        AmazonS3Exception,
        [EnumExceptionData(Message = "File not found.", Code = "8000")]
        AmazonS3FileNotFound,
        /// <summary>
        /// Shares its message with AmazonS3FileNotFound, so only the code ("9000" here, "8000"
        /// there) tells the two apart.
        /// </summary>
        [EnumExceptionData(Message = "File not found.", Code = "9000")]
        FileNotFound,
        [EnumExceptionData(Message = "Directory not found.", Code = "10000")]
        DirectoryNotFound
    }
}
