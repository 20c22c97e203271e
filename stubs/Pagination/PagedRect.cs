// Stand-in for the rest of the paging asset (UI.Pagination), whose other scripts are vendored in
// src/UI/Pagination: PagedRect keeps an ordered list of pages parented under it, all active, with
// the current one marked by number. No animation: a page change is immediate.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI.Pagination
{
    public enum DeltaDirection
    {
        None,
        Next,
        Previous,
    }

    public class PagedRect : MonoBehaviour
    {
        public List<Page> Pages = new List<Page>();

        public bool LoopSeamlessly;
        public bool ShowPagePreviews;
        public bool UseSwipeInputForScrollRect = true;
        public float DelayBetweenPages = 5f;

        /// <summary>Width of one page, in the pages' local units.</summary>
        public float PageWidth = 100f;

        public int CurrentPage { get; set; }

        public int NumberOfPages { get { return Pages.Count; } }

        public bool UsingScrollRect
        {
            get
            {
                PagedRect_ScrollRect scrollRect = GetComponent<PagedRect_ScrollRect>();
                return scrollRect != null && !scrollRect.DisableDragging;
            }
        }

        protected PointerEventData lastEndDragData { get; set; }
        protected float dragStartTime;
        protected int currentPageBeforeDragStarted;

        /// <summary>Parents the page here, shows it, numbers it by its place when it has no number; the first page added is the current one.</summary>
        public void AddPage(Page page)
        {
            page.transform.SetParent(transform, false);
            page.gameObject.SetActive(true);
            Pages.Add(page);
            if (page.PageNumber == 0) page.PageNumber = Pages.Count;
            if (CurrentPage == 0) CurrentPage = page.PageNumber;
        }

        public void RemoveAllPages(bool destroyPageObjects)
        {
            foreach (Page page in Pages.Distinct().ToList())
            {
                page.transform.SetParent(null, false);
                page.gameObject.SetActive(false);
                if (destroyPageObjects) Destroy(page.gameObject);
            }
            Pages.Clear();
            CurrentPage = 0;
        }

        /// <summary>A number that no page holds is ignored.</summary>
        public void SetCurrentPage(int pageNumber)
        {
            Page page = Pages.FirstOrDefault(p => p.PageNumber == pageNumber);
            if (page != null) SetCurrentPage(page);
        }

        /// <summary>A looping control keeps the current page second: after a step forward its first page moves to the end, after a step back its last page to the start.</summary>
        public virtual void SetCurrentPage(Page newPage, bool initial = false)
        {
            CurrentPage = newPage.PageNumber;
            for (int i = 0; LoopSeamlessly && i < NumberOfPages && GetPagePosition(CurrentPage) > 2; i++) MoveFirstPageToEnd();
            if (LoopSeamlessly && GetPagePosition(CurrentPage) == 1) MoveLastPageToStart();
            UpdateDisplay();
        }

        public Page GetCurrentPage()
        {
            return Pages.FirstOrDefault(p => p.PageNumber == CurrentPage);
        }

        /// <summary>The 1-based place of the numbered page in the list, 0 when absent.</summary>
        public int GetPagePosition(int pageNumber)
        {
            return Pages.FindIndex(p => p.PageNumber == pageNumber) + 1;
        }

        public void NextPage()
        {
            int position = GetPagePosition(CurrentPage);
            if (position < NumberOfPages) SetCurrentPage(Pages[position]);
            else if (LoopSeamlessly && NumberOfPages > 0) SetCurrentPage(Pages[0]);
        }

        public void PreviousPage()
        {
            int position = GetPagePosition(CurrentPage);
            if (position > 1) SetCurrentPage(Pages[position - 2]);
            else if (LoopSeamlessly && NumberOfPages > 0) SetCurrentPage(Pages[NumberOfPages - 1]);
        }

        /// <summary>Lays the pages out side by side with the current one at the centre.</summary>
        public void UpdateDisplay()
        {
            int current = GetPagePosition(CurrentPage);
            for (int i = 0; i < Pages.Count; i++)
            {
                Pages[i].transform.localPosition = new Vector3((i + 1 - current) * PageWidth, 0, 0);
            }
        }

        public void MoveFirstPageToEnd()
        {
            if (NumberOfPages == 0) return;
            Page first = Pages[0];
            Pages.RemoveAt(0);
            Pages.Add(first);
            first.transform.SetAsLastSibling();
        }

        public void MoveLastPageToStart()
        {
            if (NumberOfPages == 0) return;
            Page last = Pages[NumberOfPages - 1];
            Pages.RemoveAt(NumberOfPages - 1);
            Pages.Insert(0, last);
            transform.m_Children.Remove(last.transform);
            transform.m_Children.Insert(0, last.transform);
        }

        public void UpdateSeamlessPagePositions()
        {
            UpdateDisplay();
        }

        public void ScrollToClosestPage()
        {
            UpdateDisplay();
        }

        public void OnBeginDrag(PointerEventData data)
        {
            dragStartTime = Time.realtimeSinceStartup;
            currentPageBeforeDragStarted = CurrentPage;
        }

        /// <summary>A drag to the left asks for the next page, to the right the previous one.</summary>
        public DeltaDirection GetDragDeltaDirection(PointerEventData data)
        {
            float dx = data.position.x - data.pressPosition.x;
            if (dx < 0) return DeltaDirection.Next;
            if (dx > 0) return DeltaDirection.Previous;
            return DeltaDirection.None;
        }

        public bool HandleDragDelta(PointerEventData data)
        {
            DeltaDirection direction = GetDragDeltaDirection(data);
            if (direction == DeltaDirection.Next) NextPage();
            else if (direction == DeltaDirection.Previous) PreviousPage();
            return direction != DeltaDirection.None;
        }

        public virtual void OnEndDrag(PointerEventData data)
        {
            if (!UsingScrollRect || lastEndDragData == data) return;
            lastEndDragData = data;
            HandleDragDelta(data);
        }

        /// <summary>Shows the page that the child scrollbar's value points at.</summary>
        public void ScrollBarValueChanged()
        {
            Scrollbar scrollbar = GetComponentInChildren<Scrollbar>();
            if (scrollbar == null || NumberOfPages == 0) return;
            int index = (int)System.Math.Round(scrollbar.value * (NumberOfPages - 1));
            if (Pages[index].PageNumber != CurrentPage) SetCurrentPage(Pages[index]);
        }

        public void ViewportDimensionsChanged()
        {
            UpdateDisplay();
        }
    }

    public class Page : MonoBehaviour
    {
        public int PageNumber;
    }

    public class PagedRect_ScrollRect : MonoBehaviour
    {
        public bool DisableDragging;
    }
}
