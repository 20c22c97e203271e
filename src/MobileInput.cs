using UnityEngine;

/// <summary>
/// Touch steering: while the finger is down the target is where the ship was when it went down,
/// moved by the drag since then; while it is up the target is where the ship is, so it holds there.
/// </summary>
public class MobileInput : AbstractInput
{
    private Vector3 m_StartPointer;

    private Vector3 m_StartPos;

    private bool m_Touching;

    public override Vector3 CheckMove(Vector3 currentPos, bool enableMove)
    {
        if (!Input.GetMouseButton(0))
        {
            m_Touching = false;
            return currentPos;
        }
        if (!enableMove || !m_Touching)
        {
            m_Touching = true;
            InitPos(currentPos);
            return Vector3.zero;
        }
        return m_StartPos + (GetPointerPos() - m_StartPointer);
    }

    public override void InitPos(Vector3 pos)
    {
        m_StartPos = pos;
        m_StartPointer = GetPointerPos();
    }

    private Vector3 GetPointerPos()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        return new Vector3(pos.x, pos.y, 0);
    }
}
