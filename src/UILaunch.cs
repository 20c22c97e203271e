/*
 * Drives a circular reveal on this image's material. LaunchInit opens the circle wide enough to
 * cover the whole canvas around the Target image's centre, then OnUpdate shrinks it toward the
 * Target's size. The suspend button grows it back out and sends LaunchGame once it passes a
 * threshold. The radius lives in the material float "_Silder" and the centre in "_Center"; both
 * animations use SmoothDamp with a 0.3 second smooth time and share one velocity field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UILaunch : UIWindowBase
{
    public Image Target;

    private Vector3[] m_Corners = new Vector3[4];

    private Vector4 m_Center;

    private Material m_Material;

    private float m_TargetRadius;

    private float m_MaxSlider = 1000f;

    private float m_CurrentSlideVal;

    /// <summary>
    /// Shared by Suspend and InvokeSuspend, so the speed left over from shrinking carries into the
    /// regrowth after a click.
    /// </summary>
    private float m_Yvelocity;

    private bool m_IsInit;

    private bool m_ResetSuspend;

    private float m_Threshold = 500f;

    private Button m_SuspendBut;

    protected override void OnInit()
    {

    }

    protected override void GetMemberReference()
    {
        m_Material = GetComponent<Image>().material;
        m_SuspendBut = BaseOption.FindChild<Button>(this.gameObject, "SuspendGameBut");
        m_SuspendBut.onClick.AddListener(() => { SuspendButClick(); });
    }

    protected override void DestroySelf()
    {
    }

    public override void InActive()
    {
        base.InActive();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        // Only one of these acts at a time, because the click clears m_IsInit as it sets
        // m_ResetSuspend.
        Suspend();
        InvokeSuspend();
    }

    void OnEnable()
    {
    }

    private void SuspendButClick()
    {
        m_IsInit = false;
        m_ResetSuspend = true;
    }

    private void Suspend()
    {
        if (m_IsInit)
        {
            float sliderVal = Mathf.SmoothDamp(m_CurrentSlideVal, m_TargetRadius, ref m_Yvelocity, 0.3f);
            if (!Mathf.Approximately(sliderVal, m_CurrentSlideVal))
            {
                m_CurrentSlideVal = sliderVal;
                m_Material.SetFloat("_Silder", m_CurrentSlideVal);
            }
        }
    }

    private void InvokeSuspend()
    {
        if (m_ResetSuspend)
        {
            float currentSlideVal = Mathf.SmoothDamp(m_CurrentSlideVal, m_MaxSlider, ref m_Yvelocity, 0.3f);
            if (!Mathf.Approximately(currentSlideVal, m_MaxSlider))
            {
                m_CurrentSlideVal = currentSlideVal;
                m_Material.SetFloat("_Silder", m_CurrentSlideVal);
            }

            // SmoothDamp toward 1000 passes 500 well before it settles, so LaunchGame goes out
            // partway through the regrowth; clearing the flag makes it go out once.
            if (currentSlideVal > m_Threshold)
            {
                m_ResetSuspend = false;
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchGame, true);
            }
        }
    }

    public void LaunchInit()
    {
        Canvas canvas = BaseOption.GetCanvas(UIWindowName.GameRunCanvas).GetComponent<Canvas>();
        this.Target.rectTransform.GetWorldCorners(m_Corners);
        // Half the Target's diagonal in canvas space; for example, a 200 by 100 target gives
        // sqrt(200² + 100²) / 2 ≈ 111.8.
        m_TargetRadius = Vector2.Distance(WorldToCanvasPos(canvas, m_Corners[0]), WorldToCanvasPos(canvas, m_Corners[2])) / 2;

        // GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right, so these
        // are half the width and height and worldPos is the centre.
        float width = (m_Corners[3].x - m_Corners[0].x) / 2;
        float height = (m_Corners[1].y - m_Corners[0].y) / 2;
        Vector3 worldPos = new Vector3(m_Corners[0].x + width, m_Corners[0].y + height, 0);

        Vector2 cposition = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, worldPos, canvas.GetComponent<Camera>(), out cposition);

        m_Center = new Vector4(cposition.x, cposition.y, 0, 0);
        m_Material = GetComponent<Image>().material;
        m_Material.SetVector("_Center", m_Center);

        (canvas.transform as RectTransform).GetWorldCorners(m_Corners);
        // The start radius is the distance from the centre to the farthest canvas corner, so the
        // circle first covers the whole canvas; Max also keeps any larger value left from before.
        for (int i = 0; i < m_Corners.Length; i++)
        {
            m_CurrentSlideVal = Mathf.Max(Vector3.Distance(WorldToCanvasPos(canvas, m_Corners[i]), m_Center), m_CurrentSlideVal);
        }
        m_Material.SetFloat("_Silder", m_CurrentSlideVal);
        m_IsInit = true;
    }

    private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 result;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out result);
        return result;
    }
}
