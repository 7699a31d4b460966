using UnityEngine;
using Xunit;

// The stand-in's state is static, so every test stays in this one class.
public class GameTests
{
    static Player Player => Engine.All<Player>()[0];

    [Fact]
    public void LoadingGameplayFillsHealthBarAndAmmoCounter()
    {
        Program.Load("Gameplay");
        Program.Play("");
        Assert.Equal(5, Player.healthBar.slider.value);
        Assert.Equal("Ammo: 10 / 10", Player.ammoCounter.ammo.text);
    }
}
