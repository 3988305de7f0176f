// Stand-in for the aggregation ad SDK (AggregationAdsSDK) and its tracking part (Ads): no ad is
// fetched or shown. Each class keeps what it is given and answers from it: a block is available
// once initialised or preloaded, and showing it calls the listeners that were set; an unknown
// block takes the error path.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AggregationAdsSDK
{
    public static class AggregationVideoAd
    {
        static readonly HashSet<string> blocks = new HashSet<string>();
        static Action<string, string> listener;
        static Action<string> error_listener;

        public static void InitSDK(string appKey, string[] blockIds) => blocks.UnionWith(blockIds);

        public static void SetVideoAdListener(Action<string, string> l) => listener = l;

        public static void SetVideoAdErrorMsgListener(Action<string> l) => error_listener = l;

        public static void SetDebug(bool debug) => Debug.Log("AggregationVideoAd.SetDebug " + debug);

        public static void SetWriteLogFile(bool write) => Debug.Log("AggregationVideoAd.SetWriteLogFile " + write);

        public static bool IsAvailable(string blockId) => blocks.Contains(blockId);

        public static void Show(string blockId)
        {
            if (IsAvailable(blockId))
            {
                listener?.Invoke("AggregationVideoAdCanSendReward", blockId);
                return;
            }
            error_listener?.Invoke("no video ad for block " + blockId);
            listener?.Invoke("PlayVideoAdError", blockId);
        }

        public static void ValidateIntergration() => Debug.Log("AggregationVideoAd blocks: " + string.Join(", ", blocks));
    }

    public static class AggregationInterstitialAd
    {
        static readonly HashSet<string> preloaded = new HashSet<string>();
        static Action<string, string> listener;

        public static void InitSDK(string appKey) => Debug.Log("AggregationInterstitialAd.InitSDK " + appKey);

        public static void SetInterstitialListener(Action<string, string> l) => listener = l;

        public static void SetDebug(bool debug) => Debug.Log("AggregationInterstitialAd.SetDebug " + debug);

        public static void SetWriteLogFile(bool write) => Debug.Log("AggregationInterstitialAd.SetWriteLogFile " + write);

        public static bool IsAvailable(string blockId) => preloaded.Contains(blockId);

        public static void Preload(string blockId)
        {
            Debug.Log("AggregationInterstitialAd.Preload " + blockId);
            preloaded.Add(blockId);
        }

        public static void Preload(string blockId, Action<string, string, string> loaded)
        {
            Preload(blockId);
            loaded("InterstitialAdLoaded", blockId, "");
        }

        public static void ShowCache(string blockId) => ShowCache(blockId, null, null, null);

        public static void ShowCache(string blockId, Action<string, string> present, Action<string, string> dismiss, Action<string, string, string> fail)
        {
            if (!IsAvailable(blockId))
            {
                fail?.Invoke(blockId, "InterstitialAdShowFail", "not preloaded");
                listener?.Invoke("InterstitialAdShowFail", blockId);
                return;
            }
            present?.Invoke(blockId, "InterstitialAdDidPresent");
            listener?.Invoke("InterstitialAdDidPresent", blockId);
            dismiss?.Invoke(blockId, "InterstitialAdDidDismiss");
        }

        public static void ValidateIntergration() => Debug.Log("AggregationInterstitialAd preloaded: " + string.Join(", ", preloaded));
    }

    public static class AggregationBannerAd
    {
        static readonly HashSet<string> blocks = new HashSet<string>();
        static Action<string, string> load_success, did_present, did_clicked, did_dismiss;

        public static void InitSDK(string appKey, string[] blockIds) => blocks.UnionWith(blockIds);

        // No banner is drawn, so it is never clicked or dismissed.
        public static void LoadAndShow(string blockId)
        {
            if (!blocks.Contains(blockId))
            {
                Debug.Log("AggregationBannerAd: no banner block " + blockId);
                return;
            }
            load_success?.Invoke(blockId, "none");
            did_present?.Invoke(blockId, "none");
        }

        public static void SetBannerAdLoadSuccessListener(Action<string, string> l) => load_success = l;

        public static void SetBannerAdDidPresentListener(Action<string, string> l) => did_present = l;

        public static void SetBannerAdDidClickedListener(Action<string, string> l) => did_clicked = l;

        public static void SetBannerAdDidDismissListener(Action<string, string> l) => did_dismiss = l;

        public static void ValidateIntergration() => Debug.Log("AggregationBannerAd blocks: " + string.Join(", ", blocks));
    }
}

namespace Ads
{
    public static class AdTrackInvoker
    {
        public static void ReportLoginTrack(string key) => Debug.Log("AdTrackInvoker.ReportLoginTrack " + key);
    }

    public static class CrossPromoteAd
    {
        public static void SetDefaultLogPrint(bool print) => Debug.Log("CrossPromoteAd.SetDefaultLogPrint " + print);
    }
}
