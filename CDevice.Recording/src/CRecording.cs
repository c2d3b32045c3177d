/*
 * Records to MP3 through one shared Mp3SoundCapture, configured from CRecPara.RecPara each time
 * Start runs. Start resolves the saved device, format and bit rate against what the library
 * offers, unmutes the microphone and begins capture. Stop ends the capture and mutes again.
 * IsStarting is the only record of a running capture.
 */
namespace CDevice.Recording
{
    using Istrib.Sound;
    using Istrib.Sound.Formats;
    using ZENDAVO.DrameTia;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class CRecording
    {
        private static IEnumerable<PcmSoundFormat> FFormats = Mp3SoundFormat.AllSourceFormats;
        private static Mp3SoundCapture FSoundCapture = new Mp3SoundCapture();
        public static bool IsStarting = false;

        /// <summary>
        /// The name carries time down to milliseconds and uses dots, because Windows file names
        /// cannot contain colons.
        /// </summary>
        private static string GetRecFileName(DateTime startTime)
        {
            string dir = GFun.GetRecordingDir();
            return (dir + startTime.ToString("yyyy-MM-dd HH.mm.ss fff") + ".mp3");
        }

        public static void Start(DateTime startTime)
        {
            try
            {
                // Stops a running capture so the shared object is idle before it is reconfigured.
                if (IsStarting)
                {
                    Stop();
                }
                string fileName = GetRecFileName(startTime);
                CRecPara.RecParaData RecPara = CRecPara.RecPara;
                bool flag = false;
                foreach (SoundCaptureDevice device in Istrib.Sound.SoundCaptureDevice.AllAvailable)
                {
                    // A substring match: the first listed device whose text contains the saved
                    // name wins.
                    if (device.ToString().Contains(RecPara.SoundCaptureDevice))
                    {
                        FSoundCapture.CaptureDevice = device;
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    FSoundCapture.NormalizeVolume = RecPara.NormalizeVolume;
                    FSoundCapture.OutputType = Mp3SoundCapture.Outputs.Mp3;
                    flag = false;
                    IEnumerator<PcmSoundFormat> enumerator2 = FFormats.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        PcmSoundFormat current = enumerator2.Current;
                        if (current.ToString() == RecPara.WaveFormat)
                        {
                            FSoundCapture.WaveFormat = current;
                            flag = true;
                            break;
                        }
                    }
                    // When any lookup finds no match, Start returns without starting and
                    // IsStarting stays false.
                    if (!flag)
                    {
                        return;
                    }
                    flag = false;
                    // Only rates compatible with the chosen format are searched, so a rate saved
                    // for another format makes Start return silently.
                    foreach (Istrib.Sound.Formats.Mp3BitRate rate in FSoundCapture.WaveFormat.GetCompatibleMp3BitRates())
                    {
                        if (rate.ToString() == RecPara.Mp3BitRate)
                        {
                            FSoundCapture.Mp3BitRate = rate;
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        // Inverted: a stored WaitOnStop of true sets the capture's WaitOnStop to
                        // false.
                        FSoundCapture.WaitOnStop = !RecPara.WaitOnStop;
                        IsStarting = true;
                        SndCrdCtrl.SetMute(TSndType.Mic, false);
                        FSoundCapture.Start(fileName);
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        public static void Stop()
        {
            try
            {
                if (IsStarting)
                {
                    FSoundCapture.Stop();
                    SndCrdCtrl.SetMute(TSndType.Mic, true);
                    IsStarting = false;
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Ignores IsStarting and leaves it unchanged, so a later Start or Stop still treats the
        /// capture as running.
        /// </summary>
        public static void StopDirect()
        {
            try
            {
                FSoundCapture.Stop();
                SndCrdCtrl.SetMute(TSndType.Mic, true);
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }
    }
}
