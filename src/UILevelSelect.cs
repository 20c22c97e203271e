/*
 * Builds its buttons in GetMemberReference from LocalDataMgr's level list, skipping any level
 * above the saved MaxLevel. Each item is a new GameObject under the window with a Text for the
 * title and a Button. A press dispatches SelectLevel with that level's Id, then CloseWindowUI for
 * this window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select window: one button for each level up to the player's MaxLevel; a press selects that
/// level and closes the window.
/// </summary>
public class UILevelSelect : UIWindowBase
{
    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        int maxLevel = Singleton<UserPeresistData>.Instance.GetUserResource().MaxLevel;
        foreach (GameLevel level in Singleton<LocalDataMgr>.Instance.LoadGameLevelData())
        {
            if (level.Id > maxLevel)
            {
                continue;
            }
            // Each lambda captures this per-item copy, so each button sends its own level's Id.
            int levelId = level.Id;
            GameObject item = new GameObject("Level" + levelId);
            // false keeps the new object's local position, rotation and scale rather than its
            // world ones.
            item.transform.SetParent(transform, false);
            item.AddComponent<Text>().text = level.LevelTitle;
            item.AddComponent<Button>().onClick.AddListener(() =>
            {
                SelectLevelClick(levelId);
            });
        }
    }

    protected override void OnInit()
    {
    }

    private void SelectLevelClick(int level)
    {
        // SelectLevel is dispatched before the close, so listeners see the new level before the
        // window's close is handled.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.SelectLevel, level);
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.CloseWindowUI, WindowUIType.UILevelSelect);
    }
}
