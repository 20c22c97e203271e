/*
 * Drives the paging pieces (wheel input, scrollbar, viewport and delayed timer) by stepping the
 * engine at a fixed 60 Hz, and checks the events they raise and the positions they give the pages.
 * Helpers build a PagedRect holding numbered pages and hang components under it. Each test
 * advances time only through Frames, so behaviour that runs per frame happens in whole steps of
 * Dt.
 */
using UI.Pagination;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PagingTests : GameTest
{
    /// <summary>
    /// A fixed step makes frame counts exact times: 30 frames are 0.5 s and 8 frames are about
    /// 0.133 s.
    /// </summary>
    private const float Dt = 1f / 60f;

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(Dt);
    }

    private static PagedRect PagedRectWithPages(int count)
    {
        PagedRect pagedRect = new GameObject("PagedRect").AddComponent<PagedRect>();
        for (int i = 0; i < count; i++) pagedRect.AddPage(new GameObject("Page" + (i + 1)).AddComponent<Page>());
        return pagedRect;
    }

    /// <summary>
    /// Passing false to SetParent keeps the child's local transform at its defaults under the
    /// PagedRect, not at its world position.
    /// </summary>
    private static T Child<T>(PagedRect parent, string name) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void WheelRaisesScrollUpForNegativeAndScrollDownForPositive()
    {
        ScrollWheelInput wheel = new GameObject("PagedRect").AddComponent<ScrollWheelInput>();
        int ups = 0, downs = 0;
        wheel.OnScrollUp = () => ups++;
        wheel.OnScrollDown = () => downs++;
        Engine.SetAxis("Mouse ScrollWheel", -0.1f);
        // The next test shows the first event arriving on the eighth frame, so 8 frames give
        // exactly one event per direction.
        Frames(8);
        Assert.Equal((1, 0), (ups, downs));
        Engine.SetAxis("Mouse ScrollWheel", 0.1f);
        Frames(8);
        Assert.Equal((1, 1), (ups, downs));
        Engine.SetAxis("Mouse ScrollWheel", 0f);
        // With the axis back at zero, no further event comes in 30 frames.
        Frames(30);
        Assert.Equal((1, 1), (ups, downs));
    }

    [Fact]
    public void WheelRaisesAtMostOneEventPerUpdateRate()
    {
        ScrollWheelInput wheel = new GameObject("PagedRect").AddComponent<ScrollWheelInput>();
        int downs = 0;
        wheel.OnScrollDown = () => downs++;
        Engine.SetAxis("Mouse ScrollWheel", 1f);
        Frames(7);
        Assert.Equal(0, downs);
        // Seven frames raise nothing and the eighth raises the first event, so events are at least
        // 8 frames apart.
        Frames(1);
        Assert.Equal(1, downs);
        Frames(52);
        // After 7 + 1 + 52 = 60 frames at one event per 8 frames, integer division gives 60 / 8 =
        // 7.
        Assert.Equal(60 / 8, downs);
    }

    [Fact]
    public void ScrollbarPressDragAndReleaseShowThePageItsValuePointsAt()
    {
        PagedRect pagedRect = PagedRectWithPages(3);
        PagedRect_Scrollbar bar = Child<PagedRect_Scrollbar>(pagedRect, "Scrollbar");
        bar.pagedRect = pagedRect;
        Frames(1);

        bar.value = 1f;
        bar.OnPointerDown(new PointerEventData());
        // On three pages, value 1 maps to the last page, which is numbered 3 because pages count
        // from 1.
        Assert.Equal(3, pagedRect.CurrentPage);
        // A −50 horizontal delta takes the value from 1 to 0.5, the middle of three pages.
        bar.OnDrag(new PointerEventData { delta = new Vector2(-50, 0) });
        Assert.Equal(0.5f, bar.value);
        Assert.Equal(2, pagedRect.CurrentPage);
        bar.value = 0f;
        bar.OnPointerUp(new PointerEventData());
        Assert.Equal(1, pagedRect.CurrentPage);
        // With page 1 current, Pages[1] (page 2) sits one step right at x 100.
        Assert.Equal(new Vector3(100, 0, 0), pagedRect.Pages[1].transform.localPosition);
    }

    [Fact]
    public void ViewportSizeChangeRelaysThePages()
    {
        PagedRect pagedRect = PagedRectWithPages(3);
        Viewport viewport = Child<Viewport>(pagedRect, "Viewport");
        viewport.Initialise(pagedRect);
        Frames(1);
        pagedRect.CurrentPage = 2;

        ((RectTransform)viewport.transform).sizeDelta = new Vector2(200, 100);
        Frames(1);
        // After the resize the current page, Pages[1], is at the origin and its neighbours are 100
        // to either side.
        Assert.Equal(new Vector3(-100, 0, 0), pagedRect.Pages[0].transform.localPosition);
        Assert.Equal(Vector3.zero, pagedRect.Pages[1].transform.localPosition);
        Assert.Equal(new Vector3(100, 0, 0), pagedRect.Pages[2].transform.localPosition);
    }

    [Fact]
    public void DelayedCallRunsItsActionOnceAfterTheDelay()
    {
        PagedRect pagedRect = PagedRectWithPages(1);
        int calls = 0;
        PagedRectTimer.DelayedCall(0.5f, () => calls++, pagedRect);
        // 0.5 s is 30 frames of Dt, so the action is still pending after 29 frames and has run
        // once by 31; another 60 frames do not repeat it.
        Frames(29);
        Assert.Equal(0, calls);
        Frames(2);
        Assert.Equal(1, calls);
        Frames(60);
        Assert.Equal(1, calls);
    }
}
