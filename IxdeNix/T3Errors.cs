namespace IxdeNix
{
    /// <summary>
    /// Error byte in T3 measurements.
    /// </summary>
    /// <example>
    /// <code>
    /// if (bError == T3Errors.None)
    ///     lblMeasStatus.Text = "mangelfrei"; // measurement data good
    /// else
    ///     if ((bError & T3Errors.NoReflector) != 0) // use BIT-masking
    ///         lblMeasStatus.Text = "Reflektor fehlt"; // no reflector found
    /// </code>
    /// </example>
    public struct T3Errors
    {
        /// <summary>
        /// Error free measurement.
        /// </summary>
        public const byte None = 0;
        /// <summary>
        /// External interference.
        /// </summary>
        public const byte ExternalInterference = 1; // Fremdeinf.
        /// <summary>
        /// No reflector found.
        /// </summary>
        public const byte NoReflector = 2; // Reflektor falsch
        /// <summary>
        /// Measurement position too far from reflector position.
        /// </summary>
        public const byte MaxWrongPos = 4; //Messung nicht im Reflektor Bereich
        /// <summary>
        /// TX unit was moved too fast.
        /// </summary>
        public const byte TooFast1 = 8; //Messung zu schnell
        /// <summary>
        /// Each error is a single bit in one byte, so several can be set at once. TooFast1 and
        /// TooFast2 share the same text but are separate bits, and both must be tested to catch
        /// every too-fast case.
        /// </summary>
        public const byte TooFast2 = 16; //Messung zu schnell
        /// <summary>
        /// Measurement point is to close to zero point.
        /// </summary>
        public const byte ZeroTooHigh = 32; // Messung im Nullpunktbereich
        /// <summary>
        /// TX unit moved in wrong direction.
        /// </summary>
        public const byte WrongDirection = 64; // falsche Richtung gefahren
        /// <summary>
        /// The high bit, 128, is the last free bit of the byte, so no further flag fits in this
        /// byte type.
        /// </summary>
        public const byte MaterialGoodness = 128; // DAC erreicht

    }
}
