using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIDALIN.DQ2.Tests
{
    /// <summary>
    /// The engine stand-in is global state: every test starts from an empty scene at time zero.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Host.Reset();
            LocalizationManager.LoadLanguage(LocalizedLanguage.English, false);
        }

        /// <summary>
        /// The boot scene as the host builds it: the loading screen and the Game object, with the
        /// settings kept in dataPath (a new folder when none is given).
        /// </summary>
        protected static ScreenLoad Boot(SystemLanguage systemLanguage = SystemLanguage.English, string dataPath = null)
        {
            Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory("dq2").FullName;
            Application.systemLanguage = systemLanguage;
            ScreenLoad screen = Host.Build<ScreenLoad>();
            screen.gameObject.SetActive(true);
            new GameObject("Game").AddComponent<Game>();
            return screen;
        }

        /// <summary>
        /// A booted game whose loading screen has closed.
        /// </summary>
        protected static void Booted()
        {
            Boot();
            Frames(10);
        }

        protected static void Frames(int count, float dt = 0.1f)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Frame(dt);
            }
        }
    }
}
