/*
 * Nests ComReturnResult, whose codes start at OK = 1, so the default value 0 names no member.
 */
namespace ProgramDown.ClassBase
{
    internal class ReturnResult
    {
        public ReturnResult()
        {
        }

        public enum ComReturnResult : int
        {
            OK = 1,
            FILE_EXTEN_UN_SUPORT = 2,
            FILE_LAYOUT_ERROR = 3,
            FILE_LINE_CHECK_ERROR = 4,
            FILE_IS_NOT_FOR_MCU = 5,
        }
    }
}
