/*
 * Error codes for files, PDF output, the TX unit, the port, the motor and general failures, each a
 * distinct single bit of a uint; bit 11 and bits 21–23 and 28–31 are unused.
 */
namespace IxdeNix
{
    public struct ErrorTyp
    {

        /// <summary>
        /// Values are bit flags in a uint. Codes can be ORed together and tested with AND.
        /// </summary>
        public const uint None = 0;
        public const uint Open_T3Dat = 0x00000001;
        public const uint Read_T3Dat = 0x00000002;
        public const uint Permission_Denied = 0x00000004;
        public const uint Write_T3Dat = 0x00000008;
        public const uint Close_T3Dat = 0x00000010;
        public const uint Create_PDF = 0x00000020;
        public const uint Print_PDF = 0x00000040;
        public const uint T3_Already_Exists = 0x00000080;
        /// <summary>
        /// The TX codes take bits 18–20, just above the motor bits 12–17, so they are listed out of
        /// numeric order without overlapping.
        /// </summary>
        public const uint TX_Not_Connected = 0x00040000;
        public const uint TX_Get_Offset = 0x00080000;
        public const uint TX_Drawing_Pic = 0x00100000;
        public const uint Port_Not_Defined = 0x00000100;
        public const uint Port_Closed = 0x00000200;
        public const uint Port_Invalid_Operation = 0x00000400;
        public const uint Motor_Not_Connected = 0x00001000;
        public const uint Motor_Waiting_Failed = 0x00002000;
        public const uint Motor_Endswitch = 0x00004000;
        public const uint Motor_GO_X0Z0 = 0x00008000;
        public const uint Motor_GO_To_Depth = 0x00010000;
        public const uint Motor_Abort = 0x00020000;

        /// <summary>
        /// Example: Port_Closed | Timeout gives 0x01000200, and ANDing that with Timeout leaves a
        /// nonzero result.
        /// </summary>
        public const uint Timeout = 0x01000000;
        public const uint IOExcept = 0x02000000;
        public const uint Measurement = 0x04000000;
        public const uint Checksum = 0x08000000;
    }
}
