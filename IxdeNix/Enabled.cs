using System;

namespace IxdeNix 
{
    /// <summary>
    /// Boolean-like enumeration for on/off switches. See also <see cref="State"/>.
    /// </summary>
    /// <seealso cref="State"/>
	public enum Enabled
	{
        /// <summary>
        /// Disabled.
        /// </summary>
        False,
        /// <summary>
        /// Enabled.
        /// </summary>
        True,
        /// <summary>
        /// False is 0 and True is 1, so casting a bool's 0/1 value gives the matching member.
        /// </summary>
        Count
	}
}
