using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by SceneType name, on request or on the EnterNewScene event; its loader shows
/// from the request until the new scene's manager calls CloseLoader.
/// </summary>
public class SceneMgrMaster : SingletonMono<SceneMgrMaster>
{
    private GameObject m_Loader;

    private void Awake()
    {
        m_Loader = new GameObject("Loader");
        m_Loader.transform.SetParent(transform);
        m_Loader.SetActive(false);
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNewScene, new OnActionHandler(this.EnterNewSceneMethod));
    }

    private void OnDestroy()
    {
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.SceneActEvent, ObserverEventContent.EnterNewScene, new OnActionHandler(this.EnterNewSceneMethod));
    }

    public void LoadScene(SceneType scene)
    {
        m_Loader.SetActive(true);
        SceneManager.LoadScene(scene.ToString());
    }

    public void CloseLoader()
    {
        m_Loader.SetActive(false);
    }

    private void EnterNewSceneMethod(object parameter)
    {
        LoadScene((SceneType)parameter);
    }
}
