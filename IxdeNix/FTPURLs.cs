/*
 * Server addresses as string constants: a download folder, an ftp upload folder, an updates
 * folder, four scripts for adding, removing and checking keys and for checking updates, and two
 * key info files.
 */
namespace IxdeNix
{
    public struct FTPURLs
    {
        /// <summary>
        /// Every http entry below repeats this folder's text literally instead of building on
        /// MainDir, so moving the folder means editing each string.
        /// </summary>
        public const string MainDir = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/";
        /// <summary>
        /// The only ftp address; its path differs from the http entries.
        /// </summary>
        public const string MainDirUpload = "ftp://vendor-downloads.example/vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/";
        public const string MainDirZIPUpload = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/Updates/";
        public const string AddKeyPHP = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/AddKey.php";
        public const string RemoveKeyPHP = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/RemoveKey.php";
        public const string CheckKeyPHP = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/CheckKey.php";
        public const string CheckUpdatePHP = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/CheckUpdate.php";
        public const string KeyInfos = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/Keys.inf";
        public const string ActiveKeys = "http://www.vendor-downloads.example/fileadmin/DALVITIX-Dateien/Downloads/ProAsphalt/ActiveKeys.inf";
    }
}
