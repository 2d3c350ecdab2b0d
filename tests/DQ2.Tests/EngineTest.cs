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

        protected static void Frames(int count, float dt = 0.1f)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Frame(dt);
            }
        }
    }
}
