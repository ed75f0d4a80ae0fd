/*
 * Holds an explicit list of drag objects, which BaseBagRowCell uses instead of searching its
 * children.
 */
using UnityEngine;

public class BaseBagRowCellInfoContainer : MonoBehaviour 
{
    public UIDragObject[] mDragGos;
}
