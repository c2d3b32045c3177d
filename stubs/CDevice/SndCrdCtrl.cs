// Stand-in for the sound-card mixer library (CDevice.SndCrdCtrl + CDevice.TSndType), which is not in the
// repository: it keeps a volume and a mute state per channel, as the callers set and read them.
using System.Collections.Generic;

namespace CDevice
{
    /// <summary>声卡通道</summary>
    public enum TSndType
    {
        stMaster,
        stWave,
        Mic,
        WAVE = stWave
    }

    public static class SndCrdCtrl
    {
        private static readonly Dictionary<TSndType, int> FVolume = new Dictionary<TSndType, int>();
        private static readonly Dictionary<TSndType, bool> FMute = new Dictionary<TSndType, bool>();

        public static void SetMute(TSndType SndType, bool Mute)
        {
            lock (FMute)
            {
                FMute[SndType] = Mute;
            }
        }

        public static int GetVolume(TSndType SndType)
        {
            lock (FVolume)
            {
                int Volume;
                return FVolume.TryGetValue(SndType, out Volume) ? Volume : 0;
            }
        }

        public static void SetVolume(TSndType SndType, int Volume)
        {
            lock (FVolume)
            {
                FVolume[SndType] = Volume;
            }
        }

        /// <summary>Windows 7 的默认声卡设置；此处只有一块声卡，无事可做。</summary>
        public static void Set_Default_Snd_Card_Win7()
        {
        }
    }
}
