/*
 * Data message whose first number and first string are set at construction.
 */
using Formula.Infrastructure.Logis.Core.Models;

namespace Formula.Infrastructure.Logis.Models.Bases
{
    public class DataMessage : BaseDataMessage
    {
        public DataMessage(long? number1, string? string1)
        {
            Number1 = number1;
            String1 = string1;
        }
    }
}
