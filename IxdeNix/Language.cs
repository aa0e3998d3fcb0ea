/*
 * Languages numbered from zero, English first; Count comes last and equals four.
 */
namespace IxdeNix
{
    public enum Language
    {
        English,
        German,
        Lithuanian,
        Dutch,
        Count
    }
}
