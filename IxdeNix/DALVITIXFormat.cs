/*
 * Field identifiers numbered from zero; Count comes last and equals ten.
 */
namespace IxdeNix
{
    public enum DALVITIXFormat
    {
        Unit,
        Date,
        Meastime,
        Location,
        Depth,
        Refl,
        Layer,
        Axis,
        GPS,
        ErrorCode,
        Count
    }
}
