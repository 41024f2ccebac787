using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void TimerTogglesOnceItsDurationHasPassedNotCountingPausedTime()
    {
        Play play = new Play(1);
        Timer timer = new GameObject("timer").AddComponent<Timer>();
        timer.SetTimeDuration(2);
        play.Run("wait 1");
        timer.pause();
        play.Run("wait 5");
        timer.resume();
        play.Run("wait 0.5");
        Assert.False(timer.Toggle());
        play.Run("wait 0.6");
        Assert.True(timer.Toggle());
        Assert.False(timer.Toggle());
    }
}
