/*
 * Checks the start menu with the default seed. Tapping an avatar steps to the next image and skips
 * any avatar the other player holds. A name follows the avatar unless the player typed one, and an
 * empty name falls back to the avatar's name. Tapping a game logs a level event, shows its title
 * and loads its scene.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartShowsBothPlayersNamesAndAvatars()
    {
        Assert.Contains("image=avatar0", Show("Menu/Avatar0"));
        Assert.Contains("[Зайка]", Show("Menu/Name0"));
        Assert.Contains("image=avatar1", Show("Menu/Avatar1"));
        Assert.Contains("[Мишка]", Show("Menu/Name1"));
    }

    [Fact]
    public void AvatarTapSkipsTheOtherPlayersAvatarAndTakesItsName()
    {
        Run("tap Menu/Avatar0");
        // Player 1 holds avatar1, so one tap from avatar0 lands on avatar2.
        Assert.Contains("image=avatar2", Show("Menu/Avatar0"));
        Assert.Contains("[Лисичка]", Show("Menu/Name0"));
    }

    [Fact]
    public void AvatarsWrapAroundPastTheOtherPlayers()
    {
        // Four taps step 1 to 2, 3, 4 and 5. A fifth wraps round, skips avatar0, which player 0
        // holds, and lands on avatar1 again.
        Run("tap Menu/Avatar1", "tap Menu/Avatar1", "tap Menu/Avatar1", "tap Menu/Avatar1");
        Assert.Contains("image=avatar5", Show("Menu/Avatar1"));
        Run("tap Menu/Avatar1");
        Assert.Contains("image=avatar1", Show("Menu/Avatar1"));
    }

    [Fact]
    public void TypedNameSurvivesAvatarSwitchAndEmptyNameFallsBack()
    {
        // The tap moves player 1 to avatar2, and the typed name is kept. After the name is
        // emptied, the next tap (to avatar3) shows that avatar's name.
        Run("type Menu/Name1 Петя", "tap Menu/Avatar1");
        Assert.Contains("[Петя]", Show("Menu/Name1"));
        Run("type Menu/Name1 ");
        Assert.Contains("[Лисичка]", Show("Menu/Name1"));
        Run("tap Menu/Avatar1");
        Assert.Contains("[Ёжик]", Show("Menu/Name1"));
    }

    [Fact]
    public void GameTapShowsItsTitleSendsLevelEventAndLoadsItsScene()
    {
        Run("type Menu/Name0 Аня");
        string output = Run("tap Menu/Painter");
        // Painter is reported as level3.
        Assert.Contains("Analytics: level_name {level_name=level3}", output);
        Assert.Contains("\"РИСУЕМ ВМЕСТЕ\"", Show("Menu/GameName"));
        Assert.Contains("\"Нарисуй свои стикеры и расставь на фоне\"", Show("Menu/GameDescription"));
        Run("wait 0.1");
        Assert.Equal("Painter", SceneManager.GetActiveScene().name);
        // The name typed before the tap is stored in GlobalManager for player 0.
        Assert.Equal("Аня", GlobalManager.instance.players[0].name);
    }
}
