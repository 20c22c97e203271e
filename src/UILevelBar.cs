/*
 * Drives a paged level selector. SetCurrentLevel builds up to four numbered pages on the PagedRect
 * and picks the page to show. SetLevelRefrence rebuilds the bar through it, and SetSingleLevel
 * replaces everything with one page. ScrollLevel reads the shown page's label, moves to the page
 * labelled one higher (Left) or one lower (Right), records the level reached and has
 * AdjustPageIcon reset the two arrows after a 0.3 s timer. With more than four levels the four
 * pages are reused: OnUpdate relabels the first three as wrapped left neighbour, current level and
 * wrapped right neighbour, using m_LastLevel, m_CurCheckLevel and m_MaxLevel. Levels are read back
 * by parsing page text, so each label must be an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.Pagination;

/// <summary>
/// 关卡滚动条
/// </summary>
public class UILevelBar : UIBase {

    /// <summary>
    /// The default value is the only type for which the arrow images are looked up. GameRunItem
    /// pages get font size 100, and GameSuccessItem changes the page SetCurrentLevel ends on. Any
    /// non-default type makes SetCurrentLevel loop pages seamlessly unless exactly one page is
    /// built, and makes SetSingleLevel load AdjustPageItem.
    /// </summary>
    public LevelBarItemType PageItemType;


    private PagedRect m_ScrollPage;

    private PagedRect_ScrollRect m_ScrollRect;

    // 记录当前关卡
    private int m_CurrentLevel;
    // 记录上个关卡
    private int m_LastLevel;
    // 检测关卡
    private int m_CurCheckLevel;
    // 关卡总数
    private int m_MaxLevel;

    /// <summary>
    /// Copied from SetCurrentLevel's fix argument; OnUpdate then snaps once to page m_CurrentLevel,
    /// which is the 1 to 4 page index rather than the level number, and clears the flag.
    /// </summary>
    private bool m_Fix;

    /// <summary>
    /// Requests a relabel of the first three pages on the next OnUpdate; SetLevelRefrence sets it
    /// when there are more than four levels, and AdjustPageText clears it.
    /// </summary>
    private bool m_AdjustText;

    private bool m_AdjustItemPos;

    /// <summary>
    /// While false, OnUpdate keeps checking page labels on bars of more than four levels; the
    /// check's 0.5 s timer sets it true, and a requested relabel sets it false again.
    /// </summary>
    private bool m_Check;

    #region Button - 图标

    private Image m_PreviousLevelIcon;
    private Image m_NextLevelIcon;

    #endregion

    private Text m_LevelTitle;

    /// <summary>
    /// 销毁关卡滚动布局时
    /// </summary>
    protected override void DestroySelf() { }


    protected override void GetMemberReference() {

        m_ScrollPage = GetComponent<PagedRect>();
        m_ScrollRect = GetComponent<PagedRect_ScrollRect>();

        m_LevelTitle = BaseOption.FindChild<Text>(gameObject, "LevelTitle");

        if(PageItemType == default(LevelBarItemType)) {

            m_NextLevelIcon = BaseOption.FindChild<Image>(gameObject, "NextLevelIcon");
            m_PreviousLevelIcon = BaseOption.FindChild<Image>(gameObject, "PreviousLevelIcon");

        }

    }


    protected override void OnInit() {

        m_ScrollPage.UpdateDisplay();


    }

    protected void OnEnable() {

    }

    protected override void OnUpdate() {
        base.OnUpdate();

        if (m_Fix) {
            m_ScrollPage.SetCurrentPage(m_CurrentLevel);
            m_Fix = false;
        }

        if (m_AdjustText) {
            AdjustPageText(m_LastLevel, m_CurCheckLevel, m_MaxLevel);
            // Clearing m_Check re-arms the check block below in this same frame.
            m_Check = false;
        }

        if (m_MaxLevel > 4 && m_Check == false) {

            if (CheckPageText(m_LastLevel, m_CurCheckLevel, m_MaxLevel)) {
                AdjustPageText(m_LastLevel, m_CurCheckLevel, m_MaxLevel);
            }

            // Half a second later the callback relabels from the fields as they are at that moment
            // and sets m_Check, which stops this block until a requested relabel clears it.
            Timer.Register(0.5f, () => {
                AdjustPageText(m_LastLevel, m_CurCheckLevel, m_MaxLevel);
                m_Check = true;
            });

        }



        //  移动关卡条控件
        if (m_MaxLevel > 4 && m_ScrollPage.CurrentPage != 2 && m_AdjustItemPos == false ) {
        }

        if (Input.GetKeyDown(KeyCode.X)) {
            Debug.Log(m_ScrollPage.CurrentPage);
            m_ScrollPage.SetCurrentPage(2);
        }

    }



    /// <summary>
    /// 设置标题名称
    /// </summary>
    /// <param name="title"></param>
    public void SetLevelTitle(string title) {
        m_LevelTitle.text = title;
    }

    /// <summary>
    /// 设置关卡条上个关卡的参考值
    /// </summary>
    /// <param name="currentLevel"></param>
    public void SetLevelRefrence(int currentLevel) {
        // Relies on m_MaxLevel from an earlier SetCurrentLevel call, which rebuilds the bar below
        // and sets both level fields again.
        m_LastLevel = currentLevel - 1;
        m_CurCheckLevel = currentLevel;
        // The bar is built again on the chosen level, both arrows back, as when it opens there.
        m_NextLevelIcon.gameObject.SetActive(true);
        m_PreviousLevelIcon.gameObject.SetActive(true);
        m_ScrollPage.RemoveAllPages(true);
        SetCurrentLevel(currentLevel, m_MaxLevel);
        // Four relabelled pages take their numbers from OnUpdate.
        m_AdjustText = m_MaxLevel > 4;
    }



    /// <summary>
    /// 移动关卡滚动条
    /// </summary>
    /// <param name="dir"></param>
    public void ScrollLevel(ScrollLevelDir dir) {

        int curPageVal = 0;

        // Zero or one level leaves nothing to scroll to. The early returns in this method also
        // skip the level and arrow updates at its end.
        if (m_MaxLevel <= 1) {
            return;
        }

        switch (dir) {
            case ScrollLevelDir.Left:

                Page[] allPages = transform.GetComponentsInChildren<Page>();


            // 小于4关，单独处理
            if (allPages.Length <= 3) {

                // 获取当前页关卡值
                string levelVal = GetPageLevelWithCurrentPage();
                curPageVal = int.Parse(levelVal);

                // Left stops at the last level.
                if(curPageVal >= m_MaxLevel) {
                    return;
                }

 

                int nextLevel = curPageVal + 1;

                int nextPageVal = GetPageNumWithTextValue(nextLevel, allPages);
                m_ScrollPage.SetCurrentPage(nextPageVal);

            }


            if (allPages.Length >= 4) {

                // 获取当前页关卡值
                string levelVal = GetPageLevelWithCurrentPage();
                curPageVal = int.Parse(levelVal);

                // With m_MaxLevel 6 and level 3 shown, page 3 is labelled 5 and the bar moves to
                // the page labelled 4; with level 5 shown, page 3 gets 1 and the bar moves to the
                // page labelled 6.
                int nextLevel = curPageVal + 1;

                // A step past the last level is refused.
                if(nextLevel > m_MaxLevel) {
                    return;
                }

                // The last level's right neighbour wraps to 1.
                allPages[3].GetComponent<UIPageItem>().SetCurrentLevel(nextLevel == m_MaxLevel ? 1 : curPageVal + 2); // 三号页总是处于当前更后一位
                allPages[3].GetComponent<UIPageItem>().SetVisible(true);



                int nextPageVal = GetPageNumWithTextValue(nextLevel, allPages);
                m_ScrollPage.SetCurrentPage(nextPageVal);

            }

                break;

            case ScrollLevelDir.Right:

                Page[] allPages1 = transform.GetComponentsInChildren<Page>();


                // 小于4关，单独处理
                if (allPages1.Length <= 3) {

                    // 获取当前页关卡值
                    string levelVal = GetPageLevelWithCurrentPage();
                    curPageVal = int.Parse(levelVal);

                    if (curPageVal <= 1) {
                        return;
                    }

                    int nextLevel = curPageVal - 1;

                    int nextPageVal = GetPageNumWithTextValue(nextLevel, allPages1);
                    m_ScrollPage.SetCurrentPage(nextPageVal);

                }


                if (allPages1.Length >= 4) {

                    // 获取当前页关卡值
                    string levelVal = GetPageLevelWithCurrentPage();
                    curPageVal = int.Parse(levelVal);

                    int nextLevel = curPageVal - 1;

                    if(nextLevel == 0) {
                        return;
                    }

                    // Moving back to level 1 hides page 3, since it now holds level 1's wrapped
                    // left neighbour.
                    if(nextLevel == 1) {
                        allPages1[3].GetComponent<UIPageItem>().SetVisible(false);
                    }


                    // Page 3 now holds the level two below the one left behind, e.g. 3 when moving
                    // from 5 to 4; moving from 2 to 1 writes 0 onto the page just hidden.
                    allPages1[3].GetComponent<UIPageItem>().SetCurrentLevel(curPageVal - 2);


                    int nextPageVal = GetPageNumWithTextValue(nextLevel, allPages1);
                    m_ScrollPage.SetCurrentPage(nextPageVal);


                }

                break;

            default:
                break;
        }

        // OnUpdate's relabelling follows the level now shown.
        m_CurCheckLevel = GetCurLevel();
        m_LastLevel = m_CurCheckLevel - 1;

        // curPageVal is the level shown before the move, not the one reached; it stays 0 only if
        // dir matched neither case.
        AdjustPageIcon(curPageVal, dir);

    }


    /// <summary>
    /// 获取滚动条当前级别
    /// </summary>
    /// <returns></returns>
    private string GetPageLevelWithCurrentPage() {

        // Returns the current page's label as text; GetCurLevel and ScrollLevel parse it with
        // int.Parse, which throws on a non-numeric label.
        Page curPage = m_ScrollPage.GetCurrentPage();
        return curPage.GetComponent<UIPageItem>().GetCurrentLevel();
    }

    /// <summary>
    /// 根据文本值获取相应页号
    /// </summary>
    /// <param name="value"></param>
    /// <param name="pages"></param>
    /// <returns></returns>
    private int GetPageNumWithTextValue(int value, Page[] pages) {

        // Checks pages in the given order and returns the PageNumber of the first one whose label
        // equals value, or -1 when none does.
        foreach(Page item in pages) {

            string levelVal = item.GetComponent<UIPageItem>().GetCurrentLevel();
            int tempValue = int.Parse(levelVal);

            if(value == tempValue) {
                return item.PageNumber;
            }

        }

        return -1;
    }

    /// <summary>
    /// 根据文本值获取相应页码对象
    /// </summary>
    /// <param name="value"></param>
    /// <param name="pages"></param>
    /// <returns></returns>
    private UIPageItem GetPageClassWithTextValue(int value, Page[] pages) {

        foreach (Page item in pages) {

            string levelVal = item.GetComponent<UIPageItem>().GetCurrentLevel();
            int tempValue = int.Parse(levelVal);

            if (value == tempValue) {
                return item.GetComponent<UIPageItem>();
            }

        }

        return null;
    }



    /// <summary>
    /// 调整滚动条图标
    /// </summary>
    /// <param name="curPageVal"></param>
    public void AdjustPageIcon(int curPageVal, ScrollLevelDir dir) {

        if(m_NextLevelIcon == null || m_PreviousLevelIcon == null) {
            return;
        }

        // Both arrows are hidden at once and restored by the timer callback 0.3 s later, so they
        // stay off during that interval.
        m_NextLevelIcon.gameObject.SetActive(false);
        m_PreviousLevelIcon.gameObject.SetActive(false);


        Timer.Register(0.3f, () => {

            // The callback works from the level before the move. With m_MaxLevel 3, moving Left
            // from 2 reaches 3, so only the previous arrow shows; moving Right from 2 reaches 1,
            // so only the next arrow shows.
            if (curPageVal == 2) {

                if (dir == ScrollLevelDir.Right) {
                    m_NextLevelIcon.gameObject.SetActive(true);
                    m_PreviousLevelIcon.gameObject.SetActive(false);
                    return;
                }

                if(curPageVal + 1 == m_MaxLevel && dir == ScrollLevelDir.Left) {
                    m_NextLevelIcon.gameObject.SetActive(false);
                    m_PreviousLevelIcon.gameObject.SetActive(true);
                    return;
                }

                // 正常处理
                m_NextLevelIcon.gameObject.SetActive(true);
                m_PreviousLevelIcon.gameObject.SetActive(true);
                return;
            }

            // Next to the last level: moving right shows both arrows; moving left reaches the last
            // level and shows only the previous arrow.
            if (curPageVal + 1 == m_MaxLevel) {

                if (dir == ScrollLevelDir.Right) {
                    m_NextLevelIcon.gameObject.SetActive(true);
                    m_PreviousLevelIcon.gameObject.SetActive(true);
                    return;
                }

                // 正常处理
                m_NextLevelIcon.gameObject.SetActive(false);
                m_PreviousLevelIcon.gameObject.SetActive(true);
                return;

            }

            m_NextLevelIcon.gameObject.SetActive(true);
            m_PreviousLevelIcon.gameObject.SetActive(true);

        });

    }

    /// <summary>
    /// 获取当前中心级算值
    /// </summary>
    /// <returns></returns>
    public int GetCurLevel() {
        string levelVal = GetPageLevelWithCurrentPage();
        return int.Parse(levelVal);
    }

    /// <summary>
    /// 设置单个级别item
    /// </summary>
    /// <param name="level"></param>
    public void SetSingleLevel(int level) {

        GameObject itemPage = null;

        // Looping is switched off before the pages are replaced. The one page gets PageNumber 1
        // and the given level, while m_MaxLevel and the other level fields keep the values from
        // the last SetCurrentLevel call, which OnUpdate still uses.
        m_ScrollPage.LoopSeamlessly = false;

        m_ScrollPage.RemoveAllPages(true);

        if (PageItemType == default(LevelBarItemType)) {

            itemPage = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.UIOther, "PageItem", true, true);

        } else {

            itemPage = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.UIOther, "AdjustPageItem", true, true);

        }

        // 设置主标题字体大小
        if (PageItemType == LevelBarItemType.GameRunItem) {
            itemPage.GetComponent<UIPageItem>().SetFontSize(100);
        }

        itemPage.GetComponent<Page>().PageNumber = 1;
        itemPage.GetComponent<UIPageItem>().SetCurrentLevel(level);
        m_ScrollPage.AddPage(itemPage.GetComponent<Page>());

        m_ScrollPage.UpdateDisplay();

        m_ScrollRect.DisableDragging = true;

    }

    public void SetLeftItemHidden() {
        Page[] pages = transform.GetComponentsInChildren<Page>();
        // Only a bar of four relabelled pages holds level 1's wrapped left neighbour; on a smaller
        // bar each page is a level's own.
        if (pages.Length < 4) {
            return;
        }
        pages[0].GetComponent<UIPageItem>().SetVisible(false);
    }

    /// <summary>
    /// 设置页面的当前关卡
    /// </summary>
    /// <param name="level"></param>
    /// <param name="fix"></param>
    public void SetCurrentLevel(int level, int maxLevel, bool fix = false) {

        // fix is stored before the early return below, so even an unchanged bar snaps back to page
        // m_CurrentLevel on the next OnUpdate.
        m_Fix = fix;

        // If the page count already equals maxLevel and the level is the one shown, no rebuild is
        // done and level state is left unchanged.
        if (m_ScrollPage.Pages.Count == maxLevel && level == m_CurCheckLevel) {
            return;
        }

        GameObject itemPage = null;
        int limitCount = 0;

        // At most four pages are built: maxLevel 10 gives four pages labelled 1 to 4, which
        // OnUpdate later relabels, while maxLevel 3 gives three pages.
        if (maxLevel > 4) {
            limitCount = 4;
        } else {
            limitCount = maxLevel;
        }


        m_ScrollPage.RemoveAllPages(true);

        for (int index = 1; index <= limitCount; index++) {

            itemPage = Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.UIOther, "PageItem", true, true);

            // 设置主标题字体大小
            if(PageItemType == LevelBarItemType.GameRunItem) {
                itemPage.GetComponent<UIPageItem>().SetFontSize(100);
            }

            itemPage.GetComponent<Page>().PageNumber = index;

            itemPage.GetComponent<UIPageItem>().SetCurrentLevel(index);
            m_ScrollPage.AddPage(itemPage.GetComponent<Page>());

        }


        // 只有一关时
        if (m_ScrollPage.Pages.Count == 1) {

            itemPage.GetComponent<UIPageItem>().SetCurrentLevel(1);
            m_ScrollPage.AddPage(itemPage.GetComponent<Page>());

            m_ScrollPage.DelayBetweenPages = 1.0f;
            m_ScrollPage.LoopSeamlessly = false;

        } else if (PageItemType == default(LevelBarItemType)) {


            // Three pages of the default type stop looping; with two or four pages of the default
            // type, LoopSeamlessly keeps its previous value.
            if (m_ScrollPage.Pages.Count == 3) {
                m_ScrollPage.LoopSeamlessly = false;
            }


        } else {
            m_ScrollPage.LoopSeamlessly = true;
        }

        // Maps the level onto a page index from 1 to 4: level 6 gives 2, and level 8 gives 0,
        // which becomes 4.
        int remainder = level % 4;

        if(remainder == 0) {
            remainder = 4;
        }


        m_CurrentLevel = remainder;

        // 滚动条(成功界面调整处理)
        if (PageItemType != LevelBarItemType.GameSuccessItem) {

            // With more than four levels page 2 is shown, the slot AdjustPageText fills with the
            // current level.
            if (maxLevel <= 4) {
                m_ScrollPage.SetCurrentPage(remainder);
            } else {
                m_ScrollPage.SetCurrentPage(2);
            }

        } else {

            // m_MaxLevel still holds the previous call's value here, since it is assigned further
            // down. The GameSuccessItem block after the level fields overwrites the page chosen
            // here.
            if(m_MaxLevel >= 2) {

                m_ScrollPage.SetCurrentPage(remainder - 1);

            }


        }



        m_ScrollPage.UpdateDisplay();

        m_ScrollRect.DisableDragging = true;

        // Equals level - 1 for every int, because (a / 4) * 4 + a % 4 gives back a under C#'s
        // truncating division: level 6 gives 1 * 4 + 1 = 5.
        m_LastLevel = ((level - 1) / 4) * 4 + ((level - 1) % 4);
        m_CurCheckLevel = level;
        m_MaxLevel = maxLevel;

        // 初始化箭头状态
        if(m_NextLevelIcon != null && m_PreviousLevelIcon != null) {
            // InitPageIcon only handles one and two levels; with more, the arrows keep their
            // earlier state, apart from the level-1 case below.
            InitPageIcon();
        }




        if (PageItemType == LevelBarItemType.GameSuccessItem) {

            if(m_CurCheckLevel == 2) {
                m_ScrollPage.SetCurrentPage(2);
            } else {
                m_ScrollPage.SetCurrentPage(1);
            }

        }


        // 首关滚动页更新
        if(level == 1 && m_MaxLevel != 1) {
            SetLeftItemHidden();
            if(m_PreviousLevelIcon != null) {
                m_PreviousLevelIcon.gameObject.SetActive(false);
                
            }

        }

    }


    /// <summary>
    /// 检查页面文本是否需要修改
    /// </summary>
    /// <param name="lastPage"></param>
    /// <param name="currentPage"></param>
    /// <param name="maxLevel"></param>
    private bool CheckPageText(int lastPage, int currentPage, int maxLevel) {

        // Needs at least three pages. Returns false only when pages 0, 1 and 2 read lastPage,
        // currentPage and maxLevel; with arguments 4, 5, 6 and labels 4, 5, 6 no relabel is
        // needed, and any other labels give true.
        Page[] allPages = transform.GetComponentsInChildren<Page>();

        string lastText = allPages[0].GetComponent<UIPageItem>().GetCurrentLevel();
        int lastValue = int.Parse(lastText);


        string curText = allPages[1].GetComponent<UIPageItem>().GetCurrentLevel();
        int curValue = int.Parse(curText);

        string nextText = allPages[2].GetComponent<UIPageItem>().GetCurrentLevel();
        int nextValue = int.Parse(nextText);


        if (lastValue == lastPage && curValue == currentPage && nextValue == maxLevel) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 初始化图标
    /// </summary>
    private void InitPageIcon() {
        
        // 判断滚动条显示图标
        if (m_MaxLevel == 1) {

            m_NextLevelIcon.gameObject.SetActive(false);
            m_PreviousLevelIcon.gameObject.SetActive(false);

        }

        if (m_MaxLevel == 2) {

            m_NextLevelIcon.gameObject.SetActive(m_CurCheckLevel == 1);
            m_PreviousLevelIcon.gameObject.SetActive(m_CurCheckLevel != 1);

        }
    }

    /// <summary>
    /// 调整页面的文字
    /// </summary>
    /// <param name="lastPage"></param>
    /// <param name="currentPage"></param>
    /// <param name="maxLevel"></param>
    private void AdjustPageText(int lastPage, int currentPage, int maxLevel) {

        Page[] allPages = transform.GetComponentsInChildren<Page>();

        m_MaxLevel = maxLevel;

        // Writes the wrapped neighbours around the current level into pages 0 to 2 and leaves page
        // 3 as it is: current 1 of 6 gives 6, 1, 2, and current 6 of 6 gives 5, 6, 1.
        if (currentPage == 1) {
            allPages[0].GetComponent<UIPageItem>().SetCurrentLevel(maxLevel);
        } else {
            allPages[0].GetComponent<UIPageItem>().SetCurrentLevel(currentPage - 1);
        }

        allPages[1].GetComponent<UIPageItem>().SetCurrentLevel(currentPage);

        if (currentPage + 1 > maxLevel) {
            allPages[2].GetComponent<UIPageItem>().SetCurrentLevel(1);
        } else {
            allPages[2].GetComponent<UIPageItem>().SetCurrentLevel(currentPage + 1);
        }
        
        m_AdjustText = false;

    }


}
