// Stand-in for Microsoft.DirectX.DirectSound (Managed DirectX sound output, Windows only).
// One output device and one capture device, both named "USB Audio Device" (the nurse-call
// host's sound card). SecondaryBuffer reads the WAV file it is given; Play/Stop/Volume keep state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.DirectX.DirectSound
{
    public struct DeviceInformation
    {
        public Guid DriverGuid;
        public string Description;
    }

    /// <summary>
    /// Always holds one fixed entry, added in the constructor, where DirectSound lists the sound
    /// devices installed on the machine.
    /// </summary>
    public class DevicesCollection : IEnumerable
    {
        internal static readonly Guid UsbGuid = new Guid("5a1d7c1e-0001-4d53-9000-000000000001");
        protected List<DeviceInformation> FList = new List<DeviceInformation>();

        public DevicesCollection() : this(UsbGuid) { }

        protected DevicesCollection(Guid guid)
        {
            FList.Add(new DeviceInformation { DriverGuid = guid, Description = "USB Audio Device" });
        }

        public int Count { get { return FList.Count; } }

        public IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
    }

    public class CaptureDevicesCollection : DevicesCollection
    {
        internal static readonly Guid UsbCaptureGuid = new Guid("5a1d7c1e-0002-4d53-9000-000000000002");

        public CaptureDevicesCollection() : base(UsbCaptureGuid) { }
    }

    public enum CooperativeLevel { Normal = 1, Priority = 2, WritePrimary = 3 }

    [Flags]
    public enum BufferPlayFlags { Default = 0, Looping = 1 }

    public class Device : IDisposable
    {
        public Device(Guid driverGuid)
        {
            // Only the GUID of that fixed output entry opens a device, where DirectSound opens any
            // output device the system enumerates.
            if (driverGuid != DevicesCollection.UsbGuid)
                throw new ArgumentException("No sound device with this GUID.", "driverGuid");
        }

        /// <summary>
        /// Ignores both arguments and keeps nothing, where DirectSound sets how the device is
        /// shared with other applications.
        /// </summary>
        public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level) { }

        public void Dispose() { }
    }

    public class BufferDescription
    {
        public bool GlobalFocus;
        public bool ControlVolume;
    }

    public class SecondaryBuffer : IDisposable
    {
        private readonly BufferDescription FDesc;
        private readonly byte[] FData;
        private int FVolume;
        private bool FPlaying, FLooping;

        /// <summary>Reads the PCM data of a RIFF/WAVE file.</summary>
        public SecondaryBuffer(string fileName, BufferDescription desc, Device device)
        {
            if (device == null)
                throw new ArgumentNullException("device");
            FDesc = desc;
            using (BinaryReader br = new BinaryReader(File.OpenRead(fileName)))
            {
                if (new string(br.ReadChars(4)) != "RIFF")
                    throw new InvalidDataException("Not a WAV file: " + fileName);
                br.ReadInt32();
                if (new string(br.ReadChars(4)) != "WAVE")
                    throw new InvalidDataException("Not a WAV file: " + fileName);
                while (br.BaseStream.Position + 8 <= br.BaseStream.Length)
                {
                    string id = new string(br.ReadChars(4));
                    int len = br.ReadInt32();
                    if (id == "data")
                    {
                        FData = br.ReadBytes(len);
                        return;
                    }
                    br.BaseStream.Seek(len + (len & 1), SeekOrigin.Current);
                }
            }
            throw new InvalidDataException("WAV file has no data: " + fileName);
        }

        /// <summary>Attenuation in hundredths of a decibel, -10000 (silent) to 0 (full).</summary>
        public int Volume
        {
            get { return FVolume; }
            set
            {
                if (FDesc == null || !FDesc.ControlVolume)
                    throw new InvalidOperationException("The buffer was not created with ControlVolume.");
                if (value > 0 || value < -10000)
                    throw new ArgumentOutOfRangeException("value");
                FVolume = value;
            }
        }

        /// <summary>
        /// Only records the playing and looping state and ignores the priority; no sound is output,
        /// where DirectSound plays the buffer through the device.
        /// </summary>
        public void Play(int priority, BufferPlayFlags flags)
        {
            FPlaying = FData.Length > 0;
            FLooping = (flags & BufferPlayFlags.Looping) != 0;
        }

        public void Stop()
        {
            FPlaying = false;
            FLooping = false;
        }

        public void Dispose() { Stop(); }
    }
}
