// Stand-in for the MP3 capture library Istrib.Sound (DirectSound capture + LAME), which is not in the
// repository, as CDevice.Recording uses it. One capture device; Mp3SoundCapture.Start(file) creates
// the MP3 file and, while it runs, writes MPEG audio frames for the elapsed time in the chosen format
// and bit rate; there is no microphone here, so the frames carry silence. Stop closes the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Istrib.Sound.Formats;

namespace Istrib.Sound
{
    public class SoundCaptureDevice
    {
        private readonly string FName;

        private SoundCaptureDevice(string name)
        {
            FName = name;
        }

        public static IEnumerable<SoundCaptureDevice> AllAvailable
        {
            get { return new SoundCaptureDevice[] { new SoundCaptureDevice("USB Audio Device") }; }
        }

        public override string ToString()
        {
            return FName;
        }
    }

    public class Mp3SoundCapture
    {
        public enum Outputs { Mp3 }

        private Thread FWriter;
        private volatile bool FStopping;

        public SoundCaptureDevice CaptureDevice { get; set; }
        public bool NormalizeVolume { get; set; }
        public Outputs OutputType { get; set; }
        public PcmSoundFormat WaveFormat { get; set; }
        public Mp3BitRate Mp3BitRate { get; set; }
        public bool WaitOnStop { get; set; }

        public void Start(string outputFileName)
        {
            if (FWriter != null)
            {
                throw new InvalidOperationException("Capture is already running.");
            }
            if (CaptureDevice == null || WaveFormat == null || Mp3BitRate == null)
            {
                throw new InvalidOperationException("Capture device, format and bit rate must be set.");
            }
            FileStream file = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            FStopping = false;
            FWriter = new Thread(WriteFrames);
            FWriter.IsBackground = true;
            FWriter.Start(file);
        }

        public void Stop()
        {
            Thread writer = FWriter;
            if (writer == null)
            {
                return;
            }
            FStopping = true;
            FWriter = null;
            if (WaitOnStop)
            {
                writer.Join();
            }
        }

        /// <summary>
        /// Writes one MPEG Layer III frame per 1152 (MPEG-1) or 576 (MPEG-2) samples of elapsed time.
        /// </summary>
        private void WriteFrames(object state)
        {
            using (FileStream file = (FileStream)state)
            {
                byte[] frame = WaveFormat.GetSilentFrame(Mp3BitRate);
                int samplesPerFrame = WaveFormat.SamplesPerSecond >= 32000 ? 1152 : 576;
                DateTime begin = DateTime.Now;
                long written = 0;
                while (true)
                {
                    bool last = FStopping;
                    long due = (long)((DateTime.Now - begin).TotalSeconds * WaveFormat.SamplesPerSecond / samplesPerFrame);
                    for (; written < due; written++)
                    {
                        frame[2] = (byte)((frame[2] & 0xFD) | (WaveFormat.Padding(Mp3BitRate, written) ? 0x02 : 0x00));
                        file.Write(frame, 0, frame.Length - (WaveFormat.Padding(Mp3BitRate, written) ? 0 : 1));
                    }
                    file.Flush();
                    if (last)
                    {
                        return;
                    }
                    Thread.Sleep(50);
                }
            }
        }
    }
}

namespace Istrib.Sound.Formats
{
    public class Mp3BitRate
    {
        internal Mp3BitRate(int kbps)
        {
            Kbps = kbps;
        }

        internal int Kbps { get; private set; }

        public override string ToString()
        {
            return Kbps + " kbit/sec";
        }
    }

    public class PcmSoundFormat
    {
        private static readonly int[] Mpeg1Rates = { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        private static readonly int[] Mpeg2Rates = { 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };

        internal PcmSoundFormat(int samplesPerSecond, int bitsPerSample, int channels)
        {
            SamplesPerSecond = samplesPerSecond;
            BitsPerSample = bitsPerSample;
            Channels = channels;
        }

        internal int SamplesPerSecond { get; private set; }
        internal int BitsPerSample { get; private set; }
        internal int Channels { get; private set; }

        private bool IsMpeg1
        {
            get { return SamplesPerSecond >= 32000; }
        }

        public IEnumerable<Mp3BitRate> GetCompatibleMp3BitRates()
        {
            List<Mp3BitRate> list = new List<Mp3BitRate>();
            foreach (int kbps in IsMpeg1 ? Mpeg1Rates : Mpeg2Rates)
            {
                list.Add(new Mp3BitRate(kbps));
            }
            return list;
        }

        /// <summary>
        /// One silent Layer III frame with room for the padding byte: header, zeroed side information
        /// (no coded bits), zeroed main data. The header holds the version, bit rate, sample rate and
        /// channel mode of this format.
        /// </summary>
        internal byte[] GetSilentFrame(Mp3BitRate bitRate)
        {
            int[] rates = IsMpeg1 ? Mpeg1Rates : Mpeg2Rates;
            int[] sampleRates = IsMpeg1 ? new int[] { 44100, 48000, 32000 } : new int[] { 22050, 24000, 16000 };
            int size = (IsMpeg1 ? 144000 : 72000) * bitRate.Kbps / SamplesPerSecond;
            byte[] frame = new byte[size + 1];
            frame[0] = 0xFF;
            frame[1] = (byte)(IsMpeg1 ? 0xFB : 0xF3);
            frame[2] = (byte)(((Array.IndexOf(rates, bitRate.Kbps) + 1) << 4) | (Array.IndexOf(sampleRates, SamplesPerSecond) << 2));
            frame[3] = (byte)(Channels == 1 ? 0xC0 : 0x00);
            return frame;
        }

        /// <summary>
        /// Whether frame number <paramref name="index"/> carries the padding byte, so that the frames
        /// average out to the exact bit rate.
        /// </summary>
        internal bool Padding(Mp3BitRate bitRate, long index)
        {
            long step = (IsMpeg1 ? 144000L : 72000L) * bitRate.Kbps;
            return ((index + 1) * step / SamplesPerSecond) - (index * step / SamplesPerSecond) > step / SamplesPerSecond;
        }

        public override string ToString()
        {
            return SamplesPerSecond + " Hz, " + BitsPerSample + " bit, " + (Channels == 1 ? "Mono" : "Stereo");
        }
    }

    public static class Mp3SoundFormat
    {
        public static IEnumerable<PcmSoundFormat> AllSourceFormats
        {
            get
            {
                List<PcmSoundFormat> list = new List<PcmSoundFormat>();
                foreach (int rate in new int[] { 16000, 22050, 24000, 32000, 44100, 48000 })
                {
                    list.Add(new PcmSoundFormat(rate, 16, 1));
                    list.Add(new PcmSoundFormat(rate, 16, 2));
                }
                return list;
            }
        }
    }
}
