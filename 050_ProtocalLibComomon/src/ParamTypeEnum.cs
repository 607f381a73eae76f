/*
 * A class with only an empty constructor and no members.
 */
namespace ProtocalLibComomon
{
    public class ParamTypeEnum
    {
        public ParamTypeEnum()
        {
        }
    }
}
