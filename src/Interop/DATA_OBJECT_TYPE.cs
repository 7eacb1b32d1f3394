/*
 * Type tags that ConvertDataObject switches on to pick which managed value class wraps a native
 * value.
 */
namespace Zallarel.ExpertSystem.Interop
{
    internal enum DATA_OBJECT_TYPE : byte
    {
        FLOAT = 0,
        INTEGER = 1,
        SYMBOL = 2,
        STRING = 3,
        MULTIFIELD = 4,
        EXTERNAL_ADDRESS = 5,
        FACT_ADDRESS = 6,
        INSTANCE_ADDRESS = 7,
        INSTANCE_NAME = 8,

        RVOID = 175,
    }
}
