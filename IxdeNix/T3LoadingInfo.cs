/*
 * Holds one decoded charging record of nine raw fields, as T3Data.byteArrayToT3LoadingInfo fills
 * it from a 16-byte slice of its buffer. Values are kept exactly as decoded, with no scaling or
 * range checks, and are read and replaced through plain getters and setters.
 */
namespace IxdeNix
{
    public class T3LoadingInfo
    {
        /// <summary>
        /// The same value in every entry decoded from one buffer: byte 512 of the load-info buffer,
        /// not a per-record value.
        /// </summary>
        private byte currPos;
        /// <summary>
        /// From record offsets 0–1; the following fields come from offsets 2–3, 4–5, 6–7, 8–9,
        /// 10–11, 12–13 and 14.
        /// </summary>
        private ushort loadingTimer;
        private short deltaU;
        private short deltaT;
        private short tAkkuBegin;
        private short tAkku;
        private ushort uAkku;
        private ushort uNetwork;
        private byte fullReason;

        public T3LoadingInfo()
        {
            // All nine fields start at zero.
            init();
        }

        public T3LoadingInfo(byte currPos, ushort loadingTimer, short deltaU, short deltaT, short tAkkuBegin, short tAkku, ushort uAkku, ushort uNetwork, byte fullReason)
        {
            this.currPos = currPos;
            this.loadingTimer = loadingTimer;
            this.deltaU = deltaU;
            this.deltaT = deltaT;
            this.tAkkuBegin = tAkkuBegin;
            this.tAkku = tAkku;
            this.uAkku = uAkku;
            this.uNetwork = uNetwork;
            this.fullReason = fullReason;
        }

        private void init()
        {
            this.currPos = 0x00;
            this.loadingTimer = 0x00;
            this.deltaU = 0x00;
            this.deltaT = 0x00;
            this.tAkkuBegin = 0x00;
            this.tAkku = 0x00;
            this.uAkku = 0x00;
            this.uNetwork = 0x00;
            this.fullReason = 0x00;
        }

        public void setT3LoadingInfo(byte currPos, ushort loadingTimer, short deltaU, short deltaT, short tAkkuBegin, short tAkku, ushort uAkku, ushort uNetwork, byte fullReason)
        {
            // Overwrites all nine fields at once, in the same order as the full constructor.
            this.currPos = currPos;
            this.loadingTimer = loadingTimer;
            this.deltaU = deltaU;
            this.deltaT = deltaT;
            this.tAkkuBegin = tAkkuBegin;
            this.tAkku = tAkku;
            this.uAkku = uAkku;
            this.uNetwork = uNetwork;
            this.fullReason = fullReason;
        }

        public void setCurrPos(byte currPos)
        {
            this.currPos = currPos;
        }

        public byte getCurrPos()
        {
            return currPos;
        }

        public void setLoadingTimer(ushort loadingTimer)
        {
            this.loadingTimer = loadingTimer;
        }

        public ushort getLoadingTimer()
        {
            return loadingTimer;
        }

        public void setDeltaU(short deltaU)
        {
            this.deltaU = deltaU;
        }

        public short getDeltaU()
        {
            return deltaU;
        }

        public void setDeltaT(short deltaT)
        {
            this.deltaT = deltaT;
        }

        public short getDeltaT()
        {
            return deltaT;
        }

        public void setTAkkuBegin(short tAkkuBegin)
        {
            this.tAkkuBegin = tAkkuBegin;
        }

        public short getTAkkuBegin()
        {
            return tAkkuBegin;
        }

        public void setTAkku(short tAkku)
        {
            this.tAkku = tAkku;
        }

        public short getTAkku()
        {
            return tAkku;
        }

        public void setUAkku(ushort uAkku)
        {
            this.uAkku = uAkku;
        }

        public ushort getUAkku()
        {
            return uAkku;
        }

        public void setUNetwork(ushort uNetwork)
        {
            this.uNetwork = uNetwork;
        }

        public ushort getUNetwork()
        {
            return uNetwork;
        }

        public void setFullReason(byte fullReason)
        {
            this.fullReason = fullReason;
        }

        public byte getFullReason()
        {
            return fullReason;
        }
    }
}
