/*
 * Counts a per-slot cooldown down by frame time; the slot is free once CDTime reaches zero or goes
 * below it.
 */
using UnityEngine;


public class CDSlot
{
    private float m_fCdTime;
    private int m_nSlotID;

    private float m_fStartCdTime;

	public CDSlot()
	{
		
	}

    public float CDTime { get { return m_fCdTime; } set { m_fCdTime = value; } }
    public float StartCdTime { get { return m_fStartCdTime; } set { m_fStartCdTime = value; } }
    
    public int SlotID      { get { return m_nSlotID; }     set { m_nSlotID = value; } }
    public bool IsFree()
    {
        return m_fCdTime <= 0.0f;
    }

    public bool Update()
    {
        if (!IsFree())
        {
            m_fCdTime -= Time.deltaTime;

            // True only while time remains after this frame's step, so the call that crosses zero
            // returns false, as does any call on a free slot.
            return !IsFree();
        }

        return false;
    }
}
