/*
 * Exercises UI and scene components through the test engine: each test builds objects, advances
 * frames or simulated seconds, and asserts on positions, slider and text values, events and gizmo
 * counts. Several tests let a frame pass before reading results, since the components apply their
 * settings only once they start, and the constructor gives every test a ServicesInitializer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Counts calls to ItemContainer_Selected; the carousel test expects item 1 to receive it twice,
/// once for each time it appears in the selection list.
/// </summary>
public class SelectionReceiver : MonoBehaviour
{
    public int selected;
    void ItemContainer_Selected() { selected++; }
}

public class UiTests : GameTest
{
    /// <summary>
    /// Every test in this class runs with a ServicesInitializer object already in the scene.
    /// </summary>
    public UiTests() { new GameObject("ServicesInitializer", typeof(ServicesInitializer)); }

    [Fact]
    public void GradualBarsAndCounterEaseToTheirValue()
    {
        UI_DoubleProgress bar = null;
        var counter = Build(() =>
        {
            bar = new GameObject("Bar").AddComponent<UI_DoubleProgress>();
            bar.frontProgress = new GameObject("Front").AddComponent<UI_GradualProgress>();
            bar.backProgress = new GameObject("Back").AddComponent<UI_GradualProgress>();
            return new GameObject("Counter").AddComponent<UI_GradualCounter>();
        });
        Engine.Frame();
        var front = bar.frontProgress.GetComponent<Slider>();
        var back = bar.backProgress.GetComponent<Slider>();

        // Raising the value moves both bars at once, but lowering it moves only the front at once
        // while the back trails: at 1.5 s the back is still between 0.41 and 0.99, and by 2.1 s it
        // has reached 0.4.
        bar.Value = 1f;
        Assert.Equal(1f, front.value);
        Assert.Equal(1f, back.value);
        bar.Value = 0.4f;
        Assert.Equal(0.4f, front.value);
        Engine.Run(1.5f);
        Assert.InRange(back.value, 0.41f, 0.99f);
        Engine.Run(0.6f);
        Assert.Equal(0.4f, back.value);

        // With Animate off, setting 0 jumps straight there, so the rise to 100 starts from 0: at
        // 0.5 s the text is strictly between 1 and 99, and by 1.1 s it reads 100.
        counter.Animate = false;
        counter.Value = 0;
        counter.Animate = true;
        counter.Value = 100;
        Engine.Run(0.5f);
        Assert.InRange(int.Parse(counter.GetComponent<Text>().text), 1, 99);
        Engine.Run(0.6f);
        Assert.Equal("100", counter.GetComponent<Text>().text);
    }

    [Fact]
    public void SwipesSlideTheCarouselToTheNextItem()
    {
        var selections = new List<int>();
        var items = new Transform[3];
        var container = Build(() =>
        {
            // The swipe controller sits on the same object and is pointed at the container by
            // hand.
            var c = new GameObject("Carousel", typeof(ItemContainerSwipeController)).AddComponent<ItemContainer>();
            c.GetComponent<ItemContainerSwipeController>().container = c;
            for (int i = 0; i < 3; i++)
            {
                items[i] = new GameObject("Item" + i, typeof(SelectionReceiver)).transform;
                items[i].SetParent(c.transform, false);
                // Items are 2 units apart on x, so centring item n puts the container at x = -2n;
                // item 1 gives the expected -2.
                items[i].localPosition = new Vector3(2 * i, 0, 0);
            }
            c.items = new List<Transform>(items);
            c.ItemSelectedEvent += selections.Add;
            return c;
        });
        Engine.Frame();

        // The up swipe is expected to be ignored: after one left and one up, the carousel has
        // moved by exactly one item.
        EasyTouch.Swipe(EasyTouch.SwipeDirection.Left);
        EasyTouch.Swipe(EasyTouch.SwipeDirection.Up);
        Engine.Run(1f);
        Assert.Equal(new Vector3(-2, 0, 0), container.transform.localPosition);
        // From item 1, the first left reaches item 2 and the second adds no selection, because
        // there is no item 3; the right then returns to item 1, which gives the list 0, 1, 2, 1.
        EasyTouch.Swipe(EasyTouch.SwipeDirection.Left);
        EasyTouch.Swipe(EasyTouch.SwipeDirection.Left);
        EasyTouch.Swipe(EasyTouch.SwipeDirection.Right);
        Engine.Run(1f);

        Assert.Equal(new[] { 0, 1, 2, 1 }, selections);
        Assert.Equal(new Vector3(-2, 0, 0), container.transform.localPosition);
        Assert.Equal(2, items[1].GetComponent<SelectionReceiver>().selected);
    }

    [Fact]
    public void LayoutCentresEachRowOfActiveTargets()
    {
        // Eight targets with the last one inactive leave seven to place; at three per row that
        // gives rows of 3, 3 and 1.
        var targets = new Transform[8];
        for (int i = 0; i < 8; i++) targets[i] = new GameObject("T" + i).transform;
        targets[7].gameObject.SetActive(false);
        var layout = new GameObject("Layout").AddComponent<CenterHorizontalLayout>();
        layout.targetObjects = targets;
        layout.maxObjectsOnRow = 3;

        Engine.Frame();

        // The expected positions imply unit spacing: the first row sits at y = 1 with x = -1, 0,
        // 1, the second at y = 0, and the lone last target is centred at x = 0, y = -1.
        Assert.Equal(new Vector3(-1, 1, 0), targets[0].localPosition);
        Assert.Equal(new Vector3(1, 0, 0), targets[5].localPosition);
        Assert.Equal(new Vector3(0, -1, 0), targets[6].localPosition);
    }

    [Fact]
    public void AnObjectMovesAlongItsCurveWhichDrawsItsGizmos()
    {
        // P0 stays at the origin, so the curve runs from (0,0) through (1,2) to (2,0); the
        // expected midpoint matches 0.25·(0,0) + 0.5·(1,2) + 0.25·(2,0) = (1,1).
        var curve = new GameObject("Curve").AddComponent<BCurve2>();
        curve.p0 = new GameObject("P0").transform;
        curve.p1 = new GameObject("P1").transform;
        curve.p2 = new GameObject("P2").transform;
        curve.p1.position = new Vector3(1, 2, 0);
        curve.p2.position = new Vector3(2, 0, 0);
        var mover = new GameObject("Mover");
        int moves = 0;

        // MoveDone must fire exactly once, checked after the mover has passed the one-second mark
        // and stopped at p2.
        MoveOnBCurve.Begin(mover, curve).MoveDone += () => moves++;
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(1, 1, 0), mover.transform.position);
        Engine.Run(0.6f);

        Assert.Equal(new Vector3(2, 0, 0), mover.transform.position);
        Assert.Equal(1, moves);
        Engine.DrawGizmos();
        Assert.Equal(20 + 2 + 3, Gizmos.Drawn.Count);
    }

    [Fact]
    public void BloodSplashFadesOut()
    {
        var splash = Build(() =>
        {
            var s = new GameObject("Blood").AddComponent<BloodSplash>();
            s.splashImage = new GameObject("Image").AddComponent<Image>();
            return s;
        });
        // Alpha near one half at 0.5 s and a disabled image at 1.1 s show a fade of about one
        // second that ends by switching the image off.
        splash.ShowSplash();
        Engine.Run(0.5f);
        Assert.InRange(splash.splashImage.color.a, 0.45f, 0.55f);
        Engine.Run(0.6f);
        Assert.False(splash.splashImage.enabled);
    }

    [Fact]
    public void TreasureInfoShowsOnlyWhatIsWonAndReportsItOnHide()
    {
        var info = Engine.Fill(new GameObject("TreasureInfo").AddComponent<TreasureInfo>());
        int gems = -1, gold = -1;
        // With 0 gems and 50 gold, only the gold row is shown; the callback gets the amounts when
        // Hide is called, and the panel is hidden then as well.
        info.Show(0, 50, (g, o) => { gems = g; gold = o; });
        Assert.False(info.gemsRewardGO.activeSelf);
        Assert.True(info.goldRewardGO.activeSelf);
        Assert.Equal("50", info.goldRewardAmount.text);
        info.Hide();
        Assert.Equal((0, 50), (gems, gold));
        Assert.False(info.panel.activeSelf);
    }

    [Fact]
    public void SortingLayerIsAppliedOnStart()
    {
        // The layer name and order reach the SpriteRenderer only once a frame has started the
        // component, not when the fields are set.
        var sorting = new GameObject("Sprite", typeof(SpriteRenderer)).AddComponent<RendererSortingLayer>();
        sorting.sortingLayerName = "Front";
        sorting.sortingOrder = 3;
        Engine.Frame();
        Assert.Equal("Front", sorting.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(3, sorting.GetComponent<Renderer>().sortingOrder);
    }
}
