/*
 * Registry path parts that each end in a backslash, so they join by plain concatenation, e.g.
 * MainKeyCurrentUser + SubKeyCalculation + SubKeySettings gives a full key path under the current
 * user.
 */
namespace IxdeNix
{
    /// <summary>
    /// Registry folder strings
    /// 
    /// </summary>
	public struct RegKeys
	{
        public const string MainKeyCurrentUser = @"HKEY_CURRENT_USER\";
        public const string MainKeyLocalMachine = @"HKEY_LOCAL_MACHINE\";
        public const string SubKeyTransfer = @"Software\DALVITIX GmbH\DALVITIX-Projektsoftware\";
        public const string SubKeyCalibration = @"Software\DALVITIX GmbH\KalibrierSoftware\";
        public const string SubKeyCalculation = @"Software\DALVITIX GmbH\DALVITIX-ProAsphalt\";
        public const string SubKeyPreset = @"Output\Presets\";
        public const string SubKeySettings = @"GeneralSettings\";
        public const string SubKeyPaths = @"Paths\";
        /// <summary>
        /// A separate software key, not nested under the other subkeys.
        /// </summary>
        public const string TimeLimit = @"Software\TLSoft\";
	}
}
