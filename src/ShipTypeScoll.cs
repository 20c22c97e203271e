/*
 * Turns a paged scroll view into a ship picker. Each time a page becomes current, the UIShipItem
 * on it supplies ship data, which is broadcast as a SelectShip player-control event. OnEndDrag
 * redoes the end-of-drag handling: seamless looping wraps pages at either end, quick swipes go to
 * HandleDragDelta, and slower drags snap to the nearest page and announce its ship.
 */
using UI.Pagination;
using UnityEngine;

public class ShipTypeScoll : PagedRect
{
    public override void SetCurrentPage(Page newPage, bool initial = false)
    {
        base.SetCurrentPage(newPage, false);
        // Pages without a UIShipItem still become current but send no event.
        if (newPage != null)
        {
            var uiship = newPage.transform.GetComponent<UIShipItem>();
            if (uiship != null)
            {
                var shipData = uiship.GetShipData();
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SelectShip, shipData);
            }
        }
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData data)
    {
        if (!UsingScrollRect)
        {
            return;
        }
        // The same event data can arrive twice; the repeat is ignored so the wrap and snap below
        // run once per drag.
        if (lastEndDragData == data)
        {
            return;
        }
        lastEndDragData = data;
        if (LoopSeamlessly && !ShowPagePreviews)
        {
            int pagePosition = GetPagePosition(CurrentPage);
            if (pagePosition == 1 || pagePosition == NumberOfPages)
            {
                DeltaDirection dragDeltaDirection = GetDragDeltaDirection(data);
                // Dragging past the last page moves the first page behind it before stepping back,
                // so the strip seems endless; the first-page case mirrors this.
                if (dragDeltaDirection == DeltaDirection.Next && pagePosition == NumberOfPages)
                {
                    MoveFirstPageToEnd();
                    PreviousPage();
                }
                else if (dragDeltaDirection == DeltaDirection.Previous && pagePosition == 1)
                {
                    MoveLastPageToStart();
                    NextPage();
                }
            }
            else
            {
                UpdateSeamlessPagePositions();
            }
        }
        // A drag shorter than 0.25 seconds of real time counts as a swipe; if HandleDragDelta
        // takes it, no snap or event happens here.
        if (UseSwipeInputForScrollRect && Mathf.Abs(Time.realtimeSinceStartup - dragStartTime) <= 0.25f && HandleDragDelta(data))
        {
            return;
        }
        CurrentPage = currentPageBeforeDragStarted;
        ScrollToClosestPage();

        var curpage = GetCurrentPage();
        var uiship = curpage.transform.GetComponent<UIShipItem>();
        if (uiship != null)
        {
            var shipData = uiship.GetShipData();
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.SelectShip, shipData);
        }
    }
}
