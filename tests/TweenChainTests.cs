/*
 * Checks two UI pieces that act when a tween ends, resetting EngineLoop in each test and then
 * advancing it frame by frame until the expected state appears.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Screens that go on when a tween ends: through onFinished, and through eventReceiver and callWhenFinished.
/// </summary>
public class TweenChainTests
{
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void LevelUpPanelShowsContentWhenOpenedAndDestroysItselfWhenClosed()
    {
        EngineLoop.Reset();
        GameObject panel = new GameObject("GuankaRoleUpLevel");
        GuankaRoleUpLevel levelUp = panel.AddComponent<GuankaRoleUpLevel>();
        levelUp.mid = Child(panel, "mid");
        levelUp.left = Child(panel, "left");
        levelUp.right = Child(panel, "right");
        levelUp.content = Child(panel, "content");
        EngineLoop.Frame();

        levelUp.StartAnim();
        // The content stays hidden until the opening tween ends. It must then show within 60
        // frames, with mid at scale 1 and left at x -380.
        Assert.False(levelUp.content.activeSelf);
        Assert.True(EngineLoop.RunUntil(() => levelUp.content.activeSelf, 60));
        Assert.Equal(1f, levelUp.mid.transform.localScale.x, 3);
        Assert.Equal(-380f, levelUp.left.transform.localPosition.x, 3);

        levelUp.backOverAnim();
        Assert.False(levelUp.content.activeSelf);
        // Closing hides the content at once. panel == null uses Unity's destroyed-object equality,
        // so it holds once the panel has destroyed itself.
        Assert.True(EngineLoop.RunUntil(() => panel == null, 60));
    }

    [Fact]
    public void FunctionButtonShowsItsGiftEffectWhenTheSlideEnds()
    {
        EngineLoop.Reset();
        GameObject button = new GameObject("FunctionButton");
        FunctionButton functionButton = button.AddComponent<FunctionButton>();
        GameObject effect = Child(button, "libao_bx");
        EngineLoop.Frame();
        Assert.False(effect.activeSelf);

        functionButton.move(0f, 120f);
        // The effect starts hidden and must turn on within 90 frames of the slide, with the button
        // ending at y 120.
        Assert.True(EngineLoop.RunUntil(() => effect.activeSelf, 90));
        Assert.Equal(120f, button.transform.localPosition.y, 3);
    }
}
