// Stand-in for Everyplay (the device's gameplay video recording and sharing service). It is not the real SDK:
// there is no such service on this host, so IsSupported() and IsRecording() are false; the other calls are only
// recorded in Everyplay.Calls (method name and arguments). Reset() clears it.
using System.Collections.Generic;

public static class Everyplay
{
    public static readonly List<(string method, object[] args)> Calls = new List<(string, object[])>();

    public static bool IsSupported() => false;
    public static bool IsRecording() => false;
    public static void StartRecording() => Calls.Add(("StartRecording", new object[0]));
    public static void StopRecording() => Calls.Add(("StopRecording", new object[0]));
    public static void PauseRecording() => Calls.Add(("PauseRecording", new object[0]));
    public static void ResumeRecording() => Calls.Add(("ResumeRecording", new object[0]));
    public static void ShowSharingModal() => Calls.Add(("ShowSharingModal", new object[0]));
    public static void SetLowMemoryDevice(bool state) => Calls.Add(("SetLowMemoryDevice", new object[] { state }));
    public static void SetMetadata(string key, object val) => Calls.Add(("SetMetadata", new object[] { key, val }));
    public static void Reset() => Calls.Clear();
}
