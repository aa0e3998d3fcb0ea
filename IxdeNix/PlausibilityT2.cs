/*
 * Lower and upper bounds as double constants, one MIN and MAX pair for each ReflectorIDT2
 * reflector by name; nothing in the code links the two, so a new reflector needs its pair added
 * here by hand.
 */
using System;

namespace IxdeNix
{
    /// <summary>
    /// Range check for T2 equipments
    /// </summary>
	public struct PlausibilityT2
	{
        /// <summary>
        /// The AL_ and ST_ round pairs of one size share their bounds, e.g. both 07 pairs span 15
        /// to 120.
        /// </summary>
        public const double AL_RO_07_MIN = 15;
        public const double AL_RO_07_MAX = 120;
        public const double AL_RO_12_MIN = 15;
        public const double AL_RO_12_MAX = 180;
        public const double AL_RO_30_MIN = 40;
        public const double AL_RO_30_MAX = 350;
        public const double ST_RO_07_MIN = 15;
        public const double ST_RO_07_MAX = 120;
        public const double ST_RO_12_MIN = 15;
        public const double ST_RO_12_MAX = 180;
        public const double ST_RO_30_MIN = 40;
        public const double ST_RO_30_MAX = 350;
        public const double AL_RE_30x100_MIN = 15;
        public const double AL_RE_30x100_MAX = 500;
        public const double AL_RE_30x70_MIN = 15;   // new for T3
        public const double AL_RE_30x70_MAX = 500;  // new for T3
        public const double AL_RE_30x60_MIN = 15;   // new for T3
        public const double AL_RE_30x60_MAX = 500;  // new for T3
        public const double AL_RE_30x50_MIN = 15;
        public const double AL_RE_30x50_MAX = 400;
        public const double AL_QU_33_MIN = 15;
        public const double AL_QU_33_MAX = 400;
        public const double AL_QU_16_5_MIN = 15;
        public const double AL_QU_16_5_MAX = 300;
        public const double ST_QU_14_US_MIN = 15;   //T2 bis H6002 Europa 14cm
        public const double ST_QU_14_US_MAX = 500;
        /// <summary>
        /// This maximum of 3500 is ten times the 350 of ST_RO_30, while both minima are 40.
        /// </summary>
        public const double ST_RO_30_IOWA_MIN = 40;
        public const double ST_RO_30_IOWA_MAX = 3500;
    }
}
