using System;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public static class UI
    {
        /// <summary>
        /// Captures the screen and hands it to the platform's share sheet, then calls back.
        /// </summary>
        public static void ShowSocialScreenSharePopup(Action callback)
        {
            ShareSheet.Share(ScreenCapture.CaptureScreenshotAsTexture());
            callback();
        }
    }
}
