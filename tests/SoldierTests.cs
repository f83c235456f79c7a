using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests : Game
{
    [Fact]
    public void a_trick_is_a_roll_or_a_slide()
    {
        mission();
        Animator model = find<Animator>("soldier1");
        bool[] slid = Enumerable.Range(0, 30).Select(_ =>
        {
            run("send Soldier perform_trick");
            bool slide = model.GetBool("slide");
            Assert.NotEqual(slide, model.GetBool("roll"));
            run("send soldier1 finish_stunt");
            return slide;
        }).ToArray();
        Assert.Contains(true, slid);
        Assert.Contains(false, slid);
    }
}
