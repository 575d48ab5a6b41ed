// Stand-in for Everyplay (the device's gameplay video recording and sharing service). It is not the real SDK:
// there is no such service on this host, so IsSupported() and IsRecording() are false and the other calls do nothing.

public static class Everyplay
{
    public static bool IsSupported() => false;
    public static bool IsRecording() => false;
    public static void StartRecording() { }
    public static void StopRecording() { }
    public static void PauseRecording() { }
    public static void ResumeRecording() { }
    public static void ShowSharingModal() { }
    public static void SetLowMemoryDevice(bool state) { }
    public static void SetMetadata(string key, object val) { }
}
