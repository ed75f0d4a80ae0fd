/*
 * Expands and collapses five gem class sections in a scrolling list. RefreshList toggles one
 * section: it sorts that section's cells with GemCompare, slides them in or out by per-index
 * offsets while showing or hiding them, and shifts every later section by the block height.
 * m_isOpen and cellAllHeight carry state between calls, and each change reports the new height to
 * Client.DoRefreshScrollHeight. RefreshCell reveals one cell in an already open section.
 */
using UnityEngine;
using System;

public class GemListController : MonoBehaviour
{
    public GameObject[] m_GemClassArray;
    private bool[] m_isOpen = new bool[5];

    /// <summary>
    /// Each shown cell adds 40 and each hidden one subtracts 40.
    /// </summary>
    private float cellAllHeight = 280f;

    void OnEnable()
    {
        // RefreshList toggles, so each section marked open is collapsed here and its flag cleared.
        for (int i = 0; i < 5; i++)
        {
            if (m_isOpen[i])
            {
                RefreshList(i);
            }
        }
    }

    void OnClickClass1()
    {
        RefreshList(0);
    }

    void OnClickClass2()
    {
        RefreshList(1);
    }

    void OnClickClass3()
    {
        RefreshList(2);
    }

    void OnClickClass4()
    {
        RefreshList(3);
    }

    void OnClickClass5()
    {
        RefreshList(4);
    }

    void RefreshList(int classID)
    {
        // Inactive cells are included so hidden ones are found; the sort fixes each cell's index
        // i, which sets its offset.
        GemCell[] CellArray = m_GemClassArray[classID].GetComponentsInChildren<GemCell>(true);
        GemCompare compare = new GemCompare();
        Array.Sort(CellArray, compare);

        if (m_isOpen[classID])
        {
            m_isOpen[classID] = false;

            for (int i = 0; i < CellArray.Length; i++)
            {
                // Cell i rises 28 + (i + 0.5) * 40, e.g. 48 for i = 0 and 128 for i = 2; opening
                // subtracts the same amount.
                CellArray[i].gameObject.transform.localPosition += new Vector3(0, 28f + (i + 0.5f) * 40f, 0);

                CellArray[i].gameObject.SetActive(false);
                cellAllHeight -= 40f;
            }

            // Later sections rise by the block height, e.g. 120 for three cells.
            for (int i = classID + 1; i < m_GemClassArray.Length; i++)
            {
                m_GemClassArray[i].transform.localPosition += new Vector3(0, CellArray.Length * 40f, 0);
            }
        }
        else
        {
            m_isOpen[classID] = true;

            for (int i = 0; i < CellArray.Length; i++)
            {
                CellArray[i].gameObject.transform.localPosition -= new Vector3(0, 28f + (i + 0.5f) * 40f, 0);

                CellArray[i].gameObject.SetActive(true);
                cellAllHeight += 40f;
            }

            for (int i = classID + 1; i < m_GemClassArray.Length; i++)
            {
                m_GemClassArray[i].transform.localPosition -= new Vector3(0, CellArray.Length * 40f, 0);
            }
        }

        Client.DoRefreshScrollHeight(cellAllHeight);
    }

    public void RefreshCell(int classID, int gemID)
    {
        if (m_isOpen[classID])
        {
            GemCell[] CellArray = m_GemClassArray[classID].GetComponentsInChildren<GemCell>(true);
            GemCompare compare = new GemCompare();
            Array.Sort(CellArray, compare);

            for (int i = 0; i < CellArray.Length; i++)
            {
                if (CellArray[i].m_gemID == gemID)
                {
                    // The matched cell drops by its open offset and each later cell by one more 40
                    // row.
                    CellArray[i].gameObject.transform.localPosition -= new Vector3(0, 28f + (i + 0.5f) * 40f, 0);

                    CellArray[i].gameObject.SetActive(true);
                    cellAllHeight += 40f;

                    for (int j = i + 1; j < CellArray.Length; j++)
                    {
                        CellArray[j].gameObject.transform.localPosition -= new Vector3(0, 40f, 0);

                        CellArray[j].gameObject.SetActive(true);
                    }

                    break;
                }
            }

            for (int i = classID + 1; i < m_GemClassArray.Length; i++)
            {
                m_GemClassArray[i].transform.localPosition -= new Vector3(0, 40f, 0);
            }

            Client.DoRefreshScrollHeight(cellAllHeight);
        }
    }
}
