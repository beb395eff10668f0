using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void OpeningTheMenuShowsTheWeaponLevelLocksEnergyAndCash()
    {
        Open();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("Hunting Rifle", Text("m_WeaponNameText"));
        Assert.Equal("Select Weapon", Text("m_SelectWeaponText"));
        Assert.Equal("Forest", Text("m_LevelNameText"));
        Assert.Equal("Select Level", Text("m_SelectLevelText"));
        Assert.True(Shown("subLevelUnlockButtons0"));
        Assert.True(Shown("subLevelLocks1"));
        Assert.Equal(1, Fill("m_PlayerEnergy"));
        Assert.Equal("100", Text("m_PlayerCurrencyText"));
        Assert.Equal(100, PlayerPrefs.GetInt("Currency"));
    }
}
