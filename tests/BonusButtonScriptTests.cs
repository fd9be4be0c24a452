/*
 * Checks the bonus button in a fresh SceneTest scene: a click plays the click sound and opens the
 * popup, and Update writes the time left or COLLECT.
 */
using System;
using Xunit;

public class BonusButtonScriptTests : SceneTest
{
    [Fact]
    public void ClickPlaysTheSoundAndOpensThePopup()
    {
        Program.BonusButton.BonusButton.onClick.Invoke();

        Assert.Contains("Sound: ButtonClick", Printed());
        Assert.True(Program.DailyBonusPopup.activeSelf);
    }

    [Fact]
    public void UpdateShowsTheTimeLeftOrCollect()
    {
        // A new GameState leaves NextDailyBonusTime at DateTime.MinValue, long past.
        Program.SendToScene("Update");
        Assert.Equal("COLLECT", Program.BonusButton.TimerText.text);

        State.NextDailyBonusTime = DateTime.UtcNow.AddSeconds(90061.5);
        Program.SendToScene("Update");
        Assert.Equal("01:01:01", Program.BonusButton.TimerText.text);
    }
}
