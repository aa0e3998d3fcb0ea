/*
 * Answer codes numbered from zero, OK first; Count comes last and equals eight.
 */
namespace IxdeNix
{
    public enum WebRequestAnswer
    {
        OK,
        NotFound,
        UpToDate,
        ServerHasNew,
        ClientHasNew,
        NoConnection,
        KeyAlreadyInUse,
        KeyIsNotActive,
        Count
    }
}
