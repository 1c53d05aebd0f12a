/*
 * Defines three structure kinds; NONE is first, so it is the default value.
 */
namespace MelnoVel
{
    public enum EProtocolStructureType
    {
        NONE,
        STRUCT,
        ENUM
    }
}
