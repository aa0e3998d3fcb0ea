namespace PELMEVO.Properties
{
    /// <summary>
    /// Names the assembly whose resource set the Excel classes open; no key of it is read.
    /// </summary>
    internal class Resources
    {
    }
}
