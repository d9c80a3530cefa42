/*
 * Declares the Adjust SDK log levels, its sandbox and production environments, and the IAdjust
 * interface. That interface lists the calls a platform implementation must provide: enabling,
 * lifecycle pause and resume, starting with a config, event tracking, and identifier queries.
 */
using System;
using UnityEngine;
using com.adjust.sdk;

namespace com.adjust.sdk {
    /// <summary>
    /// The values rise from most verbose (1) to Suppress (7).
    /// </summary>
    public enum AdjustLogLevel {
        Verbose = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Assert = 6,
        Suppress = 7
    }

    public enum AdjustEnvironment {
        Sandbox,
        Production
    }

    public interface IAdjust {
        bool isEnabled();

        string getAdid();

        AdjustAttribution getAttribution();

        void onPause();

        void onResume();

        void sendFirstPackages();

        void setEnabled(bool enabled);

        void setOfflineMode(bool enabled);

        void setDeviceToken(string deviceToken);

        void start(AdjustConfig adjustConfig);

        void trackEvent(AdjustEvent adjustEvent);

        string getIdfa();

        void setReferrer(string referrer);

        /// <summary>
        /// The Google ad id is delivered through the callback rather than returned.
        /// </summary>
        void getGoogleAdId(Action<string> onDeviceIdsRead);
    }
}
