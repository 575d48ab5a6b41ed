// Stand-in for HeroCraft.SDK, the publisher's SDK (billing, sign-in, social network, analytics). It is not the real
// SDK and talks to no service: nobody is signed in (Core.SignedIn, false unless a test sets it), billing answers
// unpaid (PurchaseStates.Failed; Succeeded only if a test sets ProfileManager.AnswerPaid), purchases and submitted
// data are recorded in the public lists below, and the other social and analytics calls do nothing.
// Core.Reset() puts it all back.
using System.Collections.Generic;

namespace HeroCraft.SDK
{
    public static class Core
    {
        public static bool SignedIn;
        public static bool Initialized() => SignedIn;

        public static void Reset()
        {
            SignedIn = false;
            ProfileManager.AnswerPaid = false;
            ProfileManager.OnPurchase = null;
            ProfileManager.Purchases.Clear();
            ProfileManager.Submitted.Clear();
        }
    }

    public class SNUser
    {
        public string name;
    }

    public static class ProfileManager
    {
        public enum PurchaseStates { Succeeded, Failed }
        public enum SocialNetworkProfiler { Facebook }

        public delegate void PurchaseDelegate(int product, PurchaseStates state, Dictionary<string, string> data);

        // Where the game registers its purchase handler (Monetiz_Window_FREEMIUM.Purchase).
        public static PurchaseDelegate OnPurchase;
        public static bool AnswerPaid;
        public static readonly List<(int product, Dictionary<string, string> data)> Purchases = new List<(int, Dictionary<string, string>)>();
        public static readonly List<(SocialNetworkProfiler network, string key, byte[] data, bool a, bool b)> Submitted = new List<(SocialNetworkProfiler, string, byte[], bool, bool)>();

        // Answers at once, through OnPurchase.
        public static void purchaseProduct(int product, Dictionary<string, string> data)
        {
            Purchases.Add((product, data));
            OnPurchase?.Invoke(product, AnswerPaid ? PurchaseStates.Succeeded : PurchaseStates.Failed, data);
        }

        public static void SubmitData(SocialNetworkProfiler network, string key, byte[] data, bool a, bool b) => Submitted.Add((network, key, data, a, b));
    }

    public static class Natives
    {
        public static void profileSocialNetworkPublish(ProfileManager.SocialNetworkProfiler network, string link, string name, string caption, string description, string picture, bool a, bool b) { }

        public static void showRateMe() { }
    }
}

namespace HeroCraft.SDK.ForwardClasses
{
    public static class Analytics
    {
        public static void Track(string eventName, string param) { }
    }
}
