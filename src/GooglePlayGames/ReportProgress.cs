#if (UNITY_ANDROID) && !(UNITY_4_0_1 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_3_0 || UNITY_4_3_1 || UNITY_4_3_2 || UNITY_4_3_3)

namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

#endif
