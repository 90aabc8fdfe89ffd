/*
 * Checks the menu motions frame by frame: ButtonSwipe paging, SwipeMenu snapping its scrollbar and
 * scaling its pages, LoadingText cycling its dots, and countdowntext counting down. Each test
 * builds only the components it needs. Time passes through Frames, taps go through onClick.Invoke,
 * and the mouse goes through Input.mouseButtons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The page buttons, the snapping swipe menu, the loading dots and the 3-2-1 countdown.
/// </summary>
public class MenuMotionTests : GameTest
{
    [Fact]
    public void ButtonSwipeSlidesOnePageAPerTapWithinFourPages()
    {
        ButtonSwipe swipe = Add<ButtonSwipe>("content", s =>
        {
            s.gameObject.AddComponent<RectTransform>();
            s.nextButton = Panel("nextButton", true);
            s.prevButton = Panel("prevButton", true);
            s.next = Add<Button>("next");
            s.prev = Add<Button>("prev");
        });
        RectTransform content = swipe.GetComponent<RectTransform>();
        Frames(1);
        Assert.False(swipe.prevButton.activeSelf);
        for (int i = 0; i < 4; i++)
        {
            swipe.next.onClick.Invoke();
            Frames(3);
        }
        // Pages are 800 wide and four pages end at -2400, so the fourth tap moves nothing and
        // turns the next button off.
        Assert.Equal(-2400f, content.anchoredPosition.x);
        Assert.False(swipe.nextButton.activeSelf);
        Assert.True(swipe.prevButton.activeSelf);
        swipe.prev.onClick.Invoke();
        swipe.prev.onClick.Invoke();
        Frames(3);
        // Both taps in one frame count: -2400 plus 1600 gives -800.
        Assert.Equal(-800f, content.anchoredPosition.x);
        Assert.True(swipe.nextButton.activeSelf);
    }

    [Fact]
    public void SwipeMenuSnapsToTheNearestPageAndGrowsIt()
    {
        Scrollbar bar = Add<Scrollbar>("scrollbar");
        SwipeMenu menu = Add<SwipeMenu>("menu", m => m.scrollbar = bar.gameObject);
        for (int i = 0; i < 4; i++)
        {
            Add<Image>("page" + i, null, menu.transform);
        }
        // Four pages sit at scrollbar values 0, 1/3, 2/3 and 1; page 1, which is not the current
        // page, shrinks to 0.8.
        Frames(60);
        Assert.InRange(menu.transform.GetChild(1).localScale.x, 0.8f, 0.81f);

        Input.mouseButtons[0] = true;
        bar.value = 0.3f;
        Frames(1);
        Input.mouseButtons[0] = false;
        Frames(60);
        // Released at 0.3, the bar snaps to 1/3, the nearest page. That page grows to full size
        // while page 0 shrinks.
        Assert.InRange(bar.value, 0.333f, 0.334f);
        Assert.InRange(menu.transform.GetChild(1).localScale.x, 0.99f, 1f);
        Assert.InRange(menu.transform.GetChild(0).localScale.x, 0.8f, 0.81f);
    }

    [Fact]
    public void LoadingTextCyclesItsDotsEachSecond()
    {
        LoadingText loading = Add<LoadingText>("LoadingText", l => l.load = Label("Loading"));
        loading.StartCoroutine("LoadText");
        foreach (string text in new[] { "Loading.", "Loading..", "Loading...", "Loading" })
        {
            Assert.Equal(text, loading.load.text);
            // Two half-second frames make up the one second between dot changes.
            Frames(2, 0.5f);
        }
    }

    [Fact]
    public void TheCountdownShowsThreeTwoOneThenRaisesItsEvent()
    {
        int finished = 0;
        countdowntext.countdownfinished done = () => finished++;
        countdowntext.onCountdownFinished += done;
        TextMeshProUGUI label = Add<TextMeshProUGUI>("label");
        Add<countdowntext>("countdown", c => c.countdown = label);
        foreach (string text in new[] { "3", "2", "1" })
        {
            Assert.Equal(text, label.text);
            Assert.Equal(0, finished);
            Frames(2, 0.5f);
        }
        // The event is static, so the handler is removed to keep it out of later tests.
        countdowntext.onCountdownFinished -= done;
        Assert.Equal(1, finished);
    }
}
