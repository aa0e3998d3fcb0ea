/*
 * T3 bounds as MIN and MAX double constants, one pair per ReflectorIDT3 member except AUTO,
 * fifteen in all; every pair shared by name with PlausibilityT2 has equal values, but the two
 * structs are separate, so changing one leaves the other as it is.
 */
using System;

namespace IxdeNix
{
    /// <summary>
    /// Range check for T3 equipments
    /// </summary>
	public struct PlausibilityT3
	{
        public const double AL_RO_07_MIN = 15;
        public const double AL_RO_07_MAX = 120;

        public const double AL_RO_12_MIN = 15;
        public const double AL_RO_12_MAX = 180;

        public const double AL_RO_30_MIN = 40;
        public const double AL_RO_30_MAX = 350;

        /// <summary>
        /// Listed in ReflectorIDT3 order, 30x50 before 30x100, the reverse of the T2 struct.
        /// </summary>
        public const double AL_RE_30x50_MIN = 15;
        public const double AL_RE_30x50_MAX = 400;

        public const double AL_RE_30x60_MIN = 15;
        public const double AL_RE_30x60_MAX = 500;

        public const double AL_RE_30x70_MIN = 15;
        public const double AL_RE_30x70_MAX = 500;

        public const double AL_RE_30x100_MIN = 15;
        public const double AL_RE_30x100_MAX = 500;

        public const double AL_QU_16_5_MIN = 15;
        public const double AL_QU_16_5_MAX = 300;

        public const double AL_QU_33_MIN = 15;
        public const double AL_QU_33_MAX = 400;

        public const double ST_RO_07_MIN = 15;
        public const double ST_RO_07_MAX = 120;

        public const double ST_RO_12_MIN = 15;
        public const double ST_RO_12_MAX = 180;

        public const double ST_RO_30_MIN = 40;
        public const double ST_RO_30_MAX = 350;

        public const double ST_QU_14_US_MIN = 15;   
        public const double ST_QU_14_US_MAX = 500;

        /// <summary>
        /// The _US pairs repeat the bounds of the matching ST_ pairs: 15 to 180 for size 12 and 40
        /// to 350 for size 30.
        /// </summary>
        public const double ST_RO_12_US_MIN = 15;   
        public const double ST_RO_12_US_MAX = 180;

        public const double ST_RO_30_US_MIN = 40;
        public const double ST_RO_30_US_MAX = 350;
    }
}
