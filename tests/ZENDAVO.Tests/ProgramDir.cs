// Test scaffolding. vstest runs the tests in the SDK's testhost, so Application.StartupPath (the
// program folder the code reads Data\ from) would be the SDK's folder. ProgramDir.Use() points
// Mono's argv[0] at a fresh temp copy of bin/ (the build's output), leaving out what a run of the
// program creates there: LocDB, the *.xml settings, logs and recordings.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class ProgramDir
{
    [DllImport("__Internal")]
    private static extern void mono_runtime_set_main_args(int argc, string[] argv);

    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "ZENDAVO.Tests." + System.Diagnostics.Process.GetCurrentProcess().Id);

    static ProgramDir()
    {
        if (Directory.Exists(Dir))
            Directory.Delete(Dir, true);
        string src = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string rel = f.Substring(src.Length + 1);
            if (Array.IndexOf(new[] { "日志", "命令日志", "测试数据", "通话录音", "TestResults" }, rel.Split('/')[0]) >= 0
                || Path.GetFileName(rel).StartsWith("LocDB.") || rel.EndsWith(".xml") || rel.Contains("\\"))
                continue;
            string dst = Path.Combine(Dir, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            try { File.Copy(f, dst); } catch (IOException) { }
        }
        Directory.CreateDirectory(Dir);
        mono_runtime_set_main_args(1, new[] { Path.Combine(Dir, "ZENDAVO.exe") });
        AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Dir, true); } catch { } };
    }

    /// <summary>Call first in a test class's constructor, before any program type is touched.</summary>
    public static string Use() { return Dir; }
}
