/*
 * Checks that scenario and map progress written through Profile is kept in PlayerPrefs and read
 * back after the Title scene is started a second time. After a reset, only Castle scenario 1 and
 * the CAPITAL map are open.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProfileTests : Play
    {
        [Fact]
        public void ProgressIsKeptInPlayerPrefsAcrossRuns()
        {
            Start("Title");
            Profile.Instance.ResetData();
            Assert.False(Profile.Instance.IsScenarioLocked(SceneName.Castle, 1));
            Assert.True(Profile.Instance.IsScenarioLocked(SceneName.Castle, 2));
            Assert.False(Profile.Instance.IsMapLocked(SceneName.CAPITAL));
            Assert.True(Profile.Instance.IsMapLocked(SceneName.COUNTRY));

            Profile.Instance.CompletedScenario(SceneName.Castle, 1);
            // Scenario 2 is unlocked but never completed; after the reload it should read as open
            // but not done, while scenario 3 stays locked.
            Profile.Instance.UnlockScene(SceneName.Castle, 2);
            Profile.Instance.UnlockScene(SceneName.Castle, 5);
            Profile.Instance.CompletedScenario(SceneName.Castle, 5);
            // Unlocking and then completing Castle scenario 5 writes no "Castle5" key, both now
            // and after the reload.
            Assert.False(PlayerPrefs.HasKey("Castle5"));

            // The second Start acts as a new run; every check that follows reads state back from
            // what was saved.
            Start("Title");
            Assert.True(Profile.Instance.ProfileExists());
            Assert.True(Profile.Instance.HasCompletedScenario(SceneName.Castle, 1));
            Assert.False(Profile.Instance.IsScenarioLocked(SceneName.Castle, 2));
            Assert.False(Profile.Instance.HasCompletedScenario(SceneName.Castle, 2));
            Assert.True(Profile.Instance.IsScenarioLocked(SceneName.Castle, 3));
            Assert.False(PlayerPrefs.HasKey("Castle5"));
        }
    }
}
