using UnityEngine;
using Xunit;

public class MissionTests : Game
{
    [Fact]
    public void the_clock_pads_the_shown_seconds_not_the_remaining_ones()
    {
        mission();
        run("wait 49.5");
        Assert.Equal("01:10", text("time_txt"));
        run("wait 1");
        Assert.Equal("01:09", text("time_txt"));
    }
}
