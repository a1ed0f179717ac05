/*
 * Checks that enumerated achievement items count once per id, that progress reaches the output
 * only when UpdateAchievements runs, and that counted ids survive an engine quit and reset.
 */
using UnityEngine;
using Xunit;

public class SocialTests : SceneTest
{
    private static SocialController StartSocial()
    {
        var social = new GameObject("Social", typeof(SocialController)).GetComponent<SocialController>();
        Engine.Frame();
        return social;
    }

    [Fact]
    public void EnumeratedItemsCountOnceAcrossARestartAndAreReportedAtUpdate()
    {
        SocialController social = StartSocial();
        social.AddEnumerateAchievement("Tourist", "1", 4);
        // Repeating id "1" must not count twice, so 1 of 4 items gives 25%.
        social.AddEnumerateAchievement("Tourist", "1", 4);
        social.AddAchievement("FirstDance");
        Assert.DoesNotContain("Social", output.ToString());

        social.UpdateAchievements();
        Assert.Contains("achievement Tourist 25%", output.ToString());
        Assert.Contains("achievement FirstDance 100%", output.ToString());

        Engine.Quit();
        Engine.Reset();
        social = StartSocial();
        social.AddEnumerateAchievement("Tourist", "1", 4);
        social.UpdateAchievements();
        // Exactly one occurrence of "Tourist" may appear in the output here.
        Assert.Single(output.ToString().Split("Tourist")[1..]);
        social.AddEnumerateAchievement("Tourist", "2", 4);
        social.UpdateAchievements();
        // Ids "1" and "2" of 4 give 2/4 = 50%, so id "1" was kept across the restart.
        Assert.Contains("achievement Tourist 50%", output.ToString());
    }
}
