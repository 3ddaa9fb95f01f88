/*
 * These tests run the reloadEffect coroutines by hand and check their visible states at set times.
 * One test covers the dot-by-dot reload with a red background and the aim's colour. The other
 * covers the aim filler, which drains over a given time and then turns its frame red.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ReloadEffectTests : SceneTest
{
    /// <summary>
    /// This builds a reloadEffect with three child dots and activates it; one such object serves as
    /// the green set and another as the red background.
    /// </summary>
    static reloadEffect Dots(string name)
    {
        reloadEffect effect = Make(name).AddComponent<reloadEffect>();
        effect.greenDots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            effect.greenDots[i] = Make("Dot", parent: effect.transform);
        }
        effect.gameObject.SetActive(true);
        return effect;
    }

    [Fact]
    public void ReloadLightsTheDotsOneByOne()
    {
        reloadEffect green = Dots("Green"), red = Dots("Red");
        green.redBG = red.gameObject;
        green.parent = Make("Aim").AddComponent<tk2dSprite>();
        green.Hide = Color.red;
        green.Show = Color.green;
        // Starting the reload paints the aim in Hide at once. It lights the first green dot and
        // the second red one.
        green.StartCoroutine(green.reload());
        Assert.Equal(Color.red, green.parent.color);
        Assert.True(green.greenDots[0].activeSelf && !green.greenDots[1].activeSelf);
        Assert.False(red.greenDots[0].activeSelf || !red.greenDots[1].activeSelf);
        // After 0.14 s the second green dot is on and the matching red dot is off. By 0.44 s the
        // red background is hidden and the aim is back in Show.
        Engine.Run(0.14f);
        Assert.True(green.greenDots[1].activeSelf && !red.greenDots[1].activeSelf);
        Engine.Run(0.3f);
        Assert.False(red.gameObject.activeSelf || green.greenDots[2].activeSelf);
        Assert.True(red.greenDots[2].activeSelf);
        Assert.Equal(Color.green, green.parent.color);
    }

    [Fact]
    public void AimFillerDrainsThenTurnsRed()
    {
        reloadEffect effect = Make("Aim").AddComponent<reloadEffect>();
        effect.FireFiller = Make("Filler").AddComponent<Image>();
        effect.FireFillerParent = Make("Frame").AddComponent<Image>();
        effect.white = Color.white;
        effect.red = Color.red;
        effect.gameObject.SetActive(true);
        // Over 2 s the filler drains linearly, so it is at 0.5 after 1 s. The frame stays white
        // until the time is up and is red by 2.1 s.
        effect.StartCoroutine(effect.StartAimFillerCoroutine(2f));
        Engine.Run(1f);
        Assert.Equal(0.5f, effect.FireFiller.fillAmount, 1);
        Assert.Equal(Color.white, effect.FireFillerParent.color);
        Engine.Run(1.1f);
        Assert.Equal(Color.red, effect.FireFillerParent.color);
    }
}
