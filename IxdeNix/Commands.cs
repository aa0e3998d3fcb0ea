/*
 * One-byte command codes kept as constants in a struct with no instance data, so the type only
 * groups the values; GET and SET sit apart below 0x40, while the other codes fill 0x40–0x5E and
 * 0x60–0x70.
 */
namespace IxdeNix
{
  /// <summary>
  /// Being const, each value is copied into callers at compile time, so a changed code reaches
  /// other assemblies only after they are rebuilt.
  /// </summary>
  public struct Commands
  {
    public const byte GET = 0x3F;
    public const byte SET = 0x21;

    public const byte Firmwareversion = 0x40;
    public const byte FlashBytes = 0x41;
    public const byte Batterie = 0x42;
    public const byte GetDevNumber = 0x43;
    public const byte GetClockTime = 0x45;
    public const byte GPSData   = 0x4A;
    public const byte RawData   = 0x4B;
    public const byte RawDatas  = 0x4C;
    public const byte TravelingCurve  = 0x4D;
    public const byte Depth     = 0x4E;
    public const byte Max       = 0x4F;
    public const byte SwitchOver= 0x50;
    public const byte CalibDate  = 0x51;
    public const byte CalcMaxAndSend  = 0x52;
    public const byte ReflOffsets  = 0x53;
    public const byte Searchoffsets  = 0x54;
    public const byte GetPolynom  = 0x55;
    /// <summary>
    /// GetPolynom and SetRawDataSet both equal 0x55, so the byte alone does not tell them apart,
    /// and a switch over these constants can hold only one of them as a case label.
    /// </summary>
    public const byte SetRawDataSet  = 0x55;
    public const byte SetRawDataSets  = 0x56;
    public const byte CompassData  = 0x57;
    public const byte SetCompassOffsets  = 0x58;
    public const byte FilterHertz  = 0x59;
    public const byte FormatMeasData = 0x5A;
    public const byte FormatPrepData = 0x5B;
    public const byte ReflDALVITIX               = 0x5C;
    public const byte ReflCustomer          = 0x5D;
    public const byte ResetMeasCounter       = 0x5E;   
    
    public const byte Analog    = 0x60;
    public const byte SetFlashByte   = 0x61;
    public const byte StartMeasurement  = 0x62;
    public const byte SetDevNumber1   = 0x63;
    public const byte SetDevNumber2  = 0x64;
    public const byte SetClockTime  = 0x65;
    public const byte SetAmplification = 0x66;
    public const byte Beep      = 0x67;
    public const byte StartServiceMeasurement  = 0x68;
    public const byte TurnOff  = 0x69;
    public const byte SetReflector  = 0x6A;
    public const byte StartTestMeasurment  = 0x6B;
    public const byte WriteFlashBytes = 0x6C;
    public const byte CapacitorValues = 0x70;
  }
}
