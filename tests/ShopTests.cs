using UnityEngine;
using Xunit;

public class ShopTests : Game
{
    [Fact]
    public void a_locked_rifle_shows_buy_and_price_but_no_equip()
    {
        launch();
        run("send fade end_fade", "tap play", "tap level_1");
        Assert.True(shown("buy_1") && shown("price_1"));
        Assert.False(shown("equip_1"));
        run("tap equip_1");
        Assert.Equal(0, Save_Data.Instance.selected_weapon);
    }
}
